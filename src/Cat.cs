/*
 * Drives one cat through a state machine advanced in Update: it runs in from the right, climbs,
 * sits on the branch, counts the player's approaches, then leaps and leaves, or is hit and falls.
 * Physics is kinematic during the climb and restored afterwards. Each way of removing the cat goes
 * through KillCat, which tells the object tagged CatSpawner so another cat can come.
 */
using UnityEngine;

public class Cat : MonoBehaviour {

    public float speed = 10f;
    public float climbSpeed = 5f;
    public float minimumAllowableDistance = 7f;
    public float jumpForce = 30f;
    private float screenLimit;
    public Color color;
    public int points;
    public Transform catSpawnPosition;
    public GameObject catSpawn; 
    public Transform player;
    public int numberOfTimesThatCanApproach;
    public int numberOfTimesApproached;
    public BoxCollider2D catCollider;

    public AudioSource hitAudio;
    public AudioSource inAudio;
    public AudioSource attackAudio;

    enum State
    {
        entering, startClimb, climbing, stopClimb, inTheBranch, attacking, dying, leaving
    }

    private State state;
    private Animator animator;
    private string animationClip;
    private bool playerAproached;

    void Start()
    {
        animator = GetComponent<Animator>();
		numberOfTimesApproached = 0;
        // The integer range excludes 10, so the cat waits for 0 to 9 approaches; at 0 it attacks
        // on its first frame on the branch.
        numberOfTimesThatCanApproach = Random.Range(0, 10);
        screenLimit = Utils.ScreenLimit();

        if (PlayerPrefsX.GetBool("effects"))
        {
            inAudio.Play();
        }
    }

    void Update()
    {
        // Default clip for every frame; states below override it before it is played at the end.
        animationClip = "CatRunning";
        switch (state)
        {
            case State.entering:
                transform.Translate(-Vector2.right * speed * Time.deltaTime);
                break;
            case State.startClimb:
                // A one-time -90° turn about z makes the local -x direction point up, so the same
                // Translate used while entering now moves the cat up the trunk.
                transform.Rotate(new Vector3(0f, 0f, -90f));
                state = State.climbing;
                break;
            case State.climbing:
                StopToClimb();
                transform.Translate(-Vector2.right * climbSpeed * Time.deltaTime);
                break;
            case State.stopClimb:
                // Turning back restores the horizontal axes; the flipped x scale set on the branch
                // changes the look only, not Translate's direction.
                transform.Rotate(new Vector3(0f, 0f, 90f));
                state = State.inTheBranch;
                break;
            case State.inTheBranch:
                animationClip = "CatIddle";
                SetScaleX(-1);
                PreparingToAttack();
                break;
            case State.dying:
				ObjectivesController.Instance.SetCatOnAir(false);
                animationClip = "CatAttack";
                if (transform.position.y < -10f)
                {
                    Dying();
                }
                break;
            case State.attacking:
				ObjectivesController.Instance.SetCatOnAir(true);
                animationClip = "CatAttack";
                break;
            case State.leaving:
				ObjectivesController.Instance.SetCatOnAir(false);
                // Leaving moves the cat along +x, and once it is more than one unit past the right
                // screen limit it is removed.
                if (transform.position.x > screenLimit + 1)
                {
                    KillCat();
                    Destroy(gameObject);
                }
                transform.Translate(Vector2.right * speed * Time.deltaTime);
                break;
        }

        animator.Play(animationClip);
    }

    void Dying()
    {
        KillCat();
    }

    void PreparingToAttack()
    {
        // An approach counts once per entry into the 5-unit radius; the flag resets only after the
        // player moves out again. Example: with a limit of 3, the player must come near three
        // separate times.
        float playerDistance = Vector3.Distance(player.position, transform.position);
        if (playerDistance < 5f && !playerAproached)
        {
            playerAproached = true;
            numberOfTimesApproached++;
        } else if (playerDistance >= 5f && playerAproached)
        {
            playerAproached = false;
        }

        if (numberOfTimesApproached >= numberOfTimesThatCanApproach)
        {
            if (PlayerPrefsX.GetBool("effects"))
            {
				attackAudio.Play();
            }
            Attack();
        }
    }

    public void SetNumberOfTimesApproached()
    {
    }

    void Attack()
    {
        state = State.attacking;
        rigidbody2D.AddForce(Vector2.right * jumpForce);
        numberOfTimesApproached = 0;
    }

    void ClimbTree()
    {
        // Kinematic so gravity doesn't pull the cat off the trunk while it climbs; StopToClimb
        // turns physics back on.
        rigidbody2D.isKinematic = true;
        state = State.startClimb;
    }

    void StopToClimb()
    {
        // Climbing ends once the cat rises above the spawn marker's height.
        if(transform.position.y > catSpawnPosition.position.y)
        {
            state = State.stopClimb;
            rigidbody2D.isKinematic = false;
        }
    }

    void Hit()
    {
        if (PlayerPrefsX.GetBool("effects"))
        {
            hitAudio.Play();
        }
        ObjectivesController.Instance.AddCats(1);
        state = State.dying;
        // With the collider off, the falling cat registers no further contacts through it; it
        // falls until y drops below -10, where the dying state removes it.
        catCollider.enabled = false;
        rigidbody2D.isKinematic = false;
        rigidbody2D.AddForce(Vector2.up * 300f);
        rigidbody2D.velocity = Vector3.zero;
        ScoreManager.AddScore(points);
    }

    void KillCat()
    {
        catSpawn = GameObject.FindWithTag("CatSpawner");
        // The spawner's KillCat clears its on-screen flag, letting the next cat appear.
        catSpawn.SendMessage("KillCat");
        numberOfTimesApproached = 0;
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
			// The cause is recorded before the message so it is already set when the player's Hit
			// handler runs.
			GameOver.deathType = "cat";
            other.SendMessage("Hit", SendMessageOptions.DontRequireReceiver);
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if(coll.gameObject.tag == "Ground")
        {
            // Only an attacking cat reacts to the ground, turning to leave after its leap.
            if (state == State.attacking)
            {
                state = State.leaving;
            }
        }
    }

    void SetScaleX(int x)
    {
        Vector2 tmpScale = transform.localScale;
        tmpScale.x = x;
        transform.localScale = tmpScale;
    }

}
