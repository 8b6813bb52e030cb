using UnityEngine;

/// <summary>
/// On the hunter (tag Player) beside gameplayTextures: builds the level at Start, walks the hunter,
/// ends the shot animation, picks up holders and handles being caught by a man.
/// Sides are numbered as LevelChanger writes GameController.entrance: 0 right, 1 left, 2 top,
/// 3 bottom.
/// </summary>
public class PlayerGUIControl : MonoBehaviour {

	public GUIStyle StyleForBoxes,
					StyleForLevel,
					StyleForEnhancedText,
					StyleForBonus,
					StyleForExtraLife;

	//открытые проходы текущего уровня (читает objectsForInstantiate)
	public static bool isOpenRightEntrance,
					   isOpenLeftEntrance,
					   isOpenTopEntrance,
					   isOpenBottomEntrance;

	public static int fuckCounter = 0;//сколько раз охотника поймали за игру

	public bool fuckState;//охотника держит человек
	public bool gunmanIsOnFeet;//охотник на ногах

	public float walkSpeed = 0.012f;//мировых единиц за шаг FixedUpdate (50 в секунду)
	public float shotTime = 0.3f;//секунд анимации выстрела
	public float recoveryTime = 2f;//секунд, пока охотник лежит

	private float shotStartTime;
	private float fuckStartTime;

	private gameplayTextures gameplay;
	private Animator anim;

	public void setSoundSettings () {
		foreach(AudioSource sound in GetComponentsInChildren<AudioSource>()) {
			sound.enabled = GameController.soundOn;
		}
	}

	void Start () {
		gameplay = GetComponent<gameplayTextures>();
		anim = GetComponent<Animator>();

		fuckState = false;
		gunmanIsOnFeet = true;

		setSoundSettings();

		StyleForBoxes.fontSize = GameController.boxesFontSize;
		StyleForLevel.fontSize = GameController.boxesFontSize;
		StyleForEnhancedText.fontSize = GameController.boxesFontSize;
		StyleForBonus.fontSize = GameController.bonusFontSize;
		StyleForExtraLife.fontSize = GameController.bonusFontSize;

		StyleForBoxes.font = GameController.font;
		StyleForLevel.font = GameController.font;
		StyleForEnhancedText.font = GameController.font;
		StyleForBonus.font = GameController.font;
		StyleForExtraLife.font = GameController.font;

		buildLevel();

		GetComponent<objectsForInstantiate>().InstantiateObjects(GameController.level);
		GameController.mansOnScene = GameObject.FindGameObjectsWithTag("Man").Length;

		GetComponent<ChooseBCGforPause>().ChooseBCG();
		// Needs levelScreenDensity's figures, so the camera's Start (ScaleCameraObj) must have run.
		gameplay.initPosForScoreDisp();
	}

	/// <summary>
	/// Opens the entrance side and at least one other, moves the borders of the open sides, sets
	/// the terrain sprite, puts the hunter at the entrance and activates the gates of the open
	/// sides other than the entrance.
	/// </summary>
	void buildLevel () {
		int entrance = GameController.entrance;

		bool[] open = new bool[4];
		open[entrance] = true;
		//один выход открыт всегда, два других - случайно
		open[(entrance + Random.Range(1, 4)) % 4] = true;
		for(int side = 0; side < 4; side++) {
			if(!open[side]) {
				open[side] = Random.Range(0, 2) == 1;
			}
		}

		isOpenRightEntrance = open[0];
		isOpenLeftEntrance = open[1];
		isOpenTopEntrance = open[2];
		isOpenBottomEntrance = open[3];

		GameObject level = GameObject.Find("Level");

		level.GetComponent<levelChangers>().translateColliders(isOpenLeftEntrance, isOpenRightEntrance, isOpenTopEntrance, isOpenBottomEntrance);

		level.GetComponent<SpriteRenderer>().sprite = terrainSprite(level.GetComponent<terrainTextures>());

		startPositions start = level.GetComponent<startPositions>();
		if(entrance == 0) {
			transform.position = start.right.position;
		}
		if(entrance == 1) {
			transform.position = start.left.position;
		}
		if(entrance == 2) {
			transform.position = start.top.position;
		}
		if(entrance == 3) {
			transform.position = start.bottom.position;
		}

		GameObject.Find("LevelChangerRight").GetComponent<LevelChanger>().activeGate = isOpenRightEntrance && entrance != 0;
		GameObject.Find("LevelChangerLeft").GetComponent<LevelChanger>().activeGate = isOpenLeftEntrance && entrance != 1;
		GameObject.Find("LevelChangerTop").GetComponent<LevelChanger>().activeGate = isOpenTopEntrance && entrance != 2;
		GameObject.Find("LevelChangerBottom").GetComponent<LevelChanger>().activeGate = isOpenBottomEntrance && entrance != 3;
	}

