/*
 * Stretches the main camera's x scale by the screen aspect on Start. It then has
 * levelScreenDensity recompute its densities and, in scene 3, lays out the finish score.
 */
using UnityEngine;

public class ScaleCameraObj : MonoBehaviour {
	
	private Vector3 levelScale = new Vector2();

    void reScaleParameters(){
        //------------------replasing camera object---------------------------
        var screenAspect = (float)Screen.width/(float)Screen.height;
        var pixelToUnit = 1.3358f; //pixelToUnit*h=w (width=3500pixels)
        // A 16:9 screen (1.778) gives k1 of about 1.33, widening the camera by a third.
        var k1 = screenAspect/pixelToUnit;

        levelScale = Camera.main.transform.localScale;
        levelScale.x = levelScale.x*k1;

        Camera.main.transform.localScale = levelScale;
        //----------------------------------------------------
        gameObject.GetComponent<levelScreenDensity>().densityCalculate();
        if(Application.loadedLevel == 3){
            gameObject.GetComponent<NewControllerForFinishScene>().initPosForScoreDisp();
        }
    }

	// Use this for initialization
	void Start () {
        reScaleParameters();
	}
	// Update is called once per frame
	void Update () {}
}
