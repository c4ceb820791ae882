// The scenes that the game's code names, built as the engine's editor would hold them: objects,
// components, children, prefabs, tags, colliders and inspector values. Missing art and sound are
// blank placeholders that carry only a name. World units: the camera sees y from -5 to 5, and x to
// Utils.ScreenLimit() on either side (8 on an 800 x 500 screen).
using System.Linq;
using UnityEngine;
using Action = ButtonClick.ItemAction;

/// <summary>
/// Each builder runs inside Engine.Load once the old scene's unkept objects are gone, so every
/// scene makes its own camera and managers anew; scripts on new objects get Start on the next
/// Engine.Frame.
/// </summary>
public static class Scenes
{
	// Every key that ObjectivesController uses; the first ones come first into play.
	static readonly string[] objectiveKeys = {
		"hit_a_cat", "1_catapult_boy", "500_points", "3_hearts", "3_specials", "3_cats", "1000_points", "5_targets",
		"5_catapult_boys", "cat_on_air", "5_targets_sequentialy", "1500_points", "all_kinds_of_target", "3_different_targets",
		"10_targets", "10_catapult_boys", "die_3_times_for_the_first_catapult_boy", "2000_points", "10_targets_sequentialy",
		"10_targets_special", "3000_points_any_plays"
	};

	public static void Register()
	{
		Engine.Register("MainMenu", MainMenu);
		Engine.Register("Objectives", Objectives);
		Engine.Register("Level", Level);
		Engine.Register("GameOver", GameOver);
		Engine.Register("Ranking", Ranking);
	}

	/// <summary>
	/// Position is set as local, so under a parent x and y are offsets from it: a button at (0, 2)
	/// under level_menu at (-13, 0) ends up at (-13, 2).
	/// </summary>
	static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	static GameObject Art(GameObject g, string art)
	{
		g.AddComponent<SpriteRenderer>().sprite = new Sprite { name = art };
		return g;
	}

	static AudioSource Sound(GameObject g, string clip)
	{
		AudioSource source = g.AddComponent<AudioSource>();
		source.clip = new AudioClip { name = clip };
		return source;
	}

	/// <summary>
	/// A trigger box only reports overlaps, through OnTriggerEnter2D; a solid one, trigger false,
	/// gets OnCollisionEnter2D and is what a falling body's own solid box comes to rest on.
	/// </summary>
	static BoxCollider2D Box(GameObject g, float width, float height, bool trigger)
	{
		BoxCollider2D box = g.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return box;
	}

	static TextMesh Text(string name, float x, float y)
	{
		return Make(name, x, y).AddComponent<TextMesh>();
	}

	/// <summary>
	/// The object's name, its first sprite and the _on and _off sprites all come from name;
	/// Engine.Click finds the button by that object name.
	/// </summary>
	static ButtonClick Button(string name, Action action, float x, float y, Transform parent = null)
	{
		ButtonClick button = Art(Make(name, x, y, parent), name).AddComponent<ButtonClick>();
		button.action = action;
		button.enabled = new Sprite { name = name + "_on" };
		button.disabled = new Sprite { name = name + "_off" };
		return button;
	}

	/// <summary>
	/// Camera.main, which Utils.ScreenLimit reads, finds this object by its MainCamera tag; at z
	/// -10, looking along z, it sees the objects built at z 0.
	/// </summary>
	static void Camera()
	{
		Make("Main Camera", 0, 0, null, "MainCamera").AddComponent<UnityEngine.Camera>().transform.position = new Vector3(0, 0, -10);
	}

