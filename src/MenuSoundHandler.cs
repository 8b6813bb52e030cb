using UnityEngine;

public class MenuSoundHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
        if (Application.loadedLevel == 0)
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<mainMenuScript>().soundRun();
        if (Application.loadedLevel == 1)
            GameObject.FindGameObjectWithTag("Player").GetComponent<gameplayTextures>().soundButtonRun();
    }
}
