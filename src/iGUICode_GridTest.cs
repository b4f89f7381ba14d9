/*
 * Drives the in-level iGUI overlay for the grid scene. It wires iGUI button callbacks to the
 * settings toggles, the help window, qubler loadout selection and ability use, flag mode, and the
 * end-of-level buttons that write progress to PlayerPrefs before loading another scene. Most
 * shared state lives on the GridManager and GridMouseInput singletons, which this component reads
 * and writes; the component reaches itself through the static instance that Awake sets. Start
 * reads the stored music, SFX and Qbux values and fills the qubler picker, then one second later
 * applies the selected loadout's ability cost through initialLoadoutUpdate. The comet retry
 * buttons price the next attempt from meteorBaseCost and the level, and buyCometLevel_ClickUp
 * charges that price once the confirmation panel is accepted.
 */
using UnityEngine;
using System.Collections;
using iGUI;

public class iGUICode_GridTest : MonoBehaviour
{
	[HideInInspector]
	public iGUILabel readyLabel;

	[HideInInspector]
	public iGUIImage shipBgImage;

	[HideInInspector]
	public iGUIImage image12;

	[HideInInspector]
	public iGUIImage cometBgImage;

	[HideInInspector]
	public iGUIContainer cometReminderCont;

	[HideInInspector]
	public iGUIButton topMeteorButton;

	[HideInInspector]
	public iGUIButton topShopButton;

	[HideInInspector]
	public iGUIImage helpCloseImage;

	[HideInInspector]
	public iGUIImage tickImage;

	[HideInInspector]
	public iGUIButton closeHelp;

	[HideInInspector]
	public iGUIContainer helpWindow;

	[HideInInspector]
	public iGUIImage helpImage;

	[HideInInspector]
	public iGUIImage shopBgImage;

	[HideInInspector]
	public iGUIContainer endLevelCublerCont;

	[HideInInspector]
	public iGUIImage endCubler1;

	[HideInInspector]
	public iGUIImage endCubler2;

	[HideInInspector]
	public iGUIImage endCubler3;

	[HideInInspector]
	public iGUIImage endSadCubler1;

	[HideInInspector]
	public iGUIImage endSadCubler2;

	[HideInInspector]
	public iGUIImage endSadCubler3;

	[HideInInspector]
	public iGUIButton closeShop;

	[HideInInspector]
	public iGUIImage buyImage;

	[HideInInspector]
	public iGUILabel levelProgressionLabel;

	[HideInInspector]
	public iGUIContainer shipCometContainer;

	[HideInInspector]
	public iGUIImage image10;

	[HideInInspector]
	public iGUIImage image9;

	[HideInInspector]
	public iGUIImage qBuxCoin;

	[HideInInspector]
	public iGUILabel quizoLabel;

	[HideInInspector]
	public iGUIImage image8;

	[HideInInspector]
	public iGUIContainer quizoWindow;

	[HideInInspector]
	public iGUIImage image7;

	[HideInInspector]
	public iGUIImage nextLeveImage;

	[HideInInspector]
	public iGUIContainer shipSummaryWindow;

	[HideInInspector]
	public iGUIContainer starContainer;

	[HideInInspector]
	public iGUIImage image5;

	[HideInInspector]
	public iGUIButton cometReplayButton;

	[HideInInspector]
	public iGUIButton buyCometLevel;

	[HideInInspector]
	public iGUILabel useQbuxLabel;

	[HideInInspector]
	public iGUILabel useQbuxLabel2;

	[HideInInspector]
	public iGUIContainer areyousureContainer;

	[HideInInspector]
	public iGUIContainer shopWindow;

	[HideInInspector]
	public iGUILabel timerLabel;

	[HideInInspector]
	public iGUILabel qBilityCost;

	[HideInInspector]
	public iGUIButton flagButton;

	[HideInInspector]
	public iGUILabel worldInfoQubloidLabelSummary;

	[HideInInspector]
	public iGUILabel worldInfoBombLabelSummary;

	[HideInInspector]
	public iGUILabel worldInfoCrystalLabelSummary;

	[HideInInspector]
	public iGUILabel worldInfoQubloidLabel;

	[HideInInspector]
	public iGUILabel worldInfoBombLabel;

	[HideInInspector]
	public iGUILabel worldInfoCrystalLabel;

	[HideInInspector]
	public iGUIImage worldInfoCrystalIamge;

	[HideInInspector]
	public iGUIImage worldInfoQubloidImage;

	[HideInInspector]
	public iGUILabel worldInfoWorldLabel;

	[HideInInspector]
	public iGUIContainer levelInfoStartContainer;

	[HideInInspector]
	public iGUILabel moreStarsLabel;

	[HideInInspector]
	public iGUIImage moreStarsImage;

	[HideInInspector]
	public iGUIButton removeAdsButton;

	[HideInInspector]
	public iGUIImage removeAdsImage;

	[HideInInspector]
	public iGUIImage topGuiStar1;

	[HideInInspector]
	public iGUIImage topGuiStar2;

	[HideInInspector]
	public iGUIImage topGuiStar3;

	[HideInInspector]
	public iGUIImage topGuiStarOFF;

	[HideInInspector]
	public iGUIImage topGuiStarON;

	[HideInInspector]
	public iGUIImage crystal1;

	[HideInInspector]
	public iGUIImage crystal1DS;

	[HideInInspector]
	public iGUIImage sadQubler;

	[HideInInspector]
	public iGUIButton button5;

	[HideInInspector]
	public iGUIImage loadOutImage;

	[HideInInspector]
	public iGUIButton loadOutButton;

	[HideInInspector]
	public iGUIContainer endLevelCont;

	[HideInInspector]
	public iGUIContainer retryCont;

	[HideInInspector]
	public iGUIContainer cometEndLevelCont;

	[HideInInspector]
	public iGUIContainer cometRetryCont;

	[HideInInspector]
	public iGUIImage oreBux;

	[HideInInspector]
	public iGUIImage oreBux2;

	[HideInInspector]
	public iGUIImage oreBux3;

	[HideInInspector]
	public iGUIImage oreMultipler;

	[HideInInspector]
	public iGUIImage oreMultipler2;

	[HideInInspector]
	public iGUIImage oreMultipler3;

	[HideInInspector]
	public iGUIButton loadOutReload;

	[HideInInspector]
	public iGUIContainer container3;

	[HideInInspector]
	public iGUIContainer container1;

	[HideInInspector]
	public iGUIImage image4;

	[HideInInspector]
	public iGUIContainer topMenuContainer;

	[HideInInspector]
	public iGUILabel qbuxLabel;

	[HideInInspector]
	public iGUIImage image3;

	[HideInInspector]
	public iGUIContainer container2;

	[HideInInspector]
	public iGUIButton topMenuButtonClose;

	[HideInInspector]
	public iGUIButton topMenuButton;

	[HideInInspector]
	public iGUIContainer cometLevelSummary;

	[HideInInspector]
	public iGUIContainer levelSummary;

	[HideInInspector]
	public iGUILabel label4;

	[HideInInspector]
	public iGUILabel label3;

	[HideInInspector]
	public iGUILabel label2;

	[HideInInspector]
	public iGUILabel label1;

	[HideInInspector]
	public iGUIButton shipButton;

	[HideInInspector]
	public iGUIButton underwordlButton;

	[HideInInspector]
	public iGUIButton button6;

	[HideInInspector]
	public iGUIButton button4;

	[HideInInspector]
	public iGUIButton button3;

