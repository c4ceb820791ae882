// The start: it does the engine's part for the game's scripts on the stand-in engine. It registers
// the scenes, loads the main menu and plays from commands read one a line (see README):
//   frames N | hold NAME | release NAME | press NAME | click NAME | touch X Y | show
// An argument sets the platform, for instance --platform Android.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		int at = Array.IndexOf(args, "--platform");
		if (at >= 0) Application.platform = Enum.Parse<RuntimePlatform>(args[at + 1]);
		Scenes.Register();
		Engine.Load("MainMenu");
		Engine.Frame();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			try { Command(line); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
		PlayerPrefs.Save();
	}

	public static void Command(string line)
	{
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return;
		switch (word[0])
		{
			case "frames":
				for (int i = int.Parse(word[1]); i > 0 && !Engine.quit; i--) Engine.Frame();
				break;
			case "hold":
				Input.Hold(word[1]);
				break;
			case "release":
				Input.Release(word[1]);
				break;
			case "press":
				Input.Hold(word[1]);
				Engine.Frame();
				Input.Release(word[1]);
				break;
			case "click":
				Engine.Click(string.Join(" ", word, 1, word.Length - 1));
				Engine.Frame();
				break;
			case "touch":
				var position = new Vector2(float.Parse(word[1], CultureInfo.InvariantCulture), float.Parse(word[2], CultureInfo.InvariantCulture));
				Input.touches = new[] { new Touch { position = position, phase = TouchPhase.Began } };
				Engine.Frame();
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("commands: frames N, hold NAME, release NAME, press NAME, click NAME, touch X Y, show");
				break;
		}
	}

	// The scene's name, each active object with its position, text, sprite and the sounds it plays,
	// then what the GUI drew in the last frame.
	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (GameObject g in Engine.Objects)
		{
			Vector3 p = g.transform.position;
			string line = string.Format(CultureInfo.InvariantCulture, "  {0} ({1:0.##}, {2:0.##})", g.name, p.x, p.y);
			TextMesh text = g.GetComponent<TextMesh>();
			if (text != null) line += " text \"" + text.text + "\"";
			SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
			if (sprite != null && sprite.enabled) line += " sprite " + sprite.sprite.name;
			foreach (AudioSource audio in g.GetComponents<AudioSource>())
				if (audio.isPlaying) line += " playing " + audio.clip.name;
			Console.WriteLine(line);
		}
		foreach (string shown in GUI.shown) Console.WriteLine("  gui " + shown);
	}
}
