/*
 * Runs the finish scene: it sizes and draws the final score inside a box bounded by four marker
 * transforms. It reads single touches to hit-test the play, share and exit buttons. Each button
 * stores a callType, fetches the current Android activity and posts runOnUiThread, which reads
 * callType on the UI thread to pick the dialog. Restart and exit reset the shared statics through
 * GunFireLine and GameController before loading scene 1 or scene 0. Leaderboard requests go
 * through Google Play Games.
 */
using UnityEngine;
using GooglePlayGames;

public class NewControllerForFinishScene : MonoBehaviour {
    private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

    public AudioSource buttonClick;
    /// <summary>
    /// Static, so a touch stays consumed until its Ended phase and a held finger cannot fire a
    /// button twice; Awake clears it.
    /// </summary>
    public static bool isFingerInScreen;

    /// <summary>
    /// Order matters to initPosForScoreDisp: 0 is the left edge, 1 the right, 2 the top and 3 the
    /// bottom; the pixel array holds four entries.
    /// </summary>
    public Transform[] bordsForScoresRect;
    private Vector2[] bordsForScoresPixels;
    private Vector2 centerScoreText;
    /// <summary>
    /// Stays false until initPosForScoreDisp has built rectForScores, so OnGUI draws no score
    /// before the box exists.
    /// </summary>
    private bool canShowScore;

    //******* Variables for show scores ********
    public GUIStyle styleForScores;
    private Rect rectForScores;
    //*******************************************

    public AudioSource bcgTheme;

    private AndroidJavaObject playerActivityContext;
    /// <summary>
    /// The posted runnable reads this field when the UI thread runs it, not when it is posted.
    /// </summary>
    private int callType; //0 - loading on restart, 1 - share, 2 - loading on exit, 3 - ask if sure to exit
    // Use this for initialization
    void Awake () {
        // Every AudioSource on this object follows the sound flag, so the click and the theme stay
        // silent when sound is off.
        foreach(AudioSource a in gameObject.GetComponents<AudioSource>()){
            a.enabled = GameController.soundOn;
        }
        isFingerInScreen = false;
	}

    /// <summary>
    /// ScaleCameraObj calls this after densityCalculate, because the conversion below needs
    /// levelScreenDensity's densX and densY.
    /// </summary>
    public void initPosForScoreDisp(){
        if(bordsForScoresPixels == null){
            bordsForScoresPixels = new Vector2[4];
        }

        for(var i = 0; i < bordsForScoresRect.Length; i++){
            // World to screen pixels: x is scaled and shifted by half the width, while y is
            // negated because GUI rows grow downward. For example, densX 100 on a 1280-wide screen
            // puts x = 2 at 200 + 640 = 840.
            bordsForScoresPixels[i].Set(bordsForScoresRect[i].position.x * levelScreenDensity.densX + Screen.width / 2, 
                                        -bordsForScoresRect[i].position.y * levelScreenDensity.densY + Screen.height / 2);
        }

        float width = bordsForScoresPixels[1].x - bordsForScoresPixels[0].x;
        float height = bordsForScoresPixels[3].y - bordsForScoresPixels[2].y;

        // The left edge comes from marker 0 and the top from marker 2; width and height are the
        // gaps between the opposite markers.
        rectForScores = new Rect(bordsForScoresPixels[0].x, bordsForScoresPixels[2].y, width, height);

        // The size starts at 100 and drops by 5 until the six-digit sample fits, so any score up
        // to six digits fits the box.
        styleForScores.fontSize = 100;
        styleForScores.normal.textColor = Color.white;

        GUIContent forChecking = new GUIContent("000000");
        Vector2 sizeForCheccking = styleForScores.CalcSize(forChecking);
        
        // The font shrinks while the sample "000000" is too big in height or width.
        while(sizeForCheccking.y  > height || sizeForCheccking.x > width){
            styleForScores.fontSize -= 5;
            sizeForCheccking = styleForScores.CalcSize(forChecking);
        }

        canShowScore = true;

    }

    void OnGUI(){
        if(canShowScore){
            GUI.Box(rectForScores, GameController.score.ToString(), styleForScores);
        }

        // Only a single touch is handled; two or more fingers at once are ignored.
        if(Input.touchCount > 0 && Input.touchCount < 2){
            Touch touch = Input.GetTouch(0);
            if(touch.phase == TouchPhase.Began){

                if(!isFingerInScreen){
                    isFingerInScreen = true;
                    // The screen point becomes a world point, and a zero-length ray then finds the
                    // 2D collider under the finger.
                    Vector2 touchPosition = Camera.main.ScreenToWorldPoint(touch.position);  
                    
                    RaycastHit2D hit = Physics2D.Raycast (touchPosition, Vector2.zero);
                    if(hit.collider != null){
                        if(hit.collider.gameObject.CompareTag("PlayBtn")){
                            restartButtonRun();
                        }
                        else if(hit.collider.gameObject.CompareTag("ShareBtn")){
                            shareButtonRun();
                        }
                        else if(hit.collider.gameObject.CompareTag("ExitBtn")){
                            askIfSureToExit();
                        }
                    }
                }
            }

            // Lifting the finger rearms the check, so the next tap can hit a button.
            if(touch.phase == TouchPhase.Ended){
                isFingerInScreen = false;
            }
        }
    }
    // Update is called once per frame
    void Update () {
	
	}

