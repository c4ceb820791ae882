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
		if(countdown <= 0) {
			countdown = 0.2f;

			Vector3 temp = transform.localScale;
			temp.x *= -1;
			transform.localScale = temp;
		}

		direction = player.directionWhenAttack * 1.5f;
		if(!player.OnSpecial())
		{
			direction = direction * player.speed * Time.deltaTime;
			transform.Translate(new Vector2(direction,0));
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		other.SendMessage("Hit", SendMessageOptions.DontRequireReceiver);
		player.projectiles -= 1;
		Destroy(gameObject);
	}

}
