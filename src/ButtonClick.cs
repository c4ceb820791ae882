/*
 * Makes one clickable sprite act as a menu or in-game button, chosen by its action field. Clicks
 * arrive through OnMouseDown, which either changes scene, flips a saved music or effects setting
 * and swaps the sprite to match, or hands off to the pause, Facebook or objectives code.
 */
using UnityEngine;

public class ButtonClick : MonoBehaviour {
	
	public enum ItemAction{
		Start, Exit, FacebookShare, Sound, Effects, Pause, CompletedObjectives, Objectives, Scores
	}
	public ItemAction action = ItemAction.Exit;
	public PauseButton pauseButton;
	public FacebookManager facebookManager;
	public GameOver gameOver;
	public Sprite enabled, disabled;

	/// <summary>
	/// Sprites are restored from saved settings only on objects named exactly music or effects, so
	/// a renamed toggle keeps whatever sprite it was built with.
	/// </summary>
	void Start(){
		gameOver = FindObjectOfType(typeof(GameOver)) as GameOver;

		if(PlayerPrefsX.GetBool("music") && name == "music"){
			GetComponent<SpriteRenderer>().sprite = enabled;
		} 
		else if(!PlayerPrefsX.GetBool("music") && name == "music"){
			GetComponent<SpriteRenderer>().sprite = disabled;
		}

		if(PlayerPrefsX.GetBool("effects") && name == "effects"){
			GetComponent<SpriteRenderer>().sprite = enabled;
		} 
		else if(!PlayerPrefsX.GetBool("effects") && name == "effects"){
			GetComponent<SpriteRenderer>().sprite = disabled;
		}
	}

	void OnMouseDown(){
		switch(action){
			case ItemAction.Start:{
				// Score and pause are cleared before loading so the new game neither starts paused
				// nor carries the last score.
				ScoreManager.score = 0;
				GameStatus.paused = false;
				Application.LoadLevel("Objectives");
				
				break;
			} case ItemAction.Sound:{
				// Flips the stored flag, then reads it back to pick the matching sprite.
				PlayerPrefsX.SetBool("music", !PlayerPrefsX.GetBool("music"));
				GetComponent<SpriteRenderer>().sprite = PlayerPrefsX.GetBool("music")? enabled : disabled;
				break;
			} case ItemAction.Effects:{
				PlayerPrefsX.SetBool("effects", !PlayerPrefsX.GetBool("effects"));
				GetComponent<SpriteRenderer>().sprite = PlayerPrefsX.GetBool("effects")? enabled : disabled;
				// Keeps the objectives screen's sound flag in step with the saved effects setting.
				ObjectivesManagerGUI.soundEnabled = PlayerPrefsX.GetBool("effects");
				break;
			} case ItemAction.Pause:{
				pauseButton.Pause();
				break;
			} case ItemAction.Exit:{
				Application.Quit();
				break;
			} case ItemAction.FacebookShare:{
				facebookManager.CallFBFeed();
				break;
			} case ItemAction.CompletedObjectives:{
				ObjectivesManagerGUI.ShowCompletedObjectives();
				break;
			} case ItemAction.Objectives:{
				ObjectivesManagerGUI.ShowCurrentObjectives();
				break;
			} case ItemAction.Scores:{
				Application.LoadLevel("Ranking");
				break;
			}
		}
	}

	/// <summary>
	/// Escape pauses as well, but only on the button whose action is Pause.
	/// </summary>
	void Update () {
		if (action == ItemAction.Pause) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				pauseButton.Pause();
			}
		}
	}
}
