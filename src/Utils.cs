using UnityEngine;

public class Utils {

	// World x of the screen's right edge, as the main camera sees it.
	public static float ScreenLimit() {
		Camera camera = Camera.main;
		return camera.transform.position.x + camera.orthographicSize * Screen.width / Screen.height;
	}

	public static bool Mobile() {
		return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
	}
}
