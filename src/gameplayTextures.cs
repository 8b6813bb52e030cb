/*
 * Draws the in-game touch HUD for an Android Unity scene with the immediate-mode GUI and turns
 * touches into public movement and fire state. Awake lays out every rect from the screen size.
 * OnGUI draws icons, counters and fading messages on each pass and polls touches. FixedUpdate
 * fades the message alphas and steps a four-frame bear animation. Pausing freezes Time.timeScale
 * and shows world-space menu sprites, which are hit-tested by 2D raycast. Android dialogs, sharing
 * and logging are posted to the Java UI thread through runOnUiThread, which reads callType, so
 * callType must be set before each post.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class gameplayTextures : MonoBehaviour
{
    private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
    public AudioSource buttClick;
    /// <summary>
    /// Menu sprites whose SpriteRenderers are enabled when the pause menu opens and disabled by
    /// continueButtRun; each entry needs a SpriteRenderer.
    /// </summary>
    public GameObject[] spritesForMenuPause;
    public Texture2D liveInfo;
    public Texture2D ammo;
    public Texture2D cartridge;
    public Texture2D enemies;
    public Texture2D texCircle;
    /// <summary>
    /// Indexed by stateOfpauseButton, so it needs entries 0 (idle) and 1 (pressed).
    /// </summary>
    public Texture2D[] pauseTex;
    /// <summary>
    /// Indexed by stateOffireButton (0 idle, 1 pressed).
    /// </summary>
    public Texture2D[] fireTex;
    public Texture2D reloadCartr;
    public Texture2D polzunokTex;
    /// <summary>
    /// goTex is indexed by stateOfGoButton, and goBackTex by stateOfGoBackButton; goBackTex[2] is
    /// also drawn as a backdrop, so goBackTex needs at least three entries.
    /// </summary>
    public Texture2D[] goTex;
    public Texture2D[] goBackTex;
    /// <summary>
    /// Indexed by currentFrame, which cycles 0 to 3, so at least four frames are needed.
    /// </summary>
    public Texture2D[] bearAnim;
    private Rect rectForBearAnim;
    private int currentFrame;
    /// <summary>
    /// Time.time when the bear frame last advanced.
    /// </summary>
    private float tAnimBear;
    /// <summary>
    /// Each of these button states is 0 for idle and 1 for pressed, and picks the texture drawn in
    /// OnGUI; clearBoolValues resets all of them to 0.
    /// </summary>
    private int stateOffireButton;
    private int stateOfGoButton;
    private int stateOfGoBackButton;
    private int stateOfpauseButton;
    public Texture2D circleForArrows;
    /// <summary>
    /// GUI coordinates with a top-left origin, unlike touch positions, which start at the
    /// bottom-left.
    /// </summary>
    public Rect circleForArrowsRect;
    public Rect forwardMoveButtonForImage;
    /// <summary>
    /// Assigned twice in Awake; the later assignment, at the bottom-right corner, is the rect that
    /// is drawn and hit-tested.
    /// </summary>
    public Rect forwardMoveButtonForTouch;
    public Rect backwardMoveButtonForImage;
    public Rect backwardMoveButtonForTouch;
    public Rect livesRect;
    public Rect ammoRect;
    public Rect cartridgeRect;
    public Rect enemyRect;
    public Rect cartridgesOnLevelRect;
    public Rect livesNumberRect;
    public Rect ammoNumberRect;
    public Rect cartridgeNumberRect;
    public Rect enemyNumberRect;
    public Rect scoreNumberRect;
    public Rect levelNumber;
    public Rect cartridgesOnLevelNumberRect;
    /// <summary>
    /// Set to a quarter of the joystick circle's height.
    /// </summary>
    public int insensitivityRadius;
    public Vector2 directionForHunter;
    public Vector2 previousDirection = new Vector2(0f, 0f);
    /// <summary>
    /// Joystick centre in touch coordinates, with y flipped from the GUI rect, so it can be
    /// subtracted directly from touch positions.
    /// </summary>
    public Vector2 controlsCenter;
    public Rect polzunokRect;
    public int polzunokSize;
    /// <summary>
    /// Distance from the circle centre at which rotateHunterNewControl places polzunokRect.
    /// </summary>
    public float Rpolz;
    private Rect pauseRect;
    public Rect fireButton;
    public Rect pauseButton;
    public Rect pauseButtonLeft;
    public Rect pauseButtonLeftForTouch;
    /// <summary>
    /// Public movement flags rewritten on each touch pass and cleared whenever no touch is present
    /// or the game pauses.
    /// </summary>
    public bool canLeftMove;
    public bool canRightMove;
    public bool canForwardMove;
    public bool canBackwardMove;
    /// <summary>
    /// True while a finger rests on the fire button; this makes firing edge-triggered, so holding
    /// the button fires once.
    /// </summary>
    public bool isExistTouchFire;
    public bool isExistTouchReload;
    public bool isExistTouchSetNewHolder;
    /// <summary>
    /// Static pause state shared across instances: set by the left pause button or Escape, and
    /// cleared by continueButtRun and exitButtRun.
    /// </summary>
    public static bool pauseButtonPressed;
    public GunFireLine weaponObject;
    private PlayerGUIControl playerController;
    private Animator anim;
    public bool progressBarIsVisible;
    private GameObject progressBar;
    private string soundState = "SOUND ON";
    private AndroidJavaObject playerActivityContext;
    /// <summary>
    /// Alpha lost per FixedUpdate step; other fades use multiples of the bonus speed.
    /// </summary>
    public static float guiColorBonusMessageDissapearSpeed = 0.005f;
    public static float guiColorExtraLifeMessageDissapearSpeed = 0.004f;
    public static string bonusMessage = string.Empty;
    public static string extraLifeMessage = string.Empty;
    public static string reloadMessage = string.Empty;
    public static string noHoldersMessage = string.Empty;
    public Rect bonusRect;
    public Rect extraLifeRect;
    public Rect reloadRect;
    /// <summary>
    /// Static message colours whose alpha sets visibility: raising alpha shows a message, and
    /// FixedUpdate lowers it back toward zero.
    /// </summary>
    public static Color guiColorForBonusMessage;
    public static Color guiColorForExtraLifeMessage;
    public static Color guiColorForReloadButton;
    public static Color guiColorForReloadMessage;
    public static Color guiColorForNewHolder;
    public static Color guiColorForReloadAmmo;
    /// <summary>
    /// Chooses the Java UI-thread action: 0 logs the level and hides progress, 1 checks connection
    /// and shares, 2 asks to exit, 3 shows loading progress.
    /// </summary>
    private int callType;
    /// <summary>
    /// Seconds between bear frames, about three frames per second.
    /// </summary>
    private float tPauseAnimBear = 0.3333f;
    /// <summary>
    /// Subtracted from bottom-anchored button positions in Awake; nothing here assigns it, so it
    /// keeps its default of 0.
    /// </summary>
    private float buttonsShift;
    /// <summary>
    /// Four edge markers in world space: [0] and [1] give the left and right x, and [2] and [3]
    /// give the top and bottom y of the pause-menu score box.
    /// </summary>
    public Transform[] bordsForScoresRect;
    private Vector2[] bordsForScoresPixels;
    public GUIStyle styleForScores;
    private Rect rectForScores;
    /// <summary>
    /// Makes Escape edge-triggered, so holding the key toggles the pause only once.
    /// </summary>
    private bool isTouchBack;
    /// <summary>
    /// Integer returned by the plugin's checkConnectionAndShare call.
    /// </summary>
    private int statusConnection;
    /// <summary>
    /// Makes pauseButtonRun enable the menu sprites only once per pause.
    /// </summary>
    private bool startShowPauseSprites;
    /// <summary>
    /// Shot count captured at the moment a fire press begins.
    /// </summary>
    public int beforeCountShot;
    public bool isStartShotAnim;

    /// <summary>
    /// Replaces the inspector array: `first` goes to slot 0, and each transform's GameObject
    /// follows in order. For example, three transforms give four entries.
    /// </summary>
    public void setSpritesArray(GameObject first, Transform[] arraySprites)
    {
        spritesForMenuPause = new GameObject[arraySprites.Length + 1];
        spritesForMenuPause[0] = first;
        for (int i = 1; i < spritesForMenuPause.Length; i++)
        {
            spritesForMenuPause[i] = arraySprites[i - 1].gameObject;
        }
    }

    /// <summary>
    /// Releases every control at once when no touch is present or a shot is running; the pause menu
    /// is entered here when stateOfpauseButton drops to 0.
    /// </summary>
    private void clearBoolValues()
    {
        this.canLeftMove = false;
        this.canRightMove = false;
        this.canForwardMove = false;
        this.canBackwardMove = false;
        this.isExistTouchFire = false;
        this.isExistTouchReload = false;
        this.isExistTouchSetNewHolder = false;
        this.stateOfpauseButton = 0;
        this.stateOfGoButton = 0;
        this.stateOfGoBackButton = 0;
        this.stateOffireButton = 0;
    }

    private void Awake()
    {
        // Layout traced for a 1200x720 screen: baseWidth 400 and smallButtonSize 160, so the
        // circle is 300x300 at y 420, insensitivityRadius is 75, buttonSize is 150, iconSize is
        // 120 and halfIcon is 60.
        int baseWidth = (int)(Screen.width / 3f);
        int baseHeight = baseWidth;
        int smallButtonSize = (int)(baseWidth / 2.5f);
        int halfSmallButton = smallButtonSize / 2;
        this.circleForArrowsRect = new Rect(0.0f, Screen.height - 0.75f * baseHeight - this.buttonsShift, 0.75f * baseWidth, 0.75f * baseHeight);
        this.insensitivityRadius = (int)this.circleForArrowsRect.height / 4;
        int buttonSize = Screen.width / 8;
        int iconSize = Screen.width / 10;
        int halfIcon = iconSize / 2;
        // Centres the small image under the circle at its bottom edge, giving (70, 560, 160, 160)
        // in the 1200x720 example.
        this.backwardMoveButtonForImage = new Rect(this.circleForArrowsRect.center.x - halfSmallButton, this.circleForArrowsRect.yMax - smallButtonSize, smallButtonSize, smallButtonSize);
        this.forwardMoveButtonForImage = new Rect(Screen.width - buttonSize, Screen.height - 1.5f * buttonSize - this.buttonsShift, buttonSize, buttonSize);
        this.backwardMoveButtonForTouch = new Rect(this.backwardMoveButtonForImage.xMin, this.backwardMoveButtonForImage.yMin, buttonSize, buttonSize);
        this.forwardMoveButtonForTouch = new Rect(this.forwardMoveButtonForImage.xMin, this.forwardMoveButtonForImage.yMin, buttonSize, buttonSize);
        // Right-hand button grid: pauseButton at (1050, 420), pauseButtonLeft at (900, 420) and
        // fireButton at (900, 570) in the 1200x720 example.
        this.pauseButton = new Rect(Screen.width - buttonSize, Screen.height - 2f * buttonSize - this.buttonsShift, buttonSize, buttonSize);
        this.pauseButtonLeft = new Rect(Screen.width - 2 * buttonSize, Screen.height - 2f * buttonSize - this.buttonsShift, buttonSize, buttonSize);
        this.pauseButtonLeftForTouch = new Rect(Screen.width - 2 * buttonSize, Screen.height - 2f * buttonSize - this.buttonsShift, buttonSize, buttonSize);
        this.fireButton = new Rect(Screen.width - 2f * buttonSize, Screen.height - 1f * buttonSize - this.buttonsShift, buttonSize, buttonSize);
        // Top bar: three icons from the left (x 0, 120, 240) and two from the right, separated by
        // iconGap, which is 10% of an icon. This puts enemyRect at 936 and cartridgesOnLevelRect
        // at 1068.
        this.ammoRect = new Rect(0.0f, 0.0f, iconSize, iconSize);
        this.cartridgeRect = new Rect(1 * iconSize, 0.0f, iconSize, iconSize);
        int iconGap = (int)(0.1f * iconSize);
        this.livesRect = new Rect(2 * iconSize, 0.0f, iconSize, iconSize);
        this.enemyRect = new Rect(Screen.width - 2 * iconSize - 2 * iconGap, 0.0f, iconSize, iconSize);
        this.cartridgesOnLevelRect = new Rect(Screen.width - 1 * iconSize - 1 * iconGap, 0.0f, iconSize, iconSize);
        // Counter boxes are half an icon in size and offset by halfIcon, so the counts sit over
        // the lower part of their icons; cartridgeNumberRect becomes (180, 60, 60, 60).
        this.ammoNumberRect = new Rect(halfIcon, halfIcon, halfIcon, halfIcon);
        this.cartridgeNumberRect = new Rect(1 * iconSize + halfIcon, halfIcon, halfIcon, halfIcon);
        this.enemyNumberRect = new Rect(Screen.width - 2 * halfIcon - halfIcon - iconGap, halfIcon, halfIcon, halfIcon);
        this.livesNumberRect = new Rect(2 * iconSize + halfIcon, halfIcon, halfIcon, halfIcon);
        this.cartridgesOnLevelNumberRect = new Rect(Screen.width - halfIcon - 1 * iconGap, halfIcon, halfIcon, halfIcon);
        // Score strip along the bottom edge of the right half, shortened by 2.25 buttons: 600 -
        // 337.5 = 262.5 pixels wide in the example.
        this.scoreNumberRect = new Rect(Screen.width / 2, Screen.height - halfIcon, (Screen.width / 2) - 2.25f * buttonSize, halfIcon);
        // Uses the first value of backwardMoveButtonForTouch, before the reassignment below,
        // giving x = 70 + 37.5 + 150 = 257.5. Moving the later assignment above this line would
        // shift the level label.
        this.levelNumber = new Rect(this.backwardMoveButtonForTouch.xMin + this.backwardMoveButtonForTouch.width / 4f + buttonSize, Screen.height - halfIcon, (Screen.width / 2) - this.circleForArrowsRect.width, halfIcon);
        this.pauseRect = new Rect(Screen.width / 2, 0.0f, Screen.width / 2, Screen.height / 5);
        // Overrides the earlier touch rects: forward moves to the bottom-right corner (1050, 570),
        // and backward to (888, 270).
        this.forwardMoveButtonForTouch = new Rect(Screen.width - buttonSize, Screen.height - 1f * buttonSize - this.buttonsShift, buttonSize, buttonSize);
        this.backwardMoveButtonForTouch = new Rect(Screen.width - 2 * buttonSize - iconGap, Screen.height - 3 * buttonSize - this.buttonsShift, buttonSize, buttonSize);
        // Three centred message bands in the middle third of the width: extra life at 1/5, bonus
        // at 2/5 and reload at 3/5 of the height.
        this.bonusRect = new Rect(Screen.width / 3, 2 * Screen.height / 5, Screen.width / 3, Screen.height / 5);
        this.extraLifeRect = new Rect(Screen.width / 3, 1 * Screen.height / 5, Screen.width / 3, Screen.height / 5);
        this.reloadRect = new Rect(Screen.width / 3, 3 * Screen.height / 5, Screen.width / 3, Screen.height / 5);
        // An inset of 1/8 on each side keeps the bear inside the central three quarters of the
        // enemy icon: a 120-pixel icon gives a 90x90 frame at an offset of 15.
        float bearInsetX = this.enemyRect.width / 8f;
        float bearInsetY = this.enemyRect.height / 8f;
        this.rectForBearAnim = new Rect(this.enemyRect.x + bearInsetX, this.enemyRect.y + bearInsetY, this.enemyRect.width - 2f * bearInsetX, this.enemyRect.height - 2f * bearInsetY);
        // Converts the GUI centre to touch coordinates by flipping y: a GUI y of 570 on a
        // 720-pixel screen becomes 150.
        this.controlsCenter = new Vector2(this.circleForArrowsRect.center.x, Screen.height - this.circleForArrowsRect.center.y);
        this.polzunokSize = (int)(3f * this.circleForArrowsRect.height / 7f);
    }

    private void Start()
    {
        // Requires a child named "Gun" that carries a GunFireLine component.
        this.weaponObject = this.transform.FindChild("Gun").GetComponent<GunFireLine>();
        this.anim = this.GetComponent<Animator>();
        this.playerController = this.GetComponent<PlayerGUIControl>();
        this.progressBar = GameObject.Find("progressBar");
        this.progressBarIsVisible = false;
        // Statics keep their values across scene loads, so every colour is reset here; zero alpha
        // starts the reload and highlight overlays hidden.
        gameplayTextures.guiColorForBonusMessage = Color.yellow;
        gameplayTextures.guiColorForExtraLifeMessage = Color.yellow;
        gameplayTextures.guiColorForReloadButton = Color.white;
        gameplayTextures.guiColorForReloadMessage = Color.yellow;
        gameplayTextures.guiColorForReloadAmmo = Color.white;
        gameplayTextures.guiColorForNewHolder = Color.white;
        gameplayTextures.guiColorForReloadAmmo.a = 0.0f;
        gameplayTextures.guiColorForNewHolder.a = 0.0f;
        gameplayTextures.guiColorForReloadMessage.a = 0.0f;
        gameplayTextures.reloadMessage = LanguageManager.GetText("reload");
        gameplayTextures.noHoldersMessage = LanguageManager.GetText("noHolders");
        // Level 1 hides both banners. Later levels show the bonus text followed by level×100
        // (level 3 shows "300"), and the extra-life banner stays visible only when
        // GameController.extraLife is true.
        if (GameController.level == 1)
        {
            gameplayTextures.guiColorForBonusMessage.a = 0.0f;
            gameplayTextures.guiColorForExtraLifeMessage.a = 0.0f;
        }
        else
        {
            gameplayTextures.bonusMessage = LanguageManager.GetText("bonusForPlay") + (GameController.level * 100);
            if (!GameController.extraLife)
                gameplayTextures.guiColorForExtraLifeMessage.a = 0.0f;
        }
        gameplayTextures.extraLifeMessage = LanguageManager.GetText("extraLifeForPlay");
        // Restores the static fade speed in case another scene changed it.
        gameplayTextures.guiColorBonusMessageDissapearSpeed = 0.005f;
        this.tAnimBear = Time.time;
        // The first UI-thread post logs the level event and hides the progress dialog.
        this.callType = 0;
        // The using block disposes only the UnityPlayer class handle; the activity object is kept
        // for later plugin calls.
        using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            this.playerActivityContext = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
        }
        // The runnable runs later on the Java UI thread and reads callType at that time, not at
        // posting time.
        this.playerActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(this.runOnUiThread));
    }

    private void FixedUpdate()
    {
        // Each fade subtracts a fixed step per physics tick and stops once alpha is no longer
        // positive. At Unity's default 0.02 s step, the reload message (0.015 per step) fades from
        // 1 in about 1.3 s, and the bonus banner (0.005) in about 4 s.
        if (gameplayTextures.guiColorForBonusMessage.a > 0.0)
            gameplayTextures.guiColorForBonusMessage.a -= gameplayTextures.guiColorBonusMessageDissapearSpeed;
        if (gameplayTextures.guiColorForExtraLifeMessage.a > 0.0)
            gameplayTextures.guiColorForExtraLifeMessage.a -= gameplayTextures.guiColorExtraLifeMessageDissapearSpeed;
        if (gameplayTextures.guiColorForReloadMessage.a > 0.0)
            gameplayTextures.guiColorForReloadMessage.a -= 3f * gameplayTextures.guiColorBonusMessageDissapearSpeed;
        if (gameplayTextures.guiColorForReloadAmmo.a > 0.0)
            gameplayTextures.guiColorForReloadAmmo.a -= 2f * gameplayTextures.guiColorBonusMessageDissapearSpeed;
        if (gameplayTextures.guiColorForNewHolder.a > 0.0)
            gameplayTextures.guiColorForNewHolder.a -= 2f * gameplayTextures.guiColorBonusMessageDissapearSpeed;
        // Advances the bear frame once more than 0.3333 s of scaled time has passed, wrapping
        // after frame 3. Scaled time stops while paused, so the animation and fades freeze then.
        if ((double)this.tAnimBear + (double)this.tPauseAnimBear < (double)Time.time)
        {
            if (++this.currentFrame > 3)
                this.currentFrame = 0;
            this.tAnimBear = Time.time;
        }
    }

    private void OnGUI()
    {
        // Android back key, ignored during a shot: it opens the pause menu with a click, or
        // continues if the menu is already open. OnGUI runs several times per frame, so
        // isTouchBack limits this to one toggle per key press.
        if (!this.anim.GetBool("isShot") && Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKey(KeyCode.Escape))
            {
                if (!this.isTouchBack)
                {
                    this.isTouchBack = true;
                    if (gameplayTextures.pauseButtonPressed)
                        this.continueButtRun();
                    else if (!gameplayTextures.pauseButtonPressed)
                    {
                        this.buttClick.Play();
                        gameplayTextures.pauseButtonPressed = true;
                    }
                }
            }
            else
                this.isTouchBack = false;
        }
        // The menu opens only after stateOfpauseButton returns to 0. Once pauseButtonPressed is
        // set, the touch handlers stop running, so the state drops to 0 only when every finger
        // lifts and clearBoolValues runs. The pause therefore takes effect on release.
        if (gameplayTextures.pauseButtonPressed && !this.anim.GetBool("isShot") && this.stateOfpauseButton == 0)
        {
            this.pauseButtonRun();
        }
        else
        {
            // Undoes the pause freeze on every unpaused GUI pass.
            Time.timeScale = 1f;
            // goBackTex[2] acts as a backdrop, and the state texture is drawn over it in the same
            // rect.
            GUI.DrawTexture(this.pauseButton, this.goBackTex[2]);
            GUI.DrawTexture(this.pauseButton, this.goBackTex[this.stateOfGoBackButton]);
            GUI.DrawTexture(this.circleForArrowsRect, this.circleForArrows);
            GUI.DrawTexture(this.polzunokRect, this.polzunokTex);
            GUI.DrawTexture(this.fireButton, this.fireTex[this.stateOffireButton]);
            // With no shots left, the cartridge icon pulses: alpha 0.7 + 0.3·sin(5t) ranges from
            // 0.4 to 1.0, with a period of about 1.26 s.
            if (GameController.countOfShots < 1)
            {
                gameplayTextures.guiColorForReloadButton.a = 0.7f + 0.3f * Mathf.Sin(5f * Time.time);
                GUI.color = gameplayTextures.guiColorForReloadButton;
                GUI.DrawTexture(this.cartridgeRect, this.texCircle);
                GUI.DrawTexture(this.cartridgeRect, this.ammo);
                GUI.color = Color.white;
            }
            else
            {
                GUI.DrawTexture(this.cartridgeRect, this.texCircle);
                GUI.DrawTexture(this.cartridgeRect, this.ammo);
            }
            GUI.DrawTexture(this.rectForBearAnim, this.bearAnim[this.currentFrame]);
            GUI.DrawTexture(this.forwardMoveButtonForTouch, this.goTex[this.stateOfGoButton]);
            GUI.DrawTexture(this.pauseButtonLeft, this.pauseTex[this.stateOfpauseButton]);
            GUI.DrawTexture(this.livesRect, this.texCircle);
            GUI.DrawTexture(this.livesRect, this.liveInfo);
            GUI.DrawTexture(this.cartridgesOnLevelRect, this.texCircle);
            GUI.DrawTexture(this.cartridgesOnLevelRect, this.cartridge);
            GUI.DrawTexture(this.ammoRect, this.texCircle);
            GUI.DrawTexture(this.ammoRect, this.cartridge);
            GUI.DrawTexture(this.enemyRect, this.enemies);
            // Counters drawn with styles owned by PlayerGUIControl: the ammo box shows holders,
            // and the cartridge box shows shots left in the current holder.
            GUI.Box(this.ammoNumberRect, GameController.countOfholders.ToString(), this.playerController.StyleForBoxes);
            GUI.Box(this.cartridgeNumberRect, GameController.countOfShots.ToString(), this.playerController.StyleForBoxes);
            GUI.Box(this.enemyNumberRect, GameController.mansOnScene.ToString(), this.playerController.StyleForBoxes);
            GUI.Box(this.livesNumberRect, GameController.hunterAsses.ToString(), this.playerController.StyleForBoxes);
            GUI.Box(this.cartridgesOnLevelNumberRect, objectsForInstantiate.countHolders.ToString(), this.playerController.StyleForBoxes);
            GUI.Box(this.levelNumber, LanguageManager.GetText("level") + " " + GameController.level, this.playerController.StyleForLevel);
            GUI.Box(this.scoreNumberRect, GameController.score.ToString(), this.playerController.StyleForBoxes);
            // Redraws the same counts in the enhanced style, tinted by fading colours, so the
            // highlight fades as alpha drops. GUI.color is reset to white after each tinted draw
            // so the tint does not leak into later draws.
            GUI.color = gameplayTextures.guiColorForReloadAmmo;
            GUI.Box(this.ammoNumberRect, GameController.countOfholders.ToString(), this.playerController.StyleForEnhancedText);
            GUI.color = Color.white;
            GUI.color = gameplayTextures.guiColorForNewHolder;
            GUI.Box(this.cartridgeNumberRect, GameController.countOfShots.ToString(), this.playerController.StyleForEnhancedText);
            GUI.color = Color.white;
            GUI.color = gameplayTextures.guiColorForBonusMessage;
            GUI.Box(this.bonusRect, gameplayTextures.bonusMessage, this.playerController.StyleForBonus);
            GUI.color = Color.white;
            GUI.color = gameplayTextures.guiColorForExtraLifeMessage;
            GUI.Box(this.extraLifeRect, gameplayTextures.extraLifeMessage, this.playerController.StyleForExtraLife);
            GUI.color = Color.white;
            GUI.color = gameplayTextures.guiColorForReloadMessage;
            GUI.Box(this.reloadRect, gameplayTextures.reloadMessage, this.playerController.StyleForBonus);
            GUI.color = Color.white;
            // Touch input is processed only when no shot is running; otherwise every flag and
            // button state is cleared.
            if (Input.touchCount > 0 && !this.anim.GetBool("isShot"))
            {
                // isFingerInScreen is set by a pause-menu tap. Gameplay controls ignore touches
                // until touch 0 ends, so the tap that closed the menu cannot also steer or fire.
                if (!NewControllerForFinishScene.isFingerInScreen)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Stationary)
                    {
                        // Handlers run in a fixed order, and only while the gunman is on his feet
                        // and the game is not paused.
                        if (this.playerController.gunmanIsOnFeet && !gameplayTextures.pauseButtonPressed)
                        {
                            this.rotateHunterNewControl();
                            this.forwardButtonGUI();
                            this.backwardButtonGUI();
                            this.fireButtonGUI();
                            this.pauseButtonGUI();
                        }
                    }
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Ended)
                    NewControllerForFinishScene.isFingerInScreen = false;
            }
            else
                this.clearBoolValues();
        }
    }
    private Vector2 currPos = new Vector2();
    private Quaternion quatForRotate = new Quaternion();
    /// <summary>
    /// Steers with the first touch in the left half of the screen. The character's up axis is
    /// pointed from the joystick centre to the finger, and the knob rect is moved to match.
    /// </summary>
    private void rotateHunterNewControl()
    {
        bool isExistTouch = false;
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.touches[i].position.x < Screen.width / 2)
            {
                // Recomputes only when the finger has moved since the last pass.
                if (currPos != Input.touches[i].position)
                {
                    currPos = Input.touches[i].position;
                    Vector2 current = currPos - controlsCenter;
                    Vector2 previous = currPos - Input.touches[i].deltaPosition - controlsCenter;
                    float angle = Vector2.Angle(current, previous);
                    // Rotation is twice the unsigned angle between the previous and current finger
                    // vectors, signed by their 2D cross product: positive for counter-clockwise
                    // motion.
                    quatForRotate.eulerAngles = new Vector3(0f, 0f, Mathf.Sign(previous.x * current.y - current.x * previous.y) * 2f * angle);
                    // A finger directly right of the centre gives up = (1, 0).
                    this.transform.up = (Input.touches[i].position - controlsCenter).normalized;
                    // Swizzling transform.right converts to GUI coordinates: a finger above the
                    // centre gives up (0, 1), right (1, 0) and localDirection (0, -1), moving the
                    // knob upward on screen.
                    Vector2 localDirection = new Vector2(-transform.right.y, -transform.right.x);
                    polzunokRect.center = circleForArrowsRect.center + localDirection * Rpolz;
                }
                this.canLeftMove = true;
                this.canRightMove = true;
                isExistTouch = true;
                // Forces the loop to end after the first matching touch.
                i = Input.touchCount;
            }
        }
        if (!isExistTouch)
        {
            this.canLeftMove = false;
            this.canRightMove = false;
        }
    }

    /// <summary>
    /// Runs on the Java UI thread and dispatches on callType; only one branch matches, since
    /// callType holds a single value.
    /// </summary>
    private void runOnUiThread()
    {
        if (callType == 0)
            this.hideProgressOnUiThread();
        if (callType == 1)
            this.connectionOnUiThread();
        if (callType == 2)
            this.showDoYouWantToExitDialogOnUiThread();
        if (callType == 3)
            this.showLoadingProgressOnUiThread();
    }

    /// <summary>
    /// Shows a progress dialog with a fixed English message through the Java dialog plugin class.
    /// </summary>
    private void showConnectionProgressOnUiThread()
    {
        AndroidJNIHelper.debug = true;
        AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.gardero.dialogboxforunity.Dialog");
        if (androidJavaClass != null)
            Debug.LogError("Alright!");
        else
            Debug.LogError("Fucken shit!");
        Debug.Log("I'm running on the Java UI thread!");
        // The plugin's int result is ignored.
        androidJavaClass.CallStatic<int>("showMessageProgressDialog", this.playerActivityContext, "Checking Internet Connection..");
        androidJavaClass.Dispose();
    }

    /// <summary>
    /// Same dialog as above, but with localized "loading" text; exitButtRun selects it with
    /// callType 3.
    /// </summary>
    private void showLoadingProgressOnUiThread()
    {
        AndroidJNIHelper.debug = true;
        AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.gardero.dialogboxforunity.Dialog");
        if (androidJavaClass != null)
            Debug.LogError("Alright!");
        else
            Debug.LogError("Fucken shit!");
        Debug.Log("I'm running on the Java UI thread!");
        androidJavaClass.CallStatic<int>("showMessageProgressDialog", this.playerActivityContext, LanguageManager.GetText("loading"));
        androidJavaClass.Dispose();
    }

    /// <summary>
    /// Shows the plugin's exit confirmation with localized question, yes and no labels.
    /// </summary>
    private void showDoYouWantToExitDialogOnUiThread()
    {
        AndroidJNIHelper.debug = true;
        AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.gardero.dialogboxforunity.Dialog");
        if (androidJavaClass != null)
            Debug.LogError("Alright!");
        else
            Debug.LogError("Fucken shit!");
        Debug.Log("I'm running on the Java UI thread!");
        androidJavaClass.CallStatic<int>("showDoYouWantToExitDialog", this.playerActivityContext,
                                         LanguageManager.GetText("wantToExit"),
                                         LanguageManager.GetText("yes"),
                                         LanguageManager.GetText("no"));
        androidJavaClass.Dispose();
    }

    /// <summary>
    /// Reports the current level as an analytics event, then hides the plugin's progress dialog;
    /// selected by callType 0 when the scene starts.
    /// </summary>
    private void hideProgressOnUiThread()
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        parameters.Add("Level", GameController.level.ToString());
        Debug.LogError("Here we call logevent!!!!!!!!!!!");
        this.logEvent("Level#", parameters);
        AndroidJNIHelper.debug = true;
        AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.gardero.dialogboxforunity.Dialog");
        if (androidJavaClass != null)
            Debug.LogError("Alright!");
        else
            Debug.LogError("Fucken shit!");
        Debug.Log("I'm running on the Java UI thread!");
        androidJavaClass.CallStatic<int>("hideProgressDialog");
        androidJavaClass.Dispose();
    }

    private void connectionOnUiThread()
    {
        AndroidJNIHelper.debug = true;
        AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.gardero.dialogboxforunity.Dialog");
        if (androidJavaClass != null)
            Debug.LogError("Alright!");
        else
            Debug.LogError("Fucken shit!");
        Debug.Log("I'm running on the Java UI thread!");
        // Passes the localized labels, the score, the share text, the screenshot path under
        // persistentDataPath and GameController.bytes to the plugin, and stores its int result.
        this.statusConnection = androidJavaClass.CallStatic<int>("checkConnectionAndShare", this.playerActivityContext,
                                                                 LanguageManager.GetText("Internet"),
                                                                 LanguageManager.GetText("checkconnection"),
                                                                 LanguageManager.GetText("shareUsing"),
                                                                 LanguageManager.GetText("leaderboard"),
                                                                 LanguageManager.GetText("socialNetworks"),
                                                                 LanguageManager.GetText("share"),
                                                                 GameController.score,
                                                                 "Cool game! Can you beat my score?)",
                                                                 Application.persistentDataPath + "/Screenshot.png",
                                                                 GameController.bytes);
        androidJavaClass.Dispose();
    }
    /// <summary>
    /// Opens the plugin's share flow for the saved screenshot without a connection check.
    /// </summary>
    private void shareScreenshotThread()
    {
        AndroidJNIHelper.debug = true;
        AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.gardero.dialogboxforunity.Dialog");
        if (androidJavaClass != null)
            Debug.LogError("Alright!");
        else
            Debug.LogError("Fucken shit!");
        Debug.Log("I'm running on the Java UI thread!");
        androidJavaClass.CallStatic<int>("shareScreenshot", this.playerActivityContext,
                                         LanguageManager.GetText("shareUsing"),
                                         LanguageManager.GetText("leaderboard"),
                                         LanguageManager.GetText("socialNetworks"),
                                         LanguageManager.GetText("share"),
                                         Application.persistentDataPath + "/Screenshot.png");
        androidJavaClass.Dispose();
    }

    /// <summary>
    /// Called on every GUI pass while paused: clears movement and freezes scaled time, which the
    /// unpaused branch of OnGUI restores. The score box relies on initPosForScoreDisp having set
    /// rectForScores.
    /// </summary>
    private void pauseButtonRun()
    {
        this.canLeftMove = false;
        this.canRightMove = false;
        this.canBackwardMove = false;
        this.canForwardMove = false;
        Time.timeScale = 0f;
        GUI.Box(this.rectForScores, GameController.score.ToString(), this.styleForScores);
        if (!this.startShowPauseSprites)
        {
            for (int index = 0; index < this.spritesForMenuPause.Length; ++index)
                this.spritesForMenuPause[index].GetComponent<SpriteRenderer>().enabled = true;
            this.startShowPauseSprites = true;
        }
        // Only single-finger taps are handled; two or more fingers are ignored.
        if (Input.touchCount <= 0 || Input.touchCount >= 2)
            return;
        Touch touch = Input.GetTouch(0);
        // Acts once per tap, on Began, and sets isFingerInScreen so gameplay ignores this finger
        // until it lifts.
        if (touch.phase == TouchPhase.Began && !NewControllerForFinishScene.isFingerInScreen)
        {
            NewControllerForFinishScene.isFingerInScreen = true;
            // A zero-length 2D raycast at the touch's world point returns the collider under the
            // finger, so menu buttons need 2D colliders and the tags checked below.
            Vector2 point = Camera.main.ScreenToWorldPoint(touch.position);
            RaycastHit2D raycastHit2D = Physics2D.Raycast(point, Vector2.zero);
            if (raycastHit2D.collider != null)
            {
                if (raycastHit2D.collider.gameObject.CompareTag("PlayBtn"))
                {
                    this.continueButtRun();
                }
                else if (raycastHit2D.collider.gameObject.CompareTag("ShareBtn"))
                {
                    this.shareButtonRun();
                }
                else if (raycastHit2D.collider.gameObject.CompareTag("ExitBtn"))
                {
                    this.askIfSureToExit();
                }
                else if (raycastHit2D.collider.gameObject.CompareTag("SoundBtn"))
                {
                    // Negating sortingOrder (for example 5 to -5) moves the sound sprite behind or
                    // in front of the others. The click plays only if sound was on before the
                    // toggle.
                    SpriteRenderer soundSprite = raycastHit2D.collider.gameObject.GetComponent<SpriteRenderer>();
                    soundSprite.sortingOrder = soundSprite.sortingOrder * -1;
                    if (GameController.soundOn)
                        AudioSource.PlayClipAtPoint(this.buttClick.clip, new Vector3(0.0f, 0.0f, 0.0f));
                    GameController.soundOn = !GameController.soundOn;
                    this.playerController.setSoundSettings();
                }
            }
        }
        // The end of the touch re-enables gameplay touch handling.
        if (touch.phase != TouchPhase.Ended)
            return;
        NewControllerForFinishScene.isFingerInScreen = false;
    }

    /// <summary>
    /// Sets callType to 1 before posting, so the UI-thread runnable checks the connection and opens
    /// sharing.
    /// </summary>
    public void shareButtonRun()
    {
        Debug.LogWarning("Share cllick");
        this.buttClick.Play();
        this.callType = 1;
        using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            this.playerActivityContext = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
        }
        this.playerActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(this.runOnUiThread));
    }

    /// <summary>
    /// The extra click plays at the origin only when sound was on, before the toggle. The new
    /// setting is applied to the player and saved.
    /// </summary>
    public void soundButtonRun()
    {
        Debug.LogWarning("Sound cllick");
        if (GameController.soundOn)
            AudioSource.PlayClipAtPoint(this.buttClick.clip, new Vector3(0.0f, 0.0f, 0.0f));
        this.buttClick.Play();
        GameController.soundOn = !GameController.soundOn;
        this.playerController.setSoundSettings();
        SaveLoad.savedGame.soundOn = GameController.soundOn;
        SaveLoad.Save();
    }

    /// <summary>
    /// Posts the loading dialog (callType 3), saves the sound setting, clears the pause flag and
    /// static gameplay values, then loads scene 0. The UI-thread post runs asynchronously while the
    /// load begins.
    /// </summary>
    public void exitButtRun()
    {

        this.callType = 3;
        using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            this.playerActivityContext = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
        }
        this.playerActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(this.runOnUiThread));
        this.buttClick.Play();
        SaveLoad.savedGame.soundOn = GameController.soundOn;
        SaveLoad.Save();
        gameplayTextures.pauseButtonPressed = false;
        GunFireLine.clearStaticValues();
        GameController.setDefaultValues();
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Only shows the confirmation dialog (callType 2); this method does not exit.
    /// </summary>
    public void askIfSureToExit()
    {
        Debug.LogWarning("ask if sure to exit");
        this.callType = 2;
        using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            this.playerActivityContext = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
        }
        this.playerActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(this.runOnUiThread));
        this.buttClick.Play();
    }

    public void continueButtRun()
    {
        Debug.LogWarning("Continue cllick");
        this.buttClick.Play();
        if (playerController.gunmanIsOnFeet)
        {
            gameplayTextures.pauseButtonPressed = false;
        }
        else
        {
            gameplayTextures.pauseButtonPressed = false;
        }
        // Hides the menu sprites and clears startShowPauseSprites, so the next pause shows them
        // again.
        for (int index = 0; index < this.spritesForMenuPause.Length; ++index)
            this.spritesForMenuPause[index].GetComponent<SpriteRenderer>().enabled = false;
        this.startShowPauseSprites = false;
    }

    /// <summary>
    /// Any touch inside the forward rect sets canForwardMove and the pressed texture; with no such
    /// touch, both reset.
    /// </summary>
    private void forwardButtonGUI()
    {
        bool isExistTouch = false;
        for (int index = 0; index < Input.touchCount; ++index)
        {
            if (this.isHitRect(Input.touches[index].position, this.forwardMoveButtonForTouch))
            {
                this.canForwardMove = true;
                isExistTouch = true;
                index = Input.touchCount;
            }
        }
        if (!isExistTouch)
            this.canForwardMove = false;
        if (this.canForwardMove)
            this.stateOfGoButton = 1;
        else
            this.stateOfGoButton = 0;
    }

    /// <summary>
    /// Hit-tests the right-column pauseButton rect, which is drawn with goBackTex, to drive
    /// canBackwardMove and stateOfGoBackButton.
    /// </summary>
    private void backwardButtonGUI()
    {
        bool isExistTouch = false;
        for (int index = 0; index < Input.touchCount; ++index)
        {
            if (this.isHitRect(Input.touches[index].position, this.pauseButton))
            {
                this.canBackwardMove = true;
                isExistTouch = true;
                index = Input.touchCount;
            }
        }
        if (!isExistTouch)
            this.canBackwardMove = false;
        if (this.canBackwardMove)
            this.stateOfGoBackButton = 1;
        else
            this.stateOfGoBackButton = 0;
    }

    /// <summary>
    /// A touch on pauseButtonLeft sets pauseButtonPressed and plays the click. OnGUI stops calling
    /// this once the flag is set, so the click sounds once. Touches elsewhere clear the flag.
    /// </summary>
    private void pauseButtonGUI()
    {
        bool isExistTouch = false;
        for (int index = 0; index < Input.touchCount; ++index)
        {
            if (this.isHitRect(Input.touches[index].position, this.pauseButtonLeft))
            {
                gameplayTextures.pauseButtonPressed = true;
                isExistTouch = true;
                this.buttClick.Play();
                index = Input.touchCount;
            }
        }
        if (!isExistTouch)
            gameplayTextures.pauseButtonPressed = false;
        if (gameplayTextures.pauseButtonPressed)
            this.stateOfpauseButton = 1;
        else
            this.stateOfpauseButton = 0;
    }

    /// <summary>
    /// Fires on the first pass of a press only. With zero shots it shows the no-holders message at
    /// full alpha and plays the empty sound. Otherwise it fires once and sets "isShot", which
    /// blocks all touch handling in OnGUI while it stays true.
    /// </summary>
    private void fireButtonGUI()
    {
        bool isExistTouch = false;
        if (!this.anim.GetBool("isShot"))
        {
            for (int index = 0; index < Input.touchCount; ++index)
            {
                if (this.isHitRect(Input.touches[index].position, this.fireButton))
                {
                    if (!this.isExistTouchFire)
                    {
                        this.beforeCountShot = GameController.countOfShots;
                        if (GameController.countOfShots < 1)
                        {
                            gameplayTextures.guiColorForReloadMessage.a = 1f;
                            gameplayTextures.reloadMessage = LanguageManager.GetText("noHolders");
                            this.weaponObject.emptyShotSound.Play();
                        }
                        else
                        {
                            this.weaponObject.oneShot();
                            this.isStartShotAnim = false;
                            this.anim.SetBool("isShot", true);
                        }
                    }
                    this.isExistTouchFire = true;
                    isExistTouch = true;
                    index = Input.touchCount;
                }
            }
        }
        if (!isExistTouch)
            this.isExistTouchFire = false;
        if (this.isExistTouchFire)
            this.stateOffireButton = 1;
        else
            this.stateOffireButton = 0;
    }

    /// <summary>
    /// Converts the four edge transforms to GUI pixels: x·densX + W/2 and -y·densY + H/2. On
    /// 1200x720 with density 100, a marker at (-2, 1) maps to (400, 260). Expects exactly four
    /// transforms, because the pixel array has four slots.
    /// </summary>
    public void initPosForScoreDisp()
    {
        if (this.bordsForScoresPixels == null)
            this.bordsForScoresPixels = new Vector2[4];
        for (int index = 0; index < this.bordsForScoresRect.Length; ++index)
            this.bordsForScoresPixels[index].Set(this.bordsForScoresRect[index].position.x * levelScreenDensity.densX + Screen.width / 2, -this.bordsForScoresRect[index].position.y * levelScreenDensity.densY + Screen.height / 2);
        float scoresWidth = this.bordsForScoresPixels[1].x - this.bordsForScoresPixels[0].x;
        float scoresHeight = this.bordsForScoresPixels[3].y - this.bordsForScoresPixels[2].y;
        this.rectForScores = new Rect(this.bordsForScoresPixels[0].x, this.bordsForScoresPixels[2].y, scoresWidth, scoresHeight);
        this.styleForScores.fontSize = 100;
        this.styleForScores.normal.textColor = Color.white;
        // Six digits is the sample width the font must fit inside the box.
        GUIContent content = new GUIContent("000000");
        Vector2 textSize = this.styleForScores.CalcSize(content);
        // Starting at size 100, the font shrinks by 5 while a six-digit sample is taller or wider
        // than the box; it stops once both dimensions fit.
        while (textSize.y > scoresHeight || textSize.x > scoresWidth)
        {
            this.styleForScores.fontSize -= 5;
            textSize = this.styleForScores.CalcSize(content);
        }
    }

    /// <summary>
    /// Touch y is measured from the bottom, so it is tested against Screen.height minus the GUI
    /// rect's yMin and yMax; edges are excluded. On a 720-pixel screen, a rect spanning GUI y 570
    /// to 720 accepts touch y strictly between 0 and 150.
    /// </summary>
    private bool isHitRect(Vector2 pos, Rect rectangle)
    {
        return (double)pos.x > (double)rectangle.xMin && (double)pos.x < (double)rectangle.xMax && (double)pos.y < (double)Screen.height - (double)rectangle.yMin && (double)pos.y > (double)Screen.height - (double)rectangle.yMax;
    }

    /// <summary>
    /// Builds a java.util.HashMap by calling put through raw JNI for each pair, then passes the
    /// event id and map to the analytics agent's static logEvent. An empty dictionary sends an
    /// empty map.
    /// </summary>
    public void logEvent(string eventId, Dictionary<string, string> parameters)
    {
        using (AndroidJavaObject hashMap = new AndroidJavaObject("java.util.HashMap"))
        {
            IntPtr methodId = AndroidJNIHelper.GetMethodID(hashMap.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");
            // One argument array is reused for every put; the key and value strings are disposed
            // right after each call.
            object[] args = new object[2];
            foreach (KeyValuePair<string, string> keyValuePair in parameters)
            {
                using (AndroidJavaObject keyObject = new AndroidJavaObject("java.lang.String", keyValuePair.Key))
                {
                    using (AndroidJavaObject valueObject = new AndroidJavaObject("java.lang.String", keyValuePair.Value))
                    {
                        args[0] = keyObject;
                        args[1] = valueObject;
                        AndroidJNI.CallObjectMethod(hashMap.GetRawObject(), methodId, AndroidJNIHelper.CreateJNIArgArray(args));
                    }
                }
            }
            // The map stays alive until the outer using block ends, after the analytics call has
            // received it.
            AndroidJNIHelper.debug = true;
            AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.flurry.android.FlurryAgent");
            if (androidJavaClass != null)
                Debug.LogError("Attempt to call logEvent from plugin");
            else
                Debug.LogError("Fucken shit!");
            Debug.Log("level event");
            androidJavaClass.CallStatic("logEvent", eventId, hashMap);
            androidJavaClass.Dispose();
        }
    }
}
