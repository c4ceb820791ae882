/*
 * Moves a projectile sideways along the owning player's attack direction and flips its sprite
 * every 0.2 seconds. On any trigger contact it sends Hit to the other object and removes itself.
 */
using UnityEngine;

public class Projectile : MonoBehaviour {

	public PlayerControls player;

	float countdown;
	float direction;

	void Start()
	{
	}

	void Update()
	{
		countdown = countdown - Time.deltaTime;
		// Countdown starts at 0, so the sprite flips on the very first frame.
		if(countdown <= 0) {
			countdown = 0.2f;

			Vector3 scale = transform.localScale;
			scale.x *= -1;
			transform.localScale = scale;
		}

		direction = player.directionWhenAttack * 1.5f;
		// While player.OnSpecial() is true, the projectile holds its position.
		if(!player.OnSpecial())
		{
			direction = direction * player.speed * Time.deltaTime;
			transform.Translate(new Vector2(direction,0));
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		other.SendMessage("Hit", SendMessageOptions.DontRequireReceiver);
		// Lowers the player's count of live projectiles before the object is destroyed.
		player.projectiles -= 1;
		Destroy(gameObject);
	}

}
