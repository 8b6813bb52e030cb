/*
 * Draws the bar texture on every OnGUI pass in a centred rectangle one third of the screen size,
 * computed once in Start.
 */
using UnityEngine;

public class showProgressBar : MonoBehaviour {

	public Texture2D bar;
	private Rect rect;

	// Use this for initialization
	void Start () {

		rect = new Rect ((Screen.width / 3), (Screen.height / 3), 
		                 (Screen.width / 3), (Screen.height / 3));

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI() {

		GUI.DrawTexture (rect, bar);

	}

}
