using UnityEngine;

/// <summary>
/// One item in the cosmetics shop: its saved ID, name, description, icon, cost, whether it is
/// owned, and the number of the Qubler wearing it (0 when none is).
/// </summary>
public class ShopItem
{
	public int itemID;
	public string itemName;
	public string itemDescription;
	public Texture2D itemIcon;
	public bool itemOwned;
	public int itemCost;
	public int itemEquipped;

	public ShopItem(int itemID, string itemName, string itemDescription, Texture2D icon, bool itemOwned, int itemCost, int itemEquipped)
	{
		this.itemID = itemID;
		this.itemName = itemName;
		this.itemDescription = itemDescription;
		this.itemIcon = icon;
		this.itemOwned = itemOwned;
		this.itemCost = itemCost;
		this.itemEquipped = itemEquipped;
	}
}
