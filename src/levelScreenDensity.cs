/*
 * Measures the level's width and height from two border markers placed symmetrically about the
 * origin, then stores the screen pixels per world unit.
 */
using UnityEngine;

public class levelScreenDensity : MonoBehaviour {
	public static float densX;
	public static float densY;
	public static float widthLevel;
	public static float heightLevel;

	public Transform leftBorder;
	public Transform topBorder;

	public void densityCalculate(){
		leftBorder.parent = null;
		topBorder.parent = null;
		
		widthLevel = (2 * Mathf.Abs (leftBorder.position.x));
		heightLevel = (2 * Mathf.Abs (topBorder.position.y));
		
		// For example, a left border at x = -5 gives a width of 10, so 1920 px gives densX = 192.
		densX = Screen.width / widthLevel;
		densY = Screen.height / heightLevel;
	}
}
