using UnityEngine;

public class RunawayTrain : MonoBehaviour 
{
	public float runawaySpeed = 0.3f;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Moves toward the player, against the direction of travel, at a per-frame rate.
		transform.Translate(Vector3.back * runawaySpeed, Space.World);
	}
}
