/*
 * Runs a shop screen of items for each qubler. Update reads the carousel's swipe position, maps it
 * to one of four qublers, and on a change resets to the Head category and has the iGUI container
 * repopulate. It also shows the Qbux balance loaded in Awake every frame. GenorateShopList fills
 * itemList for a category, and RefreshShopItems turns itemList into spawned item panels whose
 * labels, owned state and equip icon come from saved preferences.
 */
using UnityEngine;
using System.Collections.Generic;
using iGUI;

public class ShopInterface : MonoBehaviour {

public shopSelection currentSelection;
public int currentQublerNumber;

public shopCatorgory currentCatorgory;
public int currentCatNumber;

public List<ShopItem> itemList = new List<ShopItem>();

/// <summary>
/// Holds the panel spawned for itemList[i] at the same index i, and RefreshShopItems relies on this
/// when it sets the equip icon.
/// </summary>
public List<GameObject> itemObjectList = new List<GameObject>();

public GameObject  shopItemContainer;

public List<int> qubler1Customization;
public List<int> qubler2Customization;
public List<int> qubler3Customization;
public List<int> qubler4Customization;

/// <summary>
/// Index 1 marks an owned item equipped on the current qubler, and index 0 marks any other owned
/// item, so two entries are needed.
/// </summary>
public Texture2D[] equipTexture;


public 	ImageDisplayXYHorizontal qublerSelectionImgDisplay;

public int currentQBux;

public static ShopInterface instance;

void Awake()
{
	instance = this;
	currentQBux = PlayerPrefs.GetInt("Qbux", 0);
}

void Start () 
{
	currentCatorgory = shopCatorgory.Head;
	currentCatNumber = 1;
	currentQublerNumber = 1;
	iGUICode_QublerCnr.getInstance().PopulateNewCatorgory(1);


}

void Update ()
{
iGUICode_QublerCnr.getInstance().qBuxLabel.label.text = currentQBux.ToString();

// smoothValue.x picks the qubler in bands one unit wide: below 0.8 is 1, 0.8 to 1.8 is 2, and so
// on up to 3.8, so x = 1.2 selects Qubler2. Exactly 0.8, 1.8 or 2.8, and anything from 3.8 up,
// match no band and keep the previous selection.
if(qublerSelectionImgDisplay.swipeCtrl.smoothValue.x < 0.8f)
	{
		currentSelection = shopSelection.Qubler1;

		// Only a change of qubler resets the category and repopulates, so the list isn't rebuilt
		// every frame.
		if(currentQublerNumber!=1)
		{
			currentCatorgory = shopCatorgory.Head;
			currentCatNumber = 1;
			currentQublerNumber = 1;
			iGUICode_QublerCnr.getInstance().PopulateNewCatorgory(1);
		}
	}
	else if(qublerSelectionImgDisplay.swipeCtrl.smoothValue.x > 0.8f && qublerSelectionImgDisplay.swipeCtrl.smoothValue.x <1.8f)
	{
		currentSelection = shopSelection.Qubler2;
		if(currentQublerNumber!=2)
		{
			currentCatorgory = shopCatorgory.Head;
			currentCatNumber = 1;
			currentQublerNumber = 2;
			iGUICode_QublerCnr.getInstance().PopulateNewCatorgory(1);
		}
	}
	else if(qublerSelectionImgDisplay.swipeCtrl.smoothValue.x > 1.8f && qublerSelectionImgDisplay.swipeCtrl.smoothValue.x <2.8f)
	{
		currentSelection = shopSelection.Qubler3;
		if(currentQublerNumber!=3)
		{
			currentCatorgory = shopCatorgory.Head;
			currentCatNumber = 1;
			currentQublerNumber = 3;
			iGUICode_QublerCnr.getInstance().PopulateNewCatorgory(1);
		}
	}
	else if(qublerSelectionImgDisplay.swipeCtrl.smoothValue.x > 2.8f && qublerSelectionImgDisplay.swipeCtrl.smoothValue.x <3.8f)
	{
		currentSelection = shopSelection.Qubler4;
		if(currentQublerNumber!=4)
		{
			currentCatorgory = shopCatorgory.Head;
			currentCatNumber = 1;
			currentQublerNumber = 4;
			iGUICode_QublerCnr.getInstance().PopulateNewCatorgory(1);
		}
	}

}

public void UpdateCurrentShop()
{
	for(int i = 0; i < itemObjectList.Count; i ++)
	{

	}
}

public void RefreshShopItems()
{
	itemObjectList.Clear();

	for(int i = 0; i < itemList.Count; i ++)
	{
		GameObject spawnObj = Instantiate(Resources.Load("shopItem"))as GameObject;
		itemObjectList.Add(spawnObj);
		spawnObj.name = itemList[i].itemName;
		// Who wears the item is read from the save (0 when none), so the first equip tap equips.
		itemList[i].itemEquipped = PlayerPrefs.GetInt("itemIDEquppied"+itemList[i].itemID);

		iGUILabel[] theLabels = spawnObj.GetComponentsInChildren<iGUILabel>();

		foreach(iGUILabel lab in theLabels)
		{
			if(lab.variableName == "nameLabel")
				lab.label.text = itemList[i].itemName;

			if(lab.variableName == "descLabel")
				lab.label.text = itemList[i].itemDescription;

			if(lab.variableName == "costLabel")
				lab.label.text = itemList[i].itemCost.ToString();

		}

		iGUIButton[] theButtons = spawnObj.GetComponentsInChildren<iGUIButton>();

		
		foreach(iGUIButton butt  in theButtons)
		{

			// Ownership comes from a saved bool keyed "itemID" plus the ID. Only then is itemOwned
			// set and the button relabeled.
			if(butt.variableName.Equals("buyButton") && PlayerPrefsX.GetBool("itemID"+itemList[i].itemID))
			{
				itemList[i].itemOwned = true;
				Debug.Log("itemID"+itemList[i].itemID);
				butt.label.text = "Owned";
			}
		}

		// Unowned items keep the equipIcon image they spawned with.
		if(itemList[i].itemOwned)
		{
			int whatQubler = PlayerPrefs.GetInt("itemIDEquppied"+itemList[i].itemID);
			Debug.Log(whatQubler);
			if(whatQubler == currentQublerNumber)
			{
				iGUIImage[] imgs = itemObjectList[i].GetComponentsInChildren<iGUIImage>();
				foreach(iGUIImage img in imgs)
				{
					if(img.variableName.Equals("equipIcon"))
					{
						img.image = equipTexture[1];
					}
				}
			}
			else
			{
				iGUIImage[] imgs = itemObjectList[i].GetComponentsInChildren<iGUIImage>();
				foreach(iGUIImage img in imgs)
				{
					if(img.variableName.Equals("equipIcon"))
					{
						img.image = equipTexture[0];
					}
				}
			}
		}

		spawnObj.transform.parent = shopItemContainer.transform;

	}
	
}

public void GenorateShopList(int catorgory)
{
	//placeHolder

	itemList.Clear();
	// Categories 1 to 3 each get a fixed list, and any other value leaves itemList empty. The
	// first number of each entry is the category times ten plus its position, and category 3
	// repeats category 1's names under 31 to 35.
	if(catorgory.Equals(1))
	{

	///Subsection1
		itemList.Add(new ShopItem(11,"Hat1","MadHat",null,false,544,1));
		itemList.Add(new ShopItem(12,"Hat2","not a hat",null,false,633,1));
		itemList.Add(new ShopItem(13,"Hat3","Helmet really",null,false,5474,1));
		itemList.Add(new ShopItem(14,"Hat4","ok Hat",null,false,345,1));
		itemList.Add(new ShopItem(15,"Hat5","MadderHat",null,false,45,1));
	}
	else if(catorgory.Equals(2))
	{
		itemList.Add(new ShopItem(21,"Feet1","Mad Shoes",null,false,20,1));
		itemList.Add(new ShopItem(22,"Feet2","faster shoes",null,false,444,1));
		itemList.Add(new ShopItem(23,"Feet3","Helmet really",null,false,500,1));

	}else if(catorgory.Equals(3))
	{
		///Subsection1
		itemList.Add(new ShopItem(31,"Hat1","MadHat",null,false,544,1));
		itemList.Add(new ShopItem(32,"Hat2","not a hat",null,false,633,1));
		itemList.Add(new ShopItem(33,"Hat3","Helmet really",null,false,5474,1));
		itemList.Add(new ShopItem(34,"Hat4","ok Hat",null,false,345,1));
		itemList.Add(new ShopItem(35,"Hat5","MadderHat",null,false,45,1));
	}

}



public enum shopSelection
{
	Qubler1,
	Qubler2,
	Qubler3,
	Qubler4,
	/// <summary>
	/// Update never picks Ship, because it only assigns the four qubler values.
	/// </summary>
	Ship
}

public enum shopCatorgory
{
	Head,
	Body,
	Feet
}

}
