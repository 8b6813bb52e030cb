/*
 * A click on this collider starts the game in scene 0, continues in scene 1 and restarts in scene
 * 3. Other scenes ignore the click.
 */
using UnityEngine;

public class MenuPlayButtonHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

    void Update () {
	}

    void OnMouseDown()
    {
        if (Application.loadedLevel == 0)
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<mainMenuScript>().startGame();
        if (Application.loadedLevel == 1)
            GameObject.FindGameObjectWithTag("Player").GetComponent<gameplayTextures>().continueButtRun();
        if (Application.loadedLevel == 3)
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<NewControllerForFinishScene>().restartButtonRun();
    }
}
