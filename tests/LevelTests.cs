/*
 * Drives the game through scripted input and messages, then checks the player, shots, lives,
 * enemies, pickups, score, pause menu, first-run hint and touch controls. Each test starts the
 * level with Play or PlayWith, passes steps as strings to Do and waits on conditions with Until.
 * It then asserts on scene objects found by name and on static state such as Player.life,
 * ScoreManager.score and GameStatus.paused. PlayWith turns off every spawner the test does not
 * name, so each test sees only the enemies or pickups it is about.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	// The level with only the spawners that the test names left running.
	static void PlayWith(params string[] spawners)
	{
		Play();
		// The four spawner names are fixed here, so a passed name outside this list is ignored,
		// and PlayWith() with no names turns all four off.
		foreach (string spawner in new[] { "cat_spawner", "catapult_boy_spawner", "fruit_spawner", "heart_spawner" })
			Find(spawner).SetActive(System.Array.IndexOf(spawners, spawner) >= 0);
	}

	// Flies across the named object until it is gone.
	static void FlyInto(string name)
	{
		// An object left of the player is reached by holding Left; any other object, including one
		// at the player's own X, is reached by holding Right.
		string key = X(name) < X("player") ? "Left" : "Right";
		Do("hold " + key);
		Assert.True(Until(() => Find(name) == null, 200));
		Do("release " + key);
	}

	[Fact]
	public void ThePlayerMovesWithinTheScreenAndShootsOneShotAtATime()
	{
		PlayWith();
		// The range pins where the player ends up after 100 frames of Right, so it catches a
		// player that stops short and one that runs past that point.
		Do("hold Right", "frames 100", "release Right");
		Assert.InRange(X("player"), 6.9f, 7.3f);
		// Two Attack presses must still leave a single projectile clone, so a second press while
		// the first shot exists fires nothing.
		Do("press Attack", "press Attack", "frames 5");
		Assert.Single(Engine.Objects, g => g.name == "projectile(Clone)");
	}

	[Fact]
	public void AHitCostsALifeAndBlinksButNoneIsLostInSpecial()
	{
		PlayWith();
		// Two IncreaseLife messages bring life to 2, and for that count GUI.shown holds the score
		// label and a single heart entry.
		Find("player").SendMessage("IncreaseLife");
		Find("player").SendMessage("IncreaseLife");
		Do("frames 1");
		Assert.Equal(2, Player.life);
		Assert.Equal(new[] { "Score: 0", "<heart>" }, GUI.shown);
		// After a Hit, life drops by one and the sprite's alpha is 0.5 within two frames; after 60
		// more frames the renderer is enabled and alpha is back at 1.
		Find("player").SendMessage("Hit");
		Do("frames 2");
		Assert.Equal(1, Player.life);
		Assert.Equal(0.5f, Find<SpriteRenderer>("player").material.color.a);
		Do("frames 60");
		Assert.True(Find<SpriteRenderer>("player").enabled);
		Assert.Equal(1f, Find<SpriteRenderer>("player").material.color.a);
		// In Special the Hit is checked without stepping a frame: life stays at 1 and the scene is
		// still Level.
		Find("player").SendMessage("Special");
		Find("player").SendMessage("Hit");
		Assert.Equal(1, Player.life);
		Assert.Equal("Level", Application.loadedLevelName);
	}

	[Fact]
	public void AShotGoesWithThePlayersDirectionFlipsAndGoesWhenItTouches()
	{
		PlayWith();
		// Attack is pressed while Right is still held, so the shot leaves facing right.
		Do("hold Right", "frames 10", "press Attack", "release Right");
		Do("frames 1");
		Transform shot = Find("projectile(Clone)").transform;
		// flips counts frames in which the shot's X scale differs from the frame before; the
		// loop's increment clause refreshes scale. Over 25 frames the test expects exactly 2
		// changes and a net move right of more than 0.5.
		float x = shot.position.x, flips = 0, scale = shot.localScale.x;
		for (int i = 0; i < 25; i++, scale = shot.localScale.x)
		{
			Do("frames 1");
			if (shot.localScale.x != scale) flips++;
		}
		Assert.True(shot.position.x > x + 0.5f);
		Assert.Equal(2, flips);
		Assert.True(Until(() => Find("projectile(Clone)") == null, 100));
		// Once the clone is gone, Player.projectiles is back to 0.
		Assert.Equal(0, Player.projectiles);
	}

	[Fact]
	public void AShotThatFallsOnACatScoresAndTheCatFallsAway()
	{
		PlayWith("cat_spawner");
		// Fires only once a cat is less than 2.9 units right of the player, so the falling shot
		// meets it.
		Assert.True(Until(() => Find("cat(Clone)") != null && X("cat(Clone)") < X("player") + 2.9f));
		Do("press Attack");
		Assert.True(Until(() => ScoreManager.score > 0, 100));
		// A cat hit is worth 50 and earns hit_a_cat.
		Assert.Equal(50, ScoreManager.score);
		Assert.Equal("hit_a_cat", Manager.objectiveEarned.Key);
		Assert.True(Until(() => Find("cat(Clone)") == null, 200));
	}

	[Fact]
	public void ACatClimbsToTheBranchAndLeapsAfterEnoughApproachesThenLeaves()
	{
		PlayWith("cat_spawner");
		Assert.True(Until(() => Find("cat(Clone)") != null));
		// A new cat appears right of X 8 and below Y -3, then climbs above Y 2.4 and settles near
		// 2.5.
		Assert.True(X("cat(Clone)") > 8 && Y("cat(Clone)") < -3);
		Assert.True(Until(() => Y("cat(Clone)") > 2.4f, 600));
		Cat cat = Find<Cat>("cat(Clone)");
		// With numberOfTimesThatCanApproach lowered to 2, a walk left past -3 and back right past
		// 0 counts as one approach.
		cat.numberOfTimesThatCanApproach = 2;
		Do("frames 20");
		Assert.InRange(Y("cat(Clone)"), 2.45f, 2.55f);
		Do("hold Left");
		Until(() => X("player") < -3, 100);
		Do("release Left", "hold Right");
		Until(() => X("player") > 0, 100);
		Do("release Right", "frames 20");
		Assert.Equal(1, cat.numberOfTimesApproached);
		// With Special on and the player moving left, the cat sets deathType to cat and drops
		// below Y 2, and the scene is still Level afterwards.
		Find("player").SendMessage("Special");
		Do("hold Left");
		Assert.True(Until(() => GameOver.deathType == "cat" && Y("cat(Clone)") < 2, 100));
		Do("release Left");
		Assert.True(Until(() => Find("cat(Clone)") == null, 600));
		Assert.Equal("Level", Application.loadedLevelName);
	}

	[Fact]
	public void ACatapultBoyWalksInShootsARockAtThePlayerAndLeaves()
	{
		PlayWith("catapult_boy_spawner");
		Assert.True(Until(() => Find("catapult_boy(Clone)") != null));
		// The boy spawns more than 8 units from the centre, on either side.
		Assert.True(System.Math.Abs(X("catapult_boy(Clone)")) > 8);
		// Special is switched on so the rock reaching the player does not end the game.
		Find("player").SendMessage("Special");
		Assert.True(Until(() => Find("rock(Clone)") != null, 300));
		float x = X("catapult_boy(Clone)");
		// deathType is overwritten with cat, so reading catapultBoy afterwards shows that the rock
		// set it.
		GameOver.deathType = "cat";
		Assert.True(Until(() => Find("rock(Clone)") == null, 100));
		Assert.Equal("catapultBoy", GameOver.deathType);
		// The boy's X is unchanged from the rock's appearance to its disappearance, so he stands
		// still while it flies.
		Assert.Equal(x, X("catapult_boy(Clone)"));
		Assert.True(Until(() => Find("catapult_boy(Clone)") == null, 300));
		// A boy that leaves unhit scores nothing.
		Assert.Equal(0, ScoreManager.score);
	}

	[Fact]
	public void AHitCatapultBoyScoresBlinksAndGoes()
	{
		PlayWith("catapult_boy_spawner");
		Assert.True(Until(() => Find("catapult_boy(Clone)") != null));
		Do("frames 1");
		// Hit scores 100 and earns 1_catapult_boy at once, with no frame stepped; the 0.5 alpha
		// shows one frame later.
		Find("catapult_boy(Clone)").SendMessage("Hit");
		Assert.Equal(100, ScoreManager.score);
		Assert.Equal("1_catapult_boy", Manager.objectiveEarned.Key);
		Do("frames 1");
		Assert.Equal(0.5f, Find<SpriteRenderer>("catapult_boy(Clone)").material.color.a);
		Assert.True(Until(() => Find("catapult_boy(Clone)") == null, 60));
	}

	[Fact]
	public void AHeartGivesALifeAndAFruitTenSecondsOfFireWhileAttackIsHeld()
	{
		PlayWith("fruit_spawner", "heart_spawner");
		Assert.True(Until(() => Find("heart(Clone)") != null));
		// Life is 2 after the heart, and the fruit then switches Special on.
		FlyInto("heart(Clone)");
		Assert.Equal(2, Player.life);
		Assert.True(Until(() => Find("fruit(Clone)") != null));
		FlyInto("fruit(Clone)");
		Assert.True(Player.OnSpecial());
		// With Attack held in Special, more than 5 shots are live after 10 frames.
		Do("hold Attack", "frames 10");
		Assert.True(Player.projectiles > 5);
		Do("frames 500");
		// shots is sampled after 510 frames held; 10 frames later Special is off and the live
		// count is at most that sample.
		int shots = Player.projectiles;
		Do("frames 10", "release Attack");
		Assert.False(Player.OnSpecial());
		Assert.True(Player.projectiles <= shots);
	}

	[Fact]
	public void TheScoreAddsPointsAndShowsOnItsLabel()
	{
		PlayWith();
		// 30 and 20 add up to 50, and the label shows it after one frame.
		ScoreManager.AddScore(30);
		ScoreManager.AddScore(20);
		Do("frames 1");
		Assert.Contains("Score: 50", GUI.shown);
	}

	[Fact]
	public void PauseStopsTimeAndSlidesTheLevelMenuInUntilUnpaused()
	{
		PlayWith();
		// Five frames of Right while paused leave the player at X 0, and the menu has slid to X -6
		// within 20 frames.
		Do("click pause", "frames 20", "hold Right", "frames 5", "release Right");
		Assert.True(GameStatus.paused);
		Assert.Equal(0f, X("player"));
		Assert.Equal(-6f, X("level_menu"));
		Assert.True(Find<AudioSource>("level_menu").isPlaying);
		Do("click music", "frames 1");
		Assert.False(Find<AudioSource>("level_menu").isPlaying);
		// Escape unpauses, sets timeScale back to 1 and slides the menu out to X -13.
		Do("press Escape", "frames 20");
		Assert.False(GameStatus.paused);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(-13f, X("level_menu"));
	}

	[Fact]
	public void TheHintShowsOnTheFirstRunOnlyAndHoldsTimeUntilClosed()
	{
		Load("MainMenu");
		// The hint is reached from MainMenu's start button, and while it shows its OK button
		// timeScale is held at 0.
		Do("click start", "press Attack", "frames 1");
		Assert.Contains("[OK]", GUI.shown);
		Assert.Equal(0f, Time.timeScale);
		Do("click OK", "frames 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("[OK]", GUI.shown);
		// Loading Level again shows no hint, so closing it is remembered for later runs.
		Load("Level");
		Assert.DoesNotContain("[OK]", GUI.shown);
	}

	[Fact]
	public void OnAPhoneTheArrowsSitAtTheEdgesAndTouchesMoveOrShoot()
	{
		Play();
		// On the default platform there is no mobile_controls object; after switching to Android,
		// Play is called again so the scene is built for that platform.
		Assert.Null(Find("mobile_controls"));
		Application.platform = RuntimePlatform.Android;
		Play();
		Assert.Equal(-6f, X("left_arrow"));
		Assert.Equal(6f, X("right_arrow"));
		Assert.Equal(0.3f, Find<SpriteRenderer>("left_arrow").material.color.a);
		// Two touches at 100,100 move the player left of -0.1, and a touch at 400,400 spawns a
		// projectile.
		Do("touch 100 100", "touch 100 100");
		Assert.True(X("player") < -0.1f);
		Do("touch 400 400", "frames 1");
		Assert.NotNull(Find("projectile(Clone)"));
	}
}
