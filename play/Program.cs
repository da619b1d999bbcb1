// The console start: plays Unity's part for the scripts in src/. It builds the scenes "Menu" and
// "Game" in place of scene files, runs the frames and hands on the keys and clicks read from
// standard input, one command a line, printing after each line what the scene shows.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Register has to run before LoadLevel, because LoadLevel looks up the scene's builder by name and
// an unregistered name throws KeyNotFoundException.
Scenes.Register();
Application.LoadLevel("Menu");
string line;
// hasQuit is checked before each read, so once a command has called Application.Quit no further
// line is read; the loop also ends when ReadLine returns null at the end of input.
while (!Application.hasQuit && (line = System.Console.ReadLine()) != null)
	System.Console.WriteLine(Scenes.Command(line));

public static class Scenes
{
	public static void Register()
	{
		// Registering a name again replaces its builder, so calling Register more than once, as
		// the tests do on every load, does not throw.
		Application.RegisterScene("Menu", Menu);
		Application.RegisterScene("Game", Game);
	}

	public static void Menu()
	{
		new GameObject("Intro train").AddComponent<IntroTrain>();
		new GameObject("Intro camera").AddComponent<IntroCamera>().transform.position = new Vector3(0, 5, -10);
		GameObject music = new GameObject("Music");
		// AddComponent calls Awake at once, so a component's Awake can only find components added
		// before it; the AudioSource is therefore added ahead of the script on the same object.
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicThroughScenes>();
		GameObject click = new GameObject("Click sound");
		AudioSource clickSound = click.AddComponent<AudioSource>();
		click.AddComponent<SoundsThroughScenes>();
		new GameObject("Play button").AddComponent<PlayButton>().playClip = clickSound;
		new GameObject("Exit button").AddComponent<ExitButton>();
	}

	public static void Game()
	{
		// The manager's fields are set after AddComponent has already run its Awake; its Start
		// runs only in the first frame, when every field below is filled.
		GameManager manager = new GameObject("Level spawner").AddComponent<GameManager>();
		// Prefab takes each template out of the roots, so templates never run frames or overlaps
		// and only their Instantiate copies enter the scene.
		manager.tracks = Template("Track", "Rail", 2, 6);
		manager.Coins = Template("Coin", "Coin", 1, 1);
		// With the player's width of 2, a trigger 14 wide overlaps when the x distance is below
		// (14 + 2) / 2 = 8, which covers lanes out to 5.6.
		manager.spawnTrigger = Template("Spawn trigger", "Spawn", 14, 1);
		manager.levelTrigger = Template("Decision trigger", "Decision", 14, 1);
		manager.victoryTrigger = Template("Victory trigger", "Victory", 14, 1);
		manager.cityBackground = GameObject.Prefab("City background");
		// Copies made by Instantiate clone every component, so each oncoming train carries this
		// RunawayTrain.
		manager.bulletTrain = Template("Oncoming train", "Fail", 2, 8);
		manager.bulletTrain.AddComponent<RunawayTrain>();
		manager.obstacleList.Add(Template("Obstacle", "Fail", 2, 2));
		manager.obstacleList05.Add(Template("Obstacle", "Fail", 2, 2));
		manager.levelList.Add(Stage("Building"));
		manager.tunnelList.Add(Stage("Tunnel"));
		manager.trackNumber.AddRange(new[] { -2.8f, 0, 2.8f });

		// Against a 2 by 2 by 2 obstacle this box overlaps when the z gap is below (4 + 2) / 2 =
		// 3.
		GameObject train = new GameObject("Player train");
		train.AddComponent<Collider>().size = new Vector3(2, 2, 4);
		TrainMovement movement = train.AddComponent<TrainMovement>();
		// levelSpawner holds the manager's GameObject, so Status and the tests reach GameManager
		// through GetComponent.
		movement.levelSpawner = manager.gameObject;
		movement.trainMesh = new GameObject("Train mesh");
		// Setting parent takes the mesh out of the roots and keeps its world position, so from
		// then on it moves with the train.
		movement.trainMesh.transform.parent = train.transform;
		movement.jumpAnimation = movement.trainMesh.AddComponent<Animation>();
		movement.particleSystem = train.AddComponent<ParticleSystem>();
		movement.smokeParticle = movement.trainMesh.AddComponent<ParticleSystem>();
		movement.failFire = Hidden("Fire");
		movement.failFire.transform.parent = train.transform;
		movement.coinText = new GameObject("Coin text").AddComponent<Text>();
		movement.coinText.text = "coins: 0";
		movement.uiCanvas = Hidden("Game over canvas");
		// These buttons sit under the inactive canvas, which hides them from FindObjectOfType, so
		// "restart" and "menu" do nothing until the canvas is shown.
		new GameObject("Restart button").AddComponent<RestartButton>().transform.parent = movement.uiCanvas.transform;
		new GameObject("Menu button").AddComponent<GameOverButton>().transform.parent = movement.uiCanvas.transform;
		movement.winUI = Hidden("Victory UI");
		// The order fixes the indices: 0 crash, 1 coin, 2 bell, as the tests read them.
		foreach (string sound in new[] { "Crash sound", "Coin sound", "Church bell sound" })
			movement.trainSounds.Add(new GameObject(sound).AddComponent<AudioSource>());
		movement.trainLevel = 1;
		movement.levelTesting = false;

		CameraTrack camera = new GameObject("Camera").AddComponent<CameraTrack>();
		camera.transform.position = new Vector3(0, 5, -10);
		camera.playerTrain = train;
		camera.levelSpawner = manager.gameObject;
	}

