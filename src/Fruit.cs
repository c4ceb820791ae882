/*
 * When a Player-tagged collider enters, counts a special fruit, sends it Special and disappears.
 */
using UnityEngine;

public class Fruit : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag == "Player") {
			ObjectivesController.Instance.AddSpecialFruits(1);
			other.SendMessage("Special");
			Destroy(this.gameObject);
		}
	}

}
