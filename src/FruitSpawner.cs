/*
 * Drops a fruit 3.5 units in from the left screen limit, at spawnPosition's height, every 40–60
 * seconds.
 */
using UnityEngine;

public class FruitSpawner : MonoBehaviour {

	public Transform fruit;
	public Transform spawnPosition;
	private float countdown;
	private float screenLimit;

	// Use this for initialization
	void Start () {
		countdown = Random.Range(40f, 60f);
		screenLimit = Utils.ScreenLimit();
	}
	
	// Update is called once per frame
	void Update () {
		// Time.deltaTime is zero while Time.timeScale is zero, so the countdown stops while
		// paused.
		countdown -= Time.deltaTime;
		
		if (countdown <= 0f) {
			Spawn();
			countdown = Random.Range(40f, 60f);
		}
	}

	void Spawn() {
		Vector2 position = spawnPosition.position;
		position.x = -screenLimit + 3.5f;
		Instantiate(fruit, position, transform.rotation);
	}
}