	// The description and target come from the key: "3_cats" is "3 cats", to 3; a key with no number
	// is done once, but all kinds of target are the two here, cats and catapult boys.
	static void ObjectivesManager()
	{
		GameObject g = Make("ObjectivesManager", 0, 0);
		ObjectivesManager manager = g.AddComponent<ObjectivesManager>();
		// The target is the first underscore-separated word that starts with a digit, wherever it
		// sits: die_3_times_for_the_first_catapult_boy gives 3, and 3000_points_any_plays gives
		// 3000 and is the only key here ending in any_plays, so the only one with saveBeforeEarn
		// set. A key with two underscores in a row would give an empty word, and word[0] would
		// throw.
		manager.objectives = objectiveKeys.Select(key => new Achievement {
			Key = key,
			description = char.ToUpper(key[0]) + key.Substring(1).Replace('_', ' '),
			targetProgress = int.Parse(key.Split('_').FirstOrDefault(word => char.IsDigit(word[0])) ?? (key == "all_kinds_of_target" ? "2" : "1")),
			saveBeforeEarn = key.EndsWith("any_plays")
		}).ToList();
		ObjectivesManagerGUI gui = g.AddComponent<ObjectivesManagerGUI>();
		gui.manager = manager;
		gui.earnedSound = new AudioClip { name = "objective_earned" };
	}

	static FacebookManager FacebookManager()
	{
		return Make("FacebookManager", 0, 0).AddComponent<FacebookManager>();
	}

	static void MainMenu()
	{
		Camera();
		GameObject g = Make("MainMenu", 0, 0);
		MainMenu menu = g.AddComponent<MainMenu>();
		Sound(g, "menu_music");
		menu.record = Text("record", 0, -2.5f);
		menu.facebookManager = FacebookManager();
		Art(Make("pigeon", 0, 5), "pigeon").AddComponent<MainImage>();
		Art(Make("simulator", 0, -7), "simulator").AddComponent<MainImage>();
		Button("start", Action.Start, 0, -1);
		Button("scores", Action.Scores, 2, -1);
		Button("objectives", Action.Objectives, -2, -1);
		Button("completed_objectives", Action.CompletedObjectives, -4, -1);
		// The share button gets the menu's own FacebookManager, so both work through one object.
		Button("share", Action.FacebookShare, 4, -1).facebookManager = menu.facebookManager;
		Button("music", Action.Sound, -6, -4);
		Button("effects", Action.Effects, -5, -4);
		Button("exit", Action.Exit, 6, -4);
		ObjectivesManager();
	}

	static void Objectives()
	{
		Camera();
		ObjectivesManager();
		Make("ObjectivesSceneManager", 0, 0).AddComponent<ObjectivesSceneManager>();
	}

