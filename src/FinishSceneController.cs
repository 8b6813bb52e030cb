/*
 * Drives the end-of-game screen. It draws the final score inside a rectangle built from four
 * border transforms, turns single-finger taps on tagged colliders into restart, share and exit
 * actions, and can show a Play Games leaderboard. Each button handler stores a callType code and
 * posts runOnUiThread to the current Android activity, which then calls the matching Java plugin
 * dialog on the UI thread. Restart and exit then reset the static game state and load another
 * scene without waiting for the dialog.
 */
using UnityEngine;



public class FinishSceneController : MonoBehaviour
{
	//google play leaderboard ID, without its won't work
	private const string LEADERBOARD_ID="LEADERBOARD_ID_PLACEHOLDER";
	
	public AudioSource buttonClick;
	
	/// <summary>
	/// This is static so that a tap already being handled is remembered across OnGUI calls. Awake
	/// clears it when the scene loads.
	/// </summary>
	public static bool isFingerInScreen;

	public Transform[] bordsForScoresRect;//границы куда вмещается score
	private Vector2[] bordsForScoresPixels;//границы bordsForScoresRect в пикселях

	private Vector2 centerScoreText;//позиция надписи с score
	private bool canShowScore;
	public GUIStyle styleForScores;
	private Rect rectForScores;
	public AudioSource bcgTheme;
	
	
	AndroidJavaObject playerActivityContext;
	/// <summary>
	/// Selects the branch in runOnUiThread. It is read when the posted runnable runs on the Android
	/// UI thread, so it must be set before posting.
	/// </summary>
	int callType=0;

	public FinishSceneController()
	{
		
	}
	
	void Awake()
	{
		// Enables or disables every AudioSource on this object to match the global sound setting.
		foreach (AudioSource child in this.GetComponents<AudioSource>())
		{
			child.enabled=GameController.soundOn;
		}
		isFingerInScreen=false;
	}
	
	//инициализация bordsForScoresRectPixels
	public void initPosForScoreDisp()
	{
		// The array is sized for four borders, so bordsForScoresRect must hold exactly four.
		// Entries 0 and 1 give the x edges and entries 2 and 3 give the y edges.
		if(bordsForScoresPixels==null)
		{
			bordsForScoresPixels=new Vector2[4];
		}
		
		//перевод границ bordsForScoresRect в координаты пикселей
		for(int i=0;i<bordsForScoresRect.Length;i++)
		{
			// Converts world positions to GUI pixels, negating y because GUI rows grow downward.
			// For example, with densX 100 on an 800-pixel-wide screen, x = -2 maps to -200 + 400 =
			// 200.
			bordsForScoresPixels[i].Set(bordsForScoresRect[i].position.x*levelScreenDensity.densX+(Screen.width/2),
			                            -bordsForScoresRect[i].position.y*levelScreenDensity.densY+(Screen.height/2));
		}
		
		//установка прямоугольника, в котором выводятся очки
		float width_=bordsForScoresPixels[1].x-bordsForScoresPixels[0].x;
		float height_=bordsForScoresPixels[3].y-bordsForScoresPixels[2].y;
		
		rectForScores=new Rect(bordsForScoresPixels[0].x,bordsForScoresPixels[2].y,width_,height_);
		
		{
			styleForScores.fontSize=100;
			styleForScores.normal.textColor=Color.white;
			
			// Six zeros are the size template for the score. The font starts at 100 and drops by 5
			// until this string fits both the width and the height.
			GUIContent score_content=new GUIContent("000000");
			Vector2 sizeOfScoreString=styleForScores.CalcSize(score_content);
			
			// Shrinks by 5 points while the text is too tall or too wide.
			while((sizeOfScoreString.y>height_)||(sizeOfScoreString.x>width_))
			{
				styleForScores.fontSize-=5;
				sizeOfScoreString=styleForScores.CalcSize(score_content);
			}
			
			canShowScore=true;
		}
	}

	void OnGUI ()
	{
		if(canShowScore)
		{
			GUI.Box(rectForScores,GameController.score.ToString(),styleForScores);
		}

		// Only a single touch is handled; two or more fingers are ignored.
		if(Input.touchCount>0 && Input.touchCount<2)
		{
			Touch touch=Input.GetTouch(0);

			if(touch.phase==TouchPhase.Began && (!isFingerInScreen))
			{
				// OnGUI can run several times per frame, so this flag keeps one Began touch from
				// firing a button more than once before the touch ends.
				isFingerInScreen=true;
				
				Vector2 wp=Camera.main.ScreenToWorldPoint(touch.position);
				// A zero direction turns the raycast into a point test that hits the 2D collider
				// under the touch.
				RaycastHit2D hit= Physics2D.Raycast(wp,Vector2.zero);

				if(hit.collider !=null)
				{
					if(hit.collider.gameObject.CompareTag("PlayBtn"))
					{
						restartButtonRun();
					}
					else if(hit.collider.gameObject.CompareTag("ShareBtn"))
					{
						shareButtonRun();
					}
					else if(hit.collider.gameObject.CompareTag("ExitBtn"))
					{
						askIfSureToExit();
					}
				}
			}
			
			if(touch.phase==TouchPhase.Ended)
			{
				isFingerInScreen=false;	
			}
		}
	}

	void Update()
	{
	}
	
