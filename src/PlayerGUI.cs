/*
 * Draws one heart per life beyond the first, 50 pixels apart, starting at x 10.
 */
using UnityEngine;

public class PlayerGUI : MonoBehaviour {

	public PlayerControls playerControls;
	public Texture heart;

	void OnGUI() {
		if (playerControls.life > 1) {
			for (int i = 2; i <= playerControls.life; i++) {		
				GUI.DrawTexture(new Rect(10 + (i * 50 - 100), 10, 40, 40), heart, ScaleMode.ScaleToFit, true);	
			}
		}
	}
}
