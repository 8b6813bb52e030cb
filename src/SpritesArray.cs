/*
 * Only holds a public GameObject array, spritesForMenuPause, filled in the Inspector.
 */
using UnityEngine;

public class SpritesArray : MonoBehaviour {
	public GameObject[] spritesForMenuPause;

}
