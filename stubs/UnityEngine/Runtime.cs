// Stand-in for the Unity engine (it can't be had here): application, time, screen, input, saved
// preferences, logging, raycasts and web requests, as the game's scripts call them. The host sets
// the platform, the screen size and the input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		public static bool isWebPlayer { get { return platform == RuntimePlatform.OSXWebPlayer || platform == RuntimePlatform.WindowsWebPlayer; } }

		public static string loadedLevelName { get; internal set; }

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		public static void Quit() { Engine.quit = true; }
	}

	public static class Time
	{
		public static float timeScale = 1;

		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width = 800, height = 500;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum KeyCode { Return = 13, Escape = 27, Space = 32 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	// Buttons and keys are held and let go by name; touches last one frame.
	public static class Input
	{
		static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();

		public static Touch[] touches = new Touch[0];

		public static void Hold(string name) { held.Add(name); }
		public static void Release(string name) { held.Remove(name); }

		/// <summary>
		/// A name that is not held gives false here; Unity throws an ArgumentException for a button
		/// not set up in its input settings.
		/// </summary>
		public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return held.Contains(buttonName) && !before.Contains(buttonName); }
		public static bool GetKey(KeyCode key) { return GetButton(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return GetButtonDown(key.ToString()); }

		public static void ResetInputAxes()
		{
			held.Clear();
			before.Clear();
		}

		internal static void EndFrame()
		{
			before = new HashSet<string>(held);
			touches = new Touch[0];
		}
	}

	// Kept in a file, PLAYERPREFS or ./playerprefs.json unless the host sets path.
	public static class PlayerPrefs
	{
		static string file = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.json";
		static Dictionary<string, string> values;

		public static string path { get { return file; } set { file = value; values = null; } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
					values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
				return values;
			}
		}

		// Each value is kept behind a letter for its type: i, f or s.
		static string Get(string key, char type)
		{
			string value;
			return Values.TryGetValue(key, out value) && value[0] == type ? value.Substring(1) : null;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			string value = Get(key, 'i');
			return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key, float defaultValue = 0)
		{
			string value = Get(key, 'f');
			return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
		}

		public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }

		public static void SetInt(string key, int value) { Values[key] = "i" + value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Values[key] = "f" + value.ToString(CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { Values[key] = "s" + value; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		/// <summary>
		/// Only this call writes the file; Unity also writes the preferences when the application
		/// quits.
		/// </summary>
		public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(Values)); }
	}

	public static class Physics
	{
		// Against the 3D box colliders of the scene's active objects.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			foreach (GameObject g in Engine.Objects)
			{
				BoxCollider box = g.GetComponent<BoxCollider>();
				if (box == null) continue;
				// Boxes are taken as aligned to the world axes, whatever the object's rotation.
				// The first box hit in object order is returned rather than the nearest, and a ray
				// that starts inside a box hits it, which Unity's Raycast does not.
				Vector3 center = g.transform.position, half = Vector3.Scale(box.size, g.transform.lossyScale) * 0.5f;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] c = { center.x, center.y, center.z }, h = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
				float near = 0, far = distance;
				for (int i = 0; i < 3; i++)
				{
					if (d[i] == 0)
					{
						if (Math.Abs(o[i] - c[i]) > h[i]) near = far + 1;
						continue;
					}
					float t1 = (c[i] - h[i] - o[i]) / d[i], t2 = (c[i] + h[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near > far) continue;
				hitInfo.transform = g.transform;
				return true;
			}
			return false;
		}
	}

	// A real HTTP GET.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> answer;
		string failure;

		public WWW(string url) { answer = Fetch(url); }

		async Task<string> Fetch(string url)
		{
			using (HttpResponseMessage response = await client.GetAsync(url))
			{
				if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				return await response.Content.ReadAsStringAsync();
			}
		}

		internal void Wait()
		{
			try { answer.Wait(); }
			catch (AggregateException e) { failure = e.InnerException.Message; }
		}

		public string error { get { Wait(); return failure; } }
		public string data { get { Wait(); return answer.IsCompletedSuccessfully ? answer.Result : ""; } }
	}
}