	[HideInInspector]
	public iGUIButton button2;

	[HideInInspector]
	public iGUIButton resetButton;

	[HideInInspector]
	public iGUIButton helpButton;

	[HideInInspector]
	public iGUIButton helpButtonOFF;

	[HideInInspector]
	public iGUIButton backButton;

	[HideInInspector]
	public iGUIButton shopButton;

	[HideInInspector]
	public iGUIButton shopButtonOFF;

	[HideInInspector]
	public iGUIButton button1;

	[HideInInspector]
	public iGUIButton button9;

	[HideInInspector]
	public iGUIImage image2;

	[HideInInspector]
	public iGUIImage loadout1Image;

	[HideInInspector]
	public iGUIButton loadout1Button;

	[HideInInspector]
	public iGUIContainer settingsCont;

	[HideInInspector]
	public iGUIImage image1;

	[HideInInspector]
	public iGUILabel shipsummary_levelInfo;

	[HideInInspector]
	public iGUILabel failsummary_levelInfo;

	[HideInInspector]
	public iGUILabel summary_levelInfo;

	[HideInInspector]
	public iGUILabel cometsummary_levelInfo;

	[HideInInspector]
	public iGUILabel oreInfo;

	[HideInInspector]
	public iGUIImage star1;

	[HideInInspector]
	public iGUIImage star2;

	[HideInInspector]
	public iGUIImage star3;

	[HideInInspector]
	public iGUIButton replayButton;

	[HideInInspector]
	public iGUIButton goBack;

	[HideInInspector]
	public iGUIButton playNext;

	[HideInInspector]
	public iGUIButton playNextComet;

	[HideInInspector]
	public iGUIButton closeRetryScreen;

	[HideInInspector]
	public iGUIButton Loadout1Button;

	[HideInInspector]
	public iGUIContainer qublerContainer;

	[HideInInspector]
	public iGUILabel qublerName;

	[HideInInspector]
	public iGUILabel qublerPower;

	[HideInInspector]
	public iGUIButton q1Button;

	[HideInInspector]
	public iGUIButton q2Button;

	[HideInInspector]
	public iGUIButton q3Button;

	[HideInInspector]
	public iGUIButton q4Button;

	[HideInInspector]
	public iGUIImage q1Image;

	[HideInInspector]
	public iGUIImage q2Image;

	[HideInInspector]
	public iGUIImage q3Image;

	[HideInInspector]
	public iGUIImage q4Image;

	[HideInInspector]
	public iGUIContainer levelSummaryFail;

	/// <summary>
	/// Last selection passed to either updateLoadout overload; 1 to 4 pick a qubler, and any other
	/// value falls back to the slot 1 picture and labels.
	/// </summary>
	public int selectedLoadout;

	/// <summary>
	/// True while flag mode is on; flagButton_ClickUp flips it on each press and switches
	/// GridMouseInput between flag and Normal taps to match.
	/// </summary>
	public bool toogleFlag;

	/// <summary>
	/// True while an ability is armed by loadout1Button_ClickUp or loadOutReload_ClickUp; the next
	/// loadout press disarms it and returns taps to Normal.
	/// </summary>
	public bool toogleLoadout;

	public GameObject qublerAbObject;

	/// <summary>
	/// Receives the AbilityState integer: 6 when slot 1 is armed, 3 when an ability is recharged.
	/// </summary>
	public Animator qublerAbAnimator;

	/// <summary>
	/// Set in Start from the generated Level; while it is true shipButton_ClickUp can still close
	/// the retry window but never opens it.
	/// </summary>
	public bool levelIsTutorial;

	public Texture2D[] multiplers;

	/// <summary>
	/// Chooses the CometLevel that buyCometLevel_ClickUp stores after payment: true replays the
	/// current level (level - 1), false advances (level). The replay, next and ship buttons set it,
	/// and closing the retry window clears it.
	/// </summary>
	bool chacheComet;
	public iGUIRoot root1;

	/// <summary>
	/// Assigned in Awake, so getInstance returns null before any Awake has run and the most
	/// recently awakened component after.
	/// </summary>
	static iGUICode_GridTest instance;

	public int cometProgressionFontSize;

	/// <summary>
	/// Price of the next comet attempt is base + level * base * 0.25; at level 4 that is 250 + 4 *
	/// 62.5 = 500 QBux.
	/// </summary>
	public float meteorBaseCost;

	/// <summary>
	/// Looked up once in Awake by searching the scene; it stays null if no GridSpawn exists.
	/// </summary>
	public GridSpawn gSpawn;

	/// <summary>
	/// Sets the static instance here rather than in Start, so other components that call
	/// getInstance from their own Start already find it.
	/// </summary>
	void Awake()
	{
		instance = this;

		gSpawn = FindObjectOfType(typeof(GridSpawn)) as GridSpawn;

		//This commands the fonts to be re-sized automatically.
		//It may look little different due to the DPI or antialiasing settings of the computer,
		//but all the elements must be automatically re-arranged correctly.
		iGUIRoot.setDynamicFontResizing(true);
	}

	public static iGUICode_GridTest getInstance()
	{
		return instance;
	}

	/// <summary>
	/// Order matters: unlockedQublers is read from PlayerPrefs before SetLoadout uses it to choose
	/// the picker images.
	/// </summary>
	void Start()
	{

		// Fixed here, replacing any Inspector value before a price is ever computed.
		meteorBaseCost = 250.0f;


		// Stores the label's designed font size. cometProgressionEffect shrinks from it and
		// cometProFontTweenBack springs back to it.
		cometProgressionFontSize = getInstance().levelProgressionLabel.style.fontSize;



		// Defaults to one unlocked qubler when the key has never been written.
		GridManager.instance.unlockedQublers = PlayerPrefs.GetInt("UnlockedQublers", 1);

		// Only IsTutorial is taken from the generated level.
		Level level = LevelGenerator.GetLevel(GridManager.instance.world, GridManager.instance.level);

		if (level.IsTutorial)
		{
			levelIsTutorial = true;
		}

		getInstance().levelSummary.enabled = false;

		GridManager.instance.settingsOpen = false;

		// A missing key counts as on (default 1), and any stored value other than 1 marks it
		// muted. Only the flags are set here; the category volumes are applied when
		// ToggleMusicButton and ToggleSoundButton run, which button1_ClickUp calls when settings
		// open.
		if (PlayerPrefs.GetInt("Music", 1).Equals(1))
		{
			GridManager.instance.musicMuted = false;
		}
		else
		{
			GridManager.instance.musicMuted = true;

		}



		if (PlayerPrefs.GetInt("SFX", 1).Equals(1))
		{
			GridManager.instance.soundMuted = false;
		}
		else
		{
			GridManager.instance.soundMuted = true;

		}

		// Qbux is read with the default 0, so a key that was never written shows "Q 0".
		qbuxLabel.label.text = "Q " + PlayerPrefs.GetInt("Qbux").ToString();

		SetLoadout();

		// After one second, updateLoadout(int) writes qublerAbilityCost and the cost text for the
		// stored selection.
		Invoke("initialLoadoutUpdate", 1.0f);

		// Hides the banner five seconds after Start; in world 20 it is disabled without ever being
		// shown.
		StartCoroutine(InfoScreenCheck());

		// World 20 skips the sliding level info banner.
		if (GridManager.instance.world != 20)
		{
			levelInfoStartContainer.setPositionAndSize(new Rect(Screen.width, 0.25f, 1.0f, 0.1f));

			// Yep. You can really just enable an iGUIElement as easy as that, though you should be using .setVisible() instead.
			levelInfoStartContainer.setEnabled(true);

			// Slide the container from the right side of the screen across to the left side.
			levelInfoStartContainer.moveTo(new Rect(0 - Screen.width, 0.25f, 1.0f, 0.1f), 3.5f, 1.0f, iTweeniGUI.EaseType.easeInOutQuad);
		}
	}

