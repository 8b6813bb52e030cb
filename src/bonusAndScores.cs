/*
 * Shows the level-complete screen with a congratulation line, the reached level, a bonus of level
 * × 100, an optional extra-life notice and, after level 1, the holder count for the new level.
 * Start lays out the rows as tenths of the screen height and copies GameController's font and font
 * size into the three styles. OnGUI redraws everything each frame from GameController statics.
 * Pressing continue plays a click, has the Android activity show a loading dialog on its UI
 * thread, then loads scene 1.
 */
using UnityEngine;
public class bonusAndScores : MonoBehaviour
{
	public AudioSource buttonClick;

	/// <summary>
	/// Start resets this flag, so countHoldersFunc is called on the first OnGUI pass only; later
	/// passes show the stored countHolders.
	/// </summary>
	public static bool isSetNewCountOfHolders = false;

    private Rect continueRect;
	private Rect continueBackgroundRect;
	private Rect congratsRect;
	private Rect reachedLevelRect;
    private Rect bonusRect;
    private Rect extraRect;
	private Rect cartridgesRect;

	public GUIStyle StyleForCenteredText;
	public GUIStyle StyleForRightText;
	public GUIStyle StyleForButton;

	public Texture2D backForButton;

	/// <summary>
	/// The activity is kept in a field because the runnable passes it to the dialog call later.
	/// </summary>
	AndroidJavaObject playerActivityContext;

	void Awake(){
		// Each AudioSource here follows the global sound setting, so buttonClick also goes silent
		// when sound is off.
		foreach(AudioSource sound in GetComponents<AudioSource>()){
			sound.enabled = GameController.soundOn;
		}
	}

    void Start()
    {
		congratsRect = new Rect(0, Screen.height / 10, Screen.width, Screen.height / 10);
		// Rows start at multiples of a tenth of the height; on a 1080 px screen that is 108, 216,
		// 432 and so on.
		reachedLevelRect = new Rect(0, 2 * Screen.height / 10, (4 * Screen.width)/5, Screen.height/10);
		bonusRect = new Rect (0, 4 * Screen.height / 10, (4 * Screen.width)/5, Screen.height / 10);
		extraRect = new Rect (0, 5 * Screen.height / 10, Screen.width, Screen.height / 10);
		cartridgesRect = new Rect (0, 6 * Screen.height / 10, Screen.width, Screen.height / 10);
		continueRect = new Rect(Screen.width / 3, Screen.height - (Screen.height / 5), Screen.width / 3, Screen.height / 5);

		StyleForCenteredText.fontSize = GameController.generalFontSize;
		StyleForRightText.fontSize = StyleForCenteredText.fontSize;
		StyleForButton.fontSize = StyleForCenteredText.fontSize;

		StyleForCenteredText.font = GameController.font;
		StyleForRightText.font = GameController.font;
		StyleForButton.font = GameController.font;

		isSetNewCountOfHolders = false;

		GUIContent content = new GUIContent (LanguageManager.GetText("continue"));
		Vector2 size = StyleForButton.CalcSize (content);
		// The backdrop is the measured label width plus 50 px, centred; a 200 px label on a 1920
		// px screen gives x = 835 and width 250.
		float addValue = 50F;
		continueBackgroundRect = new Rect (Screen.width / 2 - size.x / 2 - addValue / 2, Screen.height - (Screen.height/5), size.x + addValue, Screen.height/5);
    }

    void Update()
    {

    }

    void OnGUI()
    {
		
		GUI.DrawTexture (continueBackgroundRect, backForButton);
		GUI.Box(congratsRect, LanguageManager.GetText ("congrats"), StyleForCenteredText);
		GUI.Box (reachedLevelRect, LanguageManager.GetText("reachedlevel") + " " + GameController.level.ToString(), StyleForRightText);
		GUI.Box (bonusRect, LanguageManager.GetText("bonus") + " " + (GameController.level * 100).ToString(), StyleForRightText);
		// Extra-life notice appears only when LevelChanger granted a life for this level.
		if(GameController.extraLife){
			GUI.Box (extraRect, LanguageManager.GetText("extralife"), StyleForCenteredText);
		}
		// Level 1 shows no cartridge line.
		if (GameController.level != 1) {
			if(!isSetNewCountOfHolders){
				GUI.Box (cartridgesRect, LanguageManager.GetText("cartridgesonlevel") + " " + objectsForInstantiate.countHoldersFunc (GameController.level).ToString(), StyleForCenteredText);
				isSetNewCountOfHolders = true;
			}
			else{
				GUI.Box (cartridgesRect, LanguageManager.GetText("cartridgesonlevel") + " " + objectsForInstantiate.countHolders.ToString(), StyleForCenteredText);
			}
		}

		if (GUI.Button(continueRect, LanguageManager.GetText("continue"), StyleForButton))
		{
			buttonClick.Play ();

			// The using block disposes the class wrapper once the current activity has been read.
			using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				playerActivityContext = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			}

			// The dialog is posted to the Android UI thread, and LoadLevel runs right after
			// without waiting for it.
			playerActivityContext.Call("runOnUiThread",new AndroidJavaRunnable(runOnUiThread));

			Application.LoadLevel(1);
		}
    }

	void runOnUiThread(){

		showLoadingProgressOnUiThread();
	}

	void showLoadingProgressOnUiThread(){
		// Turns on JNI helper debug logging for the calls below.
		AndroidJNIHelper.debug = true;
		
		AndroidJavaClass jc = new AndroidJavaClass ("com.gardero.dialogboxforunity.Dialog");
		if (jc != null) {
			Debug.LogError("Alright!");
		} else {
			Debug.LogError("Fucken shit!");
		}
		
		Debug.Log ("I'm running on the Java UI thread!");
		// Passes the activity and the localized loading text to the Java class's static dialog
		// method.
		int result = jc.CallStatic<int> 
			("showMessageProgressDialog", 
			 playerActivityContext,
			 LanguageManager.GetText("loading"));
		jc.Dispose();
	}
}
