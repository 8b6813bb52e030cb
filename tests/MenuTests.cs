/*
 * Drives the main menu through scripted input and checks the effects on the shared GameController
 * statics, the printed log and the save file. PlayTest adds three helpers on top of GameTest.
 * Until polls a condition while stepping frames. Relaunch simulates a fresh app start that keeps
 * only what was saved. GuiTap turns the last GUI element with a given text into a tap coordinate
 * string. Each MenuTests fact starts the game, steps two frames, then issues clicks and dialog
 * answers through Do and reads the results from Printed, Engine and the static fields.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using NativeDialog = com.gardero.dialogboxforunity.Dialog;

// Helpers for play through the menu: polling worker threads, a new run of the app, GUI buttons.
public abstract class PlayTest : GameTest
{
	/// <summary>
	/// Waits for work on other threads for up to 500 rounds, each stepping one frame and sleeping
	/// 10 ms, so about five seconds at most. The assertion rests on a last call of done, so a
	/// condition that turned true and then back to false still fails.
	/// </summary>
	protected void Until(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++)
		{
			Do("frames 1");
			Thread.Sleep(10);
		}
		Assert.True(done());
	}

	// The app closed and started again: only the data folder is left.
	protected void Relaunch()
	{
		// Checked before Reset so that errors from the run ending here still fail the test.
		Assert.Empty(Engine.Errors);
		Engine.Reset();
		// Statics return to start values: a new Game, sound on and Volobo true. So a value that
		// differs after StartGame, such as soundOn false, has to come from what the start-up reads
		// from the data folder.
		SaveLoad.savedGame = new Game();
		GameController.soundOn = true;
		GameController.Volobo = true;
		StartGame();
		Do("frames 2");
	}

	protected static string GuiTap(string text)
	{
		Rect r = Engine.Gui.Last(g => g.text == text).rect;
		// GUI rects measure y from the top but taps count from the bottom, so y is flipped. For
		// example, a centre at (640, 100) on a 720-high screen gives "640 620".
		return (int)r.center.x + " " + (int)(Screen.height - r.center.y);
	}
}

public class MenuTests : PlayTest
{
	[Fact]
	public void StartMakesOneGameControllerAndLoadsEverything()
	{
		StartGame();
		Do("frames 2");
		// Single fails on zero as well as on duplicates, so the controller clone must exist
		// exactly once.
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "GameController(Clone)");
		Assert.Contains("analytics: onStartSession", Printed);
		Assert.True(GameController.interstitial.IsLoaded());
		Assert.True(GameController.Volobo);
		Assert.True(GameController.soundOn);
		Assert.Equal("LEVEL", LanguageManager.GetText("level"));
		Assert.Equal("en_font", GameController.font.name);
		// the largest sizes, in steps of 5, whose samples fit their rects at 1280x720
		Assert.Equal((60, 50, 120), (GameController.generalFontSize, GameController.boxesFontSize, GameController.bonusFontSize));
	}

	[Fact]
	public void PlayStartsAFreshRunOnLevelOne()
	{
		StartGame();
		Do("frames 2");
		// Leftovers a finished run could leave; Play must overwrite all four with 1, 0, 2 and 5.
		GameController.level = 7;
		GameController.score = 900;
		GameController.hunterAsses = 0;
		GameController.countOfShots = 0;
		Do("click " + At("PlayButton"), "frames 2");
		Assert.Equal(1, Application.loadedLevel);
		// The click sound, progress dialog and scene load must be adjacent lines in this order.
		// Carriage returns are stripped so the match holds whatever line endings the log uses.
		Assert.Contains("sound: click\ndialog: progress\nscene loaded: 1", Printed.Replace("\r", ""));
		Assert.False(NativeDialog.progressShowing);
		Assert.Equal((1, 0, 2, 5), (GameController.level, GameController.score, GameController.hunterAsses, GameController.countOfShots));
	}

	[Fact]
	public void SoundButtonTogglesSoundAndTheSaveKeepsIt()
	{
		StartGame();
		// Muting comes before the Play click, so not even that click may print a sound line.
		Do("frames 2", "click " + At("SoundButton"), "click " + At("PlayButton"));
		Assert.DoesNotContain("sound:", Printed);
		Relaunch();
		Assert.False(GameController.soundOn);
		// After the relaunch the loaded mute state is toggled back on, and the Play click is heard
		// again.
		Do("click " + At("SoundButton"), "click " + At("PlayButton"));
		Assert.Contains("sound: click", Printed);
	}

	/// <summary>
	/// Runs one leaderboard tap while a local PageServer answers with the given body and status.
	/// The progress dialog must be up right after the tap and close within Until's limit. One more
	/// frame is stepped after the server is disposed, before the caller asserts.
	/// </summary>
	void CheckConnectionFor(string page, string status)
	{
		using (PageServer server = new PageServer(page, status))
		{
			server.UseAsProxy(() =>
			{
				Do("click " + At("LeaderboardButton"));
				Assert.True(NativeDialog.progressShowing);
				Until(() => !NativeDialog.progressShowing);
			});
		}
		Do("frames 1");
	}

	// The request goes to google.com through a proxy here: failing, then answering as Google.
	[Fact]
	public void LeaderboardChecksTheConnectionFirst()
	{
		StartGame();
		Do("frames 2");
		CheckConnectionFor("", "503 Service Unavailable");
		Assert.Contains(Engine.Gui, g => g.text == "No Internet connection");
		// Tapping the message text dismisses the error box, and with a 503 the leaderboard is
		// never opened.
		Do("click " + GuiTap("Please check your connection and try again"), "frames 1");
		Assert.DoesNotContain(Engine.Gui, g => g.text == "No Internet connection");
		Assert.DoesNotContain("leaderboard ", Printed);

		GameController.score = 700;
		CheckConnectionFor(PageServer.WebPage, "200 OK");
		// Shown once, after sign-in, and not again a few frames later.
		Do("frames 3");
		// Two pieces after Split means the text occurs exactly once. The first check finds a
		// single post of the 700 score; the second finds no other leaderboard line at all.
		Assert.Equal(2, Printed.Split("leaderboard YOUR_LEADERBOARD_ID: best score 700").Length);
		Assert.Equal(2, Printed.Split("leaderboard YOUR_LEADERBOARD_ID").Length);
		Assert.DoesNotContain(Engine.Gui, g => g.text == "No Internet connection");
	}

	[Fact]
	public void ExitFromTheRateDialogQuitsAfterTheAd()
	{
		StartGame();
		Do("frames 2");
		// Cancel on the exit dialog must not quit. Exit must quit, with the interstitial before
		// the session end, the session end before quit, and the save file written.
		Do("click " + At("ExitButton"), "answer cancel", "frames 1");
		Assert.False(Engine.HasQuit);
		Do("click " + At("ExitButton"), "answer exit", "frames 1");
		Assert.True(Engine.HasQuit);
		int ad = Printed.IndexOf("ad: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown");
		int end = Printed.IndexOf("analytics: onEndSession");
		// The lower bound 0 also proves the ad line was found at all, since IndexOf gives -1 when
		// it is missing.
		Assert.InRange(ad, 0, end);
		Assert.InRange(end, ad, Printed.IndexOf("\nquit"));
		Assert.True(File.Exists(Application.persistentDataPath + "/savedGame.gd"));
	}

	[Fact]
	public void StoreBuysTheAdFreeVersion()
	{
		StartGame();
		Do("frames 2", "click " + At("StoreButton"), "frames 1");
		// Without the SKU owned, the purchase fails and Volobo stays true.
		Assert.Contains("store: purchase of adfreeversion was not completed", Printed);
		Assert.True(GameController.Volobo);
		// Clearing the SKU again before Relaunch shows that Volobo stays false because of the
		// save, not because of the store.
		OnePF.OpenIAB.ownedSkus.Add("adfreeversion");
		Do("click " + At("StoreButton"), "frames 1");
		Assert.False(GameController.Volobo);
		OnePF.OpenIAB.ownedSkus.Clear();
		Relaunch();
		Assert.False(GameController.Volobo);
		Do("click " + At("ExitButton"), "answer exit", "frames 1");
		Assert.True(Engine.HasQuit);
		// Not a single ad line is printed, so exit skips the interstitial once the ad-free
		// purchase is saved.
		Assert.DoesNotContain("ad: ", Printed);
	}

	[Fact]
	public void RatingIsKeptAndExitThenOnlyConfirms()
	{
		StartGame();
		Do("frames 2", "click " + At("SoundButton"));
		// Answering rate does not quit but is remembered. After the relaunch the exit button opens
		// a plain Yes/No confirmation, and the earlier mute is kept too.
		Do("click " + At("ExitButton"), "answer rate", "frames 1");
		Assert.False(Engine.HasQuit);
		Relaunch();
		Assert.False(GameController.soundOn);
		Do("click " + At("ExitButton"));
		Assert.Equal("Do you really want to exit?", NativeDialog.openDialog);
		Do("answer No", "frames 1");
		Assert.False(Engine.HasQuit);
		Do("click " + At("ExitButton"), "answer Yes", "frames 1");
		Assert.True(Engine.HasQuit);
	}
}
