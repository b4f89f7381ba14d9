/*
 * Switches one Unity scene between a main menu, an overworld and an underworld, driven by the
 * integer sceneNum. Start restores the last screen from the "LoadScene" preference, starts the
 * theme music and saves star totals for worlds 1 to 3. Update compares sceneNum with the value
 * cached on the previous frame and runs that screen's setup once, which includes writing
 * "LoadScene" back so the next launch resumes there. Escape and F8 are passed to the iGUI click
 * handlers of the current screen, and the static instance lets other scripts reach this object.
 */
using UnityEngine;
using System.Collections;

public class SceneManager : MonoBehaviour
{
public GameObject MainMenu;
public GameObject OverWorld;
public GameObject UnderWorldPrefab;
public GameObject currentUnderworldObject;

//meteor
public GameObject meteorObject;
public GameObject meteorText;

public int sceneNum = 0;
/// <summary>
/// Starts at 0, so on the first Update a nonzero sceneNum loaded in Start counts as a change and
/// the saved screen is built.
/// </summary>
private int sceneNumCache = 0;
public int currentWorld;
public Texture[] loadoutImages;
public Texture[] StarReference;
public int unlockedQublers;
public int selectedQubler;
public int unlockedWorlds;
/// <summary>
/// Holds the level count of each world, indexed from 0 for world 1. Start reads entries 0 to 2, so
/// the array needs at least three.
/// </summary>
public int[] levelCounts;
public SlideManager sm;
	public static SceneManager instance;
public bool isAdFreeVersion;
	public int meteorModeUnlocked;
	
void Awake()
	{
		instance = this;

		// "Music" defaults to 1, so a fresh install plays music at 0.75 volume, and any other
		// stored value mutes the category.
		if (PlayerPrefs.GetInt("Music", 1).Equals(1))
			AudioController.SetCategoryVolume("Music", 0.75f);
		else
			AudioController.SetCategoryVolume("Music", 0f);

	}

void Start ()
	{
//meteor
		meteorModeUnlocked = PlayerPrefs.GetInt("MeteorModeUnlocked", 0);

			if (meteorModeUnlocked.Equals(0))
			{
				meteorText.SetActive(false);
				meteorObject.SetActive(false);
			}

			else
			{
				meteorObject.SetActive(true);
				meteorText.SetActive(true);
			}
//end meteor
sceneNum = PlayerPrefs.GetInt("LoadScene",1);

// If the intro isn't playing, all audio is stopped and the loop starts at once. If it is playing,
// the intro is left alone and musicCheck starts the loop after the intro ends.
if(!AudioController.IsPlaying("MainThemeIntro"))
{
	AudioController.StopAll();
	if(!AudioController.IsPlaying("MainThemeLoop"))
	{
		AudioController.Play("MainThemeLoop");
	}
}
	StartCoroutine(musicCheck());
unlockedWorlds = PlayerPrefs.GetInt("WorldsUnlocked",0);

PlayerPrefs.SetInt("World1_Stars",GetWorldStars(1,levelCounts[0]));
PlayerPrefs.SetInt("World2_Stars",GetWorldStars(2,levelCounts[1]));
PlayerPrefs.SetInt("World3_Stars",GetWorldStars(3,levelCounts[2]));

PlayerPrefs.SetInt("isAdFreeVersion",1);
}

/// <summary>
/// Polls once per frame until the intro ends, then starts the loop unless Start already has.
/// </summary>
public IEnumerator musicCheck()
{
while(AudioController.IsPlaying("MainThemeIntro"))
{
    yield return null;
}

if(!AudioController.IsPlaying("MainThemeLoop"))
	AudioController.Play("MainThemeLoop");

yield return new WaitForSeconds(0.1f);
}

