using UnityEngine;

/// <summary>
/// Moves only the borders whose flag is set; z is always reset to 0 for each moved border.
/// </summary>
public class levelChangers : MonoBehaviour
{
	public Transform left;//левый борт
	public Transform right;//правый борт
	public Transform top;//верхний борт
	public Transform bottom;//нижний борт

	public float rightBordCenter=3f;//координата x правого борта
	public float topBordCenter=2.4f;//координата y верхнего борта

	
	public levelChangers()
	{
		
	}
	
	//перераспологает борта в соотвествии с переданными параметрами
	public void translateColliders(bool isLeft,bool isRight, bool isTop, bool isBottom)
	{
		if(isLeft)
		{
			// Mirrors the right border: with rightBordCenter 3 the left border goes to x = -3,
			// keeping its y.
			left.localPosition=new Vector3(0-rightBordCenter,left.localPosition.y,0);
		}
		
		if(isRight)
		{	
			right.localPosition=new Vector3(rightBordCenter,right.localPosition.y,0);
		}

		if(isTop)
		{
			top.localPosition=new Vector3(top.localPosition.x,topBordCenter,0);
		}
		
		if(isBottom)
		{
			// Mirrors the top border: with topBordCenter 2.4 the bottom border goes to y = -2.4,
			// keeping its x.
			bottom.localPosition=new Vector3(bottom.localPosition.x,0-topBordCenter,0);
		}
	}


}
