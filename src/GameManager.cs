using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour 
{
	//All gameobjects
	public GameObject playerTrain;
	public GameObject tracks;
	public GameObject Coins;
	public GameObject levelTrigger;
	public GameObject spawnTrigger;
	public GameObject victoryTrigger;
	public GameObject cityBackground;
	public GameObject bulletTrain;
	public GameObject cameraTrack;
	//end of gameobjects


	public List<GameObject> obstacleList = new List<GameObject>();//List with obstacles for level 1 and 2
	public List<GameObject> obstacleList05 = new List<GameObject>();//List with obstacles for level 4

	public bool isReadyToSpawn;//bool to know if the level is ready to spawn
	public bool timeToSpawn;//bool to know if its time to spawn the level

	public float trainSpeed;

	public List<float> trackNumber = new List<float>();//list to know where the trains can spawn on a level
	public List<GameObject> levelList = new List<GameObject>();//List for level gameobjects
	public List<GameObject> tunnelList = new List<GameObject>();//List for level gameobjects

	public bool backgroundSpawn = true;

	public int Level = 1;//Levelvalue

	public int obstacleCounter = 1;//counter to know where the next obstacle has to spawn 

	// Use this for initialization
	void Start () 
	{
		Level1();//First level
		BackgroundSpawn();//Spawning big background
	}
	

	void FixedUpdate()
	{
		if (timeToSpawn)
		{
			// The level is raised only while timeToSpawn is set; LevelGenerate clears it in the
			// same step, so each spawn trigger raises the level exactly once.
			Level++;
		}

		LevelGenerate();
	}

	public void Level1()
	{
		if (Level == 1)//Spawning level 1
		{
			trainSpeed = 0.2f;

			for (int i = 0; i < 50; i++) //loop to spawn level
			{
				// The first two rows (i = 0 and 1) get no tracks, so the rails start at z = 12.
				if (i > 1)
				{
					int number = Random.Range (0, 20);//genrate number for coin spawn
					// The coin lane is picked from trackNumber, so that list must hold at least
					// one x position before this runs, or indexing fails.
					int coinTrack = Random.Range(0,trackNumber.Count);//generate number for track where coin spawn

					//Instantiate level tracks
					Instantiate(tracks, new Vector3(2.8f,0, (i * 6)), Quaternion.identity);
					Instantiate(tracks, new Vector3(0,0, (i * 6)), Quaternion.identity);
					Instantiate(tracks, new Vector3(-2.8f,0, (i * 6)), Quaternion.identity);

					// Only one value in 0..19 matches, so a row has about a 1 in 20 chance of a
					// coin.
					if (number == 15)
					{
						Instantiate(Coins,new Vector3(trackNumber[coinTrack],0, i *6), Quaternion.identity);
					}
				}

				// This is true at i = 0, 15, 30 and 45, giving four obstacles at z = 100, 150, 200
				// and 250, since the counter is raised before use.
				if (i % 15 == 0)//Every 15 track spawn spawn an obstacle
				{
					obstacleCounter++;//counter to know where the next obstacle has to spawn

					int number = Random.Range(0, obstacleList.Count);
					Instantiate (obstacleList[number], new Vector3(0,0,(obstacleCounter * 50)), Quaternion.identity);
				}

				if (i == 35)//spawn the gameobject which tells the level build the next level 
				{
					// Reaching z = 210 sets timeToSpawn, which builds level 2 ahead of the train.
					Instantiate(spawnTrigger,new Vector3(0,0, i * 6), Quaternion.identity);
				}

				if (i == 49)//spawn the gameobject which tell the player to turn left or right
				{
					Instantiate (levelTrigger, new Vector3(0,0,i *6), Quaternion.identity);
				}	
			}

			isReadyToSpawn = false;//bool to know if the level is ready to spawn
			timeToSpawn = false;//bool to know if its time to spawn a level
		}
	}

	public void LevelGenerate()
	{
		if (Level == 2 && timeToSpawn)//spawning level2
		{
			// Level 2 lays no new track; it only places a building and raises the top speed.
			Instantiate(levelList[0], new Vector3(0,0,297), Quaternion.identity);//spawning building
			isReadyToSpawn = false;
			timeToSpawn = false;
			trainSpeed = 0.3f;//Speed of the player train
		}


		if (Level == 3 && timeToSpawn)//spawning level3
		{
			Instantiate (tunnelList[0], new Vector3(0,0,612), Quaternion.identity);//spawning tunnel

			isReadyToSpawn = false;	
			timeToSpawn = false;

			// From level 3 on, coins and oncoming trains can use the two outer lanes at plus and
			// minus 5.6.
			trackNumber.Add(5.6f);//adding more posible tracks for trains and coins to spawn
			trackNumber.Add(-5.6f);//adding more posible tracks for trains and coins to spawn

		}

		if (Level == 4 && timeToSpawn)//spawning level 4
		{
			trainSpeed = 0.5f;//Speed of the player train

			for (float i = 107f; i < 307f; i++) //loop to spawn level
			{
				// i starts at 107, so this branch is never reached and the counter carries over
				// from level 1.
				if (i == 1)
				{
					obstacleCounter = 0;//reset the obstacle counter
				}

				if (i > 1f)
				{
					//same level as level 1
					int number = Random.Range (0, 20);
					int coinTrack = Random.Range(0,trackNumber.Count);
					Instantiate(tracks, new Vector3(2.8f,0, (i * 6f)), Quaternion.identity);
					Instantiate(tracks, new Vector3(0,0, (i * 6f)), Quaternion.identity);
					Instantiate(tracks, new Vector3(-2.8f,0, (i * 6f)), Quaternion.identity);
					Instantiate(tracks, new Vector3(-5.6f,0, (i * 6f)), Quaternion.identity);//Missing track
					Instantiate(tracks, new Vector3(5.6f,0, (i * 6f)), Quaternion.identity);//Missing track



					if (number == 15)
					{
						Instantiate(Coins,new Vector3(trackNumber[coinTrack],0, i *6), Quaternion.identity);
					}
				}

				// Multiples of 9 between 107 and 306 give 23 obstacles; the +400 offset moves them
				// past the first stretch.
				if (i % 9f == 0f)//Differend obstacle spawn differend from level 1
				{
					obstacleCounter++;

					int number = Random.Range(0, obstacleList05.Count);
					Instantiate (obstacleList05[number], new Vector3(0,0,(obstacleCounter * 50 + 400)), Quaternion.identity);
				}

				// z = 1560; triggers level 5 well before this stretch ends at z = 1836.
				if (i == 260f)//spawn gameobject which tells the level to build the next level
				{
					Instantiate(spawnTrigger,new Vector3(0,0, i * 6), Quaternion.identity);
				}

				if (i == 300f)//spawn gameobject which tells the playertrain to turn
				{
					Instantiate (levelTrigger, new Vector3(0,0,i *6), Quaternion.identity);
				}	
			}

			//Ready to build another level after this level
			isReadyToSpawn = false;
			timeToSpawn = false;
		}

		if (Level == 5 && timeToSpawn)//spawning level 5
		{
			trainSpeed = 0.7f;//Speed of the player train

			// The rows continue from level 4 (z = 1842 to 3036), so the track has no gap.
			for (float i = 307f; i < 507f; i++) //loop to spawn level
			{
				if (i > 1)
				{
					//same as level 1
					int coinNumber = Random.Range (0, 16);
					// With a 1 in 10 chance per row, a bullet train is placed 20 rows (120 units)
					// ahead, in the same lane picked for the coin.
					int trainNumber = Random.Range(0,10);
					int coinTrack = Random.Range(0,trackNumber.Count);
					Instantiate(tracks, new Vector3(5.6f,0, (i * 6f)), Quaternion.identity);//Missing track
					Instantiate(tracks, new Vector3(2.8f,0, (i * 6f)), Quaternion.identity);
					Instantiate(tracks, new Vector3(0,0, (i * 6f)), Quaternion.identity);
					Instantiate(tracks, new Vector3(-2.8f,0, (i * 6f)), Quaternion.identity);
					Instantiate(tracks, new Vector3(-5.6f,0, (i * 6f)), Quaternion.identity);//Missing track



					if (coinNumber == 15)
					{
						Instantiate(Coins,new Vector3(trackNumber[coinTrack],0, i *6), Quaternion.identity);
					}

					if (trainNumber == 5)//system to spawn trains on level
					{
						Instantiate(bulletTrain,new Vector3(trackNumber[coinTrack],0,(i+20) *6), Quaternion.identity);
					}

				}

				if (i == 460f)
				{
					Instantiate(spawnTrigger,new Vector3(0,0, i * 6), Quaternion.identity);
				}

				if (i == 500f)
				{
					Instantiate (levelTrigger, new Vector3(0,0,i *6), Quaternion.identity);
				}	
			}

			//Ready to build another level after this level
			isReadyToSpawn = false;
			timeToSpawn = false;
		}

		if (Level == 6 && timeToSpawn)//level to spawn for victory spawn
		{
			// z = 3048 is two rows past level 5's last track, at 3036.
			Instantiate (tunnelList[0], new Vector3(0,0, 3048), Quaternion.identity);//spawn victory fountain
			Instantiate (victoryTrigger, new Vector3(0,0,3048), Quaternion.identity);//spawn victory trigger

			//Ready to build another level after this level
			isReadyToSpawn = false;
			timeToSpawn = false;
		}

		// Level 7 builds nothing; it only stops CameraTrack from moving.
		if (Level == 7 && timeToSpawn) //Optional so the player can play after end
		{
			//Ready to build another level after this level
			isReadyToSpawn = false;
			timeToSpawn = false;
		}
	}

	public void BackgroundSpawn()
	{
		// This assigns rather than compares, so the block always runs.
		if (backgroundSpawn = true)//If the game start the background spawn
		{
			Instantiate(cityBackground,new Vector3(0, 4f,88), Quaternion.identity);//spawn first background gameobject
			Instantiate(cityBackground,new Vector3(0, 4f,0), Quaternion.identity);//spawn this background gameobject so there is no gap

			for (int i = 0; i < 50; i++) //for loop to spawn the background
			{
				if (i > 1)
				{
					// Tiles are 88 apart, from z = 176 to 4312; z = 0 and 88 are placed above.
					Instantiate(cityBackground,new Vector3(0, 4f,i * 88), Quaternion.identity);//spawn 50 background objects to create a path
				}
			}
		}

		backgroundSpawn = false;//spawn back ground only 1 time
	}
}
