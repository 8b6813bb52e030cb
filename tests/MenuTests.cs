using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void StartMakesOneGameControllerAndLoadsEverything()
	{
		StartGame();
		Do("frames 2");
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "GameController(Clone)");
		Assert.Contains("analytics: onStartSession", Printed);
		Assert.True(GameController.interstitial.IsLoaded());
		Assert.True(GameController.Volobo);
		Assert.Equal("LEVEL", LanguageManager.GetText("level"));
		Assert.True(GameController.generalFontSize > 0 && GameController.boxesFontSize > 0 && GameController.bonusFontSize > 0);
	}
}
