using UnityEngine;

public class IntroTrain : MonoBehaviour 
{
	public float playertrainSpeed = 0.3f;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The speed is per frame and matches IntroCamera's default, so both keep pace.
		transform.Translate(Vector3.forward * playertrainSpeed, Space.World);
	}
}
