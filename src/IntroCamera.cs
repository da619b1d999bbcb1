using UnityEngine;

public class IntroCamera : MonoBehaviour 
{
	public float cameraSpeed = 0.3f;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The movement is per frame, not scaled by time, so its speed depends on frame rate.
		transform.Translate(Vector3.forward * cameraSpeed, Space.World);//move the camera foreward
	}
}
