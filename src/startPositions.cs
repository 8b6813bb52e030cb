using UnityEngine;

/// <summary>
/// Holds only references; nothing here reads or moves them.
/// </summary>
public class startPositions : MonoBehaviour
{
	//стартовые позиции префаба, учитывает как открыт левый, правый, верхний или нижний проход
	public Transform left;//левый 
	public Transform right;//правый
	public Transform top;//верхний 
	public Transform bottom;//нижний

	public startPositions()
	{
		
	}
}