	/// <summary>
	/// Waits five seconds, then disables levelInfoStartContainer.
	/// </summary>
	IEnumerator InfoScreenCheck()
	{
		yield return new WaitForSeconds(5.0f);

		levelInfoStartContainer.setEnabled(false);
	}

	/// <summary>
	/// Hides every control on the settings side bar. button9_ClickUp invokes it 0.3 s after the bar
	/// starts sliding away; ToggleMusicButton, ToggleSoundButton and ToggleOtherSettingsButton show
	/// the controls again when settings reopen.
	/// </summary>
	public void DisableSettingsButtons()
	{
		button6.enabled = false;
		GridManager.instance.guiMusicDown.SetActive(false);
		GridManager.instance.guiMusicUp.SetActive(false);
		button4.enabled = false;
		GridManager.instance.guiSoundDown.SetActive(false);
		GridManager.instance.guiSoundUp.SetActive(false);

		// Sound buttons
		button2.enabled = false;
		button3.enabled = false;
		// Underworld button
		GridManager.instance.guiUnderworldDown.SetActive(false);
		GridManager.instance.guiUnderworldUp.SetActive(false);
		// Back button
		backButton.enabled = false;
		// Help button
		GridManager.instance.guiHelpDown.SetActive(false);
		GridManager.instance.guiHelpUp.SetActive(false);
		// Help button
		helpButton.enabled = false;
	}

	/// <summary>
	/// Applies GridManager.musicMuted rather than flipping it, so callers set the flag first. When
	/// muted, button6 (the unmute control) is shown and button4 hidden, and the reverse when
	/// unmuted. It also sets the Music category volume and stores 0 or 1 under "Music" for Start to
	/// read on the next load.
	/// </summary>
	public void ToggleMusicButton()
	{
		if (GridManager.instance.musicMuted)
		{
			button4.enabled = false;
			button6.enabled = true;

			// Turn the sound off
			AudioController.SetCategoryVolume("Music", 0);
			PlayerPrefs.SetInt("Music", 0);

			GridManager.instance.guiMusicDown.SetActive(true);
			GridManager.instance.guiMusicUp.SetActive(false);
		}
		else
		{
			button4.enabled = true;
			button6.enabled = false;

			// turn the sounds on
			AudioController.SetCategoryVolume("Music", 1);
			PlayerPrefs.SetInt("Music", 1);

			GridManager.instance.guiMusicDown.SetActive(false);
			GridManager.instance.guiMusicUp.SetActive(true);

		}
	}

	/// <summary>
	/// Applies GridManager.soundMuted the same way as ToggleMusicButton: when muted, button3
	/// (unmute) is shown and button2 hidden. It sets the SFX category volume and stores 0 or 1
	/// under "SFX".
	/// </summary>
	public void ToggleSoundButton()
	{

		if (GridManager.instance.soundMuted)
		{
			button2.enabled = false;
			button3.enabled = true;

			// Turn the sound off
			AudioController.SetCategoryVolume("SFX", 0);
			PlayerPrefs.SetInt("SFX", 0);

			GridManager.instance.guiSoundDown.SetActive(true);
			GridManager.instance.guiSoundUp.SetActive(false);
		}
		else
		{
			button2.enabled = true;
			button3.enabled = false;

			// turn the sounds on
			AudioController.SetCategoryVolume("SFX", 1);
			PlayerPrefs.SetInt("SFX", 1);

			GridManager.instance.guiSoundDown.SetActive(false);
			GridManager.instance.guiSoundUp.SetActive(true);

		}
	}

	/// <summary>
	/// Shows the back and help buttons in their released state; it is called when settings open.
	/// </summary>
	public void ToggleOtherSettingsButton()
	{
		backButton.enabled = true;
		GridManager.instance.guiUnderworldDown.SetActive(false);
		GridManager.instance.guiUnderworldUp.SetActive(true);

		helpButton.enabled = true;
		GridManager.instance.guiHelpDown.SetActive(false);
		GridManager.instance.guiHelpUp.SetActive(true);
	}

	/// <summary>
	/// button4 is the music mute control: set the flag, then ToggleMusicButton swaps in button6 and
	/// silences the category.
	/// </summary>
	public void button4_ClickUp(iGUIButton caller)
	{
		//This method is called every time the "caller" gets clicked.

		GridManager.instance.musicMuted = true;
		ToggleMusicButton();


	}

	/// <summary>
	/// Shows the pressed art while the button is held; on release the ClickUp handler sets the
	/// final art.
	/// </summary>
	public void button4_ClickDown(iGUIButton caller)
	{
		//This method is called every time the "caller" gets pressed down.
		GridManager.instance.guiMusicDown.SetActive(true);
		GridManager.instance.guiMusicUp.SetActive(false);
	}

	/// <summary>
	/// button6 is the music unmute control; clearing the flag makes ToggleMusicButton restore
	/// volume 1 and show button4.
	/// </summary>
	public void button6_ClickUp(iGUIButton caller)
	{
		//This method is called every time the "caller" gets clicked.
		GridManager.instance.musicMuted = false;

		ToggleMusicButton();
	}

	/// <summary>
	/// button2 mutes sound effects; ToggleSoundButton then shows button3.
	/// </summary>
	public void button2_ClickUp(iGUIButton caller)
	{
		//This method is called every time the "caller" gets clicked.
		GridManager.instance.soundMuted = true;
		ToggleSoundButton();


	}

	/// <summary>
	/// Shows pressed art while held, like button4_ClickDown.
	/// </summary>
	public void button2_ClickDown(iGUIButton caller)
	{
		//This method is called every time the "caller" gets pressed down.
		GridManager.instance.guiSoundDown.SetActive(true);
		GridManager.instance.guiSoundUp.SetActive(false);
	}

	/// <summary>
	/// button3 unmutes sound effects; ToggleSoundButton then shows button2.
	/// </summary>
	public void button3_ClickUp(iGUIButton caller)
	{
		//This method is called every time the "caller" gets clicked.
		GridManager.instance.soundMuted = false;
		ToggleSoundButton();
	}

	/// <summary>
	/// Opens the settings side bar. settingsButton is disabled at once, and DelayButton re-enables
	/// settingsButtonDOWN after 0.5 s and then places the side-bar buttons. The side-bar controls
	/// are refreshed from the current mute flags before the slide starts.
	/// </summary>
	public void button1_ClickUp(iGUIButton caller)
	{
		//This method is called every time the "caller" gets clicked.
		AudioController.Play("unlock");
		GridManager.instance.settingsOpen = true;

		GridManager.instance.settingsButton.enabled = false;
		ToggleMusicButton();
		ToggleSoundButton();
		ToggleOtherSettingsButton();
		iTween.MoveTo(GridManager.instance.guiSideBar, iTween.Hash("x", -1.1f, "time", 1.5f, "onupdate", "myUpdateFunction"));
		StartCoroutine(DelayButton(GridManager.instance.settingsButtonDOWN, 0.5f));

		// Unblocks menu input while settings are open; button9_ClickUp sets it back to true when
		// they close.
		GridMouseInput.toggleMenuBlockInput = false;
	}

