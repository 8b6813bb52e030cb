using UnityEngine;

/// <summary>
/// Main menu, on the menu camera (tag MainCamera) beside showLB and OpenIABTest. The menu buttons
/// and NativeListener call in here; native calls are posted to the Android UI thread.
/// </summary>
public class mainMenuScript : MonoBehaviour {

	public GameObject gameControllerPrefab;//префаб GameController, живет между сценами
	public GUIStyle StyleForButtons;//шрифт задает GameController

	//true - показать окно "нет интернета" (пишет Connection)
	public static bool connectionWindowIsVisible = false;

	/// <summary>
	/// Picks the action of the runnable posted to the UI thread, read when it runs: 0 rate dialog
	/// (Connection), 1 show progress, 2 hide progress, 3 exit confirmation (this class).
	/// </summary>
	public static int callType;

	Connection connection;//проверка интернета, опрашивается в Update
	Dialog dialog;//диалог оценки игры, опрашивается в Update
	AndroidJavaObject playerActivityContext;

	void Awake () {
		// GameController survives scene loads, so it is made only on the first visit to the menu.
		if(GameObject.Find("GameController(Clone)") == null) {
			Instantiate(gameControllerPrefab);
		}
	}

	void Start () {
		SaveLoad.Load();
		GameController.soundOn = SaveLoad.savedGame.soundOn;

		//закрыть окно "Loading...", оставленное выходом из уровня или финального экрана
		postOnUiThread(2);
	}

	/// <summary>
	/// Polls the worker threads; each is dropped once its Update has reported done, because
	/// Connection.Update repeats OnFinished on every later call.
	/// </summary>
	void Update () {
		if(connection != null && connection.Update()) {
			connection = null;
			if(!connectionWindowIsVisible) {
				showLeaderboardTask("");
			}
		}
		if(dialog != null && dialog.Update()) {
			dialog = null;
		}
	}

	void OnGUI () {
		//окно "нет интернета", кнопка закрывает его
		if(connectionWindowIsVisible) {
			GUI.Box(new Rect(Screen.width / 6, Screen.height / 4, 2 * Screen.width / 3, Screen.height / 4), LanguageManager.GetText("Internet"), StyleForButtons);
			if(GUI.Button(new Rect(Screen.width / 6, Screen.height / 2, 2 * Screen.width / 3, Screen.height / 4), LanguageManager.GetText("checkconnection"), StyleForButtons)) {
				connectionWindowIsVisible = false;
			}
		}
	}

	/// <summary>
	/// The progress dialog stays up until gameplayTextures.Start hides it in the level.
	/// </summary>
	public void startGame () {
		GameObject.Find("NativeListener").GetComponent<NativeListener>().clickPlay("");

		postOnUiThread(1);

		GunFireLine.clearStaticValues();
		GameController.setDefaultValues();
		Application.LoadLevel(1);
	}

	public void soundRun () {
		GameController.soundOn = !GameController.soundOn;

		SaveLoad.savedGame.soundOn = GameController.soundOn;
		SaveLoad.Save();
	}

	/// <summary>
	/// Shows the progress dialog and starts the connection check; Update shows the leaderboard or
	/// leaves the no-connection window up when it is done.
	/// </summary>
	public void showLeaderBoardRun () {
		postOnUiThread(1);

		connection = new Connection();
		connection.Start();
	}

	public void showLeaderboardTask (string message) {
		GetComponent<showLB>().showLeaderboardTask(message);
	}

	/// <summary>
	/// Until the game has been rated the exit goes through the rate dialog, afterwards through the
	/// plain confirmation; both answer through NativeListener.
	/// </summary>
	public void callExitDialog () {
		if(!SaveLoad.savedGame.gameHasBeenRated) {
			dialog = new Dialog();
			dialog.Start();
		}
		else {
			postOnUiThread(3);
		}
	}

	/// <summary>
	/// appIsExiting is set before the ad is shown, so GameController.HandleAdClosed quits.
	/// </summary>
	public void exitTask (string message) {
		SaveLoad.savedGame.soundOn = GameController.soundOn;
		SaveLoad.Save();

		GameController.appIsExiting = true;
		if(GameController.Volobo && GameController.interstitial.IsLoaded()) {
			GameController.interstitial.Show();
		}
		else {
			Application.Quit();
		}
	}

	public void saveGameHasBeenRatedTask (string message) {
		SaveLoad.savedGame.gameHasBeenRated = true;
		SaveLoad.Save();
	}

	//"true" - куплена версия без рекламы
	public void initProVersion (string message) {
		if(message.Equals("true")) {
			GameController.Volobo = false;
		}
	}

	public void shopRunTask () {
		GetComponent<OpenIABTest>().buyAdFreeVersion();
	}

	//callType задается до отправки: runOnUiThread читает его, когда выполняется
	void postOnUiThread (int type) {
		callType = type;
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			playerActivityContext = jc.GetStatic<AndroidJavaObject>("currentActivity");
		}
		playerActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(runOnUiThread));
	}

	void runOnUiThread () {
		if(callType == 1) {
			showProgressOnUiThread();
		}
		if(callType == 2) {
			hideProgressOnUiThread();
		}
		if(callType == 3) {
			showDoYouWantToExitDialogOnUiThread();
		}
	}

	void showProgressOnUiThread () {
		AndroidJNIHelper.debug = true;
		AndroidJavaClass myObject = new AndroidJavaClass("com.gardero.dialogboxforunity.Dialog");
		myObject.CallStatic<int>("showProgressDialog", playerActivityContext);
		myObject.Dispose();
	}

	void hideProgressOnUiThread () {
		AndroidJNIHelper.debug = true;
		AndroidJavaClass myObject = new AndroidJavaClass("com.gardero.dialogboxforunity.Dialog");
		myObject.CallStatic<int>("hideProgressDialog");
		myObject.Dispose();
	}

	void showDoYouWantToExitDialogOnUiThread () {
		AndroidJNIHelper.debug = true;
		AndroidJavaClass myObject = new AndroidJavaClass("com.gardero.dialogboxforunity.Dialog");
		myObject.CallStatic<int>("showDoYouWantToExitDialog", playerActivityContext,
		                         LanguageManager.GetText("wantToExit"),
		                         LanguageManager.GetText("yes"),
		                         LanguageManager.GetText("no"));
		myObject.Dispose();
	}
}
