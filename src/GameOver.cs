/*
 * Shows the final score and the stored record, updates the record, plays the sound, hides the exit
 * button on the web player and shows the cat or the catapult boy according to deathType.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

	public TextMesh score;
	public TextMesh record;
	public Request request;
	public FacebookManager facebookManager;
	public GameObject cat;
	public GameObject catapultBoy;

	public GUIStyle FacebookShareStyle;
	public GUIStyle ReStartStyle;
	public int buttonSizeX = 50;
	public int buttonSizeY = 37;
	public string productWebPage = "http://www.game-site.example";
	public string imgToUsingInShare = "http://www.valtania.com/assets/images/pombo.png";

	public static string deathType = "cat";

	void Start () {
		score.text = ScoreManager.score.ToString();
		
		// Runs before the record is updated below, so the score is sent only when it beats the old
		// record.
		if (FB.IsLoggedIn && ScoreManager.score > PlayerPrefs.GetInt("record")) {
			request.SetScore(ScoreManager.score);
		}
		if (ScoreManager.score > PlayerPrefs.GetInt("record")) {
			PlayerPrefs.SetInt("record", ScoreManager.score);
		}
		record.text = PlayerPrefs.GetInt("record").ToString();

		if (PlayerPrefsX.GetBool("effects")) {
			audio.Play();
		}

		if (Application.isWebPlayer) {
			GameObject exit = GameObject.Find("exit");
			exit.SetActive(false);
		}

		if (deathType == "cat") {
			cat.SetActive(true);
		} else {
			catapultBoy.SetActive(true);
		}
	}
}
