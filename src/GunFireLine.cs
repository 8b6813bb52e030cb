/*
 * Fires a shot along one or more child Bezier curves, removes every "Man" object the sampled rays
 * cross, and keeps clip and reserve ammo counts in the shared GameController statics. Start
 * collects the curves and spaces 30 sample steps across them. oneShot spends a round, runs the
 * curve sweep and reloads from reserve when the clip empties. The sweep collects each distinct hit
 * once, then spawns death and bonus effects, adds score, and adds a multi-kill bonus. addHolder
 * handles a clip pickup.
 */
using UnityEngine;

public class GunFireLine : MonoBehaviour
{
	
	public static GameObject target;
	//анимация мертвых
	public GameObject deadMan;
	public GameObject bonusManDead;
	//звуки пистолета
	public AudioSource 	shotSound;
	public AudioSource refreshShotSound;
	public AudioSource emptyShotSound;
	public AudioSource 	reload;
	//бонусные звуки
	public AudioSource killDoubleBonusSound;
	public AudioSource killTripleBonusSound;
	public AudioSource killUltraBonusSound;
	public AudioSource killUnstoppableBonusSound;
	
	float deltaT;
	BiezieScript[] biezieCurves;
	float countOfRaycast=30.0f;
	
	/// <summary>
	/// Pairs a hit object with the ray direction that reached it, so the death animation can be
	/// turned away from the gun.
	/// </summary>
	public struct terminatedManParams
	{
		public GameObject man;
		public Vector3 dirShot;
		
		public terminatedManParams (GameObject p1, Vector3 p2)
		{
			man=p1;
			dirShot=p2;
		}
	}
	
	void Start ()
	{	
		biezieCurves=gameObject.GetComponentsInChildren<BiezieScript>();
		// The sweep walks all curves in 30 steps, so the step is this many curves per step. With 3
		// curves deltaT is 0.1: about ten samples per curve. With no curves it is 0 and the sweep
		// does nothing.
		deltaT=biezieCurves.Length/countOfRaycast;//без этого одна еденица
	}
	public static void clearStaticValues(){
		// Resets the session to a full clip of 5 and an empty reserve.
		GameController.countOfShots=5;
		GameController.countOfholders=0;
	}
	
	//вызывает смену запасов патрон
	public void addHolder()
	{
		// The pickup is consumed first, even if it ends up adding nothing.
		objectsForInstantiate.countHolders--;
		
		if (GameController.countOfholders<5)
		{
			GameController.countOfholders++;
			
			// With an empty clip, the holder just added is loaded at once via setNewHolder, so the
			// reserve goes back down by one.
			if(GameController.countOfShots<1)
				setNewHolder();
			else {
				refreshShotSound.Play();
				gameplayTextures.guiColorForReloadAmmo.a=1;
			}
		}
		else {
			// When the reserve is already at 5, the pickup only tops up a partial clip. A full
			// clip and full reserve gain nothing.
			if (GameController.countOfShots<5)
			{  
				refreshShotSound.Play();
				GameController.countOfShots=5;
				gameplayTextures.guiColorForNewHolder.a=1;
			}
		}
	}
	
	public void setNewHolder()
	{
		refreshShotSound.Play();
		GameController.countOfholders--;
		GameController.countOfShots=5;
		gameplayTextures.guiColorForNewHolder.a=1;
	}
	
