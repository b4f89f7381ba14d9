/*
 * Runs the main menu's iGUI screen. Each widget handler responds to a click by changing widgets,
 * playing sounds, writing PlayerPrefs or loading a scene. Mute state lives on
 * MainMenuManager.instance. The music and sound handlers first set musicMuted or soundMuted, then
 * ToggleMusicButton or ToggleSoundButton read that flag to set the volume, save the pref and swap
 * the up/down sprites. Opening or closing settings slides the shared side bar with iTween.
 * DelayButton then re-enables the opposite settings button and places the mute and info buttons
 * over their world anchors.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using iGUI;


public class iGUICode_MainMenu : MonoBehaviour
{
	/// <summary>
	/// Handlers below are named after these widget fields, as widgetName_ClickUp or
	/// widgetName_ClickDown.
	/// </summary>
	[HideInInspector]
	public iGUI.iGUIContainer restoreWindow;
	[HideInInspector]
	public iGUI.iGUIButton closeRestore;
	[HideInInspector]
	public iGUI.iGUIImage rateImage;
	[HideInInspector]
	public iGUI.iGUIButton rateButton;
	[HideInInspector]
	public iGUI.iGUIButton restorePurchases;
	[HideInInspector]
	public iGUI.iGUIButton ratePrompt;
	[HideInInspector]
	public iGUI.iGUIButton closeGame;
	[HideInInspector]
	public iGUI.iGUIButton closeQuitScreen;
	[HideInInspector]
	public iGUI.iGUILabel quitLabel;
	[HideInInspector]
	public iGUI.iGUILabel DebugLabel;
	[HideInInspector]
	public iGUI.iGUIImage creditsImage;
	[HideInInspector]
	public iGUI.iGUIContainer creditsCont;
	[HideInInspector]
	public iGUI.iGUIScrollView scrollView1;
	[HideInInspector]
	public iGUI.iGUIPanel panel1;
	[HideInInspector]
	public iGUI.iGUIFloatVerticalSlider floatVerticalSlider1;
	[HideInInspector]
	public iGUI.iGUIButton readComicButton;
	[HideInInspector]
	public iGUI.iGUILabel label4;
	[HideInInspector]
	public iGUI.iGUILabel label3;
	[HideInInspector]
	public iGUI.iGUIButton iWinButton;
	[HideInInspector]
	public iGUI.iGUIButton ppDelete;
	[HideInInspector]
	public iGUI.iGUIContainer debugContainer;
	[HideInInspector]
	public iGUI.iGUIButton closeCredits;
	[HideInInspector]
	public iGUI.iGUIImage image2;
	[HideInInspector]
	public iGUI.iGUIButton closeShop;
	[HideInInspector]
	public iGUI.iGUIButton shopItem1;
	[HideInInspector]
	public iGUI.iGUIButton shopItem2;
	[HideInInspector]
	public iGUI.iGUIButton shopItem3;
	[HideInInspector]
	public iGUI.iGUIButton shopItem4;
	[HideInInspector]
	public iGUI.iGUIImage itemImage1;
	[HideInInspector]
	public iGUI.iGUIImage itemImage2;
	[HideInInspector]
	public iGUI.iGUIImage itemImage3;
	[HideInInspector]
	public iGUI.iGUIImage itemImage4;
	[HideInInspector]
	public iGUI.iGUIContainer creditsWindow;
	[HideInInspector]
	public iGUI.iGUIContainer quitWindow;
	[HideInInspector]
	public iGUI.iGUIContainer shopWindow;
	[HideInInspector]
	public iGUI.iGUIButton buyAdFreeButton;
	[HideInInspector]
	public iGUI.iGUIImage buyAdFreeImage;
	[HideInInspector]
	public iGUI.iGUIImage shopBgImage;
	[HideInInspector]
	public iGUI.iGUIImage creditsBgImage;
	[HideInInspector]
	public iGUI.iGUIButton faceBookButton;
	[HideInInspector]
	public iGUI.iGUIImage image3;
	[HideInInspector]
	public iGUI.iGUIButton button7;
	[HideInInspector]
	public iGUI.iGUIButton soundOFFButton;
	[HideInInspector]
	public iGUI.iGUIButton soundONButton;
	[HideInInspector]
	public iGUI.iGUIImage latchImage;
	[HideInInspector]
	public iGUI.iGUIImage gearImage;
	[HideInInspector]
	public iGUI.iGUIContainer container2;
	[HideInInspector]
	public iGUI.iGUIContainer container1;
	[HideInInspector]
	public iGUI.iGUIButton musicOFFButton;
	[HideInInspector]
	public iGUI.iGUIButton musicONButton;
	[HideInInspector]
	public iGUI.iGUIButton infoButton;
	[HideInInspector]
	public iGUI.iGUIButton infoButtonOFF;
	[HideInInspector]
	public iGUI.iGUIButton shopButton;
	[HideInInspector]
	public iGUI.iGUIButton shopButtonOFF;
	[HideInInspector]
	public iGUI.iGUIButton playButton;
	[HideInInspector]
	public iGUI.iGUIButton settingsButton;
	[HideInInspector]
	public iGUI.iGUIButton settingsButtonDown;
	[HideInInspector]
	public iGUI.iGUIRoot root1;
	
	/// <summary>
	/// Set in Awake; getInstance returns null until an Awake has run, and the most recent Awake
	/// wins.
	/// </summary>
	static iGUICode_MainMenu instance;
	
	string sceneName = "Overworld";
	private AsyncOperation async;
	
	void Awake()
	{
			instance = this;
	}
	private void Start()
	{
		// Settings always start marked closed; the two settings handlers flip this flag later.
		MainMenuManager.instance.settingsOpen = false;
		
		// A missing pref reads as 0, so the ad-free purchase widgets are hidden only once the pref
		// holds a nonzero value.
		if (PlayerPrefs.GetInt("isAdFreeVersion", 0) == 0)
		{
		}
		else
		{
			buyAdFreeImage.setEnabled(false);
			buyAdFreeButton.setEnabled(false);
		}
		
		
	}
	
	/// <summary>
	/// Guards itweenDelayCredits: it stays true for the whole 36-second roll, even if the credits
	/// window is closed meanwhile.
	/// </summary>
	public bool creditsRolling = false;
	
	
	/// <summary>
	/// Called by name through Invoke 0.3 s after settings close, so renaming it breaks that call.
	/// For music, sound and info it hides both sprites and disables both button states.
	/// </summary>
	public void DisableSettingsButtons()
	{
	
		musicONButton.enabled = false;
		MainMenuManager.instance.guiMusicDown.SetActive(false);
		MainMenuManager.instance.guiMusicUp.SetActive(false);
		musicOFFButton.enabled = false;
		
		MainMenuManager.instance.guiSoundDown.SetActive(false);
		MainMenuManager.instance.guiSoundUp.SetActive(false);
		soundONButton.enabled = false;
		soundOFFButton.enabled = false;
		
		MainMenuManager.instance.guiInfoUp.SetActive(false);
		MainMenuManager.instance.guiInfoDown.SetActive(false);
		infoButton.enabled = false;
		infoButtonOFF.enabled = false;
		
	}
	public static iGUICode_MainMenu getInstance()
	{
		return instance;
	}
	
	/// <summary>
	/// Applies the musicMuted flag already set by the caller. When muted it enables the OFF button,
	/// sets Music volume 0 and saves pref 0. Otherwise it uses volume 0.75 and pref 1.
	/// settingsButton_ClickUp also calls it to reapply the current state when the sidebar opens.
	/// </summary>
	public void ToggleMusicButton()
	{
		
		if (MainMenuManager.instance.musicMuted == true)
		{
			musicONButton.enabled = false;
			musicOFFButton.enabled = true;
			
			AudioController.SetCategoryVolume("Music",0);
			PlayerPrefs.SetInt("Music", 0);
			MainMenuManager.instance.guiMusicDown.SetActive(true);
			MainMenuManager.instance.guiMusicUp.SetActive(false);
			
		}
		else
		{
			musicONButton.enabled = true;
			musicOFFButton.enabled = false;
			
			AudioController.SetCategoryVolume("Music",0.75f);
			PlayerPrefs.SetInt("Music", 1);
			MainMenuManager.instance.guiMusicDown.SetActive(false);
			MainMenuManager.instance.guiMusicUp.SetActive(true);
		}
	}
	
	/// <summary>
	/// Same pattern as ToggleMusicButton, using soundMuted, the SFX category, and volume 1.0 when
	/// unmuted.
	/// </summary>
	public void ToggleSoundButton()
	{
		
		if (MainMenuManager.instance.soundMuted == true)
		{
			soundONButton.enabled = false;
			soundOFFButton.enabled = true;
			
			AudioController.SetCategoryVolume("SFX",0);
			PlayerPrefs.SetInt("SFX", 0);
			MainMenuManager.instance.guiSoundDown.SetActive(true);
			MainMenuManager.instance.guiSoundUp.SetActive(false);
		}
		else
		{
			soundONButton.enabled = true;
			soundOFFButton.enabled = false;
			AudioController.SetCategoryVolume("SFX",1.0f);
			PlayerPrefs.SetInt("SFX", 1);
			MainMenuManager.instance.guiSoundDown.SetActive(false);
			MainMenuManager.instance.guiSoundUp.SetActive(true);
		}
	}
	
	/// <summary>
	/// Unlike music and sound, there is no flag here: info is always reset to its up state.
	/// </summary>
	public void ToggleOtherSettingsButton()
	{
	
			infoButton.enabled = true;
			infoButtonOFF.enabled = false;
			
			MainMenuManager.instance.guiInfoUp.SetActive(true);
			MainMenuManager.instance.guiInfoDown.SetActive(false);
	}
	public void playButton_ClickUp(iGUIButton caller)
	{
		// Both buttons are disabled before the 1.5 s delay so the menu can't be reopened or play
		// pressed again mid-transition.
		settingsButton.setEnabled(false);
		playButton.setEnabled(false);
	StartCoroutine(DelayPlay());
	
	}
	
	
	
	
	/// <summary>
	/// Plays the break sound and sets animator Cycle to 2, then waits 1.5 s before leaving.
	/// StandaloneComic 0 marks the comic as part of play, where readComicButton_ClickUp writes 1.
	/// </summary>
	IEnumerator DelayPlay()
	{
		AudioController.Play("BlockBreak");
		MainMenuManager.instance.qublerHoldingAnimator.SetInteger("Cycle",2);
		yield return new WaitForSeconds(1.5f);
		PlayerPrefs.SetInt("StandaloneComic", 0);
		
		AudioController.Play("ButtonPressForward");
		// FirstGame defaults to 1, so with no saved pref the Comic scene loads. Any other stored
		// value hands off through SceneManager.instance.sceneNum = 2.
		if (PlayerPrefs.GetInt("FirstGame", 1).Equals(1))
		{
			Application.LoadLevel("Comic");
		}
		else
		{
			SceneManager.instance.sceneNum = 2;
		}
		
	}


	
	/// <summary>
	/// Pressing the ON button mutes. The flag must be set before the toggle because
	/// ToggleMusicButton reads it.
	/// </summary>
	public void musicONButton_ClickUp(iGUIButton caller)
	{
		MainMenuManager.instance.musicMuted = true;
		ToggleMusicButton();
	}
	/// <summary>
	/// Press feedback only: swaps sprites on button down, while ClickUp applies the actual state.
	/// </summary>
	public void musicONButton_ClickDown(iGUIButton caller)
	{
		MainMenuManager.instance.guiMusicDown.SetActive(true);
		MainMenuManager.instance.guiMusicUp.SetActive(false);
	}
	public void musicOFFButton_ClickUp(iGUIButton caller)
	{
		MainMenuManager.instance.musicMuted = false;
		ToggleMusicButton();
	}
	
	
	
	
	public void soundONButton_ClickDown(iGUIButton caller)
	{
		MainMenuManager.instance.guiSoundDown.SetActive(true);
		MainMenuManager.instance.guiSoundUp.SetActive(false);
	}
	/// <summary>
	/// Pressing the ON button mutes sound. As with music, the flag is set before ToggleSoundButton
	/// reads it.
	/// </summary>
	public void soundONButton_ClickUp(iGUIButton caller)
	{
		MainMenuManager.instance.soundMuted = true;
		ToggleSoundButton();
	}
	public void soundOFFButton_ClickUp(iGUIButton caller)
	{
		MainMenuManager.instance.soundMuted = false;
		ToggleSoundButton();
	}
	
	
	
	
	public void infoButton_ClickDown(iGUIButton caller)
	{
		MainMenuManager.instance.guiInfoUp.SetActive(false);
		MainMenuManager.instance.guiInfoDown.SetActive(true);
	}
	/// <summary>
	/// Opens the credits window and starts the roll; a roll already in progress is not restarted.
	/// </summary>
	public void infoButton_ClickUp(iGUIButton caller)
	{
		infoButton.enabled = false;
		infoButtonOFF.enabled = true;
		
		MainMenuManager.instance.guiInfoUp.SetActive(false);
		MainMenuManager.instance.guiInfoDown.SetActive(true);
		
		creditsWindow.setEnabled(true);
		StartCoroutine(itweenDelayCredits());
	}
	/// <summary>
	/// Hides the credits but leaves any running roll coroutine alone; that roll snaps back when its
	/// 36 s end.
	/// </summary>
	public void infoButtonOFF_ClickUp(iGUIButton caller)
	{
		infoButton.enabled = true;
		infoButtonOFF.enabled = false;
		
		MainMenuManager.instance.guiInfoUp.SetActive(true);
		MainMenuManager.instance.guiInfoDown.SetActive(false);
		
		creditsWindow.setEnabled(false);
		
	}
	
	/// <summary>
	/// Scrolls creditsCont upward by a full screen height, waits 36 s, then snaps it back to y = -6
	/// with near-zero times. The guard keeps overlapping rolls from fighting over the container.
	/// </summary>
	private IEnumerator itweenDelayCredits()
	{
		if (!creditsRolling)
		{
		creditsRolling = true;
		creditsCont.moveTo(new Rect(0, -Screen.height, 0.97f, 1.08f), 1f, 35, iTweeniGUI.EaseType.linear);
		yield return new WaitForSeconds(36f);
		creditsCont.moveTo(new Rect(0, -6, 0.97f, 1.08f), 0.01f, 0.01f, iTweeniGUI.EaseType.linear);
		creditsRolling = false;
		}
	}


	/// <summary>
	/// Disables the open button at once, reapplies the saved music, sound and info states, and
	/// slides the side bar to x = -4.6 over 1.5 s. DelayButton re-enables the close button 0.5 s
	/// later.
	/// </summary>
	public void settingsButton_ClickUp(iGUIButton caller)
	{
		AudioController.Play("unlock");
		MainMenuManager.instance.settingsOpen = true;
		MainMenuManager.instance.settingsButton.enabled = false;
		ToggleMusicButton();
		ToggleSoundButton();
		ToggleOtherSettingsButton();
		iTween.MoveTo(MainMenuManager.instance.guiSideBar, iTween.Hash("x", -4.6f, "time", 1.5f, "onupdate", "myUpdateFunction"));
		StartCoroutine(DelayButton(MainMenuManager.instance.settingsButtonDOWN, 0.5f));
	}
	/// <summary>
	/// Mirror of opening: slides the bar back to x = -6.5 and re-enables settingsButton after 0.5
	/// s. The controls are switched off 0.3 s in, through the Invoke.
	/// </summary>
	public void settingsButtonDown_ClickUp(iGUIButton caller)
	{
		Invoke("DisableSettingsButtons", 0.3f);
		AudioController.Play("lock");
		creditsWindow.setEnabled(false);
		MainMenuManager.instance.settingsOpen = false;
		MainMenuManager.instance.settingsButtonDOWN.enabled = false;
		iTween.MoveTo(MainMenuManager.instance.guiSideBar, iTween.Hash("x", -6.5f, "time", 1.5f, "onupdate", "myUpdateFunction"));
		StartCoroutine(DelayButton(MainMenuManager.instance.settingsButton, 0.5f));
		
	}
	/// <summary>
	/// Waits delay, enables button, then waits a further 0.25 s before placing the controls. The
	/// whole move is 1.5 s, so the controls are placed while the bar is still sliding.
	/// </summary>
	public IEnumerator DelayButton(iGUIButton button, float delay)
	{
		
		
		yield return new WaitForSeconds(delay);
		button.enabled = true;
		
		yield return new WaitForSeconds(0.25f);
		// Viewport y runs from the bottom, so it is flipped before setPosition. An anchor at
		// viewport (0.3, 0.2) is placed at (0.3, 0.8).
		Vector2 musicPos = Camera.main.WorldToViewportPoint(MainMenuManager.instance.guiLocMusic.position).XY(); 
		MainMenuManager.instance.musicMuteButton.setPosition(new Vector2( musicPos.x, 1f - musicPos.y));
		MainMenuManager.instance.musicMuteButtonOFF.setPosition(new Vector2( musicPos.x, 1f - musicPos.y));

		Vector3 soundPos = Camera.main.WorldToViewportPoint(MainMenuManager.instance.guiLocSound.position).XY();
		MainMenuManager.instance.soundMuteButton.setPosition(new Vector2( soundPos.x, 1f - soundPos.y));
		MainMenuManager.instance.soundMuteButtonOFF.setPosition(new Vector2( soundPos.x, 1f - soundPos.y));

		Vector3 infoPos = Camera.main.WorldToViewportPoint(MainMenuManager.instance.guiLocInfo.position).XY();
		MainMenuManager.instance.infoButton.setPosition(new Vector2( infoPos.x, 1f - infoPos.y));
		MainMenuManager.instance.infoButtonOFF.setPosition(new Vector2( infoPos.x, 1f - infoPos.y));
		
		
	}




	
	public void closeCredits_ClickUp(iGUIButton caller)
	{
		// After 0.5 s this reuses infoButtonOFF_ClickUp, so closing by either control leaves the
		// same state.
		StartCoroutine(InfoCloseDelay());
		
	}
	IEnumerator InfoCloseDelay()
	{
		yield return new WaitForSeconds(0.5f);
		infoButtonOFF_ClickUp(closeCredits);
		
	}
	
	
	/// <summary>
	/// Debug action that writes full progress: 3 unlocked qublers and, for worlds 1 to 3, 30 levels
	/// completed and 90 stars (30 levels times 3 stars).
	/// </summary>
	public void iWinButton_Click(iGUIButton caller)
	{
		
		
		
		
		
		PlayerPrefs.SetInt("UnlockedQublers", 3);
		
		for (int i = 1; i < 4; i++)
		{
			PlayerPrefs.SetInt("LevelsCompleted_" + i, 30);
			
			PlayerPrefs.SetInt("World" + i + "_Stars", 90);
			
			// j runs 0 to 29, producing keys such as "W2_L5_Stars" and "W2_L5_Completed".
			for (int j = 0; j < 30; j++)
			{
				PlayerPrefs.SetInt("W" + i + "_L" + j + "_Stars", 3);
				PlayerPrefs.SetInt("W" + i + "_L" + j + "_Completed", 1);
			}
		}
		
	}
	
	
	public void readComicButton_ClickUp(iGUIButton caller)
	{
		// Flag 1 marks the comic as opened standalone; DelayPlay writes 0 before its own load.
		PlayerPrefs.SetInt("StandaloneComic", 1);
		Application.LoadLevel("Comic");
	}
	public void closeQuitScreen_ClickUp(iGUIButton caller)
	{
		quitWindow.setEnabled(false);
	}
	public void closeGame_ClickUp(iGUIButton caller)
	{
		// Application.Quit has no effect while running in the Unity editor.
		Application.Quit();
		
	}
	public void rateButton_ClickUp(iGUIButton caller)
	{
		// Both rating handlers defer to UniRate's singleton, whose methods are named for acting
		// only when a network is available.
		UniRate.Instance.RateIfNetworkAvailable();
		
	}
	public void ratePrompt_ClickUp(iGUIButton caller)
	{
		UniRate.Instance.PromptIfNetworkAvailable();
		
	}
	public void closeRestore_ClickUp(iGUIButton caller)
	{
		restoreWindow.setEnabled(false);
	}
	
}
