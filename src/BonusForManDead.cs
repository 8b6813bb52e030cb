/*
 * A rising, fading bonus label. Start anchors a small rectangle near this object's screen
 * position, scaled by levelScreenDensity. FixedUpdate moves the rectangle up and lowers its yellow
 * alpha, and destroys the object once alpha reaches zero. OnGUI draws the label. Nothing moves or
 * draws until setStartSettings supplies a style.
 */
using UnityEngine;

public class BonusForManDead : MonoBehaviour {
    Rect rectForTextUp = new Rect();
    public GUIStyle styleForBonusText;
    public string bonusText;

    int offsetX = 0;
    int offsetY = 0;
    int widthText= 0;
    int heightText = 0;

    float leftBordText=0;
    float rightBordText=0;
    float topBordText=0;
    float bottomBordText=0;

    Color guiColorForBonusMessage;

    float speedUp = 0.12f;

	// Use this for initialization
	void Start () {
     

        offsetX = 20;
        offsetY = 40;

        widthText = 2 * offsetX;
        heightText = offsetY;

        // World x is scaled to pixels and shifted by half the screen width. For example, x=1,
        // densX=100 and width 800 give 100-20+400=480. The y line uses negatives because GUI y
        // grows downward.
        leftBordText = transform.position.x*levelScreenDensity.densX - offsetX+Screen.width/2;
        rightBordText = leftBordText + 2 * offsetX;
        topBordText = -(transform.position.y*levelScreenDensity.densY + 2 * offsetY) + Screen.height/2;
        bottomBordText = topBordText - offsetY;

        guiColorForBonusMessage = Color.yellow;
        guiColorForBonusMessage.a = 1;
	}

    public void setStartSettings(GUIStyle styleText, string text) {

        // The style is copied, so resizing the font to 40 leaves the caller's style untouched.
        styleForBonusText = new GUIStyle(styleText);
        styleForBonusText.fontSize = 40;
        bonusText = text;
    }
	
	void FixedUpdate () {
        if (styleForBonusText != null)
        {
            // Lowering the GUI y value moves the label up each fixed step.
            topBordText -= speedUp;
            bottomBordText -= speedUp;

            if (guiColorForBonusMessage.a > 0)
                guiColorForBonusMessage.a -= gameplayTextures.guiColorBonusMessageDissapearSpeed;
            else Destroy(this.gameObject);
        }

	}

    void OnGUI() {
        // The rectangle is rebuilt every GUI call so that it follows the y values FixedUpdate
        // changes.
        rectForTextUp.Set(leftBordText, topBordText, 2 * offsetX, offsetY);

        if (styleForBonusText != null)
        {
            GUI.color = guiColorForBonusMessage;
            GUI.Box(rectForTextUp, bonusText, styleForBonusText);
            GUI.color = Color.white;

        }
    }
}
