/*
 * Shows the current objectives on the first frame; attack or horizontal input hides them, which
 * loads Level.
 */
using UnityEngine;

public class ObjectivesSceneManager : MonoBehaviour {

	private bool show;
	private bool start = true;

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {
		if (start) {
			if (ObjectivesManager.Instance.current.Count > 0) {
				ObjectivesManagerGUI.ShowCurrentObjectives();
			}
			show = true;
			start = false;
		}

		if (Input.GetButtonDown("Attack") || Input.GetButtonDown("Horizontal")) {
			ObjectivesManagerGUI.HideCurrentObjectives();
		}

		// Checked from the first frame on, so Level loads once the flag reads false.
		if (show && !ObjectivesManagerGUI.showCurrentObjectives) {
			Application.LoadLevel("Level");
		}
	}
}
