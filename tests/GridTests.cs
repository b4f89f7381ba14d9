/*
 * Plays grid levels by tapping blocks chosen by their content, then checks currency, stars, flags,
 * the win and fail screens, icicles and loadout abilities. Level boots GridTest and waits 2.5
 * seconds before any tap. At and Find read blocks through GridSpawn, and the static accessors read
 * the live GridManager, GUI and input singletons, so they always refer to the scene from the
 * latest boot. Tests pass state only through these singletons and the save written at boot.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GridTests : Play
{
	static GridManager gm { get { return GridManager.instance; } }
	static iGUICode_GridTest gui { get { return iGUICode_GridTest.getInstance(); } }
	static GridMouseInput input { get { return GridMouseInput.Instance; } }
	/// <summary>
	/// Takes column then row, the same order Tap writes into its "tap column row" command.
	/// </summary>
	static Block At(int c, int r) { return GridSpawn.Instance.GetBlock(c, r); }
	// The nth standing block holding that content, column by column.
	static Block Find(BLockTypes type, int n = 0)
	{
		// Index i maps to column i/8 and row i%8 of an 8x8 grid, so i = 10 reads column 1, row 2;
		// ElementAt throws when fewer than n+1 blocks match.
		return Enumerable.Range(0, 64).Select(i => At(i / 8, i % 8)).Where(b => b != null && b.type == type).ElementAt(n);
	}
	static void Tap(Block b) { Run("tap " + b.column + " " + b.row); }

	void Level(int world, int level, params (string, object)[] prefs)
	{
		// World and Level are appended after the caller's prefs and so are set last, overriding
		// any caller value for those keys.
		Start("GridTest", prefs.Concat(new (string, object)[] { ("World", world), ("Level", level) }).ToArray());
		Run("wait 2.5");
	}

	[Fact]
	public void TapsPayLightStarsFlagAndWin()
	{
		Level(1, 3);
		Tap(Find(BLockTypes.Empty));
		// The payout lands between 1.9 and 2.1 seconds after the tap: the balance is still 0 just
		// before and 2 just after.
		Run("wait 1.9");
		Assert.Equal(0, gm.currentQBux);
		Run("wait 0.2");
		Assert.Equal(2, gm.currentQBux);

		Assert.DoesNotContain(Engine.Objects(), g => g.name == "blockParticles(Clone)");
		Tap(Find(BLockTypes.Star));
		Assert.Contains(Engine.Objects(), g => g.name == "blockParticles(Clone)");
		Assert.Equal(gm.crystalAvailable, gm.guiCrystals[0].image);
		Assert.NotEqual(gm.StarON, gui.topGuiStar1.image);
		Tap(Find(BLockTypes.Star));
		Assert.Equal(gm.StarON, gui.topGuiStar1.image);

		Block flagged = Find(BLockTypes.Star);
		Run("click flagButton");
		Tap(flagged);
		Assert.Equal(GridSpawn.Instance.flagSprite, flagged.GetComponent<SpriteRenderer>().sprite);
		Run("click flagButton");
		Tap(flagged);
		// Assert.True uses Unity's object-to-bool conversion, so this checks the block object has
		// not been destroyed.
		Assert.True(flagged);
		Assert.Equal(2, gm.foundCrystals);

		Tap(Find(BLockTypes.Qubler));
		Assert.True(gui.levelSummary.enabled);
		Block after = Find(BLockTypes.Empty);
		Tap(after);
		Assert.True(after);
	}

	[Fact]
	public void MenusBlockTapsAndABombLoses()
	{
		Level(1, 7);
		Block bomb = Find(BLockTypes.Bomb);
		Run("click button1");
		Tap(bomb);
		// Only one of the two Escapes is pressed before the next tap, which still leaves the bomb
		// in place; after the second Escape the same tap ends the level with the fail screen.
		Run("wait 0.6", "click button9", "key Escape");
		Tap(bomb);
		Assert.True(bomb);
		Run("key Escape");
		Tap(bomb);
		Assert.True(gui.levelSummaryFail.enabled);
		Assert.False(gui.levelSummary.enabled);
	}

	[Fact]
	public void IciclesCrackAndLandOnTheColumnsTopBlock()
	{
		Level(3, 1);
		// Picks the first column whose bottom-row block, row 7, is empty.
		int col = Enumerable.Range(0, 8).First(c => At(c, 7).type == BLockTypes.Empty);
		Tap(At(col, 7));
		Run("click flagButton");
		// Flag taps go to row 0 of the next column, wrapping from column 7 back to 0.
		Block flag = At((col + 1) % 8, 0);
		for (int i = 0; i < 60; i++) Tap(flag);
		Run("wait 1");
		Assert.Contains("icebreak", AudioController.played);
		Assert.False(Obj("Icicle" + col).activeSelf);
		for (int c = 0; c < 8; c++)
			if (!Obj("Icicle" + c).activeSelf)
				Assert.Equal(c == col ? 7f : 8f, Obj("IcicleBottom" + c).transform.position.y);
	}

	[Fact]
	public void RevealChargesOnceUntilReload()
	{
		// With 30 Qbux the reveal can't be bought: the click plays the locked sound, enlarges the
		// balance label and leaves taps in Normal mode.
		Level(1, 3, ("Qbux", 30));
		Run("click loadout1Button", "wait 0.2");
		Assert.Contains("buttonLocked2", AudioController.played);
		Assert.True(gui.qbuxLabel.style.fontSize > 40);
		Assert.Equal(GridMouseInput.TapTypes.Normal, input.Tap);

		gm.currentQBux = 250;
		Run("click loadout1Button");
		Tap(At(3, 3));
		// Revealing at (3,3) uncovers the 3x3 square of columns and rows 2 to 4, leaves (5,3)
		// hidden, and costs 50, taking 250 to 200.
		for (int c = 2; c <= 4; c++)
			for (int r = 2; r <= 4; r++)
				Assert.Equal(GridSpawn.Instance.contentSprites[(int)At(c, r).type], At(c, r).GetComponent<SpriteRenderer>().sprite);
		Assert.False(At(5, 3).revealed);
		Assert.Equal(200, gm.currentQBux);
		Assert.Equal(1, gm._QubilityUseNumber);
		Assert.Equal(GridMouseInput.TapTypes.Normal, input.Tap);
		Assert.False(gm.guiQubilityDown.activeSelf);
		Assert.False(gui.toogleLoadout);

		// A second use is refused until loadOutReload, which takes the remaining 200; the next tap
		// then reveals and the use count reaches 2.
		Run("click loadout1Button");
		Tap(At(6, 6));
		Assert.False(At(6, 6).revealed);
		Assert.Equal(200, gm.currentQBux);
		Run("click loadOutReload");
		Assert.Equal(0, gm.currentQBux);
		Tap(At(6, 6));
		Assert.True(At(6, 6).revealed);
		Assert.Equal(0, gm.currentQBux);
		Assert.Equal(2, gm._QubilityUseNumber);
	}

	[Fact]
	public void CometAbilityCostsTheTwoCrystals()
	{
		Start("GridTest", ("World", 20), ("CometLevel", 1), ("Qbux", 500));
		Run("wait 2.5", "click loadout1Button");
		Assert.Equal(GridMouseInput.TapTypes.Normal, input.Tap);
		// Three star taps leave two crystals, the ability's full cost shown as "2/2"; using it
		// empties that counter and leaves the 500 Qbux untouched.
		for (int i = 0; i < 3; i++) Tap(Find(BLockTypes.Star));
		Assert.Equal(2, gm.currentCrystalCurrency);
		Assert.Equal("2/2", gm.guiQCost.text);
		Run("click loadout1Button");
		Block b = Find(BLockTypes.Empty);
		Tap(b);
		Assert.True(b.revealed);
		Assert.Equal("0/2", gm.guiQCost.text);
		Assert.Equal(500, gm.currentQBux);
	}

	[Fact]
	public void EatenAndFrozenFindsDoNoHarm()
	{
		// With slot value 2, the double click turns the ability on and off again. Used once, it
		// costs 250 of 1000, destroys the tapped Qubloid and adds no find, while a plain tap on
		// the next Qubloid still counts one.
		Level(3, 3, ("Qbux", 1000), ("QublerLoadout_Slot1", 2));
		Run("click loadout1Button", "click loadout1Button");
		Assert.Equal(GridMouseInput.TapTypes.Normal, input.Tap);
		Run("click loadout1Button");
		Block eaten = Find(BLockTypes.Qubloid);
		Tap(eaten);
		Assert.False(eaten);
		Assert.Equal(0, gm.foundQubloids);
		Assert.Equal(750, gm.currentQBux);
		Tap(Find(BLockTypes.Qubloid));
		Assert.Equal(1, gm.foundQubloids);

		// Level reboots on the same save. With slot value 3 the tapped bomb is frozen, not fatal,
		// and a second tap removes it. After a reload, a tapped empty block is frozen too and no
		// fail screen opens.
		Level(1, 7, ("Qbux", 300), ("QublerLoadout_Slot1", 3));
		Run("click loadout1Button");
		Block bomb = Find(BLockTypes.Bomb);
		Tap(bomb);
		Assert.True(bomb.frozen);
		Tap(bomb);
		Assert.False(bomb);
		Run("click loadOutReload");
		Block frozen = Find(BLockTypes.Empty);
		Tap(frozen);
		Assert.True(frozen.frozen);
		Assert.False(gui.levelSummaryFail.enabled);
	}
}