	// The player flies above; shots fall to the ground, where cats run in from the right to the tree
	// at the left edge and climb to its branch, and catapult boys walk in from either side.
	static void Level()
	{
		Camera();
		ObjectivesManager();
		Make("ObjectivesController", 0, 0).AddComponent<ObjectivesController>();
		Make("score", 0, 0).AddComponent<ScoreManager>();
		// Solid, 40 wide and 1 high at y -4.5, so its top is at y -4 and it reaches far past the 8
		// units either side that an 800 x 500 screen shows.
		Box(Make("ground", 0, -4.5f, null, "Ground"), 40, 1, false);
		Make("hint", 0, 0).AddComponent<Hint>();

		GameObject pigeon = Art(Make("player", 0, 2.5f, null, "Player"), "pigeon");
		// The player's box is a trigger, and the player has no Rigidbody2D, so gravity leaves it
		// where scripts put it and overlaps reach it only as OnTriggerEnter2D.
		Box(pigeon, 1, 1, true);
		Sound(pigeon, "shot");
		PlayerControls player = pigeon.AddComponent<PlayerControls>();
		player.specialSound = Sound(pigeon, "special");
		player.heartSound = Sound(pigeon, "heart");
		player.animator = pigeon.AddComponent<Animator>();
		player.projectilePosition = Make("projectile_position", 0, -1, pigeon.transform).transform;
		GameObject shot = Art(Make("projectile", 0, 0), "poop");
		// Shots share layer 8, and ignoring 8 against 8 means two shots neither collide nor send
		// trigger messages to each other.
		shot.layer = 8;
		Physics2D.IgnoreLayerCollision(8, 8);
		// The shot falls under gravity, but its box is a trigger, so it is never rested on the
		// ground; it keeps falling and gets OnTriggerEnter2D with the ground and whatever else it
		// meets.
		shot.AddComponent<Rigidbody2D>();
		Box(shot, 0.5f, 0.5f, true);
		player.projectile = shot.AddComponent<Projectile>();
		// MakePrefab takes the shot out of the engine's object list, so this template gets no
		// Start, Update or physics; player.projectile refers to the template, not to a live shot.
		Engine.MakePrefab(shot);
		PlayerGUI lives = Make("player_gui", 0, 0).AddComponent<PlayerGUI>();
		lives.playerControls = player;
		lives.heart = new Texture { name = "heart" };

		// One transform at y -3.5 serves both the tree and the cat spawner: a box 1 high centred
		// there has its bottom at -4, on the ground's top.
		Transform ground = Make("tree_position", 0, -3.5f).transform;
		GameObject tree = Art(Make("tree", 0, 0), "tree");
		Box(tree, 1, 1, true);
		tree.AddComponent<ClimbTree>().spawnPosition = ground;
		Box(Make("branch", 0, 5.25f, tree.transform), 2, 0.5f, false);
		GameObject kitten = Art(Make("cat", 0, 0, null, "Cat"), "cat");
		kitten.AddComponent<Animator>();
		kitten.AddComponent<Rigidbody2D>();
		Cat cat = kitten.AddComponent<Cat>();
		cat.catCollider = Box(kitten, 1, 1, false);
		cat.speed = 3;
		cat.jumpForce = 300;
		cat.points = 50;
		cat.catSpawnPosition = Make("branch_position", 0, 2, null).transform;
		cat.hitAudio = Sound(kitten, "cat_hit");
		cat.inAudio = Sound(kitten, "cat_in");
		cat.attackAudio = Sound(kitten, "cat_attack");
		kitten.AddComponent<Approached>().cat = cat;
		Engine.MakePrefab(kitten);
		CatSpawner cats = Make("cat_spawner", 0, 0, null, "CatSpawner").AddComponent<CatSpawner>();
		cats.cat = cat;
		cats.player = pigeon.transform;
		cats.climbTreePosition = ground;

		GameObject thrower = Art(Make("catapult_boy", 0, 0), "catapult_boy");
		thrower.AddComponent<Animator>();
		// The boy has a trigger box and no Rigidbody2D, so he never falls; centred at
		// catapult_boy_position's y -3.25, his 1.5-high box reaches down to -4, the ground's top.
		Box(thrower, 1, 1.5f, true);
		CatapultBoy boy = thrower.AddComponent<CatapultBoy>();
		boy.color = new Color(1, 1, 1, 1);
		boy.shootForce = 1000;
		boy.arm = Art(Make("catapult_boy_arm", 0.3f, 0.2f, thrower.transform), "catapult_boy_arm").transform;
		boy.rubberBand = Art(Make("catapult_boy_rubber_band", 0, 0.5f, boy.arm), "catapult_boy_rubber_band").transform;
		boy.rockPosition = Make("rock_position", 0, 1, boy.arm).transform;
		boy.hitAudio = Sound(thrower, "catapult_boy_hit");
		boy.audio = Sound(thrower, "catapult_shot");
		boy.inAudio = Sound(thrower, "catapult_boy_in");
		GameObject rock = Art(Make("rock", 0, 0), "rock");
		rock.AddComponent<Rock>();
		Box(rock, 0.4f, 0.4f, true);
		boy.rock = rock.AddComponent<Rigidbody2D>();
		// MakePrefab recurses through children, so the arm, rubber band and rock_position leave
		// play with the boy; the rock is a separate object and needs its own call.
		Engine.MakePrefab(thrower);
		Engine.MakePrefab(rock);
		CatapultBoySpawner boys = Make("catapult_boy_spawner", 0, 0).AddComponent<CatapultBoySpawner>();
		boys.catapultBoy = boy;
		boys.player = pigeon.transform;
		boys.spawnPosition = Make("catapult_boy_position", 0, -3.25f).transform;

		Transform pickups = Make("pickup_position", 0, 2.5f).transform;
		FruitSpawner fruits = Make("fruit_spawner", 0, 0).AddComponent<FruitSpawner>();
		fruits.fruit = Pickup<Fruit>("fruit");
		fruits.spawnPosition = pickups;
		HeartSpawner hearts = Make("heart_spawner", 0, 0).AddComponent<HeartSpawner>();
		hearts.heart = Pickup<Heart>("heart");
		hearts.spawnPosition = pickups;

		ButtonClick pause = Button("pause", Action.Pause, 7, 4.5f);
		pause.pauseButton = pause.gameObject.AddComponent<PauseButton>();
		// At x -13 the menu and its buttons start left of the visible area, which ends at x -8 on
		// an 800 x 500 screen.
		GameObject menu = Make("level_menu", -13, 0);
		Sound(menu, "level_music");
		menu.AddComponent<LevelMenu>().pauseButton = pause.pauseButton;
		Button("music", Action.Sound, 0, 2, menu.transform);
		Button("effects", Action.Effects, 0, 1, menu.transform);
		Button("objectives", Action.Objectives, 0, 0, menu.transform);
		Button("completed_objectives", Action.CompletedObjectives, 0, -1, menu.transform);
		Button("exit", Action.Exit, 0, -2, menu.transform);

		MobileControls controls = Make("mobile_controls", 0, 0).AddComponent<MobileControls>();
		controls.player = player;
		controls.leftArrow = Arrow("left_arrow", Direction.Left, controls.transform);
		controls.rightArrow = Arrow("right_arrow", Direction.Right, controls.transform);
	}

