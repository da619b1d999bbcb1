using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TrainMovement : MonoBehaviour 
{
	public int trainLevel;

	public Text coinText;//text (coins gained on titlebar)
	private int coinCounter;
	public float playertrainSpeed;
	public float trainSpeedMax;
	public float particleSpeed;
	public GameObject levelSpawner;
	public Animation jumpAnimation;
	public GameObject trainMesh;
	public ParticleSystem particleSystem;
	public GameObject failFire;
	public GameObject uiCanvas;
	public GameObject winUI;



	public bool speedUpBool;
	public bool changeLevel;
	public bool spawnLevel;
	public bool jumpTrigger;

	public bool isDead;

	public ParticleSystem smokeParticle;
	private float timePassed;
	/// <summary>
	/// The order matters: index 0 is crash, 1 is coin and 2 is the victory sound.
	/// </summary>
	public List<AudioSource> trainSounds = new List<AudioSource>();//Volgorde: 0 = Crash, 1 = Coin, 2 = Kerkklok

	/// <summary>
	/// While true, Fail triggers are ignored and the train cannot die.
	/// </summary>
	public bool levelTesting = true;//if this bool is true you can't die

	private float timeForEachIncrement = 0.1f;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (!isDead)
		{
			transform.Translate(Vector3.forward * playertrainSpeed, Space.World);//move Trainmesh at playertrainspeed
			TrainTurn();//Call the method which checks for buttonpresses to turn the bus
		}

	// This runs even while dead, but speed has no effect then, because movement is skipped.
	timePassed += Time.deltaTime;//count the time so the speed is increased step by step. this to make the game harder.
		// For example, going from 0.2 to 0.3 takes 20 steps, about 2 seconds.
		if (timePassed >= timeForEachIncrement) //Every 0.1 sec. the speed increases by 0.005 up to the level maximum and timepassed is reset to 0
		{
			SpeedIncrease();
			timePassed = 0;
		}

			// This is fetched every frame, so it must be set before the first key press reaches
			// TrainTurn.
			jumpAnimation = trainMesh.GetComponent<Animation>();//Get the bus animation

	}
		
	public void TrainTurn()//This method change the traintrack when the player hit a buttonpress
	{
		// Three lanes (x = -2.8, 0 and 2.8) at levels 1 and 2; each press moves the train one
		// 2.8-wide lane.
		if (trainLevel == 1 || trainLevel == 2) //Level 1 and 2 turning nr. 1
		{
			if (Input.GetKeyDown(KeyCode.A))//checks if the player has a buttonpresses
			{
				Vector3 position = transform.position;
				if (position.x > -2.8f)//stops when xposition is -2.8f
				{
					jumpTrigger = true;
					if (jumpTrigger) //Play the jumpanimation when player press button
					{
						jumpAnimation.Play();
						jumpTrigger = false;
					}
					transform.Translate(Vector3.left * 2.8f, Space.World);
				}
			}

			if (Input.GetKeyDown(KeyCode.D))//checks if the player has a buttonpresses
			{
				Vector3 position = transform.position;
				if (position.x < 2.8f)//stops when x position is 2.8f
				{
					jumpTrigger = true;
					if (jumpTrigger) //Play the jumpanimation when player press button
					{
						jumpAnimation.Play();
						jumpTrigger = false;
					}
					transform.Translate(Vector3.right * 2.8f, Space.World);
				}
			}
		}
		// trainLevel is raised at each Decision trigger; from 3 on, five lanes are allowed,
		// matching the extra tracks.
		if (trainLevel >=3) //from level 3 on the following code is working
		{
			if (Input.GetKeyDown(KeyCode.A))//checks if the player has a buttonpresses
			{
				Vector3 position = transform.position;
				if (position.x > -5.6f)//stops when xposition is -5.6f
				{
					jumpTrigger = true;
					if (jumpTrigger) //Play the jumpanimation when player press button
					{
						jumpAnimation.Play();
						jumpTrigger = false;
					}
					transform.Translate(Vector3.left * 2.8f, Space.World);
				}
			}

			if (Input.GetKeyDown(KeyCode.D))//checks if the player has a buttonpresses
			{
				if (transform.position.x < 5.6f)//stops when x position is 5.6f
				{
					jumpTrigger = true;
					if (jumpTrigger) //Play the jumpanimation when player press button
					{
						jumpAnimation.Play();
						jumpTrigger = false;
					}
					transform.Translate(Vector3.right * 2.8f, Space.World);
				}
			}
		}
	}

	void OnTriggerEnter(Collider collider)
	{
		GameManager spawnScript = levelSpawner.GetComponent<GameManager>();//link the levelspawner has script

		if (collider.gameObject.tag == "Fail" && !levelTesting)//Obstacle
		{
			Debug.Log ("Fail");
			isDead = true;
			Destroy(particleSystem);//Destroy the particles of the bus
			failFire.SetActive(true);//Show particle fire effect on the bus
			uiCanvas.SetActive(true); //show the game over canvas
			trainSounds[0].Play();//play crash sound
		}

		if (collider.gameObject.tag =="Coin")//coin
		{
			coinCounter++;//amount of coins counter
			Destroy (collider.gameObject);//Destroy the coin
			coinText.text = "coins: " + coinCounter.ToString();//Show the coin in the UI
			trainSounds[1].Play();//play coin sound
		}

		if (collider.gameObject.tag == "Rail")//Rail
		{
			Destroy(collider.gameObject);
		}

		// Setting the flag makes GameManager build the next stage in its next FixedUpdate; the
		// trigger is destroyed so it fires only once.
		if (collider.gameObject.tag == "Spawn")//spawn level
		{
			spawnLevel = true;
			spawnScript.timeToSpawn = spawnLevel;
			Destroy(collider.gameObject);
		}

		if (collider.gameObject.tag == "Decision")//make choice to turn left or right
		{
			changeLevel = true;
			spawnScript.isReadyToSpawn = changeLevel;
			Destroy(collider.gameObject);
			// This widens the allowed lanes in TrainTurn.
			trainLevel++;
		}

		if(collider.gameObject.tag == "Victory")//finish game
		{
			trainSounds[2].Play();//play music
			Destroy(collider.gameObject);
			winUI.SetActive(true);//show victory ui
		}
	}

	public void SpeedIncrease() //speed increase method for the Playertrain
	{
		GameManager spawnScript = levelSpawner.GetComponent<GameManager>();
		trainSpeedMax = spawnScript.trainSpeed;

		if (playertrainSpeed < trainSpeedMax)
		{
			// This can overshoot the maximum by up to 0.005, and the speed never drops when the
			// maximum is lowered.
			playertrainSpeed += 0.005f;
		}
	}
}
