/*
 * On Awake it picks a background texture by the current level and makes it this object's sprite.
 */
using UnityEngine;

public class backgroudChanger : MonoBehaviour {

    public Texture2D[] textures;

	// Use this for initialization
	void Awake () {
		int a = 0;
		// From level idLevelForChangeToDesertSkin (30 by default) on, textures[1] is used; earlier
		// levels use textures[0].
		if(GameController.level >= GameController.idLevelForChangeToDesertSkin){
			a = 1;
		}
        GetComponent<SpriteRenderer>().sprite = Sprite.Create(textures[a],
                                new Rect(0, 0, textures[a].width, textures[a].height), new Vector2(0.5f, 0.5f));
	}

}