	void runOnUiThread()
	{
		// Codes 0 and 2 show the same loading dialog; the two cases differ only in which scene
		// loads afterwards.
		if(callType == 0)//restartButtonRun
		{
			showLoadingProgressOnUiThread();
		}
		if(callType==1)//shareButtonRun
		{
			
			connectionOnUiThread();
		}
		if(callType==2)//callExitButtonRun
		{
			showLoadingProgressOnUiThread();
		}
		if(callType==3)//askIfSureToExit
		{
			showDoYouWantToExitDialogOnUiThread();
		}
	}
	
	void showDoYouWantToExitDialogOnUiThread()
	{
		AndroidJNIHelper.debug= true;
		AndroidJavaClass myObject = new AndroidJavaClass("com.gardero.dialogboxforunity.Dialog");
		
		if(myObject!=null)
		{
			Debug.LogError("Alright!");
		}
		else
		{
			Debug.LogError("Fucken shit!");
		}
		
		Debug.Log("I'm running on the Java UI thread!");

		// The dialog texts come from LanguageManager, so the Java side shows them in the current
		// language.
		myObject.CallStatic<int>("showDoYouWantToExitDialog"
		                         ,playerActivityContext
		                         ,LanguageManager.GetText("wantToExit")
		                         ,LanguageManager.GetText("yes")
		                         ,LanguageManager.GetText("no"));
		myObject.Dispose();
	}
	
	void showLoadingProgressOnUiThread()
	{
		AndroidJNIHelper.debug= true;
		AndroidJavaClass myObject = new AndroidJavaClass("com.gardero.dialogboxforunity.Dialog");
		
		if(myObject!=null)
		{
			Debug.LogError("Alright!");
		}
		else
		{
			Debug.LogError("Fucken shit!");
		}
		
		Debug.Log("I'm running on the Java UI thread!");
		
		
		myObject.CallStatic<int>("showMessageProgressDialog",playerActivityContext,LanguageManager.GetText("loading"));
		myObject.Dispose();

	}
	
	void connectionOnUiThread()
	{
		AndroidJNIHelper.debug= true;
		AndroidJavaClass myObject = new AndroidJavaClass("com.gardero.dialogboxforunity.Dialog");

		if(myObject!=null)
		{
			Debug.LogError("Alright!");
		}
		else
		{
			Debug.LogError("Fucken shit!");
		}
		
		Debug.Log("I'm running on the Java UI thread!");

		// Passes the plugin localized texts, the final score, a message, a screenshot path under
		// persistentDataPath and GameController.bytes. The returned int is not used.
		int t= myObject.CallStatic<int>("checkConnectionAndShare",playerActivityContext,LanguageManager.GetText("Internet"),LanguageManager.GetText("checkconnection")
		                                ,LanguageManager.GetText("shareUsing"),LanguageManager.GetText("leaderboard"),LanguageManager.GetText("socialNetworks"),LanguageManager.GetText("share")
		                                 ,GameController.score,"test message !",
		                                 Application.persistentDataPath+"/Screenshot.png",
		                                 GameController.bytes);
		myObject.Dispose();
	}
	
	public void restartButtonRun()
	{
		buttonClick.Play();
		
		using(AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			playerActivityContext=jc.GetStatic<AndroidJavaObject> ("currentActivity");
		}
		
		callType=0;
		// The loading dialog is only posted here. Static state is reset and scene 1 loads right
		// away on this thread.
		playerActivityContext.Call("runOnUiThread",new AndroidJavaRunnable(runOnUiThread));
		
		GunFireLine.clearStaticValues();
		GameController.setDefaultValues();
		Application.LoadLevel(1);
	}

	public void shareButtonRun()
	{
		callType=1;
		buttonClick.Play();
		
		using(AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			playerActivityContext=jc.GetStatic<AndroidJavaObject> ("currentActivity");
		}
		
		playerActivityContext.Call("runOnUiThread",new AndroidJavaRunnable(runOnUiThread));
	}
	
	public void callExitButtonRun()
	{
		callType=2;
		buttonClick.Play();
		
		using(AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			playerActivityContext=jc.GetStatic<AndroidJavaObject> ("currentActivity");
		}
		//run java task and show "загрузка"
		playerActivityContext.Call("runOnUiThread",new AndroidJavaRunnable(runOnUiThread));
		
		//save setting values and clear static values
		SaveLoad.savedGame.soundOn=GameController.soundOn;
		// The sound setting is saved before the statics are reset, so the stored value is the one
		// currently in use.
		SaveLoad.Save();
		
		GunFireLine.clearStaticValues();
		GameController.setDefaultValues();
		Application.LoadLevel(0);
	}
	
	public void askIfSureToExit()
	{
		callType=3;
		using(AndroidJavaClass jc=new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			playerActivityContext=jc.GetStatic<AndroidJavaObject> ("currentActivity");
		}
		//run java task
		playerActivityContext.Call("runOnUiThread",new AndroidJavaRunnable(runOnUiThread));
		
		
		buttonClick.Play();
	}
	
	
	//для показа leader board
	public void showLeaderboardTask(string message)
	{
		
		// Play Games must be the active Social platform before Authenticate is called. On success
		// the score is reported, and the leaderboard UI opens whatever the report's result.
		GooglePlayGames.PlayGamesPlatform.Activate();
		
		// Authenticate and register a ProcessAuthentication callback
		// This call needs to be made before we can proceed to other calls in the Social API
		Social.localUser.Authenticate((bool success) => {
			// only a signed-in user reports the score and sees the leaderboard
			if(!success)
			{
				return;
			}
			Social.ReportScore(GameController.score, LEADERBOARD_ID, (bool s) => {
				((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI(LEADERBOARD_ID);
			});
		});
		
	}

	void OnApplicationPause()
	{
	}

}
