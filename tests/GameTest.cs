/*
 * Base for the xUnit tests that drive the game through the stubbed engine. xUnit makes a new
 * instance for each test, so the constructor puts the static state shared by the game and the
 * stubs back to known values, and the assembly attribute runs tests one at a time because they all
 * share that state. Tests load a scene, send commands, run frames with Until and read objects back
 * by name.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the scenes that example/ builds, on fresh saved settings, through its commands.
public abstract class GameTest
{
	protected GameTest()
	{
		GameObject facebook = GameObject.Find("FacebookObject");
		if (facebook != null) UnityEngine.Object.Destroy(facebook);
		// Each test gets a fresh file, so saved settings never carry over from one test to the
		// next, and setting the path also drops the cached values.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
		Environment.SetEnvironmentVariable("FB_USER_ID", null);
		Environment.SetEnvironmentVariable("FB_USER_NAME", null);
		Application.platform = RuntimePlatform.LinuxPlayer;
		Screen.width = 800;
		Time.timeScale = 1;
		Engine.quit = false;
		Input.ResetInputAxes();
		UnityEngine.Random.seed = 1;
		ScoreManager.score = 0;
		ObjectivesManagerGUI.showCurrentObjectives = ObjectivesManagerGUI.showCompletedObjectives = false;
		ObjectivesManagerGUI.soundEnabled = true;
		Scenes.Register();
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands) Program.Command(command);
	}

	protected static void Load(string scene)
	{
		Engine.Load(scene);
		Engine.Frame();
	}

	// From the main menu through the objectives and the first run's hint into the level.
	protected static void Play()
	{
		Load("MainMenu");
		Do("click start", "press Attack", "press Return");
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	protected static string Text(string name) { return Find<TextMesh>(name).text; }
	protected static string Sprite(string name) { return Find<SpriteRenderer>(name).sprite.name; }
	protected static float X(string name) { return Find(name).transform.position.x; }
	protected static float Y(string name) { return Find(name).transform.position.y; }
	protected static PlayerControls Player { get { return Find<PlayerControls>("player"); } }
	protected static ObjectivesManager Manager { get { return Find<ObjectivesManager>("ObjectivesManager"); } }
	protected static ObjectivesController Controller { get { return ObjectivesController.Instance; } }

	protected static float Progress(string key)
	{
		return Manager.current.Find(a => a.Key == key).currentProgress;
	}

	// Runs frames until the condition holds, at most the given number.
	protected static bool Until(Func<bool> condition, int frames = 3000)
	{
		while (!condition() && frames-- > 0) Engine.Frame();
		// Frames are counted down after each failed check, so frames = 2 runs at most two frames
		// and 0 runs none. The condition is checked once more to give the result.
		return condition();
	}
}