	/// <summary>
	/// Closes the settings side bar, mirroring button1_ClickUp. The help window is shut first
	/// through helpButtonOFF_ClickUp, and the caller passed there is not read.
	/// </summary>
	public void button9_ClickUp(iGUIButton caller)
	{
		//This method is called every time the "caller" gets clicked.
		Invoke("DisableSettingsButtons", 0.3f);
		AudioController.Play("lock");

		helpButtonOFF_ClickUp(shipButton);


		GridManager.instance.settingsOpen = false;

		GridManager.instance.settingsButtonDOWN.enabled = false;
		iTween.MoveTo(GridManager.instance.guiSideBar, iTween.Hash("x", -3f, "time", 1.5f, "onupdate", "myUpdateFunction"));
		StartCoroutine(DelayButton(GridManager.instance.settingsButton, 0.5f));

		GridMouseInput.toggleMenuBlockInput = true;
	}



	/// <summary>
	/// Re-enables the given button after the delay, then 0.7 s later puts the iGUI buttons over
	/// their world-space anchor transforms. Viewport y counts from the bottom and these positions
	/// are set as 1 - y; for example, an anchor at viewport (0.1, 0.8) places its button at (0.1,
	/// 0.2).
	/// </summary>
	public IEnumerator DelayButton(iGUIButton button, float delay)
	{
		yield return new WaitForSeconds(delay);
		button.enabled = true;

		yield return new WaitForSeconds(0.7f);

		Vector2 musicPos = (Camera.main.WorldToViewportPoint(GridManager.instance.guiLocMusic.position)).XY();
		GridManager.instance.musicMuteButton.setPosition(new Vector2(musicPos.x, 1 - musicPos.y));
		GridManager.instance.musicMuteButtonOFF.setPosition(new Vector2(musicPos.x, 1 - musicPos.y));

		Vector3 soundPos = (Camera.main.WorldToViewportPoint(GridManager.instance.guiLocSound.position)).XY();
		GridManager.instance.soundMuteButton.setPosition(new Vector2(soundPos.x, 1 - soundPos.y));
		GridManager.instance.soundMuteButtonOFF.setPosition(new Vector2(soundPos.x, 1 - soundPos.y));

		Vector3 helpPos = (Camera.main.WorldToViewportPoint(GridManager.instance.guiLocHelp.position)).XY();
		helpButton.setPosition(new Vector2(helpPos.x, 1 - helpPos.y));
		helpButtonOFF.setPosition(new Vector2(helpPos.x, 1 - helpPos.y));

		Vector3 underworldPos = (Camera.main.WorldToViewportPoint(GridManager.instance.guiLocUnderworld.position)).XY();
		GridManager.instance.backButton.setPosition(new Vector2(underworldPos.x, 1 - underworldPos.y));

		Vector2 shopPos = (Camera.main.WorldToViewportPoint(GridManager.instance.guiLocShop.position)).XY();
		shopButton.setPosition(new Vector2(shopPos.x, 1 - shopPos.y));
		shopButtonOFF.setPosition(new Vector2(shopPos.x, 1 - shopPos.y));

	}

	/// <summary>
	/// Defers the scene change by 0.5 s through playDelayed.
	/// </summary>
	public void playNext_ClickUp(iGUIButton caller)
	{
		StartCoroutine(playDelayed());
	}

	/// <summary>
	/// On the world's final level it loads the Comic scene until "Comic" + world is set, and
	/// LoadSceneUW after that. On any other level it stores Level + 1, LevelReplay 0 and LoadScene
	/// 3 for LoadSceneUW to read, so the next level starts.
	/// </summary>
	IEnumerator playDelayed()
	{
		yield return new WaitForSeconds(0.5f);

		int worldsUnlocked = PlayerPrefs.GetInt("WorldsUnlocked", 0);
		Debug.Log(worldsUnlocked);

		// A level equal to GetLevelCount for the world is treated as the world's final level.
		if (GridManager.instance.level == LevelGenerator.GetLevelCount(GridManager.instance.world))
		{
			if (PlayerPrefs.GetInt("Comic" + GridManager.instance.world, 0).Equals(0))
			{
				Application.LoadLevel("Comic");
			}
			else
			{
				Application.LoadLevel("LoadSceneUW");
			}
		}
		else
		{
			PlayerPrefs.SetInt("ResetUnderworld", 0);
			PlayerPrefs.SetInt("Level", GridManager.instance.level + 1);

			PlayerPrefs.SetFloat("AdTimer", GridManager.instance.timerSinceLastAd);

			PlayerPrefs.SetInt("LevelReplay", 0);

			// Level complete undwerworld load
			PlayerPrefs.SetInt("LoadScene", 3);

			Application.LoadLevel("LoadSceneUW");
		}

	}

	/// <summary>
	/// While meteorTimer is positive the next attempt costs QBux, so this opens the confirmation
	/// panel with the price and clears chacheComet so that a purchase advances. For example, level
	/// 2 costs 250 + 2 * 62.5 = 375. With the timer at zero or below it saves through DataMaster
	/// and reloads GridTest at once with CometLevel = level.
	/// </summary>
	public void playNextComet_ClickUp(iGUIButton caller)
	{

		// if the timer is not zero, check if the player can spend qbux
		if (GridManager.instance.meteorTimer > 0)
		{
			//check cost
			float qBux = meteorBaseCost + (GridManager.instance.level * (meteorBaseCost * 0.25f));
			int roundedQbux = Mathf.RoundToInt(qBux);

			useQbuxLabel.label.text = "Spend " + roundedQbux.ToString() + " QBux to unlock next attempt?";

			chacheComet = false;

			getInstance().areyousureContainer.enabled = true;

			getInstance().areyousureContainer.moveTo(new Rect(0.5f, 1.5f, 0.8f, 0.61f), 0.5f, iTweeniGUI.EaseType.easeOutQuint);
		}
		else
		{
			DataMaster.instance.SaveDate();
			PlayerPrefs.SetInt("CometLevel", GridManager.instance.level);
			//reload the scene
			Application.LoadLevel("GridTest");
		}
	}

	/// <summary>
	/// Same pricing and panel as playNextComet_ClickUp, but sets chacheComet so that a purchase
	/// replays. The free path stores level - 1, which is the same replay offset replayButtonDelayed
	/// uses.
	/// </summary>
	public void cometReplayButton_ClickUp(iGUIButton caller)
	{
		if (GridManager.instance.meteorTimer > 0)
		{
			//check cost
			float qBux = meteorBaseCost + (GridManager.instance.level * (meteorBaseCost * 0.25f));
			int roundedQbux = Mathf.RoundToInt(qBux);

			useQbuxLabel.label.text = "Spend " + roundedQbux.ToString() + " QBux to unlock next attempt?";
			getInstance().areyousureContainer.enabled = true;
			chacheComet = true;

			getInstance().areyousureContainer.moveTo(new Rect(0.5f, 1.5f, 0.8f, 0.61f), 0.5f, iTweeniGUI.EaseType.easeOutQuint);
		}
		else
		{
			DataMaster.instance.SaveDate();
			PlayerPrefs.SetInt("CometLevel", GridManager.instance.level - 1);
			//reload the scene
			Application.LoadLevel("GridTest");
		}
	}

