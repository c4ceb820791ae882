/*
 * One objective: its key, the text shown for it and its progress towards the target. Once earned its
 * progress no longer changes; AddProgress and SetProgress return true only on the call that earns it.
 */
using UnityEngine;

[System.Serializable]
public class Achievement {

	public string Key;
	public string description;
	public float targetProgress;
	public float currentProgress;
	public bool saveBeforeEarn;

	public bool Earned {
		get {
			return currentProgress >= targetProgress;
		}
	}

	public bool AddProgress(float amount) {
		return SetProgress(currentProgress + amount);
	}

	public bool SetProgress(float amount) {
		if (Earned) {
			return false;
		}
		currentProgress = amount;
		return Earned;
	}

	public void OnGUI(Rect rect, GUIStyle earnedStyle, GUIStyle notEarnedStyle) {
		GUI.Label(rect, description + " (" + currentProgress + "/" + targetProgress + ")", Earned ? earnedStyle : notEarnedStyle);
	}
}
