/*
 * On a Player-tagged contact, counts a heart, sends IncreaseLife and disappears.
 */
using UnityEngine;

public class Heart : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Player") {
			ObjectivesController.Instance.AddHearts(1);
			other.SendMessage("IncreaseLife");
			Destroy(gameObject);
		}
	}
}