	/// <summary>
	/// Recomputes the price instead of reading the label text. If currentQBux is short, nothing
	/// happens and the panel stays open. On success it deducts and persists Qbux, zeroes
	/// meteorTimer, hides the timer and saves through DataMaster, then reloads GridTest with the
	/// CometLevel that chacheComet selects.
	/// </summary>
	public void buyCometLevel_ClickUp(iGUIButton caller)
	{
		float qBux = meteorBaseCost + (GridManager.instance.level * (meteorBaseCost * 0.25f));

		if (GridManager.instance.currentQBux >= Mathf.RoundToInt(qBux))
		{
			GridManager.instance.currentQBux -= Mathf.RoundToInt(qBux);
			PlayerPrefs.SetInt("Qbux", GridManager.instance.currentQBux);
			GridManager.instance.meteorTimer = 0;
			GridManager.instance.showMeteorTimer = false;

			//close the window
			getInstance().areyousureContainer.moveTo(new Rect(0.5f, 0.8f, 0.8f, 0.61f), 0.5f, iTweeniGUI.EaseType.easeOutQuint);
			DataMaster.instance.SaveDate();

			if (chacheComet)
			{
				PlayerPrefs.SetInt("CometLevel", GridManager.instance.level - 1);
				//reload the scene
				Application.LoadLevel("GridTest");
			}
			else
			{
				PlayerPrefs.SetInt("CometLevel", GridManager.instance.level);
				//reload the scene
				Application.LoadLevel("GridTest");
			}
		}
	}

	/// <summary>
	/// Persists Qbux first on every path. Leaving a world's final level with at least one star
	/// records a newly finished world; any other exit stores only AdTimer and ResetUnderworld 0
	/// before LoadSceneUW.
	/// </summary>
	public void goBack_ClickUp(iGUIButton caller)
	{
		//This method is called every time the "caller" gets clicked.
		AudioController.Play("ButtonPressBack");
		int worldsUnlocked = PlayerPrefs.GetInt("WorldsUnlocked", 0);

		PlayerPrefs.SetInt("Qbux", GridManager.instance.currentQBux);

		if (GridManager.instance.level == LevelGenerator.GetLevelCount(GridManager.instance.world) && GridManager.instance.earnedStars > 0)
		{
			PlayerPrefs.SetFloat("AdTimer", GridManager.instance.timerSinceLastAd);

			PlayerPrefs.SetInt("LevelReplay", 0);

			// Runs only when the stored WorldsUnlocked is below this world. For example, world 2
			// with WorldsUnlocked 1 stores 2, unlocks three qublers and equips qubler 3 in slot 1.
			// The Comic plays only while "Comic" + world is 0.
			if (worldsUnlocked < GridManager.instance.world && worldsUnlocked != GridManager.instance.world)
			{
				PlayerPrefs.SetInt("WorldsUnlocked", GridManager.instance.world);
				PlayerPrefs.SetInt("UnlockedQublers", GridManager.instance.world + 1);
				PlayerPrefs.SetInt("QublerLoadout_Slot1", GridManager.instance.world + 1);
				PlayerPrefs.SetInt("PostWorldComplete", 1);
				PlayerPrefs.SetInt("ResetUnderworld", 1);
				PlayerPrefs.SetInt("LoadScene", 2);
				if (PlayerPrefs.GetInt("Comic" + GridManager.instance.world, 0).Equals(0))
				{
					Application.LoadLevel("Comic");
				}
				else
				{
					Application.LoadLevel("LoadSceneUW");
				}
			}
			else
			{
				// Replaying an already-counted final level clears the post-completion and reset
				// flags.
				PlayerPrefs.SetInt("ResetUnderworld", 0);
				PlayerPrefs.SetInt("PostWorldComplete", 0);
				PlayerPrefs.SetInt("LoadScene", 2);

				Application.LoadLevel("LoadSceneUW");
			}
		}
		else
		{
			PlayerPrefs.SetFloat("AdTimer", GridManager.instance.timerSinceLastAd);

			PlayerPrefs.SetInt("ResetUnderworld", 0);
			Application.LoadLevel("LoadSceneUW");
		}
	}

	/// <summary>
	/// Replays the same level: Level is stored unchanged and LevelReplay is set to 1 before
	/// GridTest reloads.
	/// </summary>
	IEnumerator reset()
	{
		yield return new WaitForSeconds(0.5f);

		PlayerPrefs.SetInt("Level", GridManager.instance.level);
		PlayerPrefs.SetFloat("AdTimer", GridManager.instance.timerSinceLastAd);

		PlayerPrefs.SetInt("Qbux", GridManager.instance.currentQBux);

		PlayerPrefs.SetInt("LevelReplay", 1);
		Application.LoadLevel("GridTest");

	}


	/// <summary>
	/// Pressed art for the back button; backToUnderworld leaves the scene on release.
	/// </summary>
	public void backButton_ClickDown(iGUIButton caller)
	{
		GridManager.instance.guiUnderworldDown.SetActive(true);
		GridManager.instance.guiUnderworldUp.SetActive(false);
	}

	public void backButton_ClickUp(iGUIButton caller)
	{
		//This method is called every time the "caller" gets clicked.
		StartCoroutine(backToUnderworld());
	}

	/// <summary>
	/// Shared by backButton and underworldButton. After a 0.5 s delay it stores Qbux and AdTimer,
	/// clears ResetUnderworld and LevelReplay, and loads LoadSceneUW.
	/// </summary>
	IEnumerator backToUnderworld()
	{
		yield return new WaitForSeconds(0.5f);
		PlayerPrefs.SetInt("ResetUnderworld", 0);
		PlayerPrefs.SetFloat("AdTimer", GridManager.instance.timerSinceLastAd);

		PlayerPrefs.SetInt("Qbux", GridManager.instance.currentQBux);

		PlayerPrefs.SetInt("LevelReplay", 0);
		Application.LoadLevel("LoadSceneUW");
	}

	public void replayButton_ClickUp(iGUIButton caller)
	{
		//This method is called every time the "caller" gets clicked.
		StartCoroutine(replayButtonDelayed());
	}

	/// <summary>
	/// Qbux is stored before either branch, so the balance survives whichever way the scene is
	/// left.
	/// </summary>
	IEnumerator replayButtonDelayed()
	{
		yield return new WaitForSeconds(0.5f);

		PlayerPrefs.SetInt("Qbux", GridManager.instance.currentQBux);

		//if comet level and timer !=0, a qbux spending options should appear, its a copy of the above spending option function
		if (GridManager.instance.world == 20 && GridManager.instance.meteorTimer > 0)
		{
			//open container
			shipCometContainer.setEnabled(true);
			// Opens the payment container instead of reloading; no scene change happens on this
			// path.
			shipCometContainer.moveTo(new Rect(0.5f, 1.4f, 0.8f, 0.61f), 0.5f, iTweeniGUI.EaseType.easeOutQuint);

		}
		else
		{

			if (GridManager.instance.world == 20)
			{
				DataMaster.instance.SaveDate();
				// Replays this level: Awake adds one, and a win has already stored the next.
				PlayerPrefs.SetInt("CometLevel", GridManager.instance.level - 1);
			}

			PlayerPrefs.SetFloat("AdTimer", GridManager.instance.timerSinceLastAd);
			// Save the current level being played
			PlayerPrefs.SetInt("LevelReplay", 1);
			//this shoud save my level progression
			Application.LoadLevel("GridTest");
		}
	}

