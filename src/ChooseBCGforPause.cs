/*
 * Spawns a pause-menu background for the nearer of the 16:9 and 4:3 ratios, 11 units further along
 * world z than the main camera. It hands the background's border and sprite arrays to the sibling
 * gameplayTextures component, then moves its whole hierarchy under the camera.
 */
using UnityEngine;

public class ChooseBCGforPause : MonoBehaviour
{
	public GameObject bcgFor1177ratio;
	public GameObject bcgFor1133ratio;
	
	public ChooseBCGforPause()
	{
	}
	
	public void ChooseBCG()
	{
		GameObject go=null;
		Vector3 BCGpos=Camera.main.transform.position;
		BCGpos.z+=11;
		
		float deviceRatio= (float)Screen.width/(float)Screen.height;		
		
		Debug.Log("\n deviceRatio = "+deviceRatio.ToString()+" \n");
		
		if(Mathf.Abs(1.777f-deviceRatio)<Mathf.Abs(1.333f-deviceRatio))
		{
			Debug.Log("\n textures 1:1.777 pause menu\n");
			
			go=Instantiate(bcgFor1177ratio, BCGpos,Camera.main.transform.rotation)as GameObject;

		}
		else
		{	
			Debug.Log("\n textures 1:1.333 pause menu \n");

			go=Instantiate(bcgFor1133ratio, BCGpos,Camera.main.transform.rotation)as GameObject;

		}
		
		go.transform.parent=Camera.main.transform;
		
		
		//установить ссылку на массивы объектов
		this.GetComponent<gameplayTextures>().bordsForScoresRect=go.GetComponent<BordsForScoresArray>().bordsForScoresRect;//массив объектов границ картинок
		this.GetComponent<gameplayTextures>().spritesForMenuPause=go.GetComponent<SpritesArray>().spritesForMenuPause;//массив спрайтов меню паузы
		
		// GetComponentsInChildren includes go itself, so every transform in the prefab, the root
		// included, ends up a direct child of the camera.
		foreach(Transform _child in go.transform.GetComponentsInChildren<Transform>())
		{
			_child.parent=Camera.main.transform;
		}
	}
}
