/*
 * Spins a rock 10 degrees per frame and removes it above y = 7. When it touches the Player it
 * records the death type and sends Hit.
 */
using UnityEngine;

public class Rock : MonoBehaviour {

	private float screenHeight = 7f;
	
	void Start () {
		
	}

	void Update () {
		transform.Rotate(new Vector3(0f, 0f, 10f));

		if(transform.position.y > screenHeight)
		{
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "Player")
		{
			GameOver.deathType = "catapultBoy";
			other.SendMessage("Hit", SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}
	}
}
