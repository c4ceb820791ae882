/*
 * Spawns a catapult boy just off a random screen side, first after 7 seconds, then sooner as the
 * score grows.
 */
using UnityEngine;

public class CatapultBoySpawner : MonoBehaviour {

	public CatapultBoy catapultBoy;
	public Transform spawnPosition;
	public Transform player;

	private float countdown = 7f;
	private float screenLimit;

	// Use this for initialization
	void Start () {
		screenLimit = Utils.ScreenLimit();
	}
	
	// Update is called once per frame
	void Update () {
		countdown -= Time.deltaTime;
		
		if (countdown <= 0f) {
			Spawn();
			// The next wait is 7–9 seconds minus score/200, capped at 7; a score of 600 gives 4–6
			// seconds.
			countdown = Random.Range(7f, 9f) - Mathf.Clamp(ScoreManager.score / 200f, 0f, 7f);
		}
	}

	void Spawn() {
		Vector2 position = spawnPosition.position;
		Direction direction = Mathf.RoundToInt(Random.value) > 0 ? Direction.Left : Direction.Right;
		float shootPosition = Random.Range(0f, screenLimit - 1f);

		// Spawns one unit past the limit and shoots from a random point on that same side.
		position.x = screenLimit + 1f;

		if (direction == Direction.Left) {
			position.x *= -1;
			shootPosition *= -1;
		}

		CatapultBoy newCatapultBoy = Instantiate(catapultBoy, position, transform.rotation) as CatapultBoy;
		newCatapultBoy.player = player; 
		newCatapultBoy.shootPositionX = shootPosition;
	}
}