	//спрайт уровня для набора открытых проходов (их всегда не меньше двух)
	Sprite terrainSprite (terrainTextures textures) {
		bool left = isOpenLeftEntrance,
			 right = isOpenRightEntrance,
			 top = isOpenTopEntrance,
			 bottom = isOpenBottomEntrance;

		if(left && right && top && bottom) {
			return textures.all_opened;
		}
		if(left && right && top) {
			return textures.left_right_top;
		}
		if(left && right && bottom) {
			return textures.left_right_bottom;
		}
		if(left && bottom && top) {
			return textures.left_bottom_top;
		}
		if(right && bottom && top) {
			return textures.right_bottom_top;
		}
		if(left && right) {
			return textures.left_right;
		}
		if(bottom && top) {
			return textures.bottom_top;
		}
		if(left && bottom) {
			return textures.left_bottom;
		}
		if(left && top) {
			return textures.left_top;
		}
		if(right && bottom) {
			return textures.right_bottom;
		}
		return textures.right_top;
	}

	void FixedUpdate () {
		if(gunmanIsOnFeet && !gameplayTextures.pauseButtonPressed) {
			if(gameplay.canForwardMove) {
				transform.Translate(transform.up * walkSpeed, Space.World);
			}
			if(gameplay.canBackwardMove) {
				transform.Translate(-transform.up * walkSpeed, Space.World);
			}
		}

		// gameplayTextures sets isShot and clears isStartShotAnim when firing; the first step after
		// that marks the start, and isShot is cleared shotTime later.
		if(anim.GetBool("isShot")) {
			if(!gameplay.isStartShotAnim) {
				gameplay.isStartShotAnim = true;
				shotStartTime = Time.time;
			}
			else if(Time.time - shotStartTime >= shotTime) {
				anim.SetBool("isShot", false);
			}
		}

		//охотник поднимается после recoveryTime, если остались жизни
		if(fuckState && Time.time - fuckStartTime >= recoveryTime) {
			if(GameController.hunterAsses < 1) {
				Application.LoadLevel(3);
			}
			else {
				foreach(GameObject man in GameObject.FindGameObjectsWithTag("Man")) {
					man.GetComponent<manBehaviour>().restartAfterFuck();
				}
				fuckState = false;
				gunmanIsOnFeet = true;
			}
		}
	}

	void OnTriggerEnter2D (Collider2D target) {
		if(target.gameObject.CompareTag("Holder")) {
			gameplay.weaponObject.addHolder();
			Destroy(target.gameObject);
		}
	}

	void OnCollisionEnter2D (Collision2D target) {
		if(target.gameObject.CompareTag("Man") && gunmanIsOnFeet) {
			fuckState = true;
			gunmanIsOnFeet = false;
			target.gameObject.GetComponent<manBehaviour>().iAmFuckHunter = true;

			GameController.hunterAsses--;
			fuckCounter++;
			fuckStartTime = Time.time;
		}
	}
}