	void ToggleAd()
	{
	}
	
void Update ()
{
// On the overworld, Escape runs two handlers in order. On the underworld it runs the back handler
// and then underworldButton_ClickUp, passing backButton. On the main menu it only shows the quit
// window.
if (Input.GetKeyDown(KeyCode.Escape) && sceneNum ==2 )
{

	iGUICode_Overworld.getInstance().backButton_ClickUp(iGUICode_Overworld.getInstance().backButton);
	iGUICode_Overworld.getInstance().goBack_ClickUp(iGUICode_Overworld.getInstance().goBack);

}
else if (Input.GetKeyDown(KeyCode.Escape) && sceneNum ==3 )
{
iGUICode_UnderworldTest.getInstance().backButton_ClickUp(iGUICode_UnderworldTest.getInstance().backButton);
iGUICode_UnderworldTest.getInstance().underworldButton_ClickUp(iGUICode_UnderworldTest.getInstance().backButton);
}
else if (Input.GetKeyDown(KeyCode.Escape) && sceneNum ==1 )
	{
	iGUICode_MainMenu.getInstance().quitWindow.setEnabled(true);
	}

if(Input.GetKeyDown(KeyCode.F8) && sceneNum ==1)
	{
		if(!MainMenuManager.instance.settingsOpen)
			iGUICode_MainMenu.getInstance().settingsButton_ClickUp(iGUICode_MainMenu.getInstance().settingsButton);
		else
			iGUICode_MainMenu.getInstance().settingsButtonDown_ClickUp(iGUICode_MainMenu.getInstance().settingsButton);
	}

// This block runs once per change, since sceneNumCache is overwritten at the end of every frame.
// Assigning the current value again does nothing, and values other than 1 to 3 are only cached.
if(sceneNum!=sceneNumCache)
{
	if(sceneNum.Equals(1))
	{
		MainMenu.SetActive(true);
		OverWorld.SetActive(false);

		if(currentUnderworldObject!=null)
		{
			currentUnderworldObject.SetActive(false);
		}

		iGUICode_MainMenu.getInstance().settingsButton.setEnabled(true);
		iGUICode_MainMenu.getInstance().playButton.setEnabled(true);

		PlayerPrefs.SetInt("LoadScene",1);
		MainMenuManager.instance.StopAllCoroutines();
		MainMenuManager.instance.StartRunCycle();

		if(PlayerPrefs.GetInt("Music", 1).Equals(1))
		{
			AudioController.SetCategoryVolume("Music", 0.75f);
			MainMenuManager.instance.musicMuted = false;
		}
		else
		{
			AudioController.SetCategoryVolume("Music", 0f);
			MainMenuManager.instance.musicMuted = true;
		}
		
		if(PlayerPrefs.GetInt("SFX", 1).Equals(1))
		{
			AudioController.SetCategoryVolume("SFX", 1f);
			MainMenuManager.instance.soundMuted = false;
		}
		else
		{
			AudioController.SetCategoryVolume("SFX", 0f);
			MainMenuManager.instance.soundMuted = true;
		}
	}
	
	else if(sceneNum.Equals(2))
	{
		MainMenu.SetActive(false);
		OverWorld.SetActive(true);
		if(currentUnderworldObject!=null)
		{
			currentUnderworldObject.SetActive(false);
		}
		
		OverworldAdjuster.instance.unlockedWorlds = PlayerPrefs.GetInt("WorldsUnlocked",0);
		OverworldAdjuster.instance.SetWorldColors();
		PlayerPrefs.SetInt("LoadScene",2);
		ToggleAd();
		
		//METEOR CHECK
		if(OverworldManager.instance.meteorTextObj.activeSelf)
			OverworldManager.instance.meteorTextObj.GetComponentInChildren<TextMesh>().text = OverworldManager.instance.meteorlevel.ToString();
		
		if(PlayerPrefs.GetInt("Music", 1).Equals(1))
			AudioController.SetCategoryVolume("Music", 0.75f);
		else
			AudioController.SetCategoryVolume("Music", 0f);
		
		if(PlayerPrefs.GetInt("SFX", 1).Equals(1))
			AudioController.SetCategoryVolume("SFX", 1f);
		else
			AudioController.SetCategoryVolume("SFX", 0f);
	}
	
	else if(sceneNum.Equals(3))
	{
		MainMenu.SetActive(false);
		OverWorld.SetActive(false);
		if(currentUnderworldObject!=null)
		{
			// A fresh underworld is built from the prefab each time screen 3 is entered, and the
			// previous copy is destroyed first. Screens 1 and 2 only hide it.
			Destroy(currentUnderworldObject);
		}
		
		currentUnderworldObject = Instantiate(UnderWorldPrefab) as GameObject;
		
		PlayerPrefs.SetInt("LoadScene",3);
		if(PlayerPrefs.GetInt("Music", 1).Equals(1))
			AudioController.SetCategoryVolume("Music", 0.75f);
		else
			AudioController.SetCategoryVolume("Music", 0);
		
		
		if(PlayerPrefs.GetInt("SFX", 1).Equals(1))
			AudioController.SetCategoryVolume("SFX", 1f);
		else
			AudioController.SetCategoryVolume("SFX", 0f);

		ToggleAd();
	}

}

sceneNumCache = sceneNum;
}


/// <summary>
/// Adds up the "W{world}_L{i}_Stars" keys for levels 1 to levelCount; a missing level counts as 0
/// and levelCount 0 gives 0.
/// </summary>
public int GetWorldStars(int worldNum, int levelCount)
{
	int worldTotal = 0;

	for (int i = 1; i<=levelCount; i++)
	{
		worldTotal = worldTotal + PlayerPrefs.GetInt("W"+worldNum+"_L"+i+"_Stars",0);
	}
	return(worldTotal);
	
}

/// <summary>
/// Reads the saved world total, halves it with integer division and adds one to get clears, then
/// zeroes the level keys whose index i is above clears, for i from 0 to levelCount-1. For example,
/// a total of 5 with levelCount 6 gives 5/2 = 2 and clears = 3, so "W1_L4_Stars" and "W1_L5_Stars"
/// are set to 0.
/// </summary>
public void SetWorldStars(int worldNum, int levelCount)
{
	int worldTotal = PlayerPrefs.GetInt("World"+worldNum+"_Stars",0);
	
	float halfStars = worldTotal/2;
	int clears = Mathf.FloorToInt(halfStars)+1;
	
	for(int i =0; i<levelCount;i++)
	{
	
		if(i>clears)
		{
			PlayerPrefs.SetInt("W"+worldNum+"_L"+i+"_Stars",0);
		}

	}
	
	
}
}
