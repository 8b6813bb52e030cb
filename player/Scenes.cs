// The scenes and prefabs that the Unity editor would hold, built in code: only the objects, tags,
// names, components and inspector values that the game's jobs read. Art, sounds and fonts are
// blank placeholders that carry a name.
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Scene 0 and scene 3 must keep these numbers: gameplayTextures.exitButtRun loads level 0, and
	/// PlayerGUIControl loads level 3 once the hunter has no lives left.
	/// </summary>
	public const int Menu = 0, Level = 1, Bonus = 2, Finish = 3;

	public static void Register()
	{
		Engine.RegisterScene(Menu, BuildMenu);
		Engine.RegisterScene(Level, BuildLevel);
		Engine.RegisterScene(Bonus, BuildBonus);
		Engine.RegisterScene(Finish, BuildFinish);
	}

	// ---------- scene 0: main menu ----------

	static void BuildMenu()
	{
		// The listener's AudioSource is added before NativeListener, so the source is already on
		// the object when the component is attached and given its click clip.
		GameObject listener = Make("NativeListener", null, 0, 0);
		listener.AddComponent<AudioSource>();
		listener.AddComponent<NativeListener>().clickBtn = Clip("click");

		// Both menu cameras are built in full, each with its own buttons and its own
		// GameController prefab; the chooser only receives the two and is left to pick between
		// them.
		ChooseBCGforDeviceScreen chooser = Make("MenuCameraChooser", null, 0, 0).AddComponent<ChooseBCGforDeviceScreen>();
		chooser.cameraFor1177ratio = MenuCamera("MenuCamera16x9");
		chooser.cameraFor1133ratio = MenuCamera("MenuCamera4x3");
	}

	static GameObject MenuCamera(string name)
	{
		GameObject cam = Engine.Prefab(name);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographicSize = 5f;
		// Each camera builds a fresh GameController prefab through GameControllerPrefab, so the
		// two menu variants do not share one instance.
		cam.AddComponent<mainMenuScript>().gameControllerPrefab = GameControllerPrefab();
		cam.AddComponent<showLB>();
		cam.AddComponent<OpenIABTest>();
		// Buttons are children of the camera, so their x and y are offsets from it. The row at y
		// -2.5 spaces three 2.4-wide boxes 4 units apart, which leaves a gap of 1.6 between
		// neighbours.
		MenuButton(cam, "PlayButton", 0f, 1.5f).AddComponent<MenuPlayButtonHandler>();
		MenuButton(cam, "StoreButton", 0f, 0f).AddComponent<MenuStoreHadler>();
		MenuButton(cam, "SoundButton", -4f, -2.5f).AddComponent<MenuSoundHandler>();
		MenuButton(cam, "LeaderboardButton", 0f, -2.5f).AddComponent<MenuLeaderboardHandler>();
		MenuButton(cam, "ExitButton", 4f, -2.5f).AddComponent<MenuExitHandler>();
		return cam;
	}

	static GameObject MenuButton(GameObject cam, string name, float x, float y)
	{
		GameObject button = Make(name, cam.transform, x, y);
		button.AddComponent<SpriteRenderer>().sprite = Blank(name);
		Box(button, 2.4f, 1f, false);
		return button;
	}

	/// <summary>
	/// Only the two fonts are set here; every other GameController field keeps whatever the
	/// component starts with.
	/// </summary>
	static GameObject GameControllerPrefab()
	{
		GameObject prefab = Engine.Prefab("GameController");
		GameController controller = prefab.AddComponent<GameController>();
		controller.en_font = Named(new Font(), "en_font");
		controller.ru_font = Named(new Font(), "ru_font");
		return prefab;
	}

	// ---------- scene 1: a level ----------

	static void BuildLevel()
	{
		GameObject cam = LevelCamera("LevelCamera");
		cam.AddComponent<showLB>();

		GameObject background = Make("Background", null, 0, 0);
		background.AddComponent<SpriteRenderer>();
		// The two textures are listed grass first, then desert, the same order as the paired
		// prefab arrays filled in Hunter.
		background.AddComponent<backgroudChanger>().textures = new[] { Tex("grass"), Tex("desert") };

		GameObject level = Make("Level", null, 0, 0);
		level.AddComponent<SpriteRenderer>();
		levelChangers borders = level.AddComponent<levelChangers>();
		// Borders sit at ±2.3 and ±1.75, so the hunter's start points at ±1.9 and ±1.3 lie inside
		// them. Gates sit beyond them at ±2.65 and ±2.05.
		borders.left = Border(level, "BorderLeft", -2.3f, 0f, 0.2f, 3.6f);
		borders.right = Border(level, "BorderRight", 2.3f, 0f, 0.2f, 3.6f);
		borders.top = Border(level, "BorderTop", 0f, 1.75f, 4.8f, 0.2f);
		borders.bottom = Border(level, "BorderBottom", 0f, -1.75f, 4.8f, 0.2f);
		// buildLevel always opens at least two sides. That leaves 11 possible sets: six pairs,
		// four triples and all four. terrainSprite needs a sprite for each, so every one of the 11
		// fields is filled.
		terrainTextures terrain = level.AddComponent<terrainTextures>();
		terrain.all_opened = Blank("all_opened");
		terrain.left_right = Blank("left_right");
		terrain.bottom_top = Blank("bottom_top");
		terrain.left_bottom = Blank("left_bottom");
		terrain.left_top = Blank("left_top");
		terrain.right_bottom = Blank("right_bottom");
		terrain.right_top = Blank("right_top");
		terrain.left_right_top = Blank("left_right_top");
		terrain.left_right_bottom = Blank("left_right_bottom");
		terrain.left_bottom_top = Blank("left_bottom_top");
		terrain.right_bottom_top = Blank("right_bottom_top");
		// buildLevel reads these four transforms to place the hunter at the side given by
		// GameController.entrance.
		startPositions starts = level.AddComponent<startPositions>();
		starts.right = Make("StartRight", level.transform, 1.9f, 0f).transform;
		starts.left = Make("StartLeft", level.transform, -1.9f, 0f).transform;
		starts.top = Make("StartTop", level.transform, 0f, 1.3f).transform;
		starts.bottom = Make("StartBottom", level.transform, 0f, -1.3f).transform;

		// PlayerGUIControl.buildLevel finds these gates with GameObject.Find, using these exact
		// names, to set activeGate. Renaming one breaks that lookup.
		Gate("LevelChangerRight", 2.65f, 0f, 0.3f, 1.1f);
		Gate("LevelChangerLeft", -2.65f, 0f, 0.3f, 1.1f);
		Gate("LevelChangerTop", 0f, 2.05f, 1.1f, 0.3f);
		Gate("LevelChangerBottom", 0f, -2.05f, 1.1f, 0.3f);

		Hunter();
	}

	// The level is seen whole: 1.8 units above and below the centre, and its borders for
	// levelScreenDensity, whose x the camera's stretch (ScaleCameraObj) carries to the screen's edge.
	static GameObject LevelCamera(string name)
	{
		GameObject cam = Make(name, null, 0, 0);
		cam.tag = "MainCamera";
		// The camera sits at z -10, and every object Make creates sits at z 0, so the whole scene
		// is in front of it.
		cam.transform.position = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>().orthographicSize = 1.8f;
		cam.AddComponent<ScaleCameraObj>();
		levelScreenDensity density = cam.AddComponent<levelScreenDensity>();
		// This works out to about -2.404 units, a little past the left border at -2.3.
		density.leftBorder = Make("LeftBorder", cam.transform, -1.8f * 1.3358f, 0f).transform;
		density.topBorder = Make("TopBorder", cam.transform, 0f, 1.8f).transform;
		return cam;
	}

	static Transform Border(GameObject level, string name, float x, float y, float w, float h)
	{
		GameObject border = Make(name, level.transform, x, y);
		Box(border, w, h, false);
		return border.transform;
	}

	static void Gate(string name, float x, float y, float w, float h)
	{
		GameObject gate = Make(name, null, x, y);
		Box(gate, w, h, true);
		gate.AddComponent<LevelChanger>();
	}

	/// <summary>
	/// The hunter needs an Animator because gameplayTextures and PlayerGUIControl both read and
	/// write its "isShot" bool.
	/// </summary>
	static void Hunter()
	{
		GameObject hunter = Make("Hunter", null, 0, 0);
		hunter.tag = "Player";
		hunter.AddComponent<SpriteRenderer>().sprite = Blank("hunter");
		// The collider is solid, not a trigger. Holders are triggers, so they reach
		// OnTriggerEnter2D, while men are solid and reach OnCollisionEnter2D.
		Box(hunter, 0.3f, 0.3f, false);
		hunter.AddComponent<Animator>();
		AudioSource click = Sound(hunter, "click");

		gameplayTextures textures = hunter.AddComponent<gameplayTextures>();
		textures.buttClick = click;
		textures.liveInfo = Tex("lives");
		textures.ammo = Tex("ammo");
		textures.cartridge = Tex("cartridge");
		textures.enemies = Tex("enemies");
		textures.texCircle = Tex("circle");
		// gameplayTextures indexes these pairs with a 0 or 1 button state. goBackTex needs a third
		// texture, because index 2 is always drawn as the frame.
		textures.pauseTex = new[] { Tex("pause"), Tex("pausePressed") };
		textures.fireTex = new[] { Tex("fire"), Tex("firePressed") };
		textures.reloadCartr = Tex("reload");
		textures.polzunokTex = Tex("stickKnob");
		textures.goTex = new[] { Tex("forward"), Tex("forwardPressed") };
		textures.goBackTex = new[] { Tex("back"), Tex("backPressed"), Tex("backFrame") };
		// FixedUpdate cycles the enemy icon through frames 0 to 3, so bearAnim must hold at least
		// four textures.
		textures.bearAnim = new[] { Tex("bear0"), Tex("bear1"), Tex("bear2"), Tex("bear3") };
		textures.circleForArrows = Tex("stick");
		// Screen.width is an int, so the knob side uses integer division: at 1280 px it is 106 px,
		// and Rpolz is 80, the knob's distance from the stick centre.
		textures.polzunokRect = new Rect(0, 0, Screen.width / 12, Screen.width / 12);
		textures.Rpolz = Screen.width / 16f;

		// PlayerGUIControl.Start looks up objectsForInstantiate and ChooseBCGforPause, which are
		// only added below. Those lookups run at Start, not here, so they still find them.
		hunter.AddComponent<PlayerGUIControl>();

		ChooseBCGforPause pause = hunter.AddComponent<ChooseBCGforPause>();
		pause.bcgFor1177ratio = PauseMenu("PauseMenu16x9");
		pause.bcgFor1133ratio = PauseMenu("PauseMenu4x3");

		objectsForInstantiate objects = hunter.AddComponent<objectsForInstantiate>();
		// The man prefab carries the "Man" tag, which PlayerGUIControl uses to count enemies and
		// to detect a catch.
		objects.Man = Thing("bearNew", "Man", 0.12f, false);
		objects.Man.AddComponent<manBehaviour>();
		// Holders are triggers, so the hunter passes over them and picks them up in
		// OnTriggerEnter2D.
		objects.Holder = Thing("Holder", "Holder", 0.1f, true);
		objects.BigPlant = new[] { Thing("BigPlant", "Plant", 0.2f, false), Thing("BigPlantDesert", "Plant", 0.2f, false) };
		objects.PetitePlant = new[] { Thing("PetitePlant", "Plant", 0.13f, false), Thing("PetitePlantDesert", "Plant", 0.13f, false) };
		objects.VeryPetitePlant = new[] { Thing("Cactus", "Plant", 0.08f, false), Thing("CactusDesert", "Plant", 0.08f, false) };
		objects.Stone = new[] { Thing("Stone", "Untagged", 0.1f, false), Thing("StoneDesert", "Untagged", 0.1f, false) };
		objects.WhiteCircle = Engine.Prefab("WhiteCircle");

		// The child must be named "Gun", because gameplayTextures.Start finds it with
		// FindChild("Gun") to get its GunFireLine.
		GameObject gun = Make("Gun", hunter.transform, 0f, 0.15f);
		GunFireLine fire = gun.AddComponent<GunFireLine>();
		fire.shotSound = Sound(gun, "shot");
		fire.refreshShotSound = Sound(gun, "refreshShot");
		fire.emptyShotSound = Sound(gun, "emptyShot");
		fire.reload = Sound(gun, "reload");
		fire.killDoubleBonusSound = Sound(gun, "doubleKill");
		fire.killTripleBonusSound = Sound(gun, "tripleKill");
		fire.killUltraBonusSound = Sound(gun, "ultraKill");
		fire.killUnstoppableBonusSound = Sound(gun, "unstoppable");

		// The AudioSource that Sound returns is not kept, because the death sound stays on the
		// body prefab itself.
		GameObject body = Engine.Prefab("deadMan");
		body.AddComponent<SpriteRenderer>().sprite = Blank("deadMan");
		Sound(body, "manDeath");
		body.AddComponent<deadMan>().timeDead = 1f;
		fire.deadMan = body;
		fire.bonusManDead = Engine.Prefab("bonusManDead");
		fire.bonusManDead.AddComponent<BonusForManDead>();

		// The shot's spread: two curves in front of the gun, from the left across to the right.
		Curve(gun, "CurveLeft", -0.9f, 1.2f, -0.6f, 1.6f, -0.3f, 1.7f, 0f, 1.7f);
		// CurveLeft ends at (0, 1.7), where CurveRight begins, so the two curves join at the
		// middle.
		Curve(gun, "CurveRight", 0f, 1.7f, 0.3f, 1.7f, 0.6f, 1.6f, 0.9f, 1.2f);
	}

	/// <summary>
	/// xy holds four x,y pairs, one per node and in order. Passing fewer than eight numbers throws
	/// IndexOutOfRangeException.
	/// </summary>
	static void Curve(GameObject gun, string name, params float[] xy)
	{
		GameObject curve = Make(name, gun.transform, 0, 0);
		Transform[] nodes = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			nodes[i] = Make(name + "Node" + i, curve.transform, xy[2 * i], xy[2 * i + 1]).transform;
		}
		curve.AddComponent<BiezieScript>().massNodesBiezie = nodes;
	}

	/// <summary>
	/// radius and trigger go onto a CircleCollider2D, and the sprite is a blank placeholder
	/// carrying the prefab's name.
	/// </summary>
	static GameObject Thing(string name, string tag, float radius, bool trigger)
	{
		GameObject prefab = Engine.Prefab(name);
		prefab.tag = tag;
		prefab.AddComponent<SpriteRenderer>().sprite = Blank(name);
		CircleCollider2D circle = prefab.AddComponent<CircleCollider2D>();
		circle.radius = radius;
		circle.isTrigger = trigger;
		return prefab;
	}

	// The pause menu: a background, its buttons (hidden until the game pauses) and the four
	// markers of the score's box. Its buttons are triggers, so the men walk through them.
	static GameObject PauseMenu(string name)
	{
		// The background renderer starts disabled, just like the buttons, so nothing of the menu
		// shows until something enables these renderers.
		GameObject menu = Engine.Prefab(name);
		menu.AddComponent<SpriteRenderer>().enabled = false;
		BordsForScoresArray score = menu.AddComponent<BordsForScoresArray>();
		score.bordsForScoresRect = new[]
		{
			Make("ScoreLeft", menu.transform, -0.8f, 0.9f).transform,
			Make("ScoreRight", menu.transform, 0.8f, 0.9f).transform,
			Make("ScoreTop", menu.transform, 0f, 1.2f).transform,
			Make("ScoreBottom", menu.transform, 0f, 0.6f).transform
		};
		// The tags are what gameplayTextures.pauseButtonRun compares after its raycast. PlayBtn,
		// ShareBtn, ExitBtn and SoundBtn must stay spelled as they are.
		GameObject play = PauseButton(menu, "PauseContinue", "PlayBtn", 0f, 0.2f);
		play.AddComponent<MenuPlayButtonHandler>();
		GameObject share = PauseButton(menu, "PauseShare", "ShareBtn", -1.2f, -0.7f);
		share.AddComponent<MenuLeaderboardHandler>();
		GameObject sound = PauseButton(menu, "PauseSound", "SoundBtn", 0f, -0.7f);
		sound.AddComponent<MenuSoundHandler>();
		GameObject exit = PauseButton(menu, "PauseExit", "ExitBtn", 1.2f, -0.7f);
		exit.AddComponent<MenuExitHandler>();
		menu.AddComponent<SpritesArray>().spritesForMenuPause = new[] { menu, play, share, sound, exit };
		return menu;
	}

	static GameObject PauseButton(GameObject menu, string name, string tag, float x, float y)
	{
		GameObject button = Make(name, menu.transform, x, y);
		button.tag = tag;
		SpriteRenderer sprite = button.AddComponent<SpriteRenderer>();
		sprite.sprite = Blank(name);
		sprite.enabled = false;
		// Order 1 lets pauseButtonRun toggle the sound icon by negating sortingOrder, swinging it
		// between 1 and -1.
		sprite.sortingOrder = 1;
		Box(button, 0.8f, 0.4f, true);
		return button;
	}

	// ---------- scene 2: bonus screen ----------

	static void BuildBonus()
	{
		GameObject cam = Make("BonusCamera", null, 0, 0);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		AudioSource click = Sound(cam, "click");
		bonusAndScores bonus = cam.AddComponent<bonusAndScores>();
		bonus.buttonClick = click;
		bonus.backForButton = Tex("buttonBack");
	}

	// ---------- scene 3: finish screen ----------

	static void BuildFinish()
	{
		// The finish screen reuses the level camera, so its score markers are placed in the same
		// 1.8-unit view.
		GameObject cam = LevelCamera("FinishCamera");
		AudioSource click = Sound(cam, "click");
		AudioSource theme = Sound(cam, "finishTheme");
		NewControllerForFinishScene finish = cam.AddComponent<NewControllerForFinishScene>();
		finish.buttonClick = click;
		finish.bcgTheme = theme;
		// Left and right at ±1.2 give a box 2.4 units wide, and top 1.6 with bottom 0.6 give it 1
		// unit of height.
		finish.bordsForScoresRect = new[]
		{
			Make("ScoreLeft", cam.transform, -1.2f, 1.2f).transform,
			Make("ScoreRight", cam.transform, 1.2f, 1.2f).transform,
			Make("ScoreTop", cam.transform, 0f, 1.6f).transform,
			Make("ScoreBottom", cam.transform, 0f, 0.6f).transform
		};
		FinishButton("RestartButton", "PlayBtn", -1.4f).AddComponent<MenuPlayButtonHandler>();
		FinishButton("ShareButton", "ShareBtn", 0f).AddComponent<MenuLeaderboardHandler>();
		FinishButton("ExitButton", "ExitBtn", 1.4f).AddComponent<MenuExitHandler>();
	}

	static GameObject FinishButton(string name, string tag, float x)
	{
		// All finish buttons sit on one row at y -1. Their colliders are solid, unlike the pause
		// menu's trigger buttons.
		GameObject button = Make(name, null, x, -1f);
		button.tag = tag;
		button.AddComponent<SpriteRenderer>().sprite = Blank(name);
		Box(button, 0.9f, 0.4f, false);
		return button;
	}

	// ---------- blanks and helpers ----------

	static GameObject Make(string name, Transform parent, float x, float y)
	{
		GameObject go = new GameObject(name);
		// The parent is set before localPosition, so x and y count from the parent's origin. For
		// root objects they are plain world coordinates.
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static void Box(GameObject go, float w, float h, bool trigger)
	{
		// The size is in the object's local units, so a scaled parent scales the box too.
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		box.isTrigger = trigger;
	}

	static AudioSource Sound(GameObject go, string clip)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = Clip(clip);
		return source;
	}

	static T Named<T>(T asset, string name) where T : Object
	{
		// The name is the only thing that tells one placeholder asset from another.
		asset.name = name;
		return asset;
	}

	static AudioClip Clip(string name) { return Named(new AudioClip(), name); }

	static Texture2D Tex(string name) { return Named(new Texture2D(64, 64), name); }

	/// <summary>
	/// Each call makes a new 64x64 texture. The sprite covers all of it, with its pivot at the
	/// centre.
	/// </summary>
	static Sprite Blank(string name) { return Sprite.Create(Tex(name), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f)); }
}
