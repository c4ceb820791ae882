/*
 * Shows a five-entry leaderboard. On start it asks Request to fetch scores, then copies the five
 * name and score strings cached in PlayerPrefs into the text meshes.
 */
using UnityEngine;

public class Ranking : MonoBehaviour {
	public Request request;

	public TextMesh FirstScore;
	public TextMesh FirstName;

	public TextMesh SecondScore;
	public TextMesh SecondName;

	public TextMesh ThirdScore;
	public TextMesh ThirdName;

	public TextMesh FourthScore;
	public TextMesh FourthName;

	public TextMesh FifthScore;
	public TextMesh FifthName;

	void Start () {
		request.Get();
		// Get returns before the download completes, so this pass shows values cached earlier.
		// Request later sends GetLeaderScore to its own GameObject, which refreshes the display.
		GetLeaderScore();
	}

	public void GetLeaderScore () {
		
		FirstScore.text = PlayerPrefs.GetString("firstScore");
		FirstName.text = PlayerPrefs.GetString("firstName");

		SecondScore.text = PlayerPrefs.GetString("secondScore");
		SecondName.text = PlayerPrefs.GetString("secondName");

		ThirdScore.text = PlayerPrefs.GetString("thirdScore");
		ThirdName.text = PlayerPrefs.GetString("thirdName");

		FourthScore.text = PlayerPrefs.GetString("fourthScore");
		FourthName.text = PlayerPrefs.GetString("fourthName");
		
		FifthScore.text = PlayerPrefs.GetString("fifthScore");
		FifthName.text = PlayerPrefs.GetString("fifthName");		
	}
}
