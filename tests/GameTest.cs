// Each test starts the game afresh: its own persistentDataPath, the engine and the game's statics
// reset, the printed events captured. Tests drive the game through the player's own commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly string dataPath = Path.Combine(Path.GetTempPath(), "hunter-test-" + Guid.NewGuid().ToString("N"));

	static GameTest()
	{
		Scenes.Register();
		UnityEngine.Debug.Out = TextWriter.Null;
	}

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("HUNTER_DATA_PATH", dataPath);
		Engine.Reset();
		Engine.Out = output;
		Screen.SetResolution(1280, 720, true);
		UnityEngine.Random.seed = 1;
		GameController.setDefaultValues();
		GameController.soundOn = true;
		GameController.Volobo = true;
		GameController.extraLife = false;
		GameController.levelCounter = 0;
		GameController.mansOnScene = 0;
		GameController.appIsExiting = false;
		GameController.interstitial = null;
		gameplayTextures.pauseButtonPressed = false;
		NewControllerForFinishScene.isFingerInScreen = false;
		objectsForInstantiate.countHolders = 0;
		mainMenuScript.connectionWindowIsVisible = false;
		SaveLoad.savedGame = new Game();
	}

	public void Dispose()
	{
		OnePF.OpenIAB.ownedSkus.Clear();
		Assert.Empty(Engine.Errors);
		if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
	}

	protected string Printed { get { return output.ToString(); } }

	// The menu, as the player starts it.
	protected void StartGame()
	{
		Engine.LoadScene(Scenes.Menu);
		Engine.Frame();
	}

	protected void Do(params string[] commands)
	{
		foreach (string command in commands) Assert.Null(Program.Run(command));
	}

	// Where a user taps to hit the named object on screen.
	protected string At(string objectName)
	{
		var tap = Engine.TapPoints().First(p => p.Key.StartsWith(objectName));
		return (int)tap.Value.x + " " + (int)tap.Value.y;
	}

	protected static Transform Hunter { get { return GameObject.Find("Hunter").transform; } }

	protected static T Find<T>(string objectName) where T : Component
	{
		return GameObject.Find(objectName).GetComponent<T>();
	}
}
