// One test a job of ../shared/JOBS.md, then the rules they rest on; the scenes are built by the
// start's own builders and run by the stand-in's frames, as `dotnet run --project play` does.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The tests share the engine's static state, and each one starts with Load, which drops every root
/// not marked as kept.
/// </summary>
public class JobTests
{
	static T Find<T>() where T : Component => Object.FindObjectOfType<T>();

	static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

	/// <summary>
	/// Register runs on every load, since nothing else in the tests calls it.
	/// </summary>
	static void Load(string scene)
	{
		Scenes.Register();
		Application.LoadLevel(scene);
	}

	static TrainMovement Game()
	{
		Load("Game");
		// One frame is run so that every Start has run before the test looks at the scene.
		PlayerLoop.RunFrame();
		return Find<TrainMovement>();
	}

	// Runs the train into level 1's first obstacle, at z 100 in the middle lane
	static TrainMovement Crash()
	{
		TrainMovement train = Game();
		Scenes.Command("700");
		Assert.True(train.isDead);
		return train;
	}

	/// <summary>
	/// Ten frames move both intro objects 3 units, which is 0.3 per frame. The music and click
	/// objects stay in the scene after the game loads, while the intro train is dropped.
	/// </summary>
	[Fact]
	public void IntroRollsForwardWithMusicKeptThroughLoads()
	{
		Load("Menu");
		Transform train = Find<IntroTrain>().transform, camera = Find<IntroCamera>().transform;
		float trainZ = train.position.z, cameraZ = camera.position.z;
		Scenes.Command("10");
		Assert.Equal(3f, train.position.z - trainZ, 3);
		Assert.Equal(3f, camera.position.z - cameraZ, 3);
		MusicThroughScenes music = Find<MusicThroughScenes>();
		Assert.True(music.musicClip.isPlaying);
		GameObject click = Find<SoundsThroughScenes>().gameObject;
		Load("Game");
		Assert.Contains(music.gameObject, Tagged("Untagged"));
		Assert.Contains(click, Tagged("Untagged"));
		Assert.DoesNotContain(train.gameObject, Tagged("Untagged"));
	}

	[Fact]
	public void PlayPlaysTheClickAndLoadsTheGame()
	{
		Load("Menu");
		AudioSource click = Find<PlayButton>().playClip;
		Scenes.Command("play");
		Assert.True(click.isPlaying);
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.NotNull(Find<TrainMovement>());
	}

