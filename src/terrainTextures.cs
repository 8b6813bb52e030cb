/*
 * Stores eleven Inspector-assigned sprites, one for each combination of open sides of a terrain
 * piece; it has no runtime behaviour of its own.
 */
using UnityEngine;

public class terrainTextures : MonoBehaviour
{
	public Sprite all_opened;
	public Sprite left_right;
	public Sprite bottom_top;
	public Sprite left_bottom;
	public Sprite left_top;
	public Sprite right_bottom;
	public Sprite right_top;
	public Sprite left_right_top;
	public Sprite left_right_bottom;
	public Sprite left_bottom_top;
	public Sprite right_bottom_top;
	
	public terrainTextures()
	{
		
	}
	
	void Awake()
	{
		
	}
}
