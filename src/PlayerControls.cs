/*
 * Moves and fires for the player. Input flags come from HandleKeys or from MobileControls through
 * Move, Attack and AttackHold, and Update acts on them once and clears them at the end. A special
 * timer allows unlimited, held-down firing and ignores hits, and a blink timer runs after a
 * non-fatal hit. The scene changes to GameOver when life reaches zero.
 */
using UnityEngine;
using System.Collections;

public class PlayerControls : MonoBehaviour {
	
	// Propriedades publicas
	public Projectile projectile;
	public Transform projectilePosition;
	/// <summary>
	/// Incremented on each shot; normal attacks stop once it reaches maxProjectiles.
	/// </summary>
	public int projectiles;
	public float speed = 10f;
	public int life = 1;
	public int maxLife = 2;
	public int maxProjectiles = 1;
	public float directionWhenAttack;
	public float specialTime = 10;
	public Animator animator;

	// Propriedades privadas
	private float remainingSpecialTime; // contagem regressiva até o terminos do power :)
	private float direction;
	private float screenLimit;
	
	// botoes
	private bool moveLeft;
	private bool moveRight;
	private bool attack;
	private bool attackHold;
	public float blinkTime = 1f;
	private float remainingBlinkTime;
	public AudioSource specialSound;
	public AudioSource heartSound;
	
	// Use this for initialization
	void Start () {
		screenLimit = Utils.ScreenLimit() - 1f;
	}

	IEnumerator Die() {
		ApplyAlpha(0.5f);
		remainingBlinkTime = blinkTime;
		InvokeRepeating("Blink", 0.0f, 0.1f);
		yield return new WaitForSeconds(1f);
	}

	private void Blink() {
		renderer.enabled = !renderer.enabled;
		if (!Blinking()) {
			CancelInvoke("Blink");
			ApplyAlpha(1f);
			renderer.enabled = true;
		}
	}
	
	private void ApplyAlpha(float alpha) {
		Color currentColor = renderer.material.color;
		currentColor.a = alpha;
		renderer.material.color = currentColor;
	}
	
	// Update is called once per frame
	void Update () {
		HandleKeys();
		
		if (Blinking()) {
			remainingBlinkTime -= Time.deltaTime;
		}
		
		if (OnSpecial()) {
			animator.SetBool("power", true);
			remainingSpecialTime -= Time.deltaTime;
		} else { // Quando estiver no Zero volta tudo como era antes
			animator.SetBool("power", false);
			// Sent every frame without special, clearing the flag ObjectivesController uses for
			// special-target progress.
			ObjectivesController.Instance.SetSpecial(false);
		}
		
		if (moveRight && transform.position.x < screenLimit) {
			direction = 1.0f;
		} 
		else if(moveLeft && transform.position.x > -screenLimit) {
			direction = -1.0f;
		}
		
		// Without special, only a fresh press fires, limited by maxProjectiles; with special,
		// every frame fires while attack is held, or every frame on mobile, without limit.
		if ( (!OnSpecial() && attack) || (OnSpecial() && (attackHold || Utils.Mobile()))) {
			if (OnSpecial() || projectiles < maxProjectiles) {
				if (PlayerPrefsX.GetBool("effects")) {
					audio.Play();
				}

				projectiles++;
				Projectile newProjectile = Instantiate(projectile, projectilePosition.position, projectilePosition.rotation) as Projectile;
				newProjectile.player = this;
			}
		}
		
		// direction is ±1 only on frames with move input; otherwise last frame's step is scaled
		// again, e.g. speed 10 at 60 fps gives 1, 0.167, 0.028, so motion fades out.
		direction *= (speed * Time.deltaTime);
		transform.Translate(new Vector2(direction, 0));
		
		//resetar para o proximo click
		moveLeft = false;
		moveRight = false;
		attack = false;
		attackHold = false;
	}

	private void Hit() {
		if (OnSpecial()) return;
		
		// With 1 life this loads GameOver; with 2 it drops to 1 and blinks.
		if ( --life == 0) {
			ObjectivesController.Instance.AddDeaths();
			Application.LoadLevel("GameOver");
		} else {
			StartCoroutine(Die());
		}
	}
	
	// Vidas
	public bool Blinking() {
		return remainingBlinkTime > 0f;
	}
	
	private void IncreaseLife() {
		if (PlayerPrefsX.GetBool("effects")) {
			heartSound.Play();
		}

		if (life < maxLife) {  // Increase Life Inicio em 1 Vida
			life++;
		}
	}
	
	// Special
	private void Special() {
		// Collecting another special while one is active does not restart the timer.
		if (!OnSpecial()) {
			if (PlayerPrefsX.GetBool("effects")) {
				specialSound.Play();
			}

			remainingSpecialTime = specialTime;
			ObjectivesController.Instance.SetSpecial(true);
		}
	}
	
	// Verificando o Specil On ON
	public bool OnSpecial() {
		return remainingSpecialTime > 0f; // tempo do power
	}
	
	// Controles
	private void HandleKeys() {
		// Right wins when both are held.
		if (Input.GetButton("Right")) {
			moveRight = true;
		} else if (Input.GetButton("Left")) {
			moveLeft = true;
		}
		
		if (Input.GetButtonDown("Attack")) {
			// Stores last frame's scaled step, whose sign gives the facing.
			directionWhenAttack = direction;
			attack = true;
		} else if (Input.GetButton("Attack")) {
			attackHold = true;
		}
	}
	
	public void Move(Direction direction) {
		if (direction == Direction.Left) {
			moveLeft = true;
		} else {
			moveRight = true;
		}
	}
	
	public void Attack() {
		directionWhenAttack = direction;
		attack = true;
	}
	
	public void AttackHold() {
		attackHold = true;
	}
}
