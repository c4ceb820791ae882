/*
 * Drops a heart at a random x every 20–40 seconds of game time.
 */
using UnityEngine;

public class HeartSpawner : MonoBehaviour {

	public Transform heart;
	public Transform spawnPosition;
	public float countdown;
	private float screenLimit;

	// Use this for initialization
	void Start () {
		screenLimit = Utils.ScreenLimit() - 1;
		countdown = Random.Range(20f, 40f);
	}
	
	// Update is called once per frame
	void Update () {
		countdown -= Time.deltaTime;

		if (countdown <= 0f) {
			Spawn();
			 countdown = Random.Range(20f, 40f);
		} 
	}

	void Spawn() {
		Vector2 position = spawnPosition.position;
		// With ScreenLimit 9 the limit here is 8, so x falls between -5 and 8.
		position.x = Random.Range(-screenLimit + 3, screenLimit);
		Instantiate(heart, position, transform.rotation);
	}
}
