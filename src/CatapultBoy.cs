/*
 * Runs an enemy that walks in to shootPositionX, throws one rock at the player and walks back out
 * the side it came from. Update drives the Enter, Shoot, Wait and Leave states after FacePlayer
 * aims the arm and rock spawn at the player, and the Shoot coroutine moves on to Leave by its own
 * timers. Hit scores once and starts Die, which sets remainingBlinkTime; while that is positive
 * Update only counts it down, so the enemy freezes, blinks and is destroyed after one second.
 */
using UnityEngine;
using System.Collections;

public class CatapultBoy : MonoBehaviour {

	private enum Status {Enter, Shoot, Wait, Leave}
	public int points = 100;
	public float shootForce = 500f;
	public float movementSpeed = 6f;
	public Color color;
	public float shootPositionX;
	public Rigidbody2D rock;
	public Transform rockPosition;
	public Transform arm;
	public Transform rubberBand;
	public Transform player;
	private float startPositionX;
	private int direction;
	private Status status;
	private float screenLimit;
	private Animator animator;
	private string animationClip;
	public float blinkTime = 1f;
	private float remainingBlinkTime;
	public AudioSource hitAudio;
	public AudioSource audio;
	public AudioSource inAudio;

	void Start() {
		animator = GetComponent<Animator>();
		renderer.material.color = color;

		startPositionX = transform.position.x;
		// Walk direction points toward the shoot point, e.g. a start at x 9 with shootPositionX 2
		// gives -1.
		direction = startPositionX > shootPositionX ? -1 : 1;
		status = Status.Enter;

		screenLimit = Utils.ScreenLimit();

		if (PlayerPrefsX.GetBool("effects")) {
			inAudio.Play();
		}
	}

	void Update() {
		if (Blinking()) {
			remainingBlinkTime -= Time.deltaTime;
			// Removing the Animator stops the current clip, and the null check below then skips
			// Play on later frames.
			Destroy(animator);
			return;
		}

		FacePlayer();

		switch (status) {
		case Status.Enter: 
				animationClip = "CatapultBoyWalking";
				Enter();
				break;
		case Status.Shoot:
				// Shoot sets status to Wait before its first yield, so the coroutine is started
				// only once.
				StartCoroutine("Shoot");
				break;
		case Status.Wait: 
				if (animationClip == "CatapultBoyWalking") {
					animationClip = "CatapultBoyStoped";
				}
				break;
		case Status.Leave: 
				animationClip = "CatapultBoyWalking";
				Leave();
				break;
		}

		if (animator != null) {
			animator.Play(animationClip);
		}
	}

	private void FacePlayer() {
		AdjustCharacterDirection();
		
		if (!Blinking()) {
			rockPosition.LookAt(player.position);
			float angle = Vector2.Angle(player.position - arm.position, Vector2.up);
			arm.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
		}
	}

	private void Enter() {
		SetDirection(-direction);
		// Keeps walking until it reaches or passes shootPositionX from its own side, then switches
		// to Shoot.
		bool moveRight = direction > 0 && transform.position.x < shootPositionX;
		bool moveLeft = direction < 0 && transform.position.x > shootPositionX;
		bool hasntEntered = moveLeft || moveRight;

		if (hasntEntered) {
			transform.Translate(Vector2.right * movementSpeed * direction * Time.deltaTime);
		} else {
			status = Status.Shoot;
		}
	}

	private void Leave() {
		SetDirection(direction);
		transform.Translate(Vector2.right * movementSpeed * -direction * Time.deltaTime);

		bool leftScreenArea = transform.position.x > screenLimit || transform.position.x < -screenLimit;

		if (leftScreenArea) {
			ObjectivesController.Instance.CatapultBoyEscaped();
			Destroy(this.gameObject);
		}
	}

	IEnumerator Shoot() {
		status = Status.Wait;
		yield return new WaitForSeconds(1f);

		// A boy hit during the first wait throws nothing but still switches to Leave after the
		// second wait.
		if (!Blinking()) {

			if (PlayerPrefsX.GetBool("effects")) {
				audio.Play();
			}

			animationClip = "CatapultBoyShoot";
			Rigidbody2D newRock = Instantiate(rock, rockPosition.position, transform.rotation) as Rigidbody2D;
			newRock.AddForce(rockPosition.forward * shootForce);
		}

		yield return new WaitForSeconds(1f);
		status = Status.Leave;
	}

	public bool Blinking() {
		return remainingBlinkTime > 0f;
	}

	private void Blink() {
		renderer.enabled = !renderer.enabled;
		arm.renderer.enabled = renderer.enabled;
		rubberBand.renderer.enabled = renderer.enabled;
		
		if (!Blinking()) {
			CancelInvoke("Blink");
			ApplyAlpha(1f);
			renderer.enabled = true;
		}
	}
	
	private void ApplyAlpha(float alpha) {
		Color currentColor = renderer.material.color;
		Color armColor = arm.renderer.material.color;
		Color rubberBandColor = GameObject.Find("catapult_boy_rubber_band").renderer.material.color;
		currentColor.a = alpha;
		armColor.a = alpha;
		rubberBandColor.a = alpha;
		renderer.material.color = currentColor;
		arm.renderer.material.color = armColor;
		GameObject.Find("catapult_boy_rubber_band").renderer.material.color = rubberBandColor;
	}
	
	IEnumerator Die() {
		ApplyAlpha(0.5f);
		remainingBlinkTime = blinkTime;
		// Blink toggles visibility every 0.1 s until blinkTime runs out, while the object itself
		// is destroyed after one second.
		InvokeRepeating("Blink", 0.0f, 0.1f);
		yield return new WaitForSeconds(1f);
		Destroy(gameObject);
	}

	private void Hit() {

		if (PlayerPrefsX.GetBool("effects")) {
			hitAudio.Play();
			inAudio.Stop();
		}

		// A hit while already blinking plays the sound but scores nothing again.
		if (!Blinking()) {
			ScoreManager.AddScore(this.points);
			ObjectivesController.Instance.AddCatapultBoys(1);
			ObjectivesController.Instance.CatapultBoyEscaped();
		}

		this.StartCoroutine(Die());
	}

	private void SetDirection(int direction) {
		Vector2 theScale = transform.localScale;
		theScale.x = direction;
		transform.localScale = theScale;
	}

	/// <summary>
	/// Both branches give -1 when the player is to the right and 1 when to the left; they differ
	/// only when the x positions are equal.
	/// </summary>
	private void AdjustCharacterDirection() {
		if (direction < 0) {
			if (player.transform.position.x > transform.position.x) {
				SetDirection( -1);
			} else {
				SetDirection(1);
			}
		} else {
			if (player.transform.position.x < transform.position.x) {
				SetDirection(1);
			} else {
				SetDirection(-1);
			}
		}
	}
}
