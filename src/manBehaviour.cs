/*
 * Moves a hidden enemy toward the object tagged "Player" once that object comes within 1.8 units.
 * It appears after a random delay of under 0.1 s, and activation happens once until
 * restartAfterFuck re-arms it. Collisions with anything other than the player or another "Man" can
 * stop forward motion when the enemy pushes nearly head-on into a surface.
 */
using UnityEngine;

public class manBehaviour : MonoBehaviour {
	
	GameObject hunter;
	public bool active = false;
	float distanceToHunter;
	float activationDistance=1.8f;
	PlayerGUIControl playerController;
	
	float	valueSpeed=0.0072f;
	
	float speedTranslate=0.0072f;
	
	/// <summary>
	/// Limits on head-on contact, compared against the dot of the move direction with the average
	/// contact normal. Plants stop movement only within about 5° of straight-on, and borders within
	/// a wider cone.
	/// </summary>
	float 	cosAngleMaxPlants=0.996195f;
	float 	cosAngleMaxBorders=0.85f;
	
	Vector2 startPos;
	
	public bool iAmFuckHunter;
	
	//задержка выпрыгивания
	int delayMaxValueMiliseconds=100;
	float delayTime;
	
	public bool trigger=true;
	
	float startTime;
	
	private Animator anim;
	
	private Rect rectForTextUp;
	
	void Avake () {
	}
	
	void Start () {
		
		// Random.Range(0,2) on ints returns 0 or 1, so each axis gets −1 or 1. The spawn is nudged
		// 0.07 diagonally in one of four directions.
		float xCompVal = Random.Range(0,2) == 0 ? -1 : 1;
		float yCompVal = Random.Range(0,2) == 0 ? -1 : 1;
		
		Vector3 simple=new Vector3(xCompVal*0.07f , yCompVal*0.07f, 0);
		transform.Translate(simple, Space.World);
		
		// Stored after the nudge, so both resets return to the nudged spot.
		startPos=transform.position;
		
		hunter=GameObject.FindGameObjectWithTag("Player"); 
		playerController=hunter.GetComponent<PlayerGUIControl>();
		
		distanceToHunter=(transform.position-hunter.transform.position).magnitude;
		
		iAmFuckHunter=false;
		
		trigger=true;
		active=false;
		
		renderer.enabled=false;
		
	}
	//function which set Start position
	public void setStartPos ()
	{
		
		transform.position=startPos;
		
	}
	public void restartAfterFuck ()
	{
		renderer.enabled=false;
		transform.position=startPos;
		active=false;
		trigger=true;
		iAmFuckHunter=false;
	}
	
	void FixedUpdate () {
		
		//триггер обновляется только если игрок не был укушен
		if (trigger)
		{
			// The distance is checked only while trigger is set. Once activated, the enemy keeps
			// moving however far the player gets.
			distanceToHunter=(transform.position-hunter.transform.position).magnitude;
		
			if (distanceToHunter<=activationDistance){
				active=true;
				trigger=false; 
				
				// The integer range gives 0–99 ms, converted to seconds.
				delayTime=Random.Range(0,delayMaxValueMiliseconds)/1000.0f;
				
				startTime=Time.time;
				
				//время в секундах
				Debug.LogWarning("delay time: "+delayTime.ToString());
				Debug.LogWarning("START time: "+startTime.ToString());
				//не триггерить до тех пор, пока игру не переиграют
			}
		}
		
		
		//при приближении расстояния уменьшать
		if (active && !gameplayTextures.pauseButtonPressed && !playerController.fuckState && (Time.time-startTime)>=delayTime)
		{ 
			if (!gameObject.renderer.enabled) 
				gameObject.renderer.enabled=true;
			
			// Re-aimed every fixed step. Speed is per step, not per second.
			transform.up=(hunter.transform.position-transform.position);
			
			// This one object name has its sprite facing backwards, so it flips up and moves along
			// −up. It still travels toward the player.
			if (gameObject.name=="bearNew(Clone)"){
				
				transform.up=(-transform.up);
				transform.Translate(0,(-speedTranslate),0,Space.Self);
			}
			else
				transform.Translate(0,(speedTranslate),0,Space.Self);
			
		}
	}
	void OnGUI (){
		
	}
	
	void OnCollisionEnter2D(Collision2D target) 
	{
		if ((!target.gameObject.CompareTag("Player")) && (!target.gameObject.CompareTag("Man")))
		{	
			Vector2 val=new Vector2(0,0);
			
			foreach (ContactPoint2D contact in target.contacts){
				val+=contact.normal;
			}
			// The normals are averaged over all contacts to get one surface direction.
			val/=target.contacts.Length;
			
			//медведь повернут спиной и идет вдоль -up
			Vector3 moveDir=(gameObject.name=="bearNew(Clone)")?-gameObject.transform.up:gameObject.transform.up;
			// Moving straight into a wall gives a dot of −1, which is below −0.85, so the enemy
			// stops. A glancing 45° contact gives −0.71, so it keeps moving.
			if (Vector2.Dot(moveDir,val)>(target.gameObject.CompareTag("Plant")?-cosAngleMaxPlants:-cosAngleMaxBorders))
			{
				speedTranslate=valueSpeed;
			} 
			else
			{ 
				speedTranslate=0;
			}
		}
		
	}
	
	void OnCollisionStay2D(Collision2D target) 
	{
		if ((!target.gameObject.CompareTag("Player")) && (!target.gameObject.CompareTag("Man")))
		{	
			Vector2 contactAvg=new Vector2(0,0);
			
			foreach (ContactPoint2D contact in target.contacts){
				contactAvg+=contact.normal;
			}
			contactAvg/=target.contacts.Length;
			
			Vector3 moveDir=(gameObject.name=="bearNew(Clone)")?-gameObject.transform.up:gameObject.transform.up;
			if (Vector2.Dot(moveDir,contactAvg)>(target.gameObject.CompareTag("Plant")?-cosAngleMaxPlants:-cosAngleMaxBorders))
			{
				speedTranslate=valueSpeed;
			} 
			else
			{ 
				speedTranslate=0;
			}
		}
	}
	
	
	void OnCollisionExit2D(Collision2D collisionInfo) 
	{
		// Leaving any contact restores full speed, whatever was touched.
		speedTranslate=valueSpeed;
	}
}
