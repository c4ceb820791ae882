/*
 * Pause toggles between stopped and running by setting Time.timeScale to 0 or 1 and flipping the
 * global paused flag along with moving and stoped.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {

	public Transform spawnPosition;
	public bool moving;
	public bool stoped;
	public int positioBoxX;
	public int sizeX;
	public int sizeY;
	public float timeScale = 1.0f;
	public int speed = 9;
	public int pauseSizeX = 50;
	public int pauseSizeY = 37;
	public int buttonSizeX = 50;
	public int buttonSizeY = 37;
 	private string popupMessage;
	private float popupTime;
	private float popupDuration;
	
	void Start() {
		sizeX = 110;
		sizeY = Screen.height;
		positioBoxX = -sizeX;
		
		timeScale = 1f;
		Time.timeScale = timeScale;
	}
	
	public void Pause() {
		// Reads stoped before flipping it: starting from false, it stops time and becomes true.
		if (stoped) {
			timeScale = 1f;
			Time.timeScale = timeScale;
		}
		else{
			timeScale = 0f;
			Time.timeScale = timeScale;
		}	
		
		GameStatus.paused = !GameStatus.paused;
		moving = !moving;	
		stoped = !stoped;
	}
}
