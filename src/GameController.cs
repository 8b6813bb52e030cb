using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Persists across scene loads and holds the run state in static fields, so every scene reads and
/// writes the same level, score, lives and ad object.
/// </summary>
public class GameController : MonoBehaviour {
	public static  int mansOnScene;
    public static bool Volobo = true;
    public static int generalFontSize, boxesFontSize, bonusFontSize;

    public GUIStyle StyleForCenteredText, StyleForBoxes, StyleForBonus, StyleForLevel;
	public Font en_font, ru_font;
	public static Font font;
    /// <summary>
    /// Extra lives from clearing a level are granted only while level is at or below this value,
    /// and only while lives are under 5.
    /// </summary>
    public static int finishLevelWhereAddLive = 15; //after this level the wined man will not add one life
    private const string INTERSTITIAL_ID = "YOUR_INTERSTITIAL_AD_UNIT_ID"; 
    private static int idStartLevel = 1;
    public static int idLevelForChangeToDesertSkin = 30;

    #region #VARIABLES

    /// <summary>
    /// Static initializers run once per process, so setDefaultValues must be called to start a new
    /// run; reloading a scene does not reset these.
    /// </summary>
    public static int level = idStartLevel,//"global" level variable, begin level
					  entrance = 0,		  //entrance variable for check which gate was entered
					  levelCounter = 0,	  //count of used level, set in 0 after first Start method execution
                      hunterAsses = 2,	  //count of hunter lives
					  score = 0,		  //score
					  countOfShots = 5,   //count of active shots
					  countOfholders = 0; //count of cartridge holders

    public static bool soundOn = true,		//soundflag - if false - sound is not ON
                       extraLife = false;	//special var for know - does hunter add one life or no after level comleted

	Rect scoreNumberRect, congratsRect, reachedLevelRect, bonusRect, extraRect, cartridgesRect;

	public static AndroidJavaObject playerActivityContext = null; 
    public static InterstitialAd interstitial; 
    public static byte[] bytes;

    #endregion

    private const string DATAKEY = "YOUR_FLURRY_API_KEY"; //KEY FOR DATA STA
    public bool purchaseStatus; //check if it is pro version

    public static bool appIsExiting = false;  //this variable use for set exit flag for application

    #region #FUNCS

    /// <summary>
    /// Must reset every per-run field, including counters owned by other classes, or a restarted
    /// game carries over holders and counters from the previous run.
    /// </summary>
    public static void setDefaultValues(){
        level = idStartLevel;
        entrance = 0;  //entrance has default state = 0
        hunterAsses = 2;
        score = 0;
        countOfShots = 5;
        countOfholders = 0;
        bonusAndScores.isSetNewCountOfHolders = false;
        PlayerGUIControl.fuckCounter = 0;
    }

    #endregion