	/// <summary>
	/// Swaps the help button for its OFF twin and opens the help window; helpWindow_Enable unblocks
	/// menu input.
	/// </summary>
	public void helpButton_ClickUp(iGUIButton caller)
	{
		//This method is called every time the "caller" gets clicked.
		helpCloseImage.setEnabled(true);


		helpButton.enabled = false;
		helpButtonOFF.enabled = true;
		GridManager.instance.guiHelpDown.SetActive(true);
		GridManager.instance.guiHelpUp.SetActive(false);

		helpWindow.setEnabled(true);
		tickImage.setEnabled(false);
	}

	/// <summary>
	/// Also called directly by button9_ClickUp, shipButton_ClickUp and closeHelp_ClickUp to force
	/// help shut; the caller argument is not read.
	/// </summary>
	public void helpButtonOFF_ClickUp(iGUIButton caller)
	{
		//This method is called every time the "caller" gets clicked.
		helpCloseImage.setEnabled(true);

		helpButton.enabled = true;
		helpButtonOFF.enabled = false;
		GridManager.instance.guiHelpDown.SetActive(false);
		GridManager.instance.guiHelpUp.SetActive(true);

		helpWindow.setEnabled(false);
		tickImage.setEnabled(false);
	}

	public void closeHelp_ClickUp(iGUIButton caller)
	{
		//This method is called every time the "caller" gets clicked.
		helpButtonOFF_ClickUp(closeHelp);
		tickImage.setEnabled(false);
		helpCloseImage.setEnabled(true);
	}

	/// <summary>
	/// Loads the underworld loader with LoadScene 2 without writing Qbux or AdTimer.
	/// </summary>
	public void topMeteorButton_ClickUp(iGUIButton caller)
	{
		Debug.Log("MEtero load");
		PlayerPrefs.SetInt("LoadScene", 2);

		Application.LoadLevel("LoadSceneUW");
	}

	/// <summary>
	/// Menu input stays unblocked while help is visible.
	/// </summary>
	public void helpWindow_Enable(iGUIContainer caller)
	{
		print("turning on the help window");
		GridMouseInput.toggleMenuBlockInput = false;
	}

	/// <summary>
	/// Re-blocks menu input on close only when settings are not open, because the open side bar
	/// also needs it unblocked.
	/// </summary>
	public void helpWindow_Disable(iGUIContainer caller)
	{
		if (!GridManager.instance.settingsOpen)
		{
			GridMouseInput.toggleMenuBlockInput = true;

		}
	}

	/// <summary>
	/// The first press arms the selected qubler's ability and the second press disarms it. In world
	/// 20, arming needs currentCrystalCurrency to be exactly 2, which matches the "0/2" cost text;
	/// elsewhere currentQBux must reach qublerAbilityCost, which is only compared here and not
	/// taken. On failure the QBux display throbs, a locked sound plays and toogleLoadout stays
	/// false. Selection 4 or any other value arms nothing.
	/// </summary>
	public void loadout1Button_ClickUp(iGUIButton caller)
	{
		if (!toogleLoadout)
		{
			// Reset on every arming press, even when the ability turns out to be unaffordable.
			GridManager.instance.qBilitySleeping = false;
			GridManager.instance.timeSinceLastQBility = 0.0f;
			if (GridManager.instance.loadOutSelection == 1)
			{

				if (GridManager.instance.world == 20)
				{

					if (GridManager.instance.currentCrystalCurrency == 2)
					{
						GridManager.instance.guiQubilityDown.SetActive(true);
						// Only slot 1 plays the ready sound and sets animator state 6; slots 2 and
						// 3 arm without either.
						AudioController.Play("Q" + GridManager.instance.loadOutSelection + "AbilityReady");

						qublerAbAnimator.SetInteger("AbilityState", 6);

						GridMouseInput.Instance.ActivateReveal();


						toogleLoadout = !toogleLoadout;
					}
					else
					{
						GridManager.instance.qBuxNegativeThrob();
						AudioController.Play("buttonLocked2");
					}

				}
				else
				    if (GridManager.instance.currentQBux >= GridManager.instance.qublerAbilityCost)
				{
						GridManager.instance.guiQubilityDown.SetActive(true);
						AudioController.Play("Q" + GridManager.instance.loadOutSelection + "AbilityReady");

						qublerAbAnimator.SetInteger("AbilityState", 6);

						GridMouseInput.Instance.ActivateReveal();


						toogleLoadout = !toogleLoadout;
					}
				else
				{
					GridManager.instance.qBuxNegativeThrob();
					AudioController.Play("buttonLocked2");
				}
			}
	    	else if (GridManager.instance.loadOutSelection == 2)
			{
				if (GridManager.instance.world == 20)
				{
					if (GridManager.instance.currentCrystalCurrency == 2)
					{
						GridManager.instance.guiQubilityDown.SetActive(true);

						// Arms the Eat ability for slot 2.
						GridMouseInput.Instance.ActivateEat();

						toogleLoadout = !toogleLoadout;
					}
					else
					{
						GridManager.instance.qBuxNegativeThrob();
						AudioController.Play("buttonLocked2");
					}

				}
				else
				if (GridManager.instance.currentQBux >= GridManager.instance.qublerAbilityCost)
					{
						GridManager.instance.guiQubilityDown.SetActive(true);

						GridMouseInput.Instance.ActivateEat();

						toogleLoadout = !toogleLoadout;
					}
				else
				{
					GridManager.instance.qBuxNegativeThrob();
					AudioController.Play("buttonLocked2");
				}
			}
			else if (GridManager.instance.loadOutSelection == 3)
			{
				if (GridManager.instance.world == 20)
				{
					if (GridManager.instance.currentCrystalCurrency == 2)
					{
						GridManager.instance.guiQubilityDown.SetActive(true);
						// Arms the Sonar ability for slot 3.
						GridMouseInput.Instance.ActivateSona();

						toogleLoadout = !toogleLoadout;
					}
					else
					{
						GridManager.instance.qBuxNegativeThrob();
						AudioController.Play("buttonLocked2");
					}
				}
				else
				if (GridManager.instance.currentQBux >= GridManager.instance.qublerAbilityCost)
				{
					GridManager.instance.guiQubilityDown.SetActive(true);
					GridMouseInput.Instance.ActivateSona();

					toogleLoadout = !toogleLoadout;
				}
				else
				{
						GridManager.instance.qBuxNegativeThrob();
						AudioController.Play("buttonLocked2");
				}


			}
		}
		else
		{
			// Stpo the ready sounf
			if (AudioController.IsPlaying("Q" + GridManager.instance.loadOutSelection + "AbilityReady"))
			{
				AudioController.Stop("Q" + GridManager.instance.loadOutSelection + "AbilityReady");
			}

			GridManager.instance.guiQubilityDown.SetActive(false);

			// Returning the tap type to Normal is what cancels the armed ability in
			// GridMouseInput.
			GridMouseInput.Instance.Tap = GridMouseInput.TapTypes.Normal;
			toogleLoadout = !toogleLoadout;
		}
	}

	/// <summary>
	/// Recharges a used ability for 200 QBux.
	/// </summary>
	public void loadOutReload_ClickUp(iGUIButton caller)
	{
		// Unlike arming, this takes 200 QBux immediately, clears QublerSkillUsed and arms the
		// selected ability in one step, without the world 20 crystal check. toogleLoadout is
		// flipped rather than set, so the result depends on its previous value.
		if (GridManager.instance.currentQBux >= 200)
		{
			// Play the animation
			qublerAbAnimator.SetInteger("AbilityState", 3);

			GridManager.instance.currentQBux -= 200;
			GridMouseInput.Instance.QublerSkillUsed = false;

			if (GridManager.instance.loadOutSelection == 1)
			{
				GridMouseInput.Instance.ActivateReveal();
				toogleLoadout = !toogleLoadout;
			}
			else if (GridManager.instance.loadOutSelection == 2)
			{
				GridMouseInput.Instance.ActivateEat();
				toogleLoadout = !toogleLoadout;
			}
			else if (GridManager.instance.loadOutSelection == 3)
			{
				GridMouseInput.Instance.ActivateSona();
				toogleLoadout = !toogleLoadout;
			}

			// The reload button is hidden after one successful recharge.
			loadOutReload.setEnabled(false);
			AudioController.Play("confirm");
		}
		else
		{
			AudioController.Play("cancel");
		}
	}


