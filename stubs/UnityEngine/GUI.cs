// Stand-in for the Unity engine's immediate GUI (it can't be had here): it draws nothing, but keeps
// what each frame shows for the host to print, and GUI.Button answers the host's click.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle { }

	public class GUISkin : Object { }

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public enum EventType { Layout, Repaint }

	// The host runs OnGUI once a frame, as its repaint.
	public class Event
	{
		public static Event current = new Event();
		public EventType type = EventType.Repaint;
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin;
		public static Matrix4x4 matrix;

		// What the last frame showed: labels, [buttons], window titles and <textures>.
		public static List<string> shown = new List<string>();
		internal static List<string> drawing = new List<string>();
		internal static string clicked;

		public static void Label(Rect position, string text) { drawing.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { drawing.Add(text); }

		public static bool Button(Rect position, string text)
		{
			drawing.Add("[" + text + "]");
			return text == clicked;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			drawing.Add(text + ":");
			func(id);
			return clientRect;
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { drawing.Add("<" + image.name + ">"); }

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }

		public static void EndScrollView() { }
	}
}
