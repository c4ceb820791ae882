/*
 * Keeps a global score total, forwards each addition to the objectives tracker, and draws the
 * total centered at the top of the screen.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {

    public static int score = 0;

    public GUIStyle style;

    public static void AddScore(int amount) {
        score += amount;
        ObjectivesController.Instance.AddPoints(amount);
    }

    void OnGUI () {
        GUI.Label(new Rect(Screen.width/2 - 150, 10, 300, 40), "Score: " + score, style);
    }
}