	// A template with a tag and a box collider; triggers span all five lanes, the rest one lane
	static GameObject Template(string name, string tag, float width, float length)
	{
		GameObject template = GameObject.Prefab(name);
		template.tag = tag;
		template.AddComponent<Collider>().size = new Vector3(width, 2, length);
		return template;
	}

	// The building and the tunnel each carry the spawn trigger of the next level
	static GameObject Stage(string name)
	{
		GameObject stage = GameObject.Prefab(name);
		// Parenting the trigger to the stage makes Copy duplicate it whenever the stage is
		// instantiated.
		Template("Spawn trigger", "Spawn", 14, 1).transform.parent = stage.transform;
		return stage;
	}

	static GameObject Hidden(string name)
	{
		GameObject hidden = new GameObject(name);
		hidden.SetActive(false);
		return hidden;
	}

	// Runs one line of input: N frames, a key held for one frame, or a click on a shown button
	public static string Command(string line)
	{
		// A number runs that many frames, so "0" or a negative number only prints the status, and
		// an unknown word also runs no frame.
		line = line.Trim();
		if (int.TryParse(line, out int frames))
			for (int i = 0; i < frames; i++)
				PlayerLoop.RunFrame();
		else if (line == "a" || line == "d")
			PlayerLoop.RunFrame(line == "a" ? KeyCode.A : KeyCode.D);
		else if (line == "play")
			Object.FindObjectOfType<PlayButton>()?.ChangeScene("Game");
		else if (line == "exit")
			Object.FindObjectOfType<ExitButton>()?.ExitApp();
		else if (line == "restart")
			Object.FindObjectOfType<RestartButton>()?.RestartScene("Game");
		else if (line == "menu")
			Object.FindObjectOfType<GameOverButton>()?.ChangeScene("Menu");
		return Status();
	}

	// The picture's stand-in: what the scene shows, in one line
	public static string Status()
	{
		string status = Application.loadedLevelName + " frame " + Time.frameCount;
		TrainMovement train = Object.FindObjectOfType<TrainMovement>();
		// Only the menu lacks a TrainMovement, so there the intro objects' z values are shown
		// instead.
		if (train == null)
			return status + $" intro train z {Object.FindObjectOfType<IntroTrain>().transform.position.z:0.##}"
				+ $" intro camera z {Object.FindObjectOfType<IntroCamera>().transform.position.z:0.##}";
		Vector3 p = train.transform.position;
		// Both bounds are inclusive: with the train at z 70, an obstacle at 100 is listed as "in
		// 30" and one at 101 is left out.
		IEnumerable<GameObject> ahead = GameObject.FindGameObjectsWithTag("Fail").Concat(GameObject.FindGameObjectsWithTag("Coin"))
			.Where(o => o.transform.position.z >= p.z && o.transform.position.z <= p.z + 30).OrderBy(o => o.transform.position.z);
		return status + $" train x {p.x:0.##} z {p.z:0.##} speed {train.playertrainSpeed:0.###} trainLevel {train.trainLevel}"
			+ $" level {train.levelSpawner.GetComponent<GameManager>().Level}"
			+ $" camera z {Object.FindObjectOfType<CameraTrack>().transform.position.z:0.##} {train.coinText.text}"
			+ $" dead {train.isDead} fire {train.failFire.activeSelf} gameover {train.uiCanvas.activeSelf} victory {train.winUI.activeSelf}"
			+ string.Concat(ahead.Select(o => $" | {o.tag} x {o.transform.position.x:0.#} in {o.transform.position.z - p.z:0.#}"));
	}
}