	static Transform Pickup<T>(string name) where T : Component, new()
	{
		GameObject pickup = Art(Make(name, 0, 0), name);
		pickup.AddComponent<T>();
		Box(pickup, 0.6f, 0.6f, true);
		Engine.MakePrefab(pickup);
		return pickup.transform;
	}

	static Transform Arrow(string name, Direction direction, Transform parent)
	{
		GameObject arrow = Art(Make(name, 0, -3, parent), name);
		// The arrows take a 3D BoxCollider, which Simulate2D never collects, so they get no 2D
		// trigger or collision messages.
		arrow.AddComponent<BoxCollider>().size = new Vector3(2, 2, 1);
		arrow.AddComponent<ArrowButton>().direction = direction;
		return arrow.transform;
	}

	static void GameOver()
	{
		Camera();
		GameObject g = Make("GameOver", 0, 0);
		GameOver over = g.AddComponent<GameOver>();
		Sound(g, "game_over");
		over.score = Text("score", 0, 1);
		over.record = Text("record", 0, 0);
		over.request = g.AddComponent<Request>();
		over.facebookManager = FacebookManager();
		over.cat = Art(Make("cat", 0, 3), "cat");
		over.catapultBoy = Art(Make("catapult_boy", 0, 3), "catapult_boy");
		over.cat.SetActive(false);
		over.catapultBoy.SetActive(false);
		Button("start", Action.Start, -3, -3);
		Button("share", Action.FacebookShare, -1, -3).facebookManager = over.facebookManager;
		Button("scores", Action.Scores, 1, -3);
		Button("exit", Action.Exit, 3, -3);
	}

	// Ranking and its Request sit on one object: the request tells the ranking when the list is in.
	static void Ranking()
	{
		Camera();
		GameObject g = Make("Ranking", 0, 0);
		Ranking ranking = g.AddComponent<Ranking>();
		ranking.request = g.AddComponent<Request>();
		string[] places = { "First", "Second", "Third", "Fourth", "Fifth" };
		for (int i = 0; i < places.Length; i++)
		{
			// Fields are looked up by name with public reflection: i = 0 sets FirstName to
			// first_name at (-2, 3) and FirstScore to first_score at (2, 3), and i = 4 puts
			// FifthName and FifthScore at y -1. A name Ranking lacks makes GetField return null
			// and SetValue throw.
			typeof(Ranking).GetField(places[i] + "Name").SetValue(ranking, Text(places[i].ToLower() + "_name", -2, 3 - i));
			typeof(Ranking).GetField(places[i] + "Score").SetValue(ranking, Text(places[i].ToLower() + "_score", 2, 3 - i));
		}
		Button("start", Action.Start, -2, -4);
		Button("exit", Action.Exit, 2, -4);
	}
}
