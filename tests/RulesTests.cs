// The rules the jobs rest on: the level's scenery by level, the gun's ammo and multi-kills, the
// gates, a new run's reset, the shot's curves and the components for scene makers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
	/// <summary>
	/// xUnit builds a new instance for each fact, so every fact runs on a freshly started game.
	/// </summary>
	public RulesTests() { StartGame(); }

	// Level n as the player builds it: the positions of its scenery clones by prefab name.
	static Dictionary<string, Vector2[]> Level(int n)
	{
		// Setting the level before the load and stepping one frame yields that level's layout.
		// Only objects with a CircleCollider2D count, grouped by name without the clone suffix;
		// two Stone(Clone) objects give Stone with two positions.
		GameController.level = n;
		Engine.LoadScene(Scenes.Level);
		Engine.Frame();
		return new[] { "Untagged", "Plant", "Man", "Holder" }.SelectMany(GameObject.FindGameObjectsWithTag)
			.Where(o => o.GetComponent<CircleCollider2D>() != null).GroupBy(o => o.name.Replace("(Clone)", ""))
			.ToDictionary(g => g.Key, g => g.Select(o => (Vector2)o.transform.position).ToArray());
	}

	static Vector2[] Of(Dictionary<string, Vector2[]> level, params string[] names)
	{
		// A name with no clones adds nothing instead of throwing, so a level without cacti still
		// works.
		return names.SelectMany(n => level.ContainsKey(n) ? level[n] : new Vector2[0]).ToArray();
	}

	// In the strip along the axis that an open entrance keeps free (half its 1.1 width each side).
	static bool InGap(Vector2 p)
	{
		// For example, (-1.5, 0.3) is in a gap only while the left entrance is open; (0.2, 1.2)
		// only while the top one is.
		return Math.Abs(p.y) < 0.54f && (p.x < 0 ? PlayerGUIControl.isOpenLeftEntrance : PlayerGUIControl.isOpenRightEntrance)
			|| Math.Abs(p.x) < 0.54f && (p.y < 0 ? PlayerGUIControl.isOpenBottomEntrance : PlayerGUIControl.isOpenTopEntrance);
	}

	[Fact]
	public void LevelCountsFollowTheLevelAndTheDesertSkinFrom30()
	{
		// Worked counts: level 6 expects 8 small obstacles, 8 plants and 6 men. Level 30 expects
		// 8, 14 and 11, using the desert names.
		foreach (int n in new[] { 1, 5, 6, 7, 8, 9, 10, 29, 30 })
		{
			var level = Level(n);
			string d = n >= GameController.idLevelForChangeToDesertSkin ? "Desert" : "";
			Assert.Equal(n < 6 ? 2 + n : 8, Of(level, "Stone" + d, "Cactus" + d).Length);
			Assert.Equal(n < 8 ? 2 + n : n < 30 ? 11 : 14, Of(level, "BigPlant" + d, "PetitePlant" + d).Length);
			Assert.Equal(n < 10 ? n : n < 30 ? 9 : 11, Of(level, "bearNew").Length);
			Assert.Equal(objectsForInstantiate.countHolders, Of(level, "Holder").Length);
		}
	}

	[Fact]
	public void PlacementKeepsSpacingBoundsEntranceGapsAndMenAtPlants()
	{
		// Six holders kept from the bonus screen, so that many are placed.
		bonusAndScores.isSetNewCountOfHolders = true;
		objectsForInstantiate.countHolders = 6;
		foreach (int n in new[] { 3, 4, 5, 12, 35 })
		{
			var level = Level(n);
			string d = n >= 30 ? "Desert" : "";
			Vector2[] small = Of(level, "Stone" + d, "Cactus" + d), holders = Of(level, "Holder"), all = level.Values.SelectMany(p => p).ToArray();
			for (int i = 0; i < small.Length; i++)
			{
				// 0.16 is 0.4 squared, so every pair of small obstacles, and each holder against
				// each obstacle, stays at least 0.4 apart.
				for (int j = 0; j < i; j++) Assert.True((small[i] - small[j]).sqrMagnitude >= 0.16f, "level " + n);
				Assert.All(holders, h => Assert.True((h - small[i]).sqrMagnitude >= 0.16f, "holder, level " + n));
			}
			// All scenery lies within ±2 horizontally and ±1.5 vertically.
			Assert.All(all, p => Assert.True(Math.Abs(p.x) <= 2f && Math.Abs(p.y) <= 1.5f, p + " level " + n));
			// Each man stands at the exact position of some plant.
			Assert.All(Of(level, "bearNew"), m => Assert.Contains(m, Of(level, "BigPlant" + d, "PetitePlant" + d)));
			// The first regime (levels 1-5, and holders always) leaves the entrances' strips free.
			Assert.All(n <= 5 ? all : holders, p => Assert.False(InGap(p), p + " level " + n));
		}
	}

	[Fact]
	public void SecondRegimeFillsTheMiddleOnLevels6To25AndAbove()
	{
		// Contains needs just one level in 6-15, and one in 26-35, with something inside an open
		// entrance strip.
		Assert.Contains(Enumerable.Range(6, 10), n => Level(n).Values.SelectMany(p => p).Any(InGap));
		Assert.Contains(Enumerable.Range(26, 10), n => Level(n).Values.SelectMany(p => p).Any(InGap));
	}

	[Fact]
	public void HolderCountsByLevel()
	{
		// Each pair is a level and the sorted distinct counts countHoldersFunc returned over 40
		// calls. For example, (4, "12") means level 4 gave both 1 and 2, and (2, "0") means only 0
		// was seen.
		var table = new[] { (31, "2"), (2, "0"), (1, "0"), (3, "1"), (4, "12"), (8, "12"), (9, "1"), (20, "1"), (21, "12"), (30, "12"), (39, "2"), (41, "1") };
		foreach (var (n, counts) in table)
		{
			Assert.Equal(counts, string.Concat(Enumerable.Range(0, 40).Select(i => objectsForInstantiate.countHoldersFunc(n)).Distinct().OrderBy(c => c)));
		}
	}

	[Fact]
	public void ShotsEmptyTheClipReloadFromHoldersAndPickedHoldersFill()
	{
		Level(1);
		GunFireLine gun = Find<GunFireLine>("Gun");
		GameController.countOfholders = 1;
		for (int k = 1; k <= 10; k++)
		{
			gun.oneShot();
			// With one holder in stock, shots 1 to 4 leave 4 down to 1. The fifth empties the clip
			// and loads the holder, giving 5 shots and 0 holders. Shots 6 to 10 leave 4 down to 0.
			Assert.Equal((k < 5 ? 5 - k : k == 5 ? 5 : 10 - k, k < 5 ? 1 : 0), (GameController.countOfShots, GameController.countOfholders));
		}
		Assert.DoesNotContain("sound: emptyShot", Printed);
		// An eleventh shot with nothing left changes nothing and plays the empty-clip sound.
		gun.oneShot();
		Assert.Equal((0, 0), (GameController.countOfShots, GameController.countOfholders));
		Assert.Contains("sound: emptyShot", Printed);

		// Empty clip: a picked holder goes straight in; then holders count up to 5, then refill.
		objectsForInstantiate.countHolders = 3;
		gun.addHolder();
		Assert.Equal((5, 0, 2), (GameController.countOfShots, GameController.countOfholders, objectsForInstantiate.countHolders));
		GameController.countOfholders = 4;
		GameController.countOfShots = 2;
		// With a part-full clip, a pick adds a holder, 4 to 5, and stock drops from 2 to 1. At 5
		// holders the next pick refills the clip to 5 instead, and stock drops to 0.
		gun.addHolder();
		Assert.Equal((2, 5, 1), (GameController.countOfShots, GameController.countOfholders, objectsForInstantiate.countHolders));
		gun.addHolder();
		Assert.Equal((5, 5, 0), (GameController.countOfShots, GameController.countOfholders, objectsForInstantiate.countHolders));
	}

	[Fact]
	public void KillsInOneShotScoreTheMultiKillBonus()
	{
		Level(1);
		GameObject man = Find<objectsForInstantiate>("Hunter").Man;
		GunFireLine gun = Find<GunFireLine>("Gun");
		// At x = 50 the hunter is far outside the ±2 by ±1.5 scenery, so only the spawned file
		// lies in the line of fire.
		Hunter.position = new Vector3(50, 0, 0);
		Hunter.rotation = Quaternion.identity;
		string[] said = { null, null, "DOUBLE KILL!", "TRIPLE KILL!", "ULTRA KILL!", "UNSTOPPABLE!", "UNSTOPPABLE!" };
		for (int n = 1; n <= 6; n++)
		{
			// n men in a file straight ahead of the gun.
			for (int i = 0; i < n; i++) UnityEngine.Object.Instantiate(man, new Vector3(50, 0.6f + 0.2f * i, 0), Quaternion.identity);
			// Bonus for n kills: n=2 gives 20, 3 gives 60, 4 gives 120, 5 gives 200 and 6 gives
			// 240. Each kill also adds 10 to the score.
			int score = GameController.score, men = GameController.mansOnScene, bonus = n < 2 ? 0 : n < 5 ? 10 * (n - 1) * n : 40 * n;
			// Cleared so that a single kill must leave the message null.
			gameplayTextures.extraLifeMessage = null;
			GameController.countOfShots = 5;
			gun.oneShot();
			Assert.Equal(10 * n + bonus, GameController.score - score);
			Assert.Equal(men - n, GameController.mansOnScene);
			Assert.Equal(said[n], gameplayTextures.extraLifeMessage);
			if (n > 1) Assert.Equal("BONUS: +" + bonus, gameplayTextures.bonusMessage);
			Engine.Frame();
		}
	}

	// The hunter steps into the named gate of level n with these men left, lives and levels counted.
	string Cross(string gate, int n, int men, int lives, int counter)
	{
		// Loads level n, then sets the men, lives and counter, and marks the gate active with the
		// hunter on it. The next frame takes the gate. Returns only what was printed during that
		// frame, after checking that scene 2 loaded and the counter went up by one.
		Level(n);
		GameController.mansOnScene = men;
		GameController.hunterAsses = lives;
		GameController.levelCounter = counter;
		GameController.score = 0;
		GameObject g = GameObject.Find(gate);
		g.GetComponent<LevelChanger>().activeGate = true;
		Hunter.position = g.transform.position;
		int before = Printed.Length;
		Engine.Frame();
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(counter + 1, GameController.levelCounter);
		return Printed.Substring(before);
	}

	[Fact]
	public void GateCountsLevelEntranceScoreAndExtraLifeWhichTheBonusScreenShows()
	{
		// Fields are gate, level, men left, lives, expected entrance and expected extra life. Left
		// gives entrance 1, Right 0, Top 2 and Bottom 3. Score becomes (n+1)*100, for example 1500
		// from level 14.
		var cases = new[] { ("LevelChangerLeft", 1, 0, 2, 1, true), ("LevelChangerRight", 14, 0, 4, 0, true),
			("LevelChangerTop", 3, 1, 2, 2, false), ("LevelChangerBottom", 3, 0, 5, 3, false), ("LevelChangerLeft", 15, 0, 2, 1, false) };
		foreach (var (gate, n, men, lives, side, life) in cases)
		{
			Cross(gate, n, men, lives, 0);
			Assert.Equal((n + 1, side, (n + 1) * 100, lives + (life ? 1 : 0), life),
				(GameController.level, GameController.entrance, GameController.score, GameController.hunterAsses, GameController.extraLife));
			// The next frame draws the bonus screen, which must show EXTRA LIFE! exactly when it
			// was earned.
			Engine.Frame();
			Assert.Equal(life, Engine.Gui.Any(g => g.text == "EXTRA LIFE!"));
		}
	}

	[Fact]
	public void EveryThirdLevelShowsTheAdThenTheBonusScreen()
	{
		// The interstitial appears with Volobo true at counters 3 and 6, not at 0 or 4, and not at
		// 6 once Volobo is false.
		foreach (var (counter, ads, shown) in new[] { (0, true, false), (3, true, true), (4, true, false), (6, false, false), (6, true, true) })
		{
			GameController.Volobo = ads;
			Assert.Equal(shown, Cross("LevelChangerTop", 2, 1, 2, counter).Contains("ad: interstitial"));
		}
	}

	[Fact]
	public void NewRunResetsEveryPerRunField()
	{
		GameController.level = 7;
		GameController.entrance = 3;
		GameController.hunterAsses = 0;
		GameController.score = 900;
		GameController.countOfShots = 1;
		GameController.countOfholders = 4;
		bonusAndScores.isSetNewCountOfHolders = true;
		PlayerGUIControl.fuckCounter = 3;
		// Every per-run field starts from a non-default value, so each one must be reset by
		// setDefaultValues.
		GameController.setDefaultValues();
		Assert.Equal((1, 0, 2, 0, 5, 0, false, 0), (GameController.level, GameController.entrance, GameController.hunterAsses, GameController.score,
			GameController.countOfShots, GameController.countOfholders, bonusAndScores.isSetNewCountOfHolders, PlayerGUIControl.fuckCounter));
	}

	[Fact]
	public void CurveFollowsBernsteinAndItsDerivatives()
	{
		Level(1);
		BiezieScript curve = Find<BiezieScript>("CurveLeft");
		Vector3[] p = curve.massNodesBiezie.Select(t => t.position).ToArray();
		const float h = 0.05f;
		foreach (float t in new[] { 0f, 0.25f, 0.6f, 1f })
		{
			float s = 1 - t;
			// Cubic Bézier from the four node positions: (1-t)³p0 + 3t(1-t)²p1 + 3t²(1-t)p2 +
			// t³p3.
			Close(s * s * s * p[0] + 3 * t * s * s * p[1] + 3 * t * t * s * p[2] + t * t * t * p[3], curve.getPos(t));
			// Central differences with h = 0.05 approximate the first and second derivatives. At t
			// = 0 and t = 1 they sample getPos at -0.05 and 1.05, outside [0, 1].
			Close((curve.getPos(t + h) - curve.getPos(t - h)) / (2 * h), curve.getDir(t));
			Close((curve.getPos(t + h) - 2 * curve.getPos(t) + curve.getPos(t - h)) / (h * h), curve.getAcc(t));
		}
	}

	static void Close(Vector3 expected, Vector3 actual)
	{
		// Vectors within 0.02 of each other count as equal.
		Assert.True((expected - actual).magnitude < 0.02f, expected + " != " + actual);
	}

	[Fact]
	public void ComponentsForSceneMakersDoTheirPart()
	{
		GameObject thing = new GameObject("Spinner"), other = new GameObject("Visitor");
		thing.transform.position = new Vector3(100, 0, 0);
		other.transform.position = new Vector3(105, 0, 0);
		thing.AddComponent<CircleCollider2D>().isTrigger = true;
		other.AddComponent<CircleCollider2D>();
		thing.AddComponent<Rotation>();
		styleCorrector styles = thing.AddComponent<styleCorrector>();
		Texture2D bar = new Texture2D(1, 1);
		bar.name = "bar";
		thing.AddComponent<showProgressBar>().bar = bar;
		thing.AddComponent<LanguageController>().currentLanguage = Language.Russian;
		// After three frames apart the spinner has not turned. Three more frames with the visitor
		// on its trigger leave it at 2 degrees.
		Engine.Frames(3);
		Assert.Equal(0f, thing.transform.eulerAngles.z);
		other.transform.position = thing.transform.position;
		Engine.Frames(3);
		Assert.Equal(2f, thing.transform.eulerAngles.z, 3);
		Assert.All(new[] { styles.StyleForCenteredText, styles.StyleForRightText, styles.StyleForButton, styles.StyleForGuiBox },
			s => Assert.Equal((GameController.generalFontSize, GameController.font), (s.fontSize, s.font)));
		// The progress bar fills the middle third of the 1280x720 screen, which with integer
		// division is x 426, y 240, size 426 by 240.
		Assert.Equal(new Rect(1280 / 3, 720 / 3, 1280 / 3, 720 / 3), Engine.Gui.Single(g => g.texture == "bar").rect);
		// Choosing Russian on the LanguageController changes the texts that LanguageManager
		// returns.
		Assert.Equal("УРОВЕНЬ", LanguageManager.GetText("level"));

		// Gizmos: the curve in 49 joined lines from node 0 to node 3; the four corner blocks.
		Level(1);
		BiezieScript curve = Find<BiezieScript>("CurveRight");
		curve.OnDrawGizmos();
		var lines = Engine.GizmoLines.ToList();
		// 49 segments joined end to end, each starting where the previous one ended.
		Assert.Equal(49, lines.Count);
		Assert.Equal((curve.massNodesBiezie[0].position, curve.massNodesBiezie[3].position), (lines[0][0], lines[48][1]));
		for (int i = 1; i < 49; i++) Assert.Equal(lines[i - 1][1], lines[i][0]);
		Engine.GizmoLines.Clear();
		Find<objectsForInstantiate>("Hunter").OnDrawGizmos();
		// One rectangle from (-2, -1.5) to (-0.55, -0.55), drawn as 4 lines and mirrored by the
		// four sign flips. Line k uses corner k%4 and flip k/4, so k=5 joins (-0.55, 1.5, 1) to
		// (-0.55, 0.55, 1).
		Vector3[] corners = { new Vector3(-2, -1.5f, 1), new Vector3(-0.55f, -1.5f, 1), new Vector3(-0.55f, -0.55f, 1), new Vector3(-2, -0.55f, 1) };
		Vector3[] flips = { new Vector3(1, 1, 1), new Vector3(1, -1, 1), new Vector3(-1, -1, 1), new Vector3(-1, 1, 1) };
		Assert.Equal(16, Engine.GizmoLines.Count);
		for (int k = 0; k < 16; k++)
		{
			Assert.Equal(Vector3.Scale(corners[k % 4], flips[k / 4]), Engine.GizmoLines[k][0]);
			Assert.Equal(Vector3.Scale(corners[(k + 1) % 4], flips[k / 4]), Engine.GizmoLines[k][1]);
		}
	}
}