    /// <summary>
    /// Types 0 and 2 both show the loading dialog; any other value does nothing.
    /// </summary>
    private void runOnUiThread(){
        
        if(callType == 0){
            showLoadingProgressOnUiThread();
        }
        if(callType == 1){
            connectionOnUiThread();
        }
        if(callType == 2){
            showLoadingProgressOnUiThread();
        }
        if(callType == 3){
            showDoYouWantToExitDialogOnUiThread();
        }
    }

    private void showDoYouWantToExitDialogOnUiThread(){
        AndroidJNIHelper.debug = true;
        AndroidJavaClass diaObj = new AndroidJavaClass("com.gardero.dialogboxforunity.Dialog");

        if(diaObj != null) {
            Debug.LogError("Alright!");
        }
        else {
            Debug.LogError("Fucken shit!");
        }
        
        Debug.Log("I'm running on the Java UI thread!");

        // The texts come from LanguageManager, so the dialog uses the language loaded at start.
        int diaObj_status = diaObj.CallStatic<int>( "showDoYouWantToExitDialog", playerActivityContext, LanguageManager.GetText("wantToExit"),
                                                    LanguageManager.GetText("yes"), LanguageManager.GetText("no"));
        diaObj.Dispose();
    }

    private void showLoadingProgressOnUiThread(){
        AndroidJNIHelper.debug = true;
        AndroidJavaClass diaObj = new AndroidJavaClass("com.gardero.dialogboxforunity.Dialog");

        if(diaObj != null) {
            Debug.LogError("Alright!");
        }
        else {
            Debug.LogError("Fucken shit!");
        }
        
        Debug.Log("I'm running on the Java UI thread!");
        int diaObj_status = diaObj.CallStatic<int>( "showMessageProgressDialog", playerActivityContext, LanguageManager.GetText("loading"));
        diaObj.Dispose();
    }

    private void connectionOnUiThread(){
        //name of method depends on called method in java script
        AndroidJNIHelper.debug = true;
        AndroidJavaClass diaObj = new AndroidJavaClass("com.gardero.dialogboxforunity.Dialog");

        if(diaObj != null) {
            Debug.LogError("Alright!");
        }
        else {
            Debug.LogError("Fucken shit!");
        }
        
        Debug.Log("I'm running on the Java UI thread!");
        // The share dialog gets the localized labels, the current score, a screenshot path under
        // persistentDataPath and the JPG bytes that GameController encoded at start.
        int diaObj_status = diaObj.CallStatic<int>( "checkConnectionAndShare",
                                                    playerActivityContext,
                                                    LanguageManager.GetText("Internet"),
                                                    LanguageManager.GetText("checkconnection"),
                                                    LanguageManager.GetText("shareUsing"),
                                                    LanguageManager.GetText("leaderboard"),
                                                    LanguageManager.GetText("socialNetworks"),
                                                    LanguageManager.GetText("share"),
                                                    GameController.score,
                                                    "test message !",
                                                    Application.persistentDataPath+"/Screenshot.png",
                                                    GameController.bytes
                                                    );
        diaObj.Dispose();
    }

    //===================================BUTTONS METHODS + BUTTONS RUN====================================
    public void restartButtonRun(){    
        buttonClick.Play();
        
        // The activity is fetched on each press, because every dialog call passes it as context.
        using(AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")){
            playerActivityContext = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        }
        
        // callType must be set before posting, since the runnable reads it later on the UI thread.
        callType = 0;
        playerActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(runOnUiThread));

        // The statics are reset before scene 1 loads, so the new run starts at level 1 with 2
        // lives, 5 shots and a score of 0.
        GunFireLine.clearStaticValues();
        GameController.setDefaultValues();
        Application.LoadLevel(1);
    }
    /// <summary>
    /// Unlike restart, share stays in this scene; only the dialog runs on the UI thread.
    /// </summary>
    public void shareButtonRun(){ //it is too name of method for callback from java script
        callType = 1;
        buttonClick.Play();
        
        using(AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")){
            playerActivityContext = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        }
        
        playerActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(runOnUiThread));
    }
    
    public void callExitButtonRun(){
        callType = 2;
        buttonClick.Play();
        
        using(AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")){
            playerActivityContext = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        }
        
        playerActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(runOnUiThread));
        
        // The sound setting goes to disk before the statics reset and the menu, scene 0, loads.
        SaveLoad.savedGame.soundOn = GameController.soundOn;
        SaveLoad.Save();
        GunFireLine.clearStaticValues();
        GameController.setDefaultValues();
        Application.LoadLevel(0);
    }

    /// <summary>
    /// This only asks; the exit itself runs when callExitButtonRun is invoked, as NativeListener
    /// does in scene 3.
    /// </summary>
    public void askIfSureToExit(){
        callType = 3;
        
        using(AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")){
            playerActivityContext = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        }
        
        playerActivityContext.Call("runOnUiThread", new AndroidJavaRunnable(runOnUiThread));

        buttonClick.Play();
             
    }
   
    /// <summary>
    /// Play Games is activated first. Once the user is signed in, the score is reported and the
    /// leaderboard is shown.
    /// </summary>
    public void showLeaderboardTask(string message){

        // Activate makes Play Games the Social.Active platform, which the cast in the report
        // callback relies on.
        PlayGamesPlatform.Activate();

        // If sign-in fails the method returns silently; after a report the leaderboard is shown
        // whether or not s is true.
        Social.localUser.Authenticate((bool success) => {
            if(!success){
                return;
            }
            Social.ReportScore(GameController.score, LEADERBOARD_ID, (bool s)=> {
                ((PlayGamesPlatform) Social.Active).ShowLeaderboardUI(LEADERBOARD_ID);
            });
        });
    }

    private void OnApplicationPause () {

    }

    //==============================================================
}
