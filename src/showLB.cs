/*
 * Activates Play Games, signs in the local user and, once signed in, reports GameController.score
 * to the leaderboard, opening its UI from the report callback. callExitButtonRun forwards to
 * gameplayTextures.exitButtRun on the object tagged Player. Neither method reads its string
 * argument.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class showLB: MonoBehaviour {
		
	private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
			
	// Use this for initialization
	void Start() {

	}
	
	// Update is called once per frame
	void Update() {

	}

		public void showLeaderboardTask(string message) {
		
		// Activation makes Social.Active a PlayGamesPlatform, which the casts in the callbacks
		// depend on.
		PlayGamesPlatform.Activate();	
		Social.localUser.Authenticate ((bool success) => 
		{
			if(!success) {
				return;
			}
			Social.ReportScore (GameController.score, LEADERBOARD_ID, (bool s)=> 
			{
				((PlayGamesPlatform) Social.Active).ShowLeaderboardUI (LEADERBOARD_ID);
			});

		}
		);

		}

	//обычный вызов exitButton (на случай нажатия на смартфоне)
	//при сендМессэйдж происходят проблемы, 
	public void callExitButtonRun(string message) {

		// Requires an object tagged Player that carries gameplayTextures.
		GameObject.FindGameObjectWithTag ("Player").GetComponent<gameplayTextures> ().exitButtRun ();

	}

}
