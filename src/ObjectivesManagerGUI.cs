/*
 * Draws the objectives UI on every OnGUI pass: a banner for the manager's objectiveEarned, plus
 * either of two windows switched by static flags that any code can set. The banner runs a
 * countdown that starts at displayTime, plays the sound once and clears objectiveEarned when it
 * runs out. Both windows share windowRect and one body routine that lists Achievement rows in a
 * scroll view and closes through the hide delegate passed to it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectivesManagerGUI : MonoBehaviour {

	public GUISkin skin;
	public ObjectivesManager manager;

	public GUIStyle earnedStyle;
	public GUIStyle notEarnedStyle;

	public AudioClip earnedSound;
	public static bool soundEnabled = true;

	private float countdown;
	public float displayTime = 5f;

	private Rect windowRect;
	private Vector2 scrollPosition = Vector2.zero;

	public static bool showCurrentObjectives;
	public static bool showCompletedObjectives;

	public static void ShowCurrentObjectives(){
		showCurrentObjectives = true;
	}
	public static void HideCurrentObjectives(){
		showCurrentObjectives = false;
	}
	public static void ShowCompletedObjectives(){
		showCompletedObjectives = true;
	}
	public static void HideCompletedObjectives(){
		showCompletedObjectives = false;
	}

	void OnGUI() {
		GUI.skin = skin;
		ScreenUtils.AutoResize();
		if(manager.objectiveEarned != null && manager.objectiveEarned.Earned)
		{		
			drawEarnedObjective();
		}
 
 		if(showCurrentObjectives)
		{
			drawCurrentObjectives();
		}

		if(showCompletedObjectives)
		{
			drawCompletedObjectives();
		}
	}
	
	void drawEarnedObjective() 
	{
		// A countdown at or below zero means no banner is running, so this starts one; it stays at
		// or below zero when the banner ends, so the next earned objective starts afresh.
		if(countdown <= 0)
		{
			countdown = displayTime;
			playObjectiveEarnedSound();
		}

		// OnGUI runs for several events a frame; time is counted on the repaint alone.
		if(Event.current.type == EventType.Repaint)
			countdown -= Time.deltaTime;

		float width = 500;
		Rect objRect = new Rect((ScreenUtils.width - width) / 2, ScreenUtils.height - 100, width, 75);
		manager.objectiveEarned.OnGUI(objRect, earnedStyle, notEarnedStyle);

		if(countdown <= 0)
		{
			manager.objectiveEarned = null;
		}
	}

	private void drawCurrentObjectives()
	{
		// Adds 20 pixels for the scroll bar once there are more than four objectives; the height
		// shows at most four 80-pixel rows, so 2 objectives give 240 and 6 give 400.
		int width = 530 + (manager.simultaneousObjectives > 4 ? 20 : 0);
		int height = 80 + Mathf.Clamp(manager.simultaneousObjectives,1,4) * 80;
		windowRect = new Rect((ScreenUtils.width - width)/2f, (ScreenUtils.height - height)/2f, width, height);
		windowRect = GUI.Window(0, windowRect, mountCurrentObjectivesWindow, "Current Objectives");
	}

	private void drawCompletedObjectives()
	{
		int width = 550;
		int height = 480;
		windowRect = new Rect((ScreenUtils.width-width)/2f, (ScreenUtils.height-height)/2f, width, height);
		windowRect = GUI.Window(0, windowRect, mountCompletedObjectivesWindow, "Completed Objectives");
	}

	private void mountCurrentObjectivesWindow(int windowID)
	{
		mountObjectivesWindow(manager.current, () => ObjectivesManagerGUI.HideCurrentObjectives());
	}

	private void mountCompletedObjectivesWindow(int windowID)
	{
		mountObjectivesWindow(manager.completed, () => ObjectivesManagerGUI.HideCompletedObjectives());
	}

	private delegate void HideMethod();

	private void mountObjectivesWindow(List<Achievement> objectives, HideMethod hideMethod)
	{
		float y = 5;
		float width = 500;
		// Leaves 80 pixels for the title bar and Close button; the content height is Count times
		// 80, so the view scrolls once the rows exceed the visible area.
		float height = windowRect.height - 80;
		scrollPosition = GUI.BeginScrollView(new Rect (10, 25, width + 25, height), scrollPosition, new Rect(0, 0, width, objectives.Count * 80));
		
		foreach(Achievement a in objectives)
		{
			Rect rect = new Rect(5, y, width, 75);
			a.OnGUI(rect, earnedStyle, notEarnedStyle);
			y += 80;
		}
		
		GUI.EndScrollView();

		if(GUI.Button(new Rect(windowRect.width - 110, windowRect.height - 40, 100, 25), "Close"))
		{
			hideMethod();
		}
	}

	private void playObjectiveEarnedSound()
	{
		if(soundEnabled)
			AudioSource.PlayClipAtPoint(earnedSound, Camera.main.transform.position);
	}
}
