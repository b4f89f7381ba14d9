/*
 * Checks the QublerCnr shop: listing hats and feet, buying from the saved Qbux balance, and
 * equipping items per qubler across swipes. Texts gathers the label of each named element in the
 * order Unity returns them. In finds a named element inside one item's row, and Icon gives that
 * row's equip icon name, or null with no texture.
 */
using System.Linq;
using iGUI;
using UnityEngine;
using Xunit;

public class ShopTests : Play
{
	static string[] Texts(string name)
	{
		return Object.FindObjectsOfType<iGUILabel>().Where(e => e.variableName == name).Select(e => e.label.text).ToArray();
	}

	// The element of that name in the listed item's row.
	static iGUIElement In(string item, string name)
	{
		return Obj(item).GetComponentsInChildren<iGUIElement>().First(e => e.variableName == name);
	}

	static string Icon(string item) { Texture t = In(item, "equipIcon").image; return t == null ? null : t.name; }

	[Fact]
	public void ListsTheHatsBuysFromTheSavedBalanceKeepsBothAndListsTheFeet()
	{
		Start("QublerCnr", ("Qbux", 589));
		Run("wait 0.1");
		Assert.Equal(new[] { "Hat1", "Hat2", "Hat3", "Hat4", "Hat5" }, Texts("nameLabel"));
		Assert.Equal(new[] { "MadHat", "not a hat", "Helmet really", "ok Hat", "MadderHat" }, Texts("descLabel"));
		// 589 - 544 = 45, so buying Hat1 leaves 45; Hat4 at 345 stays unbought, while Hat5 at 45
		// brings the balance to 0.
		Assert.Equal(new[] { "544", "633", "5474", "345", "45" }, Texts("costLabel"));
		Assert.Equal("589", Text("qBuxLabel"));
		Run("click buyButton 2", "wait 0.1");
		Assert.Equal("Owned", In("Hat1", "buyButton").label.text);
		Assert.Equal("45", Text("qBuxLabel"));
		Assert.Equal(45, Pref("Qbux"));
		In("Hat4", "buyButton").click();
		In("Hat5", "buyButton").click();
		Run("wait 0.1");
		Assert.Equal("", In("Hat4", "buyButton").label.text);
		Assert.Equal("Owned", In("Hat5", "buyButton").label.text);
		Assert.Equal("0", Text("qBuxLabel"));
		Assert.Equal(0, Pref("itemID14"));
		In("Hat5", "buyButton").click();
		// The -1 default shows Qbux is still written as 0 after a buy the balance can't cover.
		Assert.Equal(0, Pref("Qbux", -1));
		Run("click cat2Button", "wait 0.1");
		Assert.Equal(new[] { "Feet1", "Feet2", "Feet3" }, Texts("nameLabel"));
		Assert.Equal(new[] { "20", "444", "500" }, Texts("costLabel"));
		Assert.Empty(Engine.errors);

		Run("quit");
		// Rebooting without a Qbux value shows the balance and ownership read back from the save.
		Start("QublerCnr");
		Run("wait 0.1");
		Assert.Equal("0", Text("qBuxLabel"));
		Assert.Equal("Owned", In("Hat1", "buyButton").label.text);
		Assert.Equal("Owned", In("Hat5", "buyButton").label.text);
		Assert.Equal("", In("Hat4", "buyButton").label.text);
	}

	[Fact]
	public void EquipAndUnequipPerQublerAndSwipingRebuildsTheList()
	{
		Start("QublerCnr", ("itemID15", 1));
		// With itemID15 owned, equipping stores 1 in itemIDEquppied15; a second click stores 0.
		// Hat4 isn't owned, so it shows no icon and writes no key.
		Run("wait 0.1", "click equipButton 6");
		Assert.Equal("equipTexture1", Icon("Hat5"));
		Assert.Equal(1, Pref("itemIDEquppied15"));
		In("Hat5", "equipButton").click();
		Assert.Equal("equipTexture0", Icon("Hat5"));
		Assert.Equal(0, Pref("itemIDEquppied15"));
		In("Hat4", "equipButton").click();
		Assert.Null(Icon("Hat4"));
		Assert.False(PlayerPrefs.HasKey("itemIDEquppied14"));

		In("Hat5", "equipButton").click();
		// Swiping rebuilds the same five hats for another qubler, where equipping stores 2. The
		// key holds one number, so on swiping back Hat5 shows unequipped until it is equipped
		// again with 1.
		Run("click cat2Button", "wait 0.1", "swipe 1", "wait 0.5");
		Assert.Equal(new[] { "Hat1", "Hat2", "Hat3", "Hat4", "Hat5" }, Texts("nameLabel"));
		Assert.Equal("equipTexture0", Icon("Hat5"));
		In("Hat5", "equipButton").click();
		Assert.Equal("equipTexture1", Icon("Hat5"));
		Assert.Equal(2, Pref("itemIDEquppied15"));
		Run("swipe 0", "wait 0.5");
		Assert.Equal("equipTexture0", Icon("Hat5"));
		In("Hat5", "equipButton").click();
		Assert.Equal(1, Pref("itemIDEquppied15"));
	}
}
