/*
 * Tests the world map end to end through the Play base class. Each test seeds saved preferences
 * with Start, then drives time, swipes, taps and button clicks through Run's script commands. It
 * then checks active objects, label text, saved preferences or the loaded scene. The tests cover
 * scene switching, star totals for each world, unlocked and fading worlds, loadout choice, and the
 * comet timer and purchase.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldMapTests : Play
{
	/// <summary>
	/// Builds a time m minutes in the past in DateTime.ToBinary form, which is the string the comet
	/// tests save as lastSavedMeteorDate1.
	/// </summary>
	static string MinutesAgo(int m) { return DateTime.Now.AddMinutes(-m).ToBinary().ToString(); }

	[Fact]
	public void LoadSceneTwoOpensTheMapWithRecomputedTotalsAndEscapeGoesBack()
	{
		// World1_Stars starts at 99, but the level stars add up to 3 + 2 = 5. The later check
		// shows the total is rebuilt from the level stars.
		Start("MenuLoader", ("LoadScene", 2), ("World1_Stars", 99), ("W1_L1_Stars", 3), ("W1_L10_Stars", 2));
		Run("wait 0.1");
		Assert.True(Obj("OverWorld").activeSelf);
		Assert.False(Obj("MainMenu").activeSelf);
		Assert.Equal(5, Pref("World1_Stars"));
		Run("key Escape", "wait 0.6");
		Assert.True(Obj("MainMenu").activeSelf);
		Assert.False(Obj("OverWorld").activeSelf);
		Assert.Equal(1, Pref("LoadScene"));
	}

	[Fact]
	public void EachPlanetShowsItsOwnWorldsStarsAgainstItsTotal()
	{
		// Ten world-one levels at 3 stars each give 30. Each planet's label shows only its own
		// world's stars against that world's maximum.
		Start("MenuLoader", Enumerable.Range(1, 10).Select(i => ("W1_L" + i + "_Stars", (object)3))
			.Concat(new (string, object)[] { ("LoadScene", 2), ("W2_L1_Stars", 3), ("W3_L6_Stars", 1) }).ToArray());
		Run("wait 1");
		Assert.Equal("30 / 30", Text("totalStars"));
		Run("swipe 1", "wait 1");
		Assert.Equal("3 / 18", Text("totalStars"));
		Run("swipe 2", "wait 1");
		Assert.Equal("1 / 18", Text("totalStars"));
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void TappingPlanetTwoOpensItsLevelMapOnlyWhenUnlocked(int unlocked)
	{
		Start("MenuLoader", ("LoadScene", 2), ("WorldsUnlocked", unlocked));
		Run("wait 0.1", "swipe 1", "wait 1", "tap 0 0", "wait 0.2");
		// When locked, LoadScene stays 2 and World stays 0. When unlocked, the tap saves LoadScene
		// 3 and World 2 and hides the map.
		Assert.Equal(unlocked == 1 ? 3 : 2, Pref("LoadScene"));
		Assert.Equal(unlocked == 1 ? 2 : 0, Pref("World"));
		Assert.Equal(unlocked == 0, Obj("OverWorld").activeSelf);
	}

	[Fact]
	public void ANewlyUnlockedWorldFadesInFromBlackOnce()
	{
		Start("MenuLoader", ("LoadScene", 2), ("WorldsUnlocked", 1), ("PostWorldComplete", 1));
		Run("wait 0.1");
		// The new world starts black and should be white after the fade, while the still-locked
		// planet after it stays black.
		Assert.True(OverworldAdjuster.instance.worldColor[1] == Color.black);
		Run("wait 2.1");
		Assert.Equal(0, Pref("PostWorldComplete"));
		Assert.Equal(1f, Obj("Planets").GetComponent<SwipeControlXY>().currentValue.x);
		Run("wait 8");
		Assert.True(OverworldAdjuster.instance.worldColor[1] == Color.white);
		Assert.True(OverworldAdjuster.instance.worldColor[2] == Color.black);
		Run("tap -4.2 0", "wait 0.1");
		Assert.Equal(0f, Obj("Planets").GetComponent<SwipeControlXY>().currentValue.x);
	}

	[Fact]
	public void LockedQublerIsRefusedAndAnUnlockedOneIsSaved()
	{
		Start("MenuLoader", ("LoadScene", 2), ("UnlockedQublers", 2));
		Run("wait 0.1", "click Loadout1Button", "click q3Button");
		Assert.Equal("ButtonLocked", AudioController.played[^1]);
		Assert.Equal(0, Pref("QublerLoadout_Slot1"));
		Run("click q2Button");
		Assert.Equal(2, Pref("QublerLoadout_Slot1"));
		Assert.Equal("Quincy (The Eater)", Text("qublerName"));
	}

	[Theory]
	[InlineData(400, 88)]
	[InlineData(300, 300)]
	public void CometCountsDownAndAnAttemptCanBeBought(int qbux, int left)
	{
		// The last attempt was 10 minutes ago, so about 20 of the 30 minutes remain, which is why
		// the first reading must fall between 19 and 20 minutes.
		Start("MenuLoader", ("LoadScene", 2), ("MeteorModeUnlocked", 1), ("Qbux", qbux), ("lastSavedMeteorDate1", MinutesAgo(10)));
		Run("wait 0.5");
		Assert.Equal("1", Obj("CometText").GetComponentInChildren<TextMesh>().text);
		TimeSpan first = TimeSpan.Parse(Text("timerLabel"));
		Run("wait 2");
		Assert.InRange((first - TimeSpan.Parse(Text("timerLabel"))).TotalSeconds, 1, 3);
		Assert.InRange(first.TotalMinutes, 19, 20);
		Run("click playNextComet");
		Assert.Equal("Spend 312 QBux to unlock next attempt?", Text("useQbuxLabel"));
		Run("click buyCometLevel", "wait 0.6");
		// The price is 312, so 400 leaves 88 and the comet level loads as world 20. With 300 the
		// purchase is refused and nothing changes.
		Assert.Equal(left, Pref("Qbux"));
		Assert.Equal(qbux == left ? "MenuLoader" : "GridTest", Application.loadedLevelName);
		Assert.Equal(qbux == left ? 0 : 20, Pref("World"));
	}

	[Fact]
	public void CometIsPlayableOnceHalfAnHourHasPassed()
	{
		Start("MenuLoader", ("LoadScene", 2), ("MeteorModeUnlocked", 1), ("lastSavedMeteorDate1", MinutesAgo(31)));
		Run("wait 0.1");
		Assert.Equal("Play Now!", Text("timerLabel"));
		Vector3 comet = Obj("Comet").transform.position;
		// Invariant formatting keeps a decimal point in the coordinates whatever the current
		// culture is.
		Run(FormattableString.Invariant($"tap {comet.x} {comet.y}"));
		Assert.False(OverworldManager.instance.allowInput);
		Assert.False(Obj("Planets").activeSelf);
		Run("click playNextComet", "wait 0.6");
		Assert.Equal("GridTest", Application.loadedLevelName);
		Assert.Equal(20, Pref("World"));
		Assert.Equal(0, Pref("CometLevel", 1));
	}
}
