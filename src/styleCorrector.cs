/*
 * Copies GameController's font size and font into four GUIStyles assigned in the inspector, once
 * at Start, so GUI text drawn with them matches.
 */
using UnityEngine;

public class styleCorrector : MonoBehaviour {

	public GUIStyle StyleForCenteredText,
					StyleForRightText,
					StyleForButton,
					StyleForGuiBox;

	// Use this for initialization
	void Start () {

		//размера букв
		StyleForCenteredText.fontSize = GameController.generalFontSize;
		// The other styles copy from the centred style, so it must be set first.
		StyleForRightText.fontSize = StyleForCenteredText.fontSize;
		StyleForButton.fontSize = StyleForCenteredText.fontSize;
		StyleForGuiBox.fontSize = StyleForCenteredText.fontSize;

		//шрифта букв
		StyleForCenteredText.font = GameController.font;
		StyleForRightText.font = GameController.font;
		StyleForButton.font = GameController.font;
		StyleForGuiBox.font = GameController.font;

	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
