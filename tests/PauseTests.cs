/*
 * Checks the in-level pause menu on top of LevelTest's helpers. It covers how the menu opens from
 * the pause button or the escape key, that the hunter and time stand still while it is up, and
 * what its sound, share and exit entries do.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PauseTests : LevelTest
{
	/// <summary>
	/// Used as the menu's open state: true while any registered tap point's key begins with
	/// PauseContinue.
	/// </summary>
	static bool MenuShown { get { return Engine.TapPoints().Any(p => p.Key.StartsWith("PauseContinue")); } }

	[Fact]
	public void PauseButtonOrBackStopsTheGameShowsTheScoreAndContinues()
	{
		Play();
		MenTo(new Vector3(-2, -1.4f, 0));
		GameController.score = 1234;
		// Walking, the player holds the pause button: the hunter stops; the menu opens once the fingers lift.
		Do("touch 2 " + Forward, "touch 3 " + PauseButton);
		Vector3 at = Hunter.position;
		// The position is taken after the pause touch, so five held frames must leave it
		// unchanged. The menu is checked only once both fingers are released.
		Do("frames 5", "release 3", "release 2", "frames 2");
		Assert.Equal(at, Hunter.position);
		// While paused, the score is the only shown text, and the level label returns after
		// continuing.
		Assert.Equal(new[] { "1234" }, Shown);
		Assert.True(MenuShown);
		Do("touch 3 " + At("PauseContinue"), "release 3");
		Assert.False(MenuShown);
		Assert.Contains("LEVEL 1", Shown);
		Hold(Forward, 10);
		Assert.NotEqual(at, Hunter.position);
		Do("key escape");
		Assert.Equal(new[] { "1234" }, Shown);
		Assert.True(MenuShown);
		// One frame separates the two escape presses. The second closes the menu, and time scale
		// is back at 1.
		Do("frames 1", "key escape");
		Assert.False(MenuShown);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void PauseMenuSoundShareAndExit()
	{
		Play();
		MenTo(new Vector3(-2, -1.4f, 0));
		GameController.score = 1234;
		Do("key escape");
		Do("click " + At("PauseSound"));
		// Muting clears both the live flag and the saved game's copy and disables every
		// AudioSource under the hunter; the touch below reverses all of it.
		Assert.False(GameController.soundOn || SaveLoad.savedGame.soundOn);
		Assert.All(Hunter.GetComponentsInChildren<AudioSource>(), a => Assert.False(a.enabled));
		Do("touch 3 " + At("PauseSound"), "release 3");
		Assert.True(GameController.soundOn);
		Assert.All(Hunter.GetComponentsInChildren<AudioSource>(), a => Assert.True(a.enabled));
		// Share asks where to post, and answering Leaderboard posts the current score.
		Do("touch 3 " + At("PauseShare"), "release 3", "answer Leaderboard", "frames 1");
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: best score 1234", Printed);
		// No keeps the menu open. Yes loads scene 0, and the progress dialog closes right after
		// the load.
		Do("touch 3 " + At("PauseExit"), "release 3", "answer No", "frames 1");
		Assert.True(MenuShown);
		Do("touch 3 " + At("PauseExit"), "release 3", "answer Yes", "frames 2");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Contains("scene loaded: 0\ndialog: progress closed", Printed.Replace("\r", ""));
		// A new game starts unpaused.
		Do("click " + At("PlayButton"), "frames 2");
		Assert.False(MenuShown);
		Assert.Contains("LEVEL 1", Shown);
	}
}
