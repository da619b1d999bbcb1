using UnityEngine;

/// <summary>
/// Follows the player train forward each frame, copying its speed, and stops when the train is dead
/// or the route is complete.
/// </summary>
public class CameraTrack : MonoBehaviour 
{		
	public float cameraSpeed;
	public float cameraSpeedLevel;
	public float speedLevel;
	public bool isTrainDead;

	public GameObject playerTrain;
	public GameObject levelSpawner;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		TrainMovement TrainMoveScript = playerTrain.GetComponent<TrainMovement>();
		isTrainDead = TrainMoveScript.isDead;


		if (!isTrainDead)//Only move the camera while the player train is not dead
		{
			CameraMove();
			SpeedIncrease();
		}
	}

	public void SpeedIncrease()
	{
		TrainMovement TrainMoveScript = playerTrain.GetComponent<TrainMovement>();
		// The camera's speed is copied from the train every frame, so both move the same distance
		// per frame and stay in step.
		cameraSpeed = TrainMoveScript.playertrainSpeed;
	}

	public void CameraMove() //speed at which the camera translate
	{
		GameManager GameScript = levelSpawner.GetComponent<GameManager>();
		speedLevel = GameScript.Level;

		// From level 7 on, the route has ended, so the camera stays where it is.
		if (speedLevel < 7)
		{
			transform.Translate(Vector3.forward * cameraSpeed, Space.World);//move the camera forward at the gamespeed
		}
		else
			transform.Translate(0,0,0, Space.World);//Dont move the camera once the last level is reached
	}
}
