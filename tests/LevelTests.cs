/*
 * Boots GridTest levels with chosen save values and checks level setup, what a win or loss saves,
 * comet levels, the end-screen and settings buttons, and timed effects. Wins and losses are forced
 * by sending GameOver to GridManager through the host, and Crystals sends DiscoverCrystal once per
 * crystal. Metrics reads levelMetrics.txt from the test's data folder and treats a missing file as
 * empty. Date writes the current time as DateTime.ToBinary text, the form stored in
 * lastSavedMeteorDate1.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	static string Date() { return DateTime.Now.ToBinary().ToString(); }
	static bool Exists(string name) { return Engine.Objects().Any(g => g.name == name); }
	static void Crystals(int n) { for (int i = 0; i < n; i++) Run("send GridManager DiscoverCrystal"); }
	string Metrics() { string f = Path.Combine(data, "levelMetrics.txt"); return File.Exists(f) ? File.ReadAllText(f) : ""; }

	[Fact]
	public void WorldOneLevelTwoStartsWithInfoHelpAndTheChosenQubler()
	{
		// UnlockedQublers 3 with slot 1 set to 3 makes skill parent 3 active instead of 1; the
		// loadout button is still off at 0.5 seconds and on by 2.1, showing cost 100.
		Start("GridTest", ("World", 1), ("Level", 2), ("UnlockedQublers", 3), ("QublerLoadout_Slot1", 3));
		Run("wait 0.5");
		Assert.Equal("Qublos - Level 2", Text("summary_levelInfo"));
		Assert.Equal("2", Text("levelProgressionLabel"));
		Assert.Contains("Mellowtron", AudioController.played);
		Assert.Equal("Copper (1X)", Text("oreInfo"));
		Assert.Equal(4, GridManager.instance.guiCrystals.Count);
		Assert.True(El("helpWindow").enabled);
		Assert.Equal(12, Pref("ProffyHintLevel"));
		Assert.True(Exists("GridBGBack(Clone)"));
		Assert.False(iGUICode_GridTest.getInstance().loadout1Button.enabled);
		Run("wait 1.6");
		Assert.True(iGUICode_GridTest.getInstance().loadout1Button.enabled);
		Assert.Equal("100", GridManager.instance.guiQCost.text);
		Assert.True(Obj("QublerSkillParent3").activeSelf);
		Assert.False(Obj("QublerSkillParent1").activeSelf);
		Run("click Loadout1Button");
		Assert.True(El("qublerContainer").enabled);
		Run("click Loadout1Button");
		Assert.False(El("qublerContainer").enabled);
	}

	[Fact]
	public void AFreshSaveKeepsTheVolumesOn()
	{
		AudioController.SetCategoryVolume("Music", 1);
		AudioController.SetCategoryVolume("SFX", 1);
		Start("GridTest", ("World", 1), ("Level", 3));
		// Output captures what the host prints, so a missing "volume ... 0" line means neither
		// category was muted on the fresh save.
		string log = Output("wait 0.5", "click button1");
		Assert.DoesNotContain("volume Music 0", log);
		Assert.DoesNotContain("volume SFX 0", log);
		Assert.Equal(1, Pref("Music"));
		Assert.Equal(1, Pref("SFX"));
	}

	[Fact]
	public void WorldThreeStartsWithItsOwnInfoAndNoHelp()
	{
		Start("GridTest", ("World", 3), ("Level", 4), ("WorldsUnlocked", 2));
		Run("wait 2.1");
		Assert.Equal("Qhon - Level 4", Text("summary_levelInfo"));
		Assert.Contains("Silly Fun", AudioController.played);
		Assert.Equal("Gold (3X)", Text("oreInfo"));
		Assert.Equal(10, GridManager.instance.guiCrystals.Count);
		Assert.False(El("helpWindow").enabled);
		Assert.Equal(34, Pref("ProffyHintLevel"));
		Assert.True(iGUICode_GridTest.getInstance().loadout1Button.enabled);
		Assert.Equal("50", GridManager.instance.guiQCost.text);
	}

	[Fact]
	public void WinBelowTheGateSavesTheImprovementAndAMetricsLine()
	{
		Start("GridTest", ("World", 1), ("Level", 3), ("W1_L3_Stars", 1), ("World1_Stars", 3));
		Run("wait 0.5");
		// Four crystals on this level earn 2 stars against the saved 1, so the world total rises
		// by the difference, from 3 to 4, and the label reads 4/6 with playNext still off.
		Crystals(4);
		Run("send GridManager GameOver 1", "wait 0.1");
		Assert.Equal(2, Pref("W1_L3_Stars"));
		Assert.Equal(4, Pref("World1_Stars"));
		Assert.Equal(1, Pref("W1_L3_Completed"));
		Assert.False(El("playNext").enabled);
		Assert.Equal("4/6", Text("moreStarsLabel"));
		// The file must hold exactly one line: world 1, level 3, a decimal number, then 2,0,1,0.
		Assert.Matches(@"^1,3,[0-9.]+,2,0,1,0\n$", Metrics());
	}

	[Fact]
	public void WinPastTheGateKeepsBetterStarsAndUnlocksMeteorMode()
	{
		Start("GridTest", ("World", 1), ("Level", 6), ("W1_L6_Stars", 3), ("World1_Stars", 12));
		// A win with no crystals keeps the saved 3 stars and world total 12 instead of lowering
		// them, and here the next-level button is enabled.
		Run("wait 0.5", "send GridManager GameOver 1", "wait 0.1");
		Assert.Equal(3, Pref("W1_L6_Stars"));
		Assert.Equal(12, Pref("World1_Stars"));
		Assert.True(El("playNext").enabled);
		Assert.Equal(1, Pref("MeteorModeUnlocked"));
	}

	[Fact]
	public void WinOnTheLastLevelUnlocksTheNextWorldAndQubler()
	{
		Start("GridTest", ("World", 2), ("Level", 6), ("WorldsUnlocked", 1));
		// Winning world 2 level 6 raises WorldsUnlocked from 1 to 2, unlocks qubler 3 and puts it
		// in slot 1.
		Run("wait 0.5", "send GridManager GameOver 1", "wait 0.1");
		Assert.Equal(2, Pref("WorldsUnlocked"));
		Assert.Equal(3, Pref("UnlockedQublers"));
		Assert.Equal(3, Pref("QublerLoadout_Slot1"));
	}

	[Fact]
	public void LossOpensTheFailScreenWithoutMetrics()
	{
		Start("GridTest", ("World", 1), ("Level", 3));
		// These debug keys leave the summary closed, Level at 3 and WorldsUnlocked at 0.
		Run("wait 0.5", "key Alpha0", "key J", "key Alpha9");
		Assert.False(El("levelSummary").enabled);
		Assert.Equal(3, Pref("Level"));
		Assert.Equal(0, Pref("WorldsUnlocked"));
		Run("send GridManager GameOver 0", "wait 0.1");
		Assert.True(El("levelSummaryFail").enabled);
		Assert.Contains("Q1LoseScreen", AudioController.played);
		Assert.Equal("", Metrics());
	}

	[Fact]
	public void CometWinStoresTheNextCometLevel()
	{
		// Comet levels use World 20 and CometLevel. A win at level 4 stores 6 and saves the 104
		// balance, and a replay afterwards reloads level 5, one below the stored value.
		Start("GridTest", ("World", 20), ("CometLevel", 4), ("Qbux", 100));
		Run("wait 0.5");
		GridManager.instance.currentQBux += 4;
		Run("send GridManager GameOver 1", "wait 0.1");
		Assert.Equal(6, Pref("CometLevel"));
		Assert.Equal(104, Pref("Qbux"));
		Run("wait 2.6");
		Assert.Equal(100, El("levelProgressionLabel").style.fontSize);
		Assert.Equal("Success", Text("cometsummary_levelInfo"));
		Run("key Escape", "click replayButton", "wait 0.6");
		Assert.Equal(5, GridManager.instance.level);
	}

	[Theory]
	[InlineData(3, "LoadSceneUW", 4)]
	[InlineData(10, "Comic", 10)]
	public void PlayNextSavesTheNextLevelOrShowsTheComic(int level, string scene, int saved)
	{
		Start("GridTest", ("World", 1), ("Level", level));
		Run("wait 0.5", "click playNext", "wait 0.6");
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(saved, Pref("Level"));
	}

	[Fact]
	public void ReplayReloadsTheLevelAsAReplay()
	{
		Start("GridTest", ("World", 1), ("Level", 3));
		Run("wait 0.5");
		GridManager before = GridManager.instance;
		Run("click replayButton", "wait 0.6");
		// A replay builds a new GridManager and marks it as a replay both in the save and on the
		// instance.
		Assert.NotSame(before, GridManager.instance);
		Assert.Equal(1, Pref("LevelReplay"));
		Assert.Equal(1, GridManager.instance.isLevelReplay);
	}

	[Fact]
	public void GoBackAfterTheLastLevelUnlocksTheWorld()
	{
		Start("GridTest", ("World", 2), ("Level", 6), ("WorldsUnlocked", 1));
		Run("wait 0.5");
		// Leaving the last level of world 2 after six crystals unlocks the next world and qubler
		// as a win does, then opens the Comic.
		Crystals(6);
		Run("click goBack", "wait 0.1");
		Assert.Equal(2, Pref("WorldsUnlocked"));
		Assert.Equal(3, Pref("UnlockedQublers"));
		Assert.Equal("Comic", Application.loadedLevelName);
	}

	[Fact]
	public void CometNextAndReplayCostQBuxWhileTheTimerRuns()
	{
		// With the meteor date set to now, both comet buttons ask for 500 QBux; each purchase
		// moves the level on by one, taking 1000 to 500 at level 4, then to 0 at level 5.
		Start("GridTest", ("World", 20), ("CometLevel", 3), ("Qbux", 1000), ("lastSavedMeteorDate1", Date()));
		Run("wait 0.5", "click cometReplayButton");
		Assert.True(El("areyousureContainer").enabled);
		Assert.Equal("Spend 500 QBux to unlock next attempt?", Text("useQbuxLabel"));
		Run("click buyCometLevel", "wait 0.5");
		Assert.Equal(500, Pref("Qbux"));
		Assert.Equal(4, GridManager.instance.level);
		Run("click playNextComet", "click buyCometLevel", "wait 0.5");
		Assert.Equal(0, Pref("Qbux"));
		Assert.Equal(5, GridManager.instance.level);
	}

	[Fact]
	public void SettingsSidebarSavesVolumesAndBlocksGridTaps()
	{
		Start("GridTest", ("World", 1), ("Level", 3), ("Music", 1), ("SFX", 1));
		// button4 and button2 each set a volume to 0, and button6 and button3 set them back to 1.
		// Closing with button9 sets toggleMenuBlockInput, and two Menu presses must be at least
		// 0.6 seconds apart.
		Run("wait 2.1", "click button1", "wait 1.5");
		Assert.True(GridManager.instance.settingsOpen);
		Assert.False(GridMouseInput.toggleMenuBlockInput);
		Assert.Equal(-1.1f, Obj("guiSideBar").transform.position.x, 2);
		Run("click button4");
		Assert.Equal(0, Pref("Music"));
		Run("click button6", "click button2");
		Assert.Equal(1, Pref("Music"));
		Assert.Equal(0, Pref("SFX"));
		Run("click button3", "click helpButton");
		Assert.Equal(1, Pref("SFX"));
		Assert.True(El("helpWindow").enabled);
		Run("click helpButtonOFF");
		Assert.False(El("helpWindow").enabled);
		Assert.False(GridMouseInput.toggleMenuBlockInput);
		Run("click button9", "wait 0.5");
		Assert.False(GridManager.instance.settingsOpen);
		Assert.True(GridMouseInput.toggleMenuBlockInput);
		Run("key Menu");
		Assert.True(GridManager.instance.settingsOpen);
		Run("wait 0.6", "key Menu");
		Assert.False(GridManager.instance.settingsOpen);
	}

	[Fact]
	public void EffectsGoWhenTheirParticlesOrTimerEnd()
	{
		Start("GridTest", ("World", 1), ("Level", 3));
		Run("wait 0.5");
		// The particles from GetNoBux sit on the Foreground layer and are gone a second later.
		// With flappyInterval at 0, an fb object exists after about 30 seconds and is gone 5.1
		// seconds after that.
		GridManager.instance.GetNoBux(new Vector2(1, 1));
		GridManager.instance.flappyInterval = 0;
		Run("wait 0.1");
		Assert.Equal("Foreground", Obj("blockParticles(Clone)").renderer.sortingLayerName);
		Run("wait 1");
		Assert.False(Exists("blockParticles(Clone)"));
		Run("wait 29.5");
		Assert.True(Exists("fb(Clone)"));
		Run("wait 5.1");
		Assert.False(Exists("fb(Clone)"));
	}
}
