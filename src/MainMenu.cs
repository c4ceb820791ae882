/*
 * Starts Facebook setup, shows the record, clears the pause flag and hides exit on the web player,
 * then each frame syncs the music and quits on Escape.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public TextMesh record;
	
	public GUIStyle FacebookStyle;
	public GUIStyle StartStyle;
	public GUIStyle ExitStyle;
	public FacebookManager facebookManager;
	public int buttonSizeX = 50;
	public int buttonSizeY = 37;
	
	void Start () {
		
		facebookManager.CallFBInit();

		record.text = PlayerPrefs.GetInt("record").ToString();
		
		// The flag is static and survives scene loads.
		GameStatus.paused = false;

		if (Application.isWebPlayer) {
			GameObject exit = GameObject.Find("exit");
			exit.SetActive(false);
		}
	}
	
	void Update () {
		if (PlayerPrefsX.GetBool("music")) {
			if (!audio.isPlaying) {
				audio.Play();
			}
		} else {
			audio.Stop();
		}

		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}
}
