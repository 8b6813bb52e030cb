/*
 * Plays level scenes through touch and click commands and checks how each level is built and how
 * the hunter, the men, shots, holders and gates behave. LevelTest holds the shared moves. Play
 * enters a level from the menu, Stick and Hold press the on-screen controls, LeaveLevel walks out
 * through an open gate and Continue leaves the bonus screen that follows. The tests then read game
 * statics, object positions, the GUI drawn in the last frame and the printed sound, ad and scene
 * events.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Level scene helpers. Controls at 1280x720, touch coordinates: stick centre (160,160).
public abstract class LevelTest : GameTest
{
	/// <summary>
	/// Screen pixels with y up; the four buttons lie at x 1040 or 1200 and y 80 or 240.
	/// </summary>
	protected const string Forward = "1200 80", Backward = "1200 240", Fire = "1040 80", PauseButton = "1040 240";
	/// <summary>
	/// Index order Right, Left, Top, Bottom, the same order the open-entrance flags are read in and
	/// the side numbers LeaveLevel returns.
	/// </summary>
	protected static readonly string[] Sides = { "Right", "Left", "Top", "Bottom" };

	protected static GameObject[] All(string tag, string name = null)
	{
		// A null name keeps every object with the tag.
		return GameObject.FindGameObjectsWithTag(tag).Where(o => name == null || o.name == name).ToArray();
	}

	// Texts and texture names that the last frame drew visibly.
	protected static string[] Shown { get { return Engine.Gui.Where(g => g.alpha > 0).Select(g => g.text ?? g.texture).ToArray(); } }

	// Menu Play; the new level's statics are arranged before its objects start.
	protected void Play(int level = 1, int holders = -1)
	{
		StartGame();
		Do("click " + At("PlayButton"));
		// These are set after the click but before the frames run, so the new scene's objects read
		// them when they start; isSetNewCountOfHolders is true only when a holder count was given.
		GameController.level = level;
		if (holders >= 0) objectsForInstantiate.countHolders = holders;
		bonusAndScores.isSetNewCountOfHolders = holders >= 0;
		Do("frames 2");
	}

	// Awake or not, the men are then too far to reach the hunter for a while.
	protected static void MenTo(Vector3 place)
	{
		foreach (GameObject man in All("Man")) man.transform.position = place;
	}

	// A finger on the stick, (dx,dy) pixels from its centre.
	protected static string Stick(float dx, float dy) { return "touch 1 " + (int)(160 + dx) + " " + (int)(160 + dy); }

	/// <summary>
	/// The extra frame after the release lets the game see the finger's Ended phase, which the
	/// input drops at the end of that frame.
	/// </summary>
	protected void Hold(string button, int frames) { Do("touch 2 " + button, "frames " + frames, "release 2", "frames 1"); }

	// Walks the hunter out through an open gate, the first from side `from` on; returns its side.
	protected int LeaveLevel(int from = 0)
	{
		// Sides are tried from `from` round to the one before it: from 5 gives 1, 2, 3, 0. First
		// throws if no gate is active.
		int side = Enumerable.Range(from, 4).Select(s => s % 4).First(s => Find<LevelChanger>("LevelChanger" + Sides[s]).activeGate);
		Vector3 gate = GameObject.Find("LevelChanger" + Sides[side]).transform.position;
		// The hunter starts three quarters of the way to the gate and the men at 0.7 of it on the
		// far side. He is then aimed at the gate and walks forward for 40 frames.
		Hunter.position = gate * 0.75f;
		MenTo(gate * -0.7f);
		Do(Stick(100 * gate.normalized.x, 100 * gate.normalized.y), "release 1");
		Hold(Forward, 40);
		return side;
	}

	/// <summary>
	/// Clicks the bonus screen at (640,72) and gives the next level two frames to build.
	/// </summary>
	protected void Continue() { Do("click 640 72", "frames 2"); }
}

public class LevelTests : LevelTest
{
	[Fact]
	public void EachLevelIsBuiltAroundItsEntrance()
	{
		Play();
		AssertBuilt(1, 0);
		for (int level = 2; level <= 7; level++)
		{
			// Passing the level as the start side changes which gate is used from level to level;
			// the side left becomes the next level's entrance.
			int side = LeaveLevel(level);
			Continue();
			AssertBuilt(level, side);
		}
	}

	static void AssertBuilt(int level, int entrance)
	{
		bool[] open = { PlayerGUIControl.isOpenRightEntrance, PlayerGUIControl.isOpenLeftEntrance, PlayerGUIControl.isOpenTopEntrance, PlayerGUIControl.isOpenBottomEntrance };
		// The entrance is open and at least one other side is too.
		Assert.True(open[entrance] && open.Count(o => o) >= 2);
		Assert.Equal(GameObject.Find("Start" + Sides[entrance]).transform.position, Hunter.position);
		for (int s = 0; s < 4; s++)
		{
			// A gate is active only on an open side that is not the entrance.
			Assert.Equal(open[s] && s != entrance, Find<LevelChanger>("LevelChanger" + Sides[s]).activeGate);
			Vector3 border = GameObject.Find("Border" + Sides[s]).transform.position;
			// Right and Top borders sit on the plus side, Left and Bottom on the minus side: 3 or
			// 2.3 from the centre on x and 2.4 or 1.75 on y, the larger when open. A closed Left
			// border is at x -2.3. Compared to 3 decimals.
			Assert.Equal((s % 2 == 0 ? 1 : -1) * (s < 2 ? (open[s] ? 3f : 2.3f) : (open[s] ? 2.4f : 1.75f)), s < 2 ? border.x : border.y, 3);
		}
		// The sprite name lists the open sides in the order left, right, bottom, top: with Right
		// and Top open, named is {false, true, false, true} and the name is right_top.
		bool[] named = { open[1], open[0], open[3], open[2] };
		string sprite = named.All(o => o) ? "all_opened" : string.Join("_", new[] { "left", "right", "bottom", "top" }.Where((n, i) => named[i]));
		Assert.Equal(sprite, Find<SpriteRenderer>("Level").sprite.name);

		// Stones and cacti: level + 2 up to 8; big and small plants: level + 2; men: level.
		GameObject[] small = All("Untagged", "Stone(Clone)").Concat(All("Plant", "Cactus(Clone)")).ToArray();
		GameObject[] plants = All("Plant", "BigPlant(Clone)").Concat(All("Plant", "PetitePlant(Clone)")).ToArray();
		GameObject[] holders = All("Holder");
		Assert.Equal(new[] { Math.Min(level + 2, 8), level + 2, objectsForInstantiate.countHolders, level, level }, new[] { small.Length, plants.Length, holders.Length, All("Man").Length, GameController.mansOnScene });
		// No holder before level 3, at least one from level 3 on.
		Assert.Equal(level < 3 ? 0 : 1, Math.Min(holders.Length, 1));
		// Each stone, cactus and holder is at least 0.4 (square 0.16) from every other stone and
		// cactus.
		foreach (GameObject a in small.Concat(holders))
			Assert.All(small.Where(b => b != a), b => Assert.True((a.transform.position - b.transform.position).sqrMagnitude >= 0.16f));
		// Nothing stands in the passage of an open side (levels 1 to 5 place everything by quadrant).
		foreach (Vector3 p in small.Concat(plants).Concat(holders).Select(o => o.transform.position))
		{
			// Everything lies within 2 of the centre on x and 1.5 on y.
			Assert.True(Math.Abs(p.x) <= 2f && Math.Abs(p.y) <= 1.5f);
			// Up to level 5, nothing in an open side's half may lie within 0.55 of the axis
			// leading to that side's gate.
			Assert.False(level <= 5 && (open[p.x > 0 ? 0 : 1] && Math.Abs(p.y) < 0.55f || open[p.y > 0 ? 2 : 3] && Math.Abs(p.x) < 0.55f), "blocks " + p);
		}
	}

	[Fact]
	public void StickAimsTheHunterWhoWalksForwardAndBack()
	{
		Play();
		Assert.Equal(GameObject.Find("StartRight").transform.position, Hunter.position);
		MenTo(new Vector3(-2, -1.4f, 0));
		// Touch 1 at (60,160) aims left, so the hunter's up becomes -x; finger 1 stays down.
		Do(Stick(-100, 0));
		Hold(Forward, 25);
		Assert.Equal(-1f, Hunter.up.x, 3);
		Rect knob = Engine.Gui.First(g => g.texture == "stickKnob").rect;
		// The knob follows the finger left. GUI y runs down, so the stick centre's y of 160 shows
		// at 720 - 160 = 560.
		Assert.True(knob.center.x < 100 && Math.Abs(knob.center.y - 560) < 1);
		Assert.InRange(Hunter.position.x, 1.55f, 1.62f);
		// Backward walks him against his aim, so x grows again.
		Hold(Backward, 10);
		Assert.InRange(Hunter.position.x, 1.67f, 1.74f);
		// Finger 1 moved 100 pixels straight up from the centre aims the hunter up.
		Do("move 1 160 260");
		Assert.Equal(1f, Hunter.up.y, 3);
		Hold(Forward, 25);
		Assert.InRange(Hunter.position.y, 0.29f, 0.36f);
	}

	[Fact]
	public void FireKillsTheMenOnTheGunsCurvesAndReloadsFromAHolder()
	{
		Play(3);
		// Two men ahead of the hunter, on either side of his aim, one behind him.
		GameObject[] men = All("Man");
		// Both front men are 1 ahead along the aim and 0.35 off it, one on each side; the third is
		// behind the hunter at x 1.6.
		men[0].transform.position = new Vector3(-0.5f, -0.15f, 0);
		men[1].transform.position = new Vector3(-0.5f, -0.85f, 0);
		men[2].transform.position = new Vector3(1.6f, -0.5f, 0);
		Hunter.position = new Vector3(0.5f, -0.5f, 0);
		Do(Stick(-100, 0), "release 1");
		// One round and one holder: the shot uses the last round and the holder then refills the
		// clip.
		GameController.countOfShots = 1;
		GameController.countOfholders = 1;
		Hold(Fire, 1);
		// Two kills at 20 each give 40; five rounds after the reload and no holder left.
		Assert.Equal(new[] { 40, 1, 5, 0 }, new[] { GameController.score, GameController.mansOnScene, GameController.countOfShots, GameController.countOfholders });
		// A destroyed object tests false.
		Assert.True(men[2] && !men[0] && !men[1]);
		Assert.Equal(2, All("Untagged", "deadMan(Clone)").Length);
		Assert.Equal(2, Shown.Count(t => t == "+20"));
		Assert.Contains("DOUBLE KILL!", Shown);
		// The shot and the reload sound first, then the double kill, then one death per man.
		Assert.Contains("sound: shot\nsound: reload\nsound: doubleKill\nsound: manDeath\nsound: manDeath", Printed);

		Do("frames 20");
		GameController.countOfShots = 0;
		GameController.countOfholders = 0;
		// With neither rounds nor holders the shot only plays emptyShot and shows the warning; the
		// score stays 40.
		Hold(Fire, 1);
		Assert.Contains("OUT OF AMMO!", Shown);
		Assert.EndsWith("sound: emptyShot\n", Printed);
		Assert.Equal(40, GameController.score);
	}

	[Fact]
	public void WalkingOntoAHolderPicksItUp()
	{
		// Level 3 with exactly two holders.
		Play(3, 2);
		MenTo(new Vector3(-2, -1.4f, 0));
		GameObject[] holders = All("Holder");
		// The holder is put 0.5 left of the hunter, who is aimed left and walks 30 frames onto it.
		PlaceAndWalkLeftTo(holders[0]);
		Assert.False(holders[0]);
		// With rounds still in the gun the holder is kept: one held, five rounds, and countHolders
		// goes from 2 to 1.
		Assert.Equal(new[] { 1, 5, 1 }, new[] { GameController.countOfholders, GameController.countOfShots, objectsForInstantiate.countHolders });
		Assert.Contains("sound: refreshShot", Printed);
		// With the clip empty the holder reloads the gun at once.
		GameController.countOfShots = 0;
		PlaceAndWalkLeftTo(holders[1]);
		// Still one held, the clip full again and countHolders at 0.
		Assert.Equal(new[] { 1, 5, 0 }, new[] { GameController.countOfholders, GameController.countOfShots, objectsForInstantiate.countHolders });
	}

	void PlaceAndWalkLeftTo(GameObject holder)
	{
		holder.transform.position = Hunter.position + new Vector3(-0.5f, 0, 0);
		Do(Stick(-100, 0), "release 1");
		Hold(Forward, 30);
	}

	[Fact]
	public void MenWakeNearTheHunterRunAtHimAndCatchHim()
	{
		StartGame();
		Do("click " + At("PlayButton"), "frames 1");
		GameObject man = All("Man")[0];
		Vector3 home = man.transform.position;
		// An open field but for one plant; the hunter far from the man's home (before the man starts): he sleeps, hidden.
		GameObject plant = All("Plant")[0];
		foreach (GameObject thing in All("Plant").Skip(1).Concat(All("Untagged", "Stone(Clone)"))) UnityEngine.Object.Destroy(thing);
		// The hunter goes to the corner diagonally opposite the quadrant of the man's start.
		Hunter.position = new Vector3(home.x > 0 ? -1.9f : 1.9f, home.y > 0 ? -1.2f : 1.2f, 0);
		Do("frames 10");
		// Read again once the man has started; from then on he must not move while asleep.
		home = man.transform.position;
		Assert.False(man.renderer.enabled);
		Do("frames 10");
		Assert.Equal(home, man.transform.position);
		// The x direction from the hunter toward the man's side of the field.
		int toMan = Hunter.position.x > 0 ? -1 : 1;
		// The plant right in his way stops him; once it is gone he runs on.
		plant.transform.position = Hunter.position + new Vector3(0.85f * toMan, 0, 0);
		man.transform.position = Hunter.position + new Vector3(toMan, 0, 0);
		// With the plant 0.85 away between them, the man shows but stays over 0.98 from the
		// hunter.
		Do("frames 20");
		Assert.True(man.renderer.enabled);
		Assert.True((man.transform.position - Hunter.position).magnitude > 0.98f);
		UnityEngine.Object.Destroy(plant);
		man.transform.position = Hunter.position + new Vector3(toMan, 0, 0);
		Do("frames 20");
		// Without the plant he closes in to between 0.85 and 0.95.
		Assert.InRange((man.transform.position - Hunter.position).magnitude, 0.85f, 0.95f);
		// The hunter walks on at him, is caught and stays down while the finger stays on forward.
		Do(Stick(100 * toMan, 0), "release 1", "touch 2 " + Forward, "frames 50");
		PlayerGUIControl hunter = Find<PlayerGUIControl>("Hunter");
		Assert.Equal(1, GameController.hunterAsses);
		Assert.False(hunter.gunmanIsOnFeet);
		Vector3 at = Hunter.position;
		Do("frames 20", "release 2");
		// While he is down, 20 more frames and lifting the finger leave him where he fell.
		Assert.Equal(at, Hunter.position);
		// Up again after the recovery time; the men back home, asleep and hidden.
		Do("frames 70");
		Assert.True(hunter.gunmanIsOnFeet);
		Assert.Equal(home, man.transform.position);
		Assert.False(man.renderer.enabled);
		man.transform.position = Hunter.position + new Vector3(0.3f, 0, 0);
		// A second catch within 120 frames takes hunterAsses to 0, and scene 3 is the last one
		// loaded.
		Do("frames 120");
		Assert.Equal(0, GameController.hunterAsses);
		Assert.EndsWith("scene loaded: 3\n", Printed);
	}

	[Fact]
	public void LeavingThroughAGateGivesTheNextLevelItsBonusAndTheBonusScreen()
	{
		Play();
		int side = LeaveLevel();
		// After level 1 comes level 2 with a 200 bonus, levelCounter 1 and the side left stored as
		// entrance; hunterAsses is 2 and there is no extra life.
		Assert.Equal(new[] { 2, 200, 2, 1, side }, new[] { GameController.level, GameController.score, GameController.hunterAsses, GameController.levelCounter, GameController.entrance });
		Assert.False(GameController.extraLife);
		Assert.DoesNotContain("ad:", Printed);
		Assert.EndsWith("scene loaded: 2\n", Printed);
		Assert.Contains("LEVEL BONUS: 200", Shown);
		Continue();
		Assert.Equal(GameObject.Find("Start" + Sides[side]).transform.position, Hunter.position);
		// The side left is the new level's entrance, so its gate is not active.
		Assert.False(Find<LevelChanger>("LevelChanger" + Sides[side]).activeGate);
		// A cleared level gives a life; every third level left after the first shows the ad first.
		GameController.mansOnScene = 0;
		// With no men left and levelCounter at 3, the next exit gives an extra life (hunterAsses
		// 3) and shows the interstitial before the bonus scene loads.
		GameController.levelCounter = 3;
		LeaveLevel();
		Assert.Equal(new[] { 3, 500, 3 }, new[] { GameController.level, GameController.score, GameController.hunterAsses });
		Assert.True(GameController.extraLife);
		Assert.EndsWith("shown\nad: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID closed\nscene loaded: 2\n", Printed);
		Assert.Contains("EXTRA LIFE!", Shown);
	}

	[Fact]
	public void LevelEventAndTheDesertSkinFromLevel30()
	{
		Play();
		Assert.Contains("analytics: logEvent Level# {Level=1}", Printed);
		Assert.Equal("grass", Find<SpriteRenderer>("Background").sprite.name);
		Assert.NotEmpty(All("Plant", "BigPlant(Clone)"));
		// Leaving level 29 leads to level 30, the first with the desert skin.
		GameController.level = 29;
		LeaveLevel();
		Continue();
		Assert.EndsWith("analytics: logEvent Level# {Level=30}\ndialog: progress closed\n", Printed);
		Assert.Equal("desert", Find<SpriteRenderer>("Background").sprite.name);
		Assert.Empty(All("Plant", "BigPlant(Clone)"));
		// Each desert variant appears at least once.
		Assert.True(new[] { "BigPlantDesert(Clone)", "PetitePlantDesert(Clone)", "CactusDesert(Clone)" }.All(n => All("Plant", n).Length > 0));
		Assert.NotEmpty(All("Untagged", "StoneDesert(Clone)"));
	}

	[Theory]
	[InlineData(1280, 720, "16x9")]
	[InlineData(1024, 768, "4x3")]
	public void MenuCameraAndPauseBackgroundFollowTheScreenRatio(int width, int height, string ratio)
	{
		// The size is set before the menu loads, so it picks the camera for that ratio: 1280x720
		// gives 16x9, 1024x768 gives 4x3.
		Screen.SetResolution(width, height, true);
		StartGame();
		Assert.Equal("MenuCamera" + ratio + "(Clone)", Camera.main.name);
		Do("click " + At("PlayButton"), "frames 2");
		// The pause menu of the same ratio hangs under the main camera.
		Assert.Equal(Camera.main.transform, GameObject.Find("PauseMenu" + ratio + "(Clone)").transform.parent);
	}
}