	public void oneShot()
	{
		if (GameController.countOfShots>0){
			shotSound.Play();
			reload.Play();
			GameController.countOfShots--;
			
			// The sweep runs only when a round was actually spent.
			withBiezieDomain();
			
		}
		else{
			//звук если в обойме кончились патроны
			emptyShotSound.Play();
		}
		
		//this if for reload ammo
		if (GameController.countOfShots<1&&GameController.countOfholders>0)
		{
			GameController.countOfholders--;
			GameController.countOfShots=5;
			gameplayTextures.guiColorForNewHolder.a=1;
		}
		
	}
	
	
	private void withBiezieDomain ()
	{
		//increment kills
		int countOfKills=0;
		
		//list which save kills
		System.Collections.Generic.List<terminatedManParams> terminatedMans=new System.Collections.Generic.List<terminatedManParams>();
		
		float i=0;
		int e=0;
		// global only counts the total steps. i is the position on curve e, from 0 to 1. It is
		// sampled, advanced, and moves to the next curve with a reset to 0 once it passes 1.
		for (float global=0;global<biezieCurves.Length;global+=deltaT)
		{
			// Float steps can move e past the last curve before global reaches the end, and this
			// guard skips those steps.
			if (e<biezieCurves.Length)
			{
				Vector3 dirVector=biezieCurves[e].getPos(i)-transform.position;
				float distance=dirVector.magnitude;
				
				i+=deltaT;
				
				if (i>1)
				{
					e++;
					i=0;
				}
				
				// The ray runs from the gun only as far as the sampled point, so objects beyond
				// the curve are not hit.
				RaycastHit2D[] hits=Physics2D.RaycastAll(transform.position,dirVector,distance);
				
				for (int j=0;j<hits.Length;j++)
				{
					
					
					if (hits[j].collider.CompareTag("Man"))
					{
						
						bool isIgnored=false;
						// Several rays can cross the same object, so only its first hit is kept.
						// This gives one kill per object.
						if (terminatedMans.Count>0)
						{
							foreach (terminatedManParams x in terminatedMans)
							{	
								if (x.man.Equals(hits[j].collider.gameObject))
									isIgnored=true;
							}
						}
						else isIgnored=false;
						if (!isIgnored)
						{
							terminatedManParams terminatedMan=new terminatedManParams(hits[j].collider.gameObject,dirVector);
							terminatedMans.Add(terminatedMan);
						}
					}
					
				}
				
				
				
				
			}
			
		}
		
		
		countOfKills=terminatedMans.Count;
		
		foreach (terminatedManParams x in terminatedMans)
		{
			//анимация мертвого
			GameObject deadManInstant=Instantiate(deadMan, x.man.transform.position, Quaternion.identity) as GameObject;
			// Turns the death animation so its right axis points back along the ray, away from the
			// gun.
			deadManInstant.transform.rotation=Quaternion.FromToRotation(deadManInstant.transform.right,-x.dirShot)*deadManInstant.transform.rotation;
			
			if (transform.parent.GetComponent<gameplayTextures>().canForwardMove)
				deadManInstant.GetComponent<deadMan>().speedOfTranslateAnim+=0.35f;
			
			//бонус за убийство
			GameObject bonusMansDead=Instantiate(bonusManDead,x.man.transform.position,Quaternion.identity) as GameObject;
			// The popup shows the per-kill value for this shot: 10 + (kills−1)×10, so 3 kills show
			// "+30" on each victim.
			bonusMansDead.GetComponent<BonusForManDead>().setStartSettings(transform.parent.gameObject.GetComponent<PlayerGUIControl>().StyleForBonus,"+"+(10+(countOfKills-1)*10).ToString());
			
			Destroy(x.man);
			
			GameController.mansOnScene--;
			GameController.score+=10;
		}
		
		
		//Множественные убийства
		
		if (countOfKills==2)
		{
			GameController.score+=10*countOfKills;
			
			killDoubleBonusSound.Play();
			
			gameplayTextures.extraLifeMessage=LanguageManager.GetText("double");
			gameplayTextures.bonusMessage=LanguageManager.GetText("bonusForPlay")+(10*countOfKills).ToString();
			// Hides the bonus line and shows the multi-kill headline.
			gameplayTextures.guiColorForBonusMessage.a=0;
			gameplayTextures.guiColorForExtraLifeMessage.a=1;
			
		}
		if (countOfKills==3)
		{
			GameController.score+=10*2*countOfKills;
			
			killTripleBonusSound.Play();
			
			gameplayTextures.extraLifeMessage=LanguageManager.GetText("triple");
			gameplayTextures.bonusMessage=LanguageManager.GetText("bonusForPlay")+(10*2*countOfKills).ToString();
			gameplayTextures.guiColorForBonusMessage.a=0;
			gameplayTextures.guiColorForExtraLifeMessage.a=1;
			
		}
		if (countOfKills==4)
		{
			GameController.score+=10*3*countOfKills;
			
			killUltraBonusSound.Play();
			
			gameplayTextures.extraLifeMessage=LanguageManager.GetText("ultra");
			gameplayTextures.bonusMessage=LanguageManager.GetText("bonusForPlay")+(10*3*countOfKills).ToString();
			gameplayTextures.guiColorForBonusMessage.a=0;
			gameplayTextures.guiColorForExtraLifeMessage.a=1;
			
		}
		if (countOfKills>=5)
		{
			GameController.score+=10*4*countOfKills;
			
			killUnstoppableBonusSound.Play();
			
			gameplayTextures.extraLifeMessage=LanguageManager.GetText("unstoppable");
			gameplayTextures.bonusMessage=LanguageManager.GetText("bonusForPlay")+(10*4*countOfKills).ToString();
			gameplayTextures.guiColorForBonusMessage.a=0;
			gameplayTextures.guiColorForExtraLifeMessage.a=1;
			
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{	
		
	}
	
	void FixedUpdate ()
	{
		
	}
	
	
	
}
