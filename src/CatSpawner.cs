/*
 * Spawns one cat at a time just past the right edge, at the tree's height, on a countdown that
 * shortens as the score grows.
 */
using UnityEngine;

public class CatSpawner : MonoBehaviour {

    public Transform climbTreePosition;
    public Transform player;
    public Cat cat;
    
    private float screenLimit;
    private float countdown;

    private bool someCatOnScreen;

	// Use this for initialization
	void Start () {
        screenLimit = Utils.ScreenLimit();
        countdown = 20f;
	}
	
	// Update is called once per frame
	void Update () {
        countdown -= Time.deltaTime;
        if (countdown <= 0f && !someCatOnScreen)
        {
            SpawnCat();
            // Example: a score of 1000 takes 5 s off the 20–30 s range; from 3000 up, the cap of
            // 15 gives 5–15 s. The countdown keeps running while a cat is out, so the next can
            // come as soon as it is gone.
            countdown = Random.Range(20f, 30f) - Mathf.Clamp(ScoreManager.score / 200f, 0f, 15f);
        }
    }

    void SpawnCat()
    {
        CreateCat(cat);
    }

    void KillCat()
    {
        someCatOnScreen = false;
    }

    void CreateCat(Cat cat)
    {
        Vector2 position = climbTreePosition.position;
        position.x = screenLimit + 2f;
        Cat newCat = Instantiate(cat, position, transform.rotation) as Cat;
        newCat.player = player;
        someCatOnScreen = true;
    }
}
