/*
 * Handles shop button clicks by reading and changing the shared ShopInterface.instance. Its
 * itemObjectList and itemList are matched by index, so the row GameObject at index i stands for
 * itemList[i]. Buying deducts Qbux, records ownership in PlayerPrefs and relabels the row's buy
 * button. Equipping toggles an item between the current Qubler number and 0. Category buttons set
 * the category and rebuild the list box.
 */
using UnityEngine;
using iGUI;


public class iGUICode_QublerCnr : MonoBehaviour {

	[HideInInspector] public iGUIButton button1;
	[HideInInspector] public iGUILabel qBuxLabel;
	[HideInInspector] public iGUIImage image1;
	[HideInInspector] public iGUIListBox listBox2;
	[HideInInspector] public iGUIButton buyButton;
	[HideInInspector] public iGUIListBox listBox1;
	[HideInInspector] public iGUIRoot root1;

	private static iGUICode_QublerCnr instance = null;
	void Awake() {
		// Each Awake overwrites the stored reference, so getInstance returns the instance that
		// woke last, or null before any has woken.
		instance = this;
	}

	public static iGUICode_QublerCnr getInstance() {
		return instance;
	}
	

	public void buyButton_Click(iGUIButton caller) {
		for(int i = 0; i < ShopInterface.instance.itemObjectList.Count ; i++)
		{
			// The clicked row is found through the button's parent GameObject. A purchase goes
			// through only if the item is affordable and not already owned. For example, 100 Qbux
			// and a cost of 30 leaves 70, which is saved.
			if(ShopInterface.instance.itemObjectList[i] == caller.transform.parent.gameObject && ShopInterface.instance.currentQBux >= ShopInterface.instance.itemList[i].itemCost && !ShopInterface.instance.itemList[i].itemOwned)
			{
				ShopInterface.instance.currentQBux -= ShopInterface.instance.itemList[i].itemCost;
				PlayerPrefs.SetInt("Qbux", ShopInterface.instance.currentQBux);
				ShopInterface.instance.itemList[i].itemOwned = true;
				iGUIButton[] buttons;
				buttons = ShopInterface.instance.itemObjectList[i].GetComponentsInChildren<iGUIButton>();
				foreach (var button in buttons)
				{
					if(button.variableName.Equals("buyButton"))
					{
						button.label.text = "Owned";
					}
				}
				PlayerPrefsX.SetBool("itemID" + ShopInterface.instance.itemList[i].itemID ,true);
				Debug.Log ("Just bought_itemID" + ShopInterface.instance.itemList[i].itemID);
			}
		}

	}

	public void equipButton_Click(iGUIButton caller) {
		ShopInterface shop = ShopInterface.instance;

		for(int j = 0; j < shop.itemObjectList.Count ; j++)
		{
			if(shop.itemObjectList[j] == caller.transform.parent.gameObject && shop.itemList[j].itemOwned)
			{
				//Equip item
				if(!shop.itemList[j].itemEquipped.Equals(shop.currentQublerNumber))
				{
					iGUIImage[] images;
					images = shop.itemObjectList[j].GetComponentsInChildren<iGUIImage>();
					foreach (var image in images)
					{
						if(image.variableName.Equals("equipIcon"))
						{
							image.image = shop.equipTexture[1];
							shop.itemList[j].itemEquipped = shop.currentQublerNumber;
							PlayerPrefs.SetInt("itemIDEquppied" + shop.itemList[j].itemID ,shop.currentQublerNumber);
						}
					}
				}
				//UnEquip item
				else
				{
					iGUIImage[] images;
					images = shop.itemObjectList[j].GetComponentsInChildren<iGUIImage>();
					foreach (var image in images)
					{
						if(image.variableName.Equals("equipIcon"))
						{
							image.image = shop.equipTexture[0];
							shop.itemList[j].itemEquipped = 0;
							PlayerPrefs.SetInt("itemIDEquppied" + shop.itemList[j].itemID ,0);
						}
					}
				}

			}
		}
		
	}


	public void PopulateNewCatorgory (int cat)
	{
		// The list box is cleared before the shop list is regenerated.
		listBox1.removeAll ();
		ShopInterface.instance.GenorateShopList (cat);
		ShopInterface.instance.RefreshShopItems ();
		listBox1.addElement<iGUIContainer>(new Rect (0, 0, 0.01f, 0.01f));
	}

	public void cat1Button_Click(iGUIButton caller) {
		ShopInterface.instance.currentCatorgory = ShopInterface.shopCatorgory.Head;
		ShopInterface.instance.currentCatNumber = 1;
		PopulateNewCatorgory (1);
	}

	public void cat2Button_Click(iGUIButton caller) {
		ShopInterface.instance.currentCatorgory = ShopInterface.shopCatorgory.Feet;
		ShopInterface.instance.currentCatNumber = 2;
		PopulateNewCatorgory (2);
	}
}
