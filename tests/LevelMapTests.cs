/*
 * Drives the world-one level map, opened in MenuLoader with LoadScene 3, and checks lock flags,
 * the level summary, scrolling, the back button and which win unlocks the next level. Marker reads
 * the sprite name of one level marker. XPos clicks a scroll arrow, waits 0.6 seconds for the slide
 * and returns the strip's position.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelMapTests : Play
{
	static string Marker(int index) { return UnderworldManager.instance.levelObjects[index].GetComponent<SpriteRenderer>().sprite.name; }

	static float XPos(string arrow) { Run("click " + arrow, "wait 0.6"); return SlideManager.instance.xPos; }

	[Fact]
	public void LevelMapOpensUnlockedSummariesPlaysGoesBackAndSlides()
	{
		Start("MenuLoader", ("LoadScene", 3), ("World", 1), ("W1_L1_Stars", 2));
		Run("wait 0.5");
		// With only level 1 unlocked and holding 2 stars, the first lock flag is 1, the other nine
		// are 0, and marker 1 shows the locked base.
		Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, Enumerable.Range(0, 10).Select(i => Pref("LevelLocked_1_" + i)));
		Assert.Equal("LevelBaseLocked", Marker(1));

		Run("tap -1.5 2.8", "wait 0.1");
		Assert.True(El("levelSummary").enabled);
		Assert.Equal("w1l1", Text("summary_levelInfo"));
		Assert.Equal("Copper (1X)", Text("oreInfo"));
		Assert.Equal(new[] { "starON", "starON", "starOFF" }, new[] { "star1", "star2", "star3" }.Select(n => El(n).image.name));
		// While the summary is open, the tap on the locked marker plays nothing; once the summary
		// is closed, the same tap plays ButtonLocked and input stays allowed.
		Run("tap 1.9 0.28", "wait 0.1", "click underworldButton", "wait 0.6");
		Assert.DoesNotContain("ButtonLocked", AudioController.played);
		Assert.False(El("levelSummary").enabled);

		Run("tap 1.9 0.28", "wait 0.1");
		Assert.Contains("ButtonLocked", AudioController.played);
		Assert.False(El("levelSummary").enabled);
		Assert.True(UnderworldInput.instance.allowInput);

		// Each arrow click moves the strip 5 units, and left at the start stays at 0. Ten right
		// clicks stop at -45, yet a second click sent before the slide finishes carries it past
		// -45, after which right clicks leave it where it is.
		Assert.Equal(0f, XPos("webOWButtonLeft"));
		Assert.Equal(-5f, XPos("webOWButtonRight"), 3);
		Assert.Equal(-6.5f, UnderworldManager.instance.levelObjects[0].transform.position.x, 3);
		for (int i = 0; i < 9; i++) XPos("webOWButtonRight");
		Assert.Equal(-45f, SlideManager.instance.xPos, 3);
		Assert.Equal(-40f, XPos("webOWButtonLeft"), 3);
		Run("click webOWButtonRight", "wait 0.2");
		float x = XPos("webOWButtonRight");
		Assert.True(x < -45f);
		Assert.Equal(x, XPos("webOWButtonRight"));

		Run("click backButton", "wait 0.6");
		Assert.Equal(2, SceneManager.instance.sceneNum);
		Assert.Equal(2, Pref("LoadScene"));

		Run("quit");
		Start("MenuLoader", ("LoadScene", 3));
		// Quit and a new boot keep the save, so playing level 1 goes through ADScene with World 1
		// and Level 1 stored.
		Run("wait 0.5", "tap -1.5 2.8", "wait 0.1", "click playLevelButton", "wait 0.6");
		Assert.Equal("ADScene", Application.loadedLevelName);
		Assert.Equal(1, Pref("World"));
		Assert.Equal(1, Pref("Level"));
	}

	[Fact]
	public void OnlyAWinPastTheStarGateUnlocksTheNextLevel()
	{
		Start("GridTest", ("World", 1), ("Level", 1), ("LevelLockDown1", 1), ("LevelLocked_1_0", 1));
		Run("wait 0.5");
		// One star on the end screen leaves level 2 locked; two stars unlock it, and only it.
		GridManager.instance.earnedStars = 1;
		GridManager.instance.ToggleEndScreen(true);
		Assert.Equal(0, Pref("LevelLocked_1_1"));
		GridManager.instance.earnedStars = 2;
		GridManager.instance.ToggleEndScreen(true);
		Assert.Equal(1, Pref("LevelLocked_1_1"));
		Assert.Equal(0, Pref("LevelLocked_1_2"));

		Run("quit");
		Start("MenuLoader", ("LoadScene", 3));
		// The reloaded map shows marker 1 unlocked, and tapping it opens the summary for level 2.
		Run("wait 0.5", "tap -1.1 -0.3", "wait 0.1");
		Assert.Equal("LevelBase", Marker(1));
		Assert.Equal("w1l2", Text("summary_levelInfo"));
	}
}