    /// <summary>
    /// Each call builds a new ad object and attaches the handlers again, so it should run only when
    /// a fresh ad is needed, after a close or at startup. The previous ad is destroyed first.
    /// </summary>
    public static void createNewInterstitialRequest(){
        if(interstitial != null){
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(INTERSTITIAL_ID);
        if(interstitial == null){
            Debug.LogError("Tried to create inter but failed");
        }
        else {
            Debug.LogError("INTER HAS BEEN created");
        }
        interstitial.AdClosed += HandleAdClosed;
        interstitial.AdLoaded += HandleAdLoaded;
        interstitial.AdOpened += HandleAdOpened;
        // Create an empty ad request.
        AdRequest request;
        request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }
    /// <summary>
    /// On exit the app quits instead of loading a scene, so appIsExiting must be set before showing
    /// the ad. Otherwise a new ad is requested while Volobo is on and the bonus screen, scene 2, is
    /// loaded, as LevelChanger does when no ad shows.
    /// </summary>
    public static void HandleAdClosed(object sender, EventArgs args){
        if(appIsExiting){
            Application.Quit();
        }
        else {
            if(Volobo){
                createNewInterstitialRequest();
            }
            Application.LoadLevel(2);
        }
    }
    public static void HandleAdLoaded(object sender, EventArgs args){}
    public static void HandleAdOpened(object sender, EventArgs args){}

	/// <summary>
	/// Each runnable carries its own callType, so this post cannot turn the one from Awake, which
	/// creates the pro file, into a second data session when the UI thread runs both later.
	/// </summary>
	void Start() {
        appIsExiting = false; //set appIsExiting flag in def state

        levelCounter = 0;  //set counter in 0
         
        using(AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")){
            playerActivityContext = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        }
        playerActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(() => runOnUiThread(6)));

        if(Volobo){
            createNewInterstitialRequest();
        }

        Language lang;
		lang = Language.English;
        font = en_font;
		GUIContent content = new GUIContent("CARTRIDGES ON THIS LEVEL: 10");

		// Only a system language whose name contains "Russian" switches to the Russian font and
		// text. Every other language falls back to English.
		if(Application.systemLanguage.ToString().Contains("Russian")){
			lang = Language.Russian;
            font = ru_font;
			content = new GUIContent("картриджей на уровне: 10");
		}

		LanguageManager.LoadLanguageFile(lang);

		GameObject myCam = GameObject.FindGameObjectWithTag("MainCamera");

		myCam.GetComponent<mainMenuScript>().StyleForButtons.font = font;

        level = idStartLevel; //set the begin level
        entrance = 0;

		int xInPixels = Screen.width/10,
			yInPixels = xInPixels/2;

        cartridgesRect = new Rect(0, 6*Screen.height/10, Screen.width, Screen.height/10);   
        scoreNumberRect = new Rect(Screen.width/2, 0, Screen.width/2-xInPixels, yInPixels);  
        bonusRect = new Rect(Screen.width/3, 2*Screen.height/5, Screen.width/3, Screen.height/5);
        
        // Each style starts at size 300 and shrinks in steps of 5 until the sample text fits its
        // rect. For example, 300 becomes 295, then 290, and so on until it fits.
        StyleForCenteredText.fontSize = 300;

		Vector2 contentVector = StyleForCenteredText.CalcSize(content);

		// The cartridge text has to fit in both height and width, but the boxes and bonus styles
		// below are only checked for height.
		while(contentVector.y > cartridgesRect.height || contentVector.x > cartridgesRect.width){
			StyleForCenteredText.fontSize -=5;
			contentVector = StyleForCenteredText.CalcSize(content);
		}

        StyleForBoxes.fontSize = 300;
        content = new GUIContent("1");
        contentVector = StyleForBoxes.CalcSize(content);

        while(contentVector.y > scoreNumberRect.height){
            StyleForBoxes.fontSize -= 5;
            contentVector = StyleForBoxes.CalcSize(content);
        }

        StyleForBonus.fontSize = 300;
        content = new GUIContent ("BONUS: EXTRA LIFE");
        contentVector = StyleForBonus.CalcSize (content);

        while (contentVector.y > bonusRect.height) {
            StyleForBonus.fontSize -= 5;
            contentVector = StyleForBonus.CalcSize (content);
        }

        // Copied to statics so other scenes can reuse the fitted sizes without measuring again.
        boxesFontSize = StyleForBoxes.fontSize;
        generalFontSize = StyleForCenteredText.fontSize;
        bonusFontSize = StyleForBonus.fontSize;

        Texture2D image = (Texture2D) Resources.Load("hunter", typeof(Texture2D));
        // The JPG bytes are kept for the share dialog on the finish screen.
        bytes = image.EncodeToJPG();
    }

	void Update(){}

    void OnApplicationQuit(){
        playerActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(() => runOnUiThread(7)));
    }

	void Awake() {
		DontDestroyOnLoad (transform.gameObject); // don't destroy this object when  levels change
        createProFileTask();
  	}
    
    /// <summary>
    /// Runs on the Android UI thread. Only one action runs per post, chosen by the callType it was
    /// posted with.
    /// </summary>
    private void runOnUiThread(int callType){
    	
    	if(callType == 6){
    		startDataSession();
    	}
		if(callType == 7){
    		endDataSession();
    	}
        if(callType == 10){
            createProFile();
        }
    }

    private void startDataSession(){
        AndroidJNIHelper.debug = true;
		AndroidJavaClass flurryObj = new AndroidJavaClass("com.flurry.android.FlurryAgent");
		
        if(flurryObj!=null) {
        	Debug.LogError("Alright!");
        }
        else {
        	Debug.LogError("Fucken shit!");
        }
     
        Debug.Log("I'm running on the Java UI thread!");
        flurryObj.CallStatic( "onStartSession", playerActivityContext, DATAKEY );
        flurryObj.Dispose();
    }

    private void endDataSession(){
        AndroidJNIHelper.debug = true;
        AndroidJavaClass flurryObj = new AndroidJavaClass("com.flurry.android.FlurryAgent");
        
        if(flurryObj!=null) {
            Debug.LogError("Alright!");
        }
        else {
            Debug.LogError("Fucken shit!");
        }
        
        Debug.Log("I'm running on the Java UI thread!");
        flurryObj.CallStatic( "onEndSession", playerActivityContext );
        flurryObj.Dispose();
    }

    public void createProFileTask() {
        using(AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")){
            playerActivityContext = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        }
        playerActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(() => runOnUiThread(10)));
    }

    private void createProFile(){
        AndroidJNIHelper.debug = true;
        AndroidJavaClass diaObj = new AndroidJavaClass("com.gardero.dialogboxforunity.Dialog");
        
        if(diaObj != null) {
            Debug.LogError("Alright!");
        }
        else {
            Debug.LogError("Fucken shit!");
        }
    
        Debug.Log("Create pro file!");
        diaObj.CallStatic<int>( "createProFile", playerActivityContext,
                                Application.persistentDataPath+"/keyHunter.txt",
                                ".Games/Hunter", "Hunter", "keyHunter.txt", purchaseStatus);
        diaObj.Dispose();
    }
}
