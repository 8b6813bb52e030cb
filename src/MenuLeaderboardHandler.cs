/*
 * A click on this collider shows the leaderboard in scene 0. In scenes 1 and 3 the same click runs
 * the scene's share action instead, and other scenes ignore it.
 */
using UnityEngine;

public class MenuLeaderboardHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
        if (Application.loadedLevel == 0)
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<mainMenuScript>().showLeaderBoardRun();
        if (Application.loadedLevel == 1)
            GameObject.FindGameObjectWithTag("Player").GetComponent<gameplayTextures>().shareButtonRun();
        if (Application.loadedLevel == 3)
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<NewControllerForFinishScene>().shareButtonRun();

    }
}
