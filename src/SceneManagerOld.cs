/*
 * Does the same sceneNum-driven screen switching as SceneManager, restoring the screen from
 * "LoadScene", but handles four worlds and reads the ad-free flag instead of writing it. In Start,
 * SetWorldStars trims each world's per-level stars using the totals saved earlier, and then
 * GetWorldStars recomputes those totals, so the two blocks depend on their order. Escape acts only
 * on the overworld and underworld. Awake is empty, so music volume is set only when Update enters
 * a screen.
 */
using UnityEngine;
using System.Collections;

public class SceneManagerOld : MonoBehaviour
{
public GameObject MainMenu;
public GameObject OverWorld;
public GameObject UnderWorldPrefab;
public GameObject currentUnderworldObject;

//meteor
public GameObject meteorObject;
public GameObject meteorText;

public int sceneNum = 0;
private int sceneNumCache = 0;
public int currentWorld;
public Texture[] loadoutImages;
public Texture[] StarReference;
public int unlockedQublers;
public int selectedQubler;
public int unlockedWorlds;
/// <summary>
/// Start reads entries 0 to 3, so all four worlds need a count.
/// </summary>
public int[] levelCounts;
public SlideManager sm;
	public static SceneManager instance;
public bool isAdFreeVersion;
	public int meteorModeUnlocked;
	
void Awake()
	{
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
		
		// If the intro isn't playing, all audio is stopped and the loop starts at once. Otherwise
		// musicCheck waits for the intro to end.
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
		
		// Must run before the GetWorldStars block. It reads the "WorldN_Stars" totals stored by
		// the previous start, and those totals are then overwritten with sums of the trimmed level
		// keys.
		SetWorldStars(1,levelCounts[0]);
		SetWorldStars(2,levelCounts[1]);
		SetWorldStars(3,levelCounts[2]);
		SetWorldStars(4,levelCounts[3]);
		
		PlayerPrefs.SetInt("World1_Stars",GetWorldStars(1,levelCounts[0]));
		PlayerPrefs.SetInt("World2_Stars",GetWorldStars(2,levelCounts[1]));
		PlayerPrefs.SetInt("World3_Stars",GetWorldStars(3,levelCounts[2]));
		PlayerPrefs.SetInt("World4_Stars",GetWorldStars(4,levelCounts[3]));

		// Any nonzero stored value counts as ad-free, and a missing key gives 0 and false.
		if(PlayerPrefs.GetInt("isAdFreeVersion",0)==0)
		{
			isAdFreeVersion = false;
		}
		else
		{
			isAdFreeVersion = true;
		}
	}
	
	public IEnumerator musicCheck()
	{
		while(AudioController.IsPlaying("MainThemeIntro"))
		{
			yield return null;
		}
		
		if(!AudioController.IsPlaying("MainThemeLoop"))
			AudioController.Play("MainThemeLoop");
		print ("Playing muisic");
		yield return new WaitForSeconds(0.1f);
	}
	
	void ToggleAd()
	{
	}
	
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && sceneNum ==2 )
		{
			iGUICode_Overworld.getInstance().backButton_ClickUp(iGUICode_Overworld.getInstance().backButton);
		}
		else if (Input.GetKeyDown(KeyCode.Escape) && sceneNum ==3 )
		{
			iGUICode_UnderworldTest.getInstance().backButton_ClickUp(iGUICode_UnderworldTest.getInstance().backButton);
		}
		
		if(Input.GetKeyDown(KeyCode.F8) && sceneNum ==1)
		{
			if(!MainMenuManager.instance.settingsOpen)
				iGUICode_MainMenu.getInstance().settingsButton_ClickUp(iGUICode_MainMenu.getInstance().settingsButton);
			else
				iGUICode_MainMenu.getInstance().settingsButtonDown_ClickUp(iGUICode_MainMenu.getInstance().settingsButton);
		}
		
		// Setup runs once per change of sceneNum. Because sceneNumCache starts at 0, the screen
		// loaded in Start is applied on the first frame.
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
				// The underworld is rebuilt from the prefab on every entry after the previous copy
				// is destroyed, while screens 1 and 2 only hide it.
				if(currentUnderworldObject!=null)
				{
					Destroy(currentUnderworldObject);
				}
				
				currentUnderworldObject = Instantiate(UnderWorldPrefab) as GameObject;
				
				PlayerPrefs.SetInt("LoadScene",3);
				if(PlayerPrefs.GetInt("Music", 1).Equals(1))
					AudioController.SetCategoryVolume("Music", 0.75f);
				else
					AudioController.SetCategoryVolume("Music", 0f);
				
				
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
	/// Adds up per-level stars for levels 1 to levelCount; missing keys count as 0.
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
	/// Halves the saved world total with integer division before the float conversion, adds one to
	/// get clears, and zeroes the level keys with index i above clears, for i from 0 to
	/// levelCount-1. For example, a total of 7 gives 3 and clears = 4, so with levelCount 7 only
	/// "W2_L5_Stars" and "W2_L6_Stars" are set to 0.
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
