using UnityEngine;

/// <summary>
/// Elements are read by index elsewhere: 0 and 1 give the horizontal extent, 2 and 3 the vertical
/// one.
/// </summary>
public class BordsForScoresArray : MonoBehaviour
{
	//массив 4-х границ для показа колличества собранных очков
	public Transform[] bordsForScoresRect;
}
