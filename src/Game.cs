using UnityEngine;

/// <summary>
/// Serializable so SaveLoad can persist it; the defaults apply to a fresh save.
/// </summary>
[System.Serializable]
public class Game
{
	
	public static Game current;
	public bool soundOn;//вкл или выкл  звук
	public bool gameHasBeenRated;//оценивали ли игру или нет
	
	/// <summary>
	/// A new save starts with sound on and the game unrated.
	/// </summary>
	public Game() {
		soundOn=true;
		gameHasBeenRated=false;
	}
}
