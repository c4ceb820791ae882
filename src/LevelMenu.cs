/*
 * Syncs the music with its setting and slides the menu in while paused, and back out to x -13
 * otherwise.
 */
using UnityEngine;

public class LevelMenu : MonoBehaviour {

	public PauseButton pauseButton;
	public float screenLimit;
	
	// Inicio
	void Start () {}
	
	// Durante o jogo
	void Update () {
		screenLimit = Utils.ScreenLimit();
		Vector2 position = transform.position;
		// Botao, tamanho
		position.x = -screenLimit + 2;

		if (PlayerPrefsX.GetBool("music")) {
			if (!audio.isPlaying) {
				audio.Play();
			}
		} else {
			audio.Stop();
		}

		if (GameStatus.paused) {
			if (transform.position.x < position.x) {
				// Steps 0.5 units per frame, not per second, so it still moves while
				// Time.timeScale is zero.
				transform.Translate(Vector3.right * 0.5f);	
			}
		}else if (!GameStatus.paused) {
			if (transform.position.x > -13) {
				transform.Translate(Vector3.left * 0.5f); 
			}
		} 
	}
}
