/*
 * Checks the bonus and finish screens reached after play: their texts, the finish score box placed
 * and sized from four marker objects, and the buttons that continue, restart, share or exit. Each
 * fact starts at the menu, presses Play, then loads the screen's scene directly with the fields it
 * reads already set.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreensTests : PlayTest
{
	void Play()
	{
		StartGame();
		Do("frames 2", "click " + At("PlayButton"), "frames 2");
	}

	static bool Shows(string text) { return Engine.Gui.Any(g => g.text == text); }

	[Fact]
	public void BonusScreenShowsTheFiguresAndContinuesToTheNextLevel()
	{
		Play();
		GameController.level = 5;
		GameController.extraLife = true;
		Application.LoadLevel(2);
		Do("frames 2");
		// Level 5 gives a bonus of 500, and extraLife set to true makes its line appear.
		Assert.True(Shows("CONGRATULATIONS!") && Shows("YOU HAVE REACHED LEVEL 5") && Shows("LEVEL BONUS: 500") && Shows("EXTRA LIFE!"));
		int holders = objectsForInstantiate.countHolders;
		Assert.True(Shows("CARTRIDGES ON THIS LEVEL: " + holders));
		Do("click " + GuiTap("CONTINUE"), "frames 2");
		Assert.Contains("sound: click\ndialog: progress \"Loading...\"\nscene loaded: 1", Printed.Replace("\r", ""));
		// The cartridge count shown on the bonus screen is the number of holders placed in the
		// next level.
		Assert.Equal(holders, GameObject.FindGameObjectsWithTag("Holder").Length);

		GameController.level = 6;
		GameController.extraLife = false;
		Application.LoadLevel(2);
		Do("frames 2");
		Assert.True(Shows("LEVEL BONUS: 600") && !Shows("EXTRA LIFE!"));
	}

	[Fact]
	public void FinishScreenFitsTheScoreRestartsSharesAndExits()
	{
		Screen.SetResolution(320, 180, true);
		Play();
		GameController.score = 4321;
		Application.LoadLevel(3);
		Do("frames 2");
		Rect box = Engine.Gui.Single(g => g.text == "4321").rect;
		Camera cam = Camera.main;
		// The score box's edges must match the screen positions of the four Score markers within
		// one pixel, with y flipped for the top-down GUI rect.
		Vector2 topLeft = cam.WorldToScreenPoint(GameObject.Find("ScoreLeft").transform.position);
		Vector2 bottomRight = cam.WorldToScreenPoint(GameObject.Find("ScoreRight").transform.position);
		Assert.Equal(topLeft.x, box.x, 1f);
		Assert.Equal(bottomRight.x, box.xMax, 1f);
		Assert.Equal(Screen.height - cam.WorldToScreenPoint(GameObject.Find("ScoreTop").transform.position).y, box.y, 1f);
		Assert.Equal(Screen.height - cam.WorldToScreenPoint(GameObject.Find("ScoreBottom").transform.position).y, box.yMax, 1f);
		// Six digits must fit inside the box at the chosen font size.
		Vector2 size = Find<NewControllerForFinishScene>("FinishCamera").styleForScores.CalcSize(new GUIContent("000000"));
		Assert.True(size.x <= box.width && size.y <= box.height);
		// A 4:3 screen: the text fits the box's height at a size still too wide for it.
		Screen.SetResolution(320, 240, true);
		Application.LoadLevel(3);
		Do("frames 2");
		box = Engine.Gui.Single(g => g.text == "4321").rect;
		size = Find<NewControllerForFinishScene>("FinishCamera").styleForScores.CalcSize(new GUIContent("000000"));
		Assert.True(size.x <= box.width && size.y <= box.height);

		Do("touch 1 " + At("RestartButton"), "release 1", "frames 1");
		Assert.Equal(1, Application.loadedLevel);
		// Restart begins a new run: score 0, level 1, two lives.
		Assert.Equal((0, 1, 2), (GameController.score, GameController.level, GameController.hunterAsses));

		GameController.score = 4321;
		Application.LoadLevel(3);
		Do("frames 2");
		Do("click " + At("ShareButton"), "answer Leaderboard", "frames 1");
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: best score 4321", Printed);
		Do("click " + At("ExitButton"), "answer Yes", "frames 1");
		Assert.Equal(0, Application.loadedLevel);
		Do("frames 1");
		Assert.Contains("scene loaded: 0\ndialog: progress closed", Printed.Replace("\r", ""));
		// Back at the menu there is still exactly one controller, and the score is reset.
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "GameController(Clone)");
		Assert.Equal(0, GameController.score);
	}
}
