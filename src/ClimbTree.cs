/*
 * Sits at the left screen limit at spawnPosition's height and sends ClimbTree to any Cat-tagged
 * collider entering its trigger.
 */
using UnityEngine;

public class ClimbTree : MonoBehaviour {

	private float screenLimit;
	public Transform spawnPosition;

	// Use this for initialization
	void Start () {
		screenLimit = Utils.ScreenLimit();
		Vector2 newPosition = spawnPosition.position;
		newPosition.x = -screenLimit;
		transform.position = newPosition;
	}

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Cat") {
			other.SendMessage("ClimbTree");
		}
	}
}