	/// <summary>
	/// Toggles the retry window. Closing it restores the loadout display, re-blocks grid input and
	/// clears chacheComet. Opening it (outside tutorials, and only while levelSummary is hidden)
	/// fills useQbuxLabel2 with the price, closes help, unblocks input, sets chacheComet so that a
	/// purchase replays, and starts GridManager.displayStars.
	/// </summary>
	public void shipButton_ClickUp(iGUIButton caller)
	{
		//This method is called every time the "caller" gets clicked.
		if (shipSummaryWindow.enabled)
		{
			GridManager.instance.guiReplayDown.SetActive(false);
			updateLoadout(GridManager.instance.loadOutSelection, true);

			GridMouseInput.toggleBlockInput = true;
			shipSummaryWindow.setEnabled(false);
			chacheComet = false;

		}
		else if (!levelIsTutorial)
		{

			float qBux = meteorBaseCost + (GridManager.instance.level * (meteorBaseCost * 0.25f));
			int roundedQbux = Mathf.RoundToInt(qBux);

			useQbuxLabel2.label.text = "Spend " + roundedQbux.ToString() + "QBux to unlock next attempt?";

			AudioController.Play("ButtonPressForward");
			// Only open the panel if the actual mission summary isn't enabled
			if (!levelSummary.enabled)
			{
				GridManager.instance.guiReplayDown.SetActive(true);

				GridMouseInput.toggleBlockInput = false;

				shipSummaryWindow.setEnabled(true);

				helpButtonOFF_ClickUp(shipButton);

				chacheComet = true;

				StartCoroutine(GridManager.instance.displayStars());
			}
			else
			{
				GridManager.instance.guiReplayDown.SetActive(false);
				updateLoadout(GridManager.instance.loadOutSelection, true);

				GridMouseInput.toggleBlockInput = true;
				shipSummaryWindow.setEnabled(false);

				chacheComet = false;

			}
		}
	}

	/// <summary>
	/// Closes both the retry window and the comet payment container, and resets the state that
	/// shipButton_ClickUp set when it opened them.
	/// </summary>
	public void closeRetryScreen_ClickUp(iGUIButton caller)
	{
		GridManager.instance.guiReplayDown.SetActive(false);
		chacheComet = false;

		AudioController.Play("ButtonPressBack");
		GridMouseInput.toggleBlockInput = true;
		updateLoadout(GridManager.instance.loadOutSelection, true);
		shipSummaryWindow.setEnabled(false);
		//close container
		shipCometContainer.moveTo(new Rect(0.5f, 0.8f, 0.8f, 0.61f), 0.5f, iTweeniGUI.EaseType.easeOutQuint);

	}

	/// <summary>
	/// Toggles the qubler picker with setEnabled.
	/// </summary>
	public void loadOutButton_ClickUp(iGUIButton caller)
	{
		if (!qublerContainer.enabled)
		{
			qublerContainer.setEnabled(true);
		}
		else
		{
			qublerContainer.setEnabled(false);
		}
	}

	/// <summary>
	/// Toggles the qubler picker through the enabled field.
	/// </summary>
	public void Loadout1Button_ClickUp(iGUIButton caller)
	{
		if (!qublerContainer.enabled)
		{
			qublerContainer.enabled = true;
		}
		else
		{
			qublerContainer.enabled = false;
		}
	}

	/// <summary>
	/// Slot 1 needs no unlock. The choice is stored under QublerLoadout_Slot1; updateLoadout(...,
	/// true) changes only the picture and labels, so qublerAbilityCost keeps its value until the
	/// next scene load.
	/// </summary>
	public void q1Button_ClickUp(iGUIButton caller)
	{
		loadOutButton.enabled = true;
		updateLoadout(1, true);
		PlayerPrefs.SetInt("QublerLoadout_Slot1", 1);
		qublerContainer.enabled = false;
	}

	public void q2Button_ClickUp(iGUIButton caller)
	{
		// Needs at least two unlocked qublers; otherwise the press does nothing and the picker
		// stays open.
		if (GridManager.instance.unlockedQublers > 1)
		{
			loadOutButton.enabled = true;
			updateLoadout(2, true);
			PlayerPrefs.SetInt("QublerLoadout_Slot1", 2);
			qublerContainer.enabled = false;
		}
	}

	public void q3Button_ClickUp(iGUIButton caller)
	{
		// Needs at least three unlocked qublers.
		if (GridManager.instance.unlockedQublers > 2)
		{
			loadOutButton.enabled = true;
			updateLoadout(3, true);
			PlayerPrefs.SetInt("QublerLoadout_Slot1", 3);
			qublerContainer.enabled = false;
		}
	}

	public void q4Button_ClickUp(iGUIButton caller)
	{

		// Needs at least four unlocked qublers.
		if (GridManager.instance.unlockedQublers > 3)
		{
			Loadout1Button.enabled = true;
			updateLoadout(4, true);
			PlayerPrefs.SetInt("QublerLoadout_Slot1", 4);
			qublerContainer.enabled = false;
		}
	}


	/// <summary>
	/// Called through Invoke from Start. It sets the ability cost for the level's start.
	/// </summary>
	public void initialLoadoutUpdate()
	{
		// Uses the one-argument overload, the only one that sets qublerAbilityCost and the cost
		// text.
		updateLoadout(GridManager.instance.loadOutSelection);

	}


	/// <summary>
	/// Display-only overload; ingame is never read. It sets the loadout picture and both labels and
	/// leaves qublerAbilityCost alone. Selections 1, 2 and 3 use loadouts[3], [4] and [5].
	/// </summary>
	public void updateLoadout(int slection, bool ingame)
	{
		selectedLoadout = slection;

		if (slection.Equals(1))
		{

			loadout1Image.image = GridManager.instance.loadouts[3];

			qublerName.label.text = "Quola";
			qublerPower.label.text = "X-Ray";

		}
		else if (slection.Equals(2))
		{
			loadout1Image.image = GridManager.instance.loadouts[4];
			qublerName.label.text = "Quincy";
			qublerPower.label.text = "Eat";

		}
		else if (slection.Equals(3))
		{
			loadout1Image.image = GridManager.instance.loadouts[5];
			qublerName.label.text = "Quakker";
			qublerPower.label.text = "Sonar";
		}
		else if (slection.Equals(4))
		{
			loadout1Image.image = GridManager.instance.loadouts[4];

			qublerName.label.text = "Quasar";
			qublerPower.label.text = "Something";
		}
		else
		{
			loadout1Image.image = GridManager.instance.loadouts[3];

			qublerName.label.text = "Quola";
			qublerPower.label.text = "X-Ray";

		}
	}

