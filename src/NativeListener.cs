/*
 * Routes each string message it receives to the component that handles it in the scene loaded now.
 * Scene 0 uses mainMenuScript on the main camera, scene 1 the Player's gameplayTextures or the
 * camera's showLB, and scene 3 NewControllerForFinishScene. The object survives scene loads, so
 * one listener serves every scene. A scene with no matching branch drops the message.
 */
using UnityEngine;

public class NativeListener : MonoBehaviour {

	public AudioClip clickBtn;
	// Use this for initialization
	void Awake () {
		// Keeping the object across Application.LoadLevel is what lets messages still find this
		// receiver after the scene changes.
		DontDestroyOnLoad (gameObject);
	}
	void Start () {
		// The click clip is set once here, and clickPlay replays it on each message.
		audio.clip = clickBtn;
	}

	public void exitTask(string message){
		Debug.LogError ("\n I am in exitTask \n");
		if(Application.loadedLevel == 0){
			Camera.main.GetComponent<mainMenuScript> ().exitTask (message);
		}
		
		if(Application.loadedLevel == 1){

			GameObject.FindGameObjectWithTag ("Player").GetComponent<gameplayTextures> ().exitButtRun ();
		}
        if(Application.loadedLevel == 3){
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<NewControllerForFinishScene>().callExitButtonRun();
        }
	}
	
	
	public void showLeaderboardTask(string message){

		if(Application.loadedLevel == 0){
			Camera.main.GetComponent<mainMenuScript> ().showLeaderboardTask (message);
		}
		
		if(Application.loadedLevel == 1){
			GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<showLB> ().showLeaderboardTask (message);
		}
        if(Application.loadedLevel == 3){
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<NewControllerForFinishScene>().showLeaderboardTask(message);
        }
	}
	/// <summary>
	/// Only the menu scene handles this message; other scenes ignore it.
	/// </summary>
	public void initProVersion(string message){
		if(Application.loadedLevel == 0){
			Camera.main.GetComponent<mainMenuScript> ().initProVersion (message);
		}
	}
	public void clickPlay(string message){
		// The click plays only while the shared soundOn flag is on; the message text is not used.
		if(GameController.soundOn){
			audio.Play();
		}
	}

    /// <summary>
    /// This routes exactly as exitTask does, scene by scene.
    /// </summary>
    public void callExitButtonRun(string message){
        Debug.LogError("\n I am in callExitButtonRun \n");

        if(Application.loadedLevel == 0){
            Camera.main.GetComponent<mainMenuScript>().exitTask(message);
        }
        
        if(Application.loadedLevel == 1){
            
            GameObject.FindGameObjectWithTag("Player").GetComponent<gameplayTextures>().exitButtRun();
        }
        if(Application.loadedLevel == 3){
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<NewControllerForFinishScene>().callExitButtonRun();
        }
    }

    public void saveGameHasBeenRatedTask(string message){
            if(Application.loadedLevel == 0){
                Camera.main.GetComponent<mainMenuScript>().saveGameHasBeenRatedTask(message);
            }
    }

    public void initCanShowBuyBtnVar(string message){
    }

}
