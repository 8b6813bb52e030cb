/*
 * When the player's collider enters an active gate's trigger, the handler advances the shared
 * static state in GameController. It raises the level, records the entry side from the gate's
 * object name, adds score and may grant an extra life. It then either shows a loaded interstitial
 * ad, whose close handler loads scene 2, or loads scene 2 directly.
 */
using UnityEngine;

public class LevelChanger: MonoBehaviour
{
	/// <summary>
	/// The trigger does nothing while activeGate is false; this class never reads entrance.
	/// </summary>
	public bool activeGate = true,
				entrance = true;

	void Start () {}

	void Update () {}

    void OnTriggerEnter2D(Collider2D target) {
        if (target.tag.Equals("Player") && activeGate){
            GameController.extraLife = false;
            // The level rises before the score and the extra-life check, so both see the new
            // level: passing into level 3 adds 300 points.
            GameController.level ++;  

            if(gameObject.name.Equals("LevelChangerLeft")){
                GameController.entrance = 1;//entrance set in 1 for left
            }
            if(gameObject.name.Equals("LevelChangerRight")){ 
                GameController.entrance = 0; //entrance set in 0 for right
            }
            if(gameObject.name.Equals("LevelChangerTop")){
                GameController.entrance = 2;//entrance set in 2 for top
            }
            if(gameObject.name.Equals("LevelChangerBottom")){
                GameController.entrance = 3;//entrance set in 3 for bottom
            }

            GameController.score += GameController.level * 100;

            // At 4 lives a gate raises the count to 5, and later gates add none, as long as
            // finishLevelWhereAddLive is 15.
            if(GameController.mansOnScene == 0 && GameController.hunterAsses < 5 && GameController.level <= GameController.finishLevelWhereAddLive){
                GameController.hunterAsses ++;
                GameController.extraLife = true;
            }

            // levelCounter is tested before its increment at the end, so the first gate sees 0 and
            // the ad is tried at counts 3, 6, 9 and so on.
            if(GameController.interstitial != null && GameController.levelCounter % 3 == 0 && 
                    GameController.levelCounter > 1 && GameController.Volobo){

                if(GameController.interstitial.IsLoaded()){
                    Debug.LogError("Showing inter");
                    GameController.interstitial.Show();
                }
                else {
                    Debug.LogError("Inter not Loaded!");
                    Application.LoadLevel(2);
                }
            }  
            else{
                Debug.LogError("Inter is null!!!");
                //load next level
                Application.LoadLevel(2);
            }
            
            GameController.levelCounter++;
        }
    }
}
