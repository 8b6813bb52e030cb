/*
 * Spawns whichever background camera prefab matches the screen's aspect ratio better, 16:9 or 4:3,
 * once on Awake at this object's pose.
 */
using UnityEngine;


public class ChooseBCGforDeviceScreen : MonoBehaviour
{
	public GameObject cameraFor1177ratio;
	public GameObject cameraFor1133ratio;
	
	public ChooseBCGforDeviceScreen()
	{
		
	}
	
	void Awake()
	{
		float deviceRatio= (float)Screen.width/(float)Screen.height;		
		
		Debug.Log("\n deviceRatio = "+deviceRatio.ToString()+" \n");

		// A 1920x1080 screen gives 1.778, which is nearer 1.777, so the 16:9 prefab is used. An
		// exact tie falls to the 4:3 branch.
		if(Mathf.Abs(1.777f-deviceRatio)<Mathf.Abs(1.333f-deviceRatio))
		{
			Debug.Log("\n textures 1:1.777 main menu \n");
			
			Instantiate(cameraFor1177ratio, transform.position,transform.rotation);
		}
		else
		{	
			Debug.Log("\n textures 1:1.333 main menu \n");
			
			Instantiate(cameraFor1133ratio, transform.position,transform.rotation);
		}
	}
}
