/*
 * Runs the overworld iGUI screen: the qubler loadout picker, the comet level flow paid for in
 * QBux, star and QBux readouts, and the back button, all backed by PlayerPrefs. Start loads the
 * unlocked qubler count into SceneManager, fills the loadout images and labels, and clamps
 * CometLevel to at least 1. It also shows a one-time meteor-unlocked banner. A comet attempt
 * either plays directly when OverworldManager allows it or opens a confirm panel priced from
 * meteorlevel. Paid and free paths alike set World to 20, decrement CometLevel and reset the
 * meteor, then load GridTest after 0.5 s.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using iGUI;


public class iGUICode_Overworld : MonoBehaviour
{
	[HideInInspector]
	public iGUI.iGUILabel qublerName;
	[HideInInspector]
	public iGUI.iGUIButton Loadout1Button;
	[HideInInspector]
	public iGUI.iGUIImage loadout1Image;
	[HideInInspector]
	public iGUI.iGUIContainer qublerContainer;
	[HideInInspector]
	public iGUI.iGUIButton q1Button;
	[HideInInspector]
	public iGUI.iGUIButton q2Button;
	[HideInInspector]
	public iGUI.iGUIButton q3Button;
	[HideInInspector]
	public iGUI.iGUIButton q4Button;
	[HideInInspector]
	public iGUI.iGUIImage q1Image;
	[HideInInspector]
	public iGUI.iGUIImage q2Image;
	[HideInInspector]
	public iGUI.iGUIImage q3Image;
	[HideInInspector]
	public iGUI.iGUIImage q4Image;
	[HideInInspector]
	public iGUI.iGUIImage image5;
	[HideInInspector]
	public iGUI.iGUIButton webOWButtonLeft;
	[HideInInspector]
	public iGUI.iGUIButton webOWButtonRight;
	[HideInInspector]
	public iGUI.iGUIContainer webUIContainer;
	[HideInInspector]
	public iGUI.iGUIPanel meteorUnlockedPanel;
	[HideInInspector]
	public iGUI.iGUIImage image4;
	[HideInInspector]
	public iGUI.iGUILabel label1;
	[HideInInspector]
	public iGUI.iGUIImage buyImage;
	[HideInInspector]
	public iGUI.iGUIButton playNextComet;
	[HideInInspector]
	public iGUI.iGUILabel cometsummary_levelInfo;
	[HideInInspector]
	public iGUI.iGUILabel cometLevelNumber;
	[HideInInspector]
	public iGUI.iGUILabel timerLabel;
	[HideInInspector]
	public iGUI.iGUIContainer cometLevelSummary;
	[HideInInspector]
	public iGUI.iGUIImage image3;
	[HideInInspector]
	public iGUI.iGUIContainer areyousureContainer;
	[HideInInspector]
	public iGUI.iGUIButton buyCometLevel;
	[HideInInspector]
	public iGUI.iGUIImage overworldStarImage;
	[HideInInspector]
	public iGUI.iGUILabel totalStarCountLabel;
	[HideInInspector]
	public iGUI.iGUIImage shipImage;
	[HideInInspector]
	public iGUI.iGUILabel qbuxLabel;
	[HideInInspector]
	public iGUI.iGUILabel useQbuxLabel;
	[HideInInspector]
	public iGUI.iGUIButton goBack;
	[HideInInspector]
	public iGUI.iGUIButton backButton;
	[HideInInspector]
	public iGUI.iGUIRoot root1;

	/// <summary>
	/// Assigned in Awake and returned by getInstance; null before Awake.
	/// </summary>
	static iGUICode_Overworld instance;
	
	string sceneName = "Underworld";
	private AsyncOperation async;
	/// <summary>
	/// Mirrors the last value passed to updateLoadout, which can be 0 when no loadout pref exists.
	/// </summary>
	public int selectedLoadout;
	/// <summary>
	/// Set to 250 in Start; the attempt price grows by a quarter of this per meteorlevel.
	/// </summary>
	public float meteorBaseCost;

	void Awake()
	{
		instance = this;
	}
	
	
	
	public static iGUICode_Overworld getInstance()
	{
		return instance;
	}
	
	
	void Start()
	{
		meteorBaseCost = 250f;
		// The qubler picker starts hidden; Loadout1Button_ClickUp toggles it.
		qublerContainer.enabled = false;
		// A missing pref means a single qubler unlocked. SetLoadout reads this count, so it has to
		// be stored first.
		SceneManager.instance.unlockedQublers = PlayerPrefs.GetInt("UnlockedQublers", 1);
		SetLoadout();
		
		// No default is given, so a missing pref yields 0, which updateLoadout treats like qubler
		// 1.
		int loadoutIndex = PlayerPrefs.GetInt("QublerLoadout_Slot1");
		
		updateLoadout(loadoutIndex);
		
		
		
		webUIContainer.setEnabled(true);
		
		qbuxLabel.label.text = PlayerPrefs.GetInt("Qbux").ToString();
		// Total stars sum worlds 1 to 3, each defaulting to 0.
		totalStarCountLabel.label.text = (PlayerPrefs.GetInt("World1_Stars", 0) + PlayerPrefs.GetInt("World2_Stars", 0) + PlayerPrefs.GetInt("World3_Stars", 0)).ToString();
		cometsummary_levelInfo.label.text = GridManager.CometNameGenorator();
		// A saved value below 1 is rewritten to 1 before being shown.
		if (PlayerPrefs.GetInt("CometLevel", 1) < 1)
		{
			PlayerPrefs.SetInt("CometLevel", 1);
		}
		cometLevelNumber.label.text = PlayerPrefs.GetInt("CometLevel", 1).ToString();
		if (PlayerPrefs.GetInt("MeteorModeUnlocked", 0).Equals(1))
		{
			
			// MeteorModeAlreadyUnlocked is written before the banner plays, so it slides across
			// the screen at most once.
			if (!PlayerPrefs.GetInt("MeteorModeAlreadyUnlocked", 0).Equals(1))
			{
				PlayerPrefs.SetInt("MeteorModeAlreadyUnlocked", 1);
				
				meteorUnlockedPanel.setPositionAndSize(new Rect(Screen.width, 0.25f, 0.6f, 0.1f));
				meteorUnlockedPanel.setEnabled(true);
				meteorUnlockedPanel.moveTo(new Rect(0 - Screen.width, 0.25f, 0.6f, 0.1f), 5.5f, 1f, iTweeniGUI.EaseType.easeOutExpo);
			}
		}
		
		
		
		
		
		
		
	}
	
	public void backButton_ClickUp(iGUIButton caller)
	{
		StartCoroutine(BackButton());
	}
		
	/// <summary>
	/// Hides the banner, plays the back sound, and after 0.5 s hands off through
	/// SceneManager.instance.sceneNum = 1.
	/// </summary>
	IEnumerator BackButton()
	{
		meteorUnlockedPanel.setEnabled(false);
	
		AudioController.Play("ButtonPressBack");
		yield return new WaitForSeconds(0.5f);
		SceneManager.instance.sceneNum = 1;
			
	}

	public void playNextComet_ClickUp(iGUIButton caller)
	{
		if (OverworldManager.instance.meteorCanPlay == true)
		{
			StartCoroutine(playComet());
		}
		else
		{
			// Example: meteorlevel 2 gives 250 + 2 × 250 × 0.25 = 375. meteorlevel 1 gives 312.5,
			// which RoundToInt turns into 312 because halves go to the even integer.
			// buyCometLevel_ClickUp repeats this formula, so the shown and charged prices must
			// stay identical.
			float costNum = (meteorBaseCost + (OverworldManager.instance.meteorlevel * meteorBaseCost * 0.25f));
			
			int toSpendAmmount = Mathf.RoundToInt(costNum);
			useQbuxLabel.label.text = "Spend " + toSpendAmmount.ToString() + " QBux to unlock next attempt?";
			AudioController.Play("ButtonLocked");
			areyousureContainer.enabled = true;
			// Slides the confirm panel to y = 1.4; closeCometWindow moves it back to 0.9.
			areyousureContainer.moveTo(new Rect(0.5f, 1.4f, 0.8f, 0.61f), 0.5f, iTweeniGUI.EaseType.linear);
		}
	}
	/// <summary>
	/// Waits 0.5 s, then leaves for GridTest. The stored CometLevel is first lowered by one, so a
	/// saved 5 becomes 4.
	/// </summary>
	private IEnumerator playComet()
	{
		
		yield return new WaitForSeconds(0.5f);
		
		AudioController.Play("ButtonPressForward");
		PlayerPrefs.SetInt("World", 20);
		int cometLevel = PlayerPrefs.GetInt("CometLevel", 1);
		PlayerPrefs.SetInt("CometLevel", cometLevel - 1);
		OverworldManager.instance.ResetMeteor();
		
		
		
		Application.LoadLevel("GridTest");
	}
	
	
	public void buyCometLevel_ClickUp(iGUIButton caller)
	{
		// Recomputes the same cost as playNextComet_ClickUp. A missing Qbux pref reads as 0, and
		// with too few QBux nothing happens, not even a sound.
		float costNum = (meteorBaseCost + (OverworldManager.instance.meteorlevel * meteorBaseCost * 0.25f));
		
		int toSpendAmmount = Mathf.RoundToInt(costNum);
		if (toSpendAmmount <= PlayerPrefs.GetInt("Qbux"))
		{
			int newAmmountOfMoney = PlayerPrefs.GetInt("Qbux") - toSpendAmmount;
			PlayerPrefs.SetInt("Qbux", newAmmountOfMoney);
			
			
			// After deducting, it follows the same preparation as playComet, then
			// buyCometLevelDelay loads GridTest 0.5 s later.
			AudioController.Play("ButtonPressForward");
			PlayerPrefs.SetInt("World", 20);
			int cometLevel = PlayerPrefs.GetInt("CometLevel", 1);
			PlayerPrefs.SetInt("CometLevel", cometLevel - 1);
			OverworldManager.instance.ResetMeteor();
			StartCoroutine(buyCometLevelDelay());
		}
	}
	
	private IEnumerator buyCometLevelDelay()
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("GridTest");
	}

	/// <summary>
	/// Waits 0.5 s, then hides the summary and confirm panel, restores overworld input and the
	/// planet display, and returns the panel to y = 0.9.
	/// </summary>
	private IEnumerator closeCometWindow()
	{
		yield return new WaitForSeconds(0.5f);
		
		
		
		cometLevelSummary.enabled = false;
		OverworldManager.instance.allowInput = true;
		OverworldManager.instance.menu_Planets_imgDisplay.gameObject.SetActive(true);
		areyousureContainer.enabled = false;
		areyousureContainer.moveTo(new Rect(0.5f, 0.9f, 0.8f, 0.61f), 0.5f, iTweeniGUI.EaseType.linear);
		
		
	}
	
	
	public void goBack_ClickUp(iGUIButton caller)
	{
		
		StartCoroutine(closeCometWindow());
	}
	/// <summary>
	/// Qublers 1, 2 and 3 use loadoutImages indices 3, 4 and 5. Any other value, including 0, shows
	/// qubler 1 but still stores that value in selectedLoadout.
	/// </summary>
	public void updateLoadout(int slection)
	{
		selectedLoadout = slection;
		if (slection.Equals(1))
		{
			loadout1Image.image = SceneManager.instance.loadoutImages[3];
			qublerName.label.text = "Qoala (The Revealer)";
		}
		else if (slection.Equals(2))
		{
			loadout1Image.image = SceneManager.instance.loadoutImages[4];
			qublerName.label.text = "Quincy (The Eater)";
		}
		else if (slection.Equals(3))
		{
			loadout1Image.image = SceneManager.instance.loadoutImages[5];
			qublerName.label.text = "Quakker(The Freezer)";
		}
		else
		{
			loadout1Image.image = SceneManager.instance.loadoutImages[3];
			qublerName.label.text = "Qoala (The Revealer)";
		}
	}
	/// <summary>
	/// Slots beyond the unlocked count show loadoutImages 1 and 2 instead of the qubler images 4
	/// and 5. Counts outside 1 to 3 leave the images unchanged.
	/// </summary>
	public void SetLoadout()
	{
		
		
		int unlockedQubs = SceneManager.instance.unlockedQublers;
		if (unlockedQubs.Equals(1))
		{
			q1Image.image = SceneManager.instance.loadoutImages[3];
			q2Image.image = SceneManager.instance.loadoutImages[1];
			q3Image.image = SceneManager.instance.loadoutImages[2];
			
		}
		else if (unlockedQubs.Equals(2))
		{
			q1Image.image = SceneManager.instance.loadoutImages[3];
			q2Image.image = SceneManager.instance.loadoutImages[4];
			q3Image.image = SceneManager.instance.loadoutImages[2];
			
		}
		else if (unlockedQubs.Equals(3))
		{
			q1Image.image = SceneManager.instance.loadoutImages[3];
			q2Image.image = SceneManager.instance.loadoutImages[4];
			q3Image.image = SceneManager.instance.loadoutImages[5];
		}
	}
	
	/// <summary>
	/// Toggles the picker, with a sound only when opening.
	/// </summary>
	public void Loadout1Button_ClickUp(iGUIButton caller)
	{
		if (!qublerContainer.enabled)
		{
			qublerContainer.enabled = true;
			AudioController.Play("ButtonPressForward");
		}
		else
		{
			qublerContainer.enabled = false;
		}
		
	
	}
	

	/// <summary>
	/// Qubler 1 needs no unlock check; the choice is saved to QublerLoadout_Slot1, which Start
	/// reads back.
	/// </summary>
	public void q1Button_ClickUp(iGUIButton caller)
	{
		Loadout1Button.enabled = true;
		updateLoadout(1);
		PlayerPrefs.SetInt("QublerLoadout_Slot1", 1);
		qublerContainer.enabled = false;
		AudioController.Play("ButtonSelect");
		
	}
	public void q2Button_ClickUp(iGUIButton caller)
	{
		// Qubler 2 needs at least two unlocked and qubler 3 needs three; otherwise only the locked
		// sound plays.
		if (SceneManager.instance.unlockedQublers > 1)
		{
			Loadout1Button.enabled = true;
			updateLoadout(2);
			PlayerPrefs.SetInt("QublerLoadout_Slot1", 2);
			qublerContainer.enabled = false;
			AudioController.Play("ButtonSelect");
		}
		else
		{
			AudioController.Play("ButtonLocked");
		}
	}
	public void q3Button_ClickUp(iGUIButton caller)
	{
		if (SceneManager.instance.unlockedQublers > 2)
		{
			Loadout1Button.enabled = true;
			updateLoadout(3);
			PlayerPrefs.SetInt("QublerLoadout_Slot1", 3);
			qublerContainer.enabled = false;
			AudioController.Play("ButtonSelect");
		}
		else
		{
			AudioController.Play("ButtonLocked");
		}
	}
	
	
}