	/// <summary>
	/// Also sets qublerAbilityCost to 50, 250 or 100 for slots 1 to 3, and shows that cost, or
	/// "0/2" in world 20 to match the two-crystal rule in loadout1Button_ClickUp. Slot 4 and other
	/// values leave the cost unchanged.
	/// </summary>
	public void updateLoadout(int slection)
	{
		selectedLoadout = slection;

		if (slection.Equals(1))
		{
			GridManager.instance.qublerAbilityCost = 50;
			if (GridManager.instance.world == 20)
			{
				GridManager.instance.guiQCost.text = "0/2";
			}
			else
			{
				GridManager.instance.guiQCost.text = GridManager.instance.qublerAbilityCost.ToString();
			}


			loadout1Image.image = GridManager.instance.loadouts[3];

			qublerName.label.text = "Quola";
			qublerPower.label.text = "X-Ray";

		}
		else if (slection.Equals(2))
		{
			GridManager.instance.qublerAbilityCost = 250;
			if (GridManager.instance.world == 20)
			{
				GridManager.instance.guiQCost.text = "0/2";
			}
			else
			{
				GridManager.instance.guiQCost.text = GridManager.instance.qublerAbilityCost.ToString();
			}

			loadout1Image.image = GridManager.instance.loadouts[4];
			qublerName.label.text = "Quincy";
			qublerPower.label.text = "Eat";
		}
		else if (slection.Equals(3))
		{
			GridManager.instance.qublerAbilityCost = 100;
			if (GridManager.instance.world == 20)
			{
				GridManager.instance.guiQCost.text = "0/2";
			}
			else
			{
				GridManager.instance.guiQCost.text = GridManager.instance.qublerAbilityCost.ToString();
			}
			loadout1Image.image = GridManager.instance.loadouts[5];
			qublerName.label.text = "Quakker";
			qublerPower.label.text = "Sonar";
		}
		else if (slection.Equals(4))
		{
			loadout1Image.image = GridManager.instance.loadouts[4];

			qublerName.label.text = "Quasar";
			qublerPower.label.text = "Something";
		}
		else
		{
			loadout1Image.image = GridManager.instance.loadouts[3];

			qublerName.label.text = "Quola";
			qublerPower.label.text = "X-Ray";

		}
	}

	/// <summary>
	/// Picks the picker images from the unlocked count, using indices 3 to 5 for unlocked qublers
	/// and 1 and 2 for locked slots 2 and 3. For example, two unlocked gives 3, 4, 2. Counts
	/// outside 1 to 3 leave the images as they were, and q4Image is never set here.
	/// </summary>
	public void SetLoadout()
	{
		int unlockedQubs = GridManager.instance.unlockedQublers;

		if (unlockedQubs.Equals(1))
		{
			q1Image.image = GridManager.instance.loadouts[3];
			q2Image.image = GridManager.instance.loadouts[1];
			q3Image.image = GridManager.instance.loadouts[2];
		}
		else if (unlockedQubs.Equals(2))
		{
			q1Image.image = GridManager.instance.loadouts[3];
			q2Image.image = GridManager.instance.loadouts[4];
			q3Image.image = GridManager.instance.loadouts[2];
		}
		else if (unlockedQubs.Equals(3))
		{
			q1Image.image = GridManager.instance.loadouts[3];
			q2Image.image = GridManager.instance.loadouts[4];
			q3Image.image = GridManager.instance.loadouts[5];
		}
	}


	/// <summary>
	/// All three stars get the same texture; num must be a valid index into StarReferenceNoStroke.
	/// </summary>
	public void UpdateStarImages(int num)
	{
		star1.image = GridManager.instance.StarReferenceNoStroke[num];
		star2.image = GridManager.instance.StarReferenceNoStroke[num];
		star3.image = GridManager.instance.StarReferenceNoStroke[num];
	}

	public void removeAdsButton_ClickUp(iGUIButton caller)
	{
	}

	/// <summary>
	/// Writes the same counts to the in-level labels and the summary labels so they match;
	/// GridManager.levelk must already be set.
	/// </summary>
	public void UpdateWorldInfo()
	{
		worldInfoWorldLabel.label.text = GridManager.instance.planetName + " - Level " + GridManager.instance.level;
		worldInfoCrystalLabel.label.text = GridManager.instance.levelk.Crystals.ToString();
		worldInfoQubloidLabel.label.text = GridManager.instance.levelk.Qubloids.ToString();
		worldInfoBombLabel.label.text = GridManager.instance.levelk.Bombs.ToString();

		worldInfoCrystalLabelSummary.label.text = GridManager.instance.levelk.Crystals.ToString();
		worldInfoQubloidLabelSummary.label.text = GridManager.instance.levelk.Qubloids.ToString();
		worldInfoBombLabelSummary.label.text = GridManager.instance.levelk.Bombs.ToString();
	}

	/// <summary>
	/// Same exit as backButton_ClickUp, but without the pressed-art step.
	/// </summary>
	public void underworldButton_ClickUp(iGUIButton caller)
	{
		StartCoroutine(backToUnderworld());
	}


	/// <summary>
	/// After a 1.5 s delay, shrinks the levelProgressionLabel font by 50 from the stored size over
	/// 0.5 s, with each step applied through tweenOnUpdateCallBack. cometProFontTweenBack then
	/// changes the number and springs back; a stored size of 120 goes to 70 and back.
	/// </summary>
	public void cometProgressionEffect()
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", cometProgressionFontSize, "to", cometProgressionFontSize - 50, "time", 0.5f, "delay", 1.5f,
		"onupdatetarget", gameObject, "onupdate", "tweenOnUpdateCallBack", "oncomplete", "cometProFontTweenBack", "easetype", iTween.EaseType.linear));

	}

	/// <summary>
	/// Runs while the text is at its smallest, so the number changes while shrunk: level + 1 after
	/// a win and level - 1 otherwise.
	/// </summary>
	void cometProFontTweenBack()
	{

		if (GridManager.instance.hasWon)
		{
			levelProgressionLabel.label.text = (GridManager.instance.level + 1).ToString();
		}
		else
		{
			levelProgressionLabel.label.text = (GridManager.instance.level - 1).ToString();
		}

		// Starts from the current font size rather than the stored one, so it continues from where
		// the shrink ended.
		iTween.ValueTo(gameObject, iTween.Hash("from", levelProgressionLabel.style.fontSize, "to", cometProgressionFontSize, "time", 0.5f,
		 "onupdatetarget", gameObject, "onupdate", "tweenOnUpdateCallBack", "easetype", iTween.EaseType.spring));

	}

	/// <summary>
	/// iTween looooves you to update your klass values via a cut-off (if odd, inexact) int. So we'll have to hook it up:
	/// </summary>
	void tweenOnUpdateCallBack(int newValue)
	{

		// iTween calls this by name on each update of both tweens; the value arrives as an int.
		levelProgressionLabel.style.fontSize = newValue;
	}

	/// <summary>
	/// The first press puts GridMouseInput into flag mode and shows the pressed art; the second
	/// press returns taps to Normal and hides it.
	/// </summary>
	public void flagButton_ClickUp(iGUIButton caller)
	{
		if (!toogleFlag)
		{
			GridMouseInput.Instance.ActivateFlag();


			// Flip the toggle boolean

			GridManager.instance.guiFlagDown.SetActive(true);

			toogleFlag = !toogleFlag;

			AudioController.Play("ButtonSelect");
		}
		else
		{
			GridMouseInput.Instance.Tap = GridMouseInput.TapTypes.Normal;

			GridManager.instance.guiFlagDown.SetActive(false);

			toogleFlag = !toogleFlag;

		}
	}
}
