/*
 * Shows the controls hint until it is dismissed: Start loads a saved flag, OnGUI pauses time and
 * draws a centered window while the flag is set, and Hide, reached by key or the OK button,
 * resumes time and saves the flag off.
 */
using UnityEngine;
using System;

public class Hint : MonoBehaviour {

	public GUISkin skin;
	public bool show = true;

	void Start () {
		// A missing key defaults to 1, so the hint appears on the first run.
		show = PlayerPrefs.GetInt ("hint", 1) == 1;
	}

	void Update () {
		if (show) {
			if (Input.GetKey (KeyCode.Return) || Input.GetKey (KeyCode.Space)) {
				Hide ();
			}
		}
	}

	void OnGUI () {
		if (show) {
			// Update and OnGUI still run at timeScale 0, so the keys and the button can still
			// close the dialog.
			Time.timeScale = 0;
			GUI.skin = skin;
			ScreenUtils.AutoResize ();

			int width = 400;
			int high = 120;
			Rect position = new Rect ((ScreenUtils.width - width) / 2f, (ScreenUtils.height - high) / 2f, width, high);
			position = GUI.Window (0, position, MountHintWindow, "Hint");
		}
	}

	void Hide () {
		Time.timeScale = 1;
		show = false;
		PlayerPrefs.SetInt ("hint", 0);
		PlayerPrefs.Save ();
	}

	void MountHintWindow (int windowID) {
		String text = string.Empty;
		if (Utils.Mobile ()) {
			text = "Touch the arrow buttons to move the Pigeon and touch any other place of the screen to shoot on the targets.";
		} else {
			text = "Press the arrow keys to move the Pigeon and the Down or Space key to shoot on the targets.";
		}
		GUI.Label (new Rect (10, 30, 380, 150), text);
		if (GUI.Button (new Rect (150, 80, 100, 30), "OK")) {
			Hide ();
		}
	}
}