	[Fact]
	public void ExitQuits()
	{
		Load("Menu");
		Scenes.Command("exit");
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void LevelOneAndTheCityAreBuiltAtStart()
	{
		Game();
		GameObject[] rails = Tagged("Rail");
		// Rails run from z 12 to 294 in steps of 6, giving 48 rows, and 3 lanes of 48 rows make
		// 144.
		Assert.Equal(144, rails.Length);
		Assert.Equal(new[] { -2.8f, 0, 2.8f }, rails.Select(r => r.transform.position.x).Distinct().OrderBy(x => x));
		Assert.Equal(12, rails.Min(r => r.transform.position.z));
		Assert.Equal(294, rails.Max(r => r.transform.position.z));
		Assert.Equal(new float[] { 100, 150, 200, 250 }, Tagged("Fail").Select(o => o.transform.position.z));
		Assert.Equal(210, Assert.Single(Tagged("Spawn")).transform.position.z);
		Assert.Equal(294, Assert.Single(Tagged("Decision")).transform.position.z);
		float[] city = Tagged("Untagged").Where(o => o.name == "City background").Select(o => o.transform.position.z).ToArray();
		Assert.Equal(50, city.Length);
		Assert.Equal(4312, city.Max());
	}

	/// <summary>
	/// Speed rises by 0 or 0.005 each frame and reaches its top by frame 250. Middle-lane rails
	/// behind the train are gone, while side-lane rails remain.
	/// </summary>
	[Fact]
	public void TrainSpeedsUpInStepsToTheTopSpeedAndRemovesTheRailsItReaches()
	{
		TrainMovement train = Game();
		List<float> speeds = new List<float> { train.playertrainSpeed };
		for (int i = 0; i < 300; i++)
		{
			PlayerLoop.RunFrame();
			speeds.Add(train.playertrainSpeed);
		}
		for (int i = 1; i < speeds.Count; i++)
			Assert.Contains(System.Math.Round(speeds[i] - speeds[i - 1], 4), new[] { 0, 0.005 });
		Assert.InRange(speeds.Last(), 0.2f, 0.2051f);
		Assert.Equal(speeds.Last(), speeds[250]);
		float z = train.transform.position.z;
		Assert.True(z > 35);
		Assert.DoesNotContain(Tagged("Rail"), r => r.transform.position.x == 0 && r.transform.position.z < z);
		Assert.Contains(Tagged("Rail"), r => r.transform.position.x == 2.8f && r.transform.position.z < z);
	}

	/// <summary>
	/// With three lanes a second "a" from -2.8 stays put; at trainLevel 3 two "d" presses from 2.8
	/// reach 5.6.
	/// </summary>
	[Fact]
	public void LanesAreThreeUntilTrainLevelThreeThenFive()
	{
		TrainMovement train = Game();
		Scenes.Command("a");
		Assert.Equal(-2.8f, train.transform.position.x);
		Assert.True(train.jumpAnimation.isPlaying);
		Scenes.Command("a");
		Assert.Equal(-2.8f, train.transform.position.x);
		train.trainLevel = 2;
		foreach (string key in new[] { "d", "d", "d" })
			Scenes.Command(key);
		Assert.Equal(2.8f, train.transform.position.x);
		train.trainLevel = 3;
		Scenes.Command("d");
		Scenes.Command("d");
		Assert.Equal(5.6f, train.transform.position.x);
	}

	[Fact]
	public void CoinCountsPlaysAndIsRemoved()
	{
		TrainMovement train = Game();
		// The coin is put on the train, so the overlap test later in the same frame fires, and the
		// coin is destroyed at that frame's end.
		GameObject coin = Object.Instantiate(train.levelSpawner.GetComponent<GameManager>().Coins, train.transform.position, Quaternion.identity);
		PlayerLoop.RunFrame();
		Assert.Equal("coins: 1", train.coinText.text);
		Assert.True(train.trainSounds[1].isPlaying);
		Assert.DoesNotContain(coin, Tagged("Coin"));
	}

	[Fact]
	public void CrashStopsTrainAndCameraUnlessLevelTesting()
	{
		TrainMovement train = Crash();
		Transform camera = Find<CameraTrack>().transform;
		float z = train.transform.position.z, cameraZ = camera.position.z;
		Scenes.Command("20");
		Assert.Equal(z, train.transform.position.z);
		Assert.Equal(cameraZ, camera.position.z);
		// The ParticleSystem on the train object itself is expected to be gone after the crash.
		Assert.Null(train.GetComponent<ParticleSystem>());
		Assert.True(train.failFire.activeSelf && train.uiCanvas.activeSelf && train.trainSounds[0].isPlaying);

		train = Game();
		// With levelTesting set, the same 700 frames take the train past the obstacle at 100.
		train.levelTesting = true;
		Scenes.Command("700");
		Assert.False(train.isDead);
		Assert.True(train.transform.position.z > 110);
	}

	[Fact]
	public void EachSpawnTriggerRaisesTheLevelOnceOnTheWayToVictory()
	{
		TrainMovement train = Game();
		train.levelTesting = true;
		GameManager manager = train.levelSpawner.GetComponent<GameManager>();
		List<int> levels = new List<int> { manager.Level };
		Dictionary<int, float> topSpeeds = new Dictionary<int, float>();
		// The loop stops at level 7 or after 9000 frames, and topSpeeds keeps the last speed seen
		// at each level.
		for (int i = 0; i < 9000 && manager.Level < 7; i++)
		{
			PlayerLoop.RunFrame();
			if (manager.Level != levels.Last())
				levels.Add(manager.Level);
			topSpeeds[manager.Level] = manager.trainSpeed;
			if (manager.Level == 3)
				Assert.Equal(5, manager.trackNumber.Count);
		}
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, levels);
		Assert.Equal(new[] { 0.2f, 0.3f, 0.3f, 0.5f, 0.7f, 0.7f, 0.7f }, topSpeeds.Values);
		Assert.Contains(Tagged("Rail"), r => r.transform.position.x == -5.6f);
		Assert.Equal(4, train.trainLevel);
		Assert.True(train.winUI.activeSelf && train.trainSounds[2].isPlaying);
		Assert.InRange(train.transform.position.z, 3040, 3048);
		Transform camera = Find<CameraTrack>().transform;
		float cameraZ = camera.position.z;
		// After victory, ten more frames leave the camera where it is.
		Scenes.Command("10");
		Assert.Equal(cameraZ, camera.position.z);
	}

	[Fact]
	public void CameraFollowsTheTrain()
	{
		TrainMovement train = Game();
		Transform camera = Find<CameraTrack>().transform;
		float gap = train.transform.position.z - camera.position.z;
		Scenes.Command("300");
		Assert.Equal(gap, train.transform.position.z - camera.position.z, 1);
	}

	[Fact]
	public void OncomingTrainsMoveBack()
	{
		TrainMovement train = Game();
		GameObject oncoming = Object.Instantiate(train.levelSpawner.GetComponent<GameManager>().bulletTrain, new Vector3(0, 0, 100), Quaternion.identity);
		Scenes.Command("10");
		// An oncoming train moves back 0.3 per frame, so from 100 it reaches 97 after ten frames.
		Assert.Equal(97f, oncoming.transform.position.z, 3);
	}

	[Fact]
	public void RestartShownOnlyAfterACrashGivesAFreshGame()
	{
		TrainMovement train = Game();
		// Before a crash the restart button is hidden, so this changes nothing and the same train
		// remains.
		Scenes.Command("restart");
		Assert.Same(train, Find<TrainMovement>());
		train = Crash();
		Scenes.Command("restart");
		TrainMovement fresh = Find<TrainMovement>();
		Assert.NotSame(train, fresh);
		Assert.DoesNotContain(train.gameObject, Tagged("Untagged"));
		Scenes.Command("1");
		Assert.Equal(1, fresh.levelSpawner.GetComponent<GameManager>().Level);
		Assert.Equal("coins: 0", fresh.coinText.text);
		Assert.False(fresh.isDead);
		// The fresh train starts again at z 0 with level 1 and no coins.
		Assert.Equal(0, fresh.transform.position.z);
	}

	[Fact]
	public void MenuButtonLoadsTheMenu()
	{
		Crash();
		Scenes.Command("menu");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.NotNull(Find<IntroTrain>());
	}
}
