/*
 * Fades the arrow to 30% opacity and places it two units inside Utils.ScreenLimit, on the negative
 * side for Left.
 */
using UnityEngine;

public class ArrowButton : MonoBehaviour {

	public Direction direction;

	// Use this for initialization
	void Start () {
		Color color = renderer.material.color;
		color.a = 0.3f;
		renderer.material.color = color;

		Vector2 position = transform.position;
		position.x = Utils.ScreenLimit() - 2f;

		if (direction == Direction.Left) {
			position.x *= -1;
		}
		transform.position = position;
	}
	
}
