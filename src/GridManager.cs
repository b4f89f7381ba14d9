/*
 * Runs one session of a grid level: it reads the chosen world and level from PlayerPrefs, builds
 * the top bar, background and world-specific UI, and then tracks Qbux, crystals, stars and timers
 * while the level is played. Other scripts reach it through the static instance and call
 * DiscoverCrystal, DiscoverQubloid, GetQBux and GameOver. Those calls recompute the crystal icons
 * and earnedStars, which ToggleEndScreen later saves and displays. Most widgets live on the
 * iGUICode_GridTest singleton, so this class mostly toggles and positions that object's elements.
 * Progress is carried between scenes through PlayerPrefs keys: Qbux, per-level stars, world star
 * totals, unlock flags and the comet level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using iGUI;

public class GridManager : MonoBehaviour
{
    //The instance of the Grid Manager
    #region Singleton Instance

    public static GridManager instance;

    #endregion

    #region iGUI Elements
    /// <summary>
    /// Scene references assigned in the inspector; Start positions several of them from
    /// Screen.height and the camera aspect, so their inspector rects are overwritten at run time.
    /// </summary>
    public iGUIButton settingsButton;
    public iGUIButton settingsButtonDOWN;
    public iGUIButton musicMuteButton;
    public iGUIButton musicMuteButtonOFF;
    public iGUIButton soundMuteButton;
    public iGUIButton soundMuteButtonOFF;
    public iGUIButton shopButton;
    public iGUIButton shopeButtonOFF;
    public iGUIButton backButton;
    public iGUIButton infoButton;
    public iGUIButton infoButtonOFF;
    public iGUIImage cogImage;
    public iGUIContainer gearCont;
    public iGUIContainer settingsCont;
    public GameObject guiBaseImage;
    public GameObject guiQublerLocation;
    public GameObject guiShipLocation;
    public GameObject guiFlag;
    public GameObject guiFlagUp;
    public GameObject guiFlagDown;
    public GameObject guiQubilityDown;
    public GameObject guiQubilityUp;
    public GameObject guiReplayDown;
    public GameObject guiReplayUp;
    public GameObject guiCog;
    public GameObject guiSideBar;
    public GameObject guiMusicUp;
    public GameObject guiMusicDown;
    public GameObject guiSoundUp;
    public GameObject guiSoundDown;
    public GameObject guiHelpUp;
    public GameObject guiHelpDown;
    public GameObject guiShopUp;
    public GameObject guiShopDown;
    public GameObject guiUnderworldUp;
    public GameObject guiUnderworldDown;
    public GameObject guiQbilityQBux;
    public GameObject guiQbilityCrystal;
    public Transform guiLocMusic;
    public Transform guiLocSound;
    public Transform guiLocHelp;
    public Transform guiLocUnderworld;
    public Transform guiLocShop;
    public Transform guiWebProf;
    public TextMesh guiQCost;
    bool showingAd;
    #endregion

    #region Rune Habit Textures
    /// <summary>
    /// Indexed by world minus one in Start (worlds 1 to 3 use slots 0 to 2), and the chosen entry
    /// becomes StarON.
    /// </summary>
    public Texture[] StarReference;
    public Texture[] StarReferenceNoStroke;
    public Texture StarON;
    public Texture StarOFF;
    public Texture crystalOFF;
    public Texture crystalUnavailable;
    public Texture crystalAvailable;
    public Texture meteorHelpScreen;

    /// <summary>
    /// Crystal counts needed for each star, copied from levelk in Start; GenorateStarGui places
    /// each star marker over crystal number starNAmount, and EnableGUIStars lights a star once
    /// enough crystals count.
    /// </summary>
    public int star1Amount;
    public int star2Amount;
    public int star3Amount;
    #endregion
    #region Background variables
    public GameObject bgParent;
    GameObject bgBack;
    GameObject bgMiddle;
    GameObject bgTop;
    #endregion

    #region private bool variables
    public bool settingsOpen;
    public bool musicMuted;
    public bool soundMuted;
    public Texture[] loadouts;
    public int loadOutSelection;
    public int unlockedQublers;
    /// <summary>
    /// Seconds since the level began, added to every frame; Update puts the ability animation to
    /// sleep once it passes 30, and QublerWakeUpAnimation schedules the next wake-up 15 seconds
    /// past it.
    /// </summary>
    public float timeSinceLastQBility;
    public bool qBilitySleeping;
    public float qBilityWakeUpTime;
    public GameObject shipContainer;
    public GameObject qublerAbilitySprite;
    /// <summary>
    /// Holds one ability object per Qubler loadout; SpawnQubler uses index loadout minus one, so
    /// loadouts 1 to 3 map to slots 0 to 2.
    /// </summary>
    public GameObject[] qublerSkills;
    public GameObject teleportEffect;
    public GameObject landingPad;
    public GameObject qublerPodium;
    #endregion

    #region Public Variables/Values
    /// <summary>
    /// Loaded from the "Qbux" key in Start and written back on every end screen and on quit, so
    /// coins gained mid-level persist only through those points.
    /// </summary>
    public int currentQBux;
    public int totalCrystals;
    public int foundCrystals;
    public int earnedStars;
    public int foundQubloids;
    /// <summary>
    /// One image per crystal in the level, created in order by GenorateStarGui; EnableGUICrystals
    /// and ToggleTopGUI index it from zero.
    /// </summary>
    public List<iGUIImage> guiCrystals = new List<iGUIImage>();

    //Qbility Variables
    public int qublerAbilityCost;

    public bool hasWon;

    public GameObject iceBlast;

    public int currentCrystalCurrency;

    #endregion

    #region Level Setter variables & more
    public string planetName;
    public int world;
    public int level;
    public float timerSinceLastAd;
    public int isLevelReplay;
    public bool showAdBanner;
    public bool showAdFullpage;
    public bool showAdPayBanner;
    public bool isAdFreeVersion; 
    #endregion

    #region FlappyBirdVariables
    public GameObject fbPrefab;
    public GameObject fbSpawn;
    /// <summary>
    /// Counts up to 30 seconds between Flappy spawns and is reset after each spawn.
    /// </summary>
    private float notFlappyBirdTimer;
    /// <summary>
    /// A whole number from 0 to 99 fixed once per level; Update spawns only when it is below 6, so
    /// about 6 in 100 level loads get spawns at all.
    /// </summary>
    public float flappyInterval;
    #endregion

    #region MultiplyerVariables
    public int scoreMultiplier;
    /// <summary>
    /// Indexed by multiplier minus two, so a multiplier of 2 uses slot 0 and 3 uses slot 1.
    /// </summary>
    public GameObject[] scoreEffect;
    public Transform scoreEffectLoc;
    #endregion

    #region CometVariables
    public float reCheckMeteorTimer;
    /// <summary>
    /// Seconds left on the meteor countdown; it is rebuilt from DataMaster every 10 seconds and
    /// counted down each frame in between.
    /// </summary>
    public float meteorTimer;
    public bool triggerMeteorReminder;

    #endregion

    public int qbuxFontSize;
    /// <summary>
    /// World-space point computed in Start at 55% of the screen width and 6% of its height, at
    /// depth 1.
    /// </summary>
    public Vector3 qPos;
    public float cameraHeight;
    /// <summary>
    /// A 50-pixel size scaled by screen density relative to 160 dpi, so 320 dpi gives 100; 50 is
    /// used when the device reports no dpi.
    /// </summary>
    public float pxh;
    public bool showMeteorTimer;
    public bool meteorModeAlreadyUnlocked;

    //Level stat Variables
    private float _timeTaken;
    private int _startingQbux;
    /// <summary>
    /// Qbux gained from broken blocks during this level only, passed to the metrics call in
    /// GameOver together with _timeTaken.
    /// </summary>
    public int _earnedQbux;
    private int _QbilityChosen;
    public int _QubilityUseNumber;

    #region LevelInfo
    /// <summary>
    /// Level data for the current world and level, filled in Start; star thresholds, crystal count
    /// and the tutorial flag all come from it.
    /// </summary>
    public Level levelk;
    #endregion

    #region UnityMethods
    /// <summary>
    /// Runs before any Start, so world and level are known before this and other scripts read them;
    /// a later Awake on another instance replaces the static reference.
    /// </summary>
    void Awake()
    {
        instance = this;

        world = PlayerPrefs.GetInt("World");

        // World 20 is the meteor mode, whose progress is kept under its own key; the stored value
        // is one behind the level to play, so CometLevel 0 opens level 1.
        if (world == 20)
        {
            level = PlayerPrefs.GetInt("CometLevel") + 1;
        }
        else
        {
            level = PlayerPrefs.GetInt("Level");
        }
    }

    /// <summary>
    /// Order matters here: levelk must be loaded before the star GUI is built, and the camera size
    /// must be set before the ScreenToWorldPoint calls further down.
    /// </summary>
    void Start()
    {
        ShowShipButtonToggle(true);

        if (PlayerPrefs.GetInt("MeteorModeUnlocked", 0).Equals(1))
        {
            meteorModeAlreadyUnlocked = true;
        }

       
        pxh = 50 * (Screen.dpi/160);
       
         if (Screen.dpi.Equals(0)) { pxh = 50; }

        // Disabled until SpawnQubler finishes its teleport wait, which enables it again together
        // with the ship button.
        iGUICode_GridTest.getInstance().loadout1Button.setEnabled(false);
        levelk = LevelGenerator.GetLevelInfo(world, level);

        float aspect = Camera.main.aspect;

        scoreMultiplier = 1;
        qbuxFontSize = iGUICode_GridTest.getInstance().qbuxLabel.style.fontSize;

        // Switches on GridMouseInput's static input block when the level starts.
        GridMouseInput.toggleBlockInput = true;

        // The stored values default to 1, which is full volume; a stored 0 silences the category.
        AudioController.SetCategoryVolume("Music", PlayerPrefs.GetInt("Music", 1));
        AudioController.SetCategoryVolume("SFX", PlayerPrefs.GetInt("SFX", 1));

        currentQBux = PlayerPrefs.GetInt("Qbux", 0);
        timerSinceLastAd = PlayerPrefs.GetFloat("AdTimer", 0);

        isLevelReplay = PlayerPrefs.GetInt("LevelReplay", 0);

        int tempAdFree = PlayerPrefs.GetInt("isAdFreeVersion", 0);

        if (tempAdFree.Equals(0))
        {
            isAdFreeVersion = false;
        }
        else
        {
            isAdFreeVersion = true;
        }

        guiShopDown.SetActive(false);
        guiShopUp.SetActive(false);
        guiWebProf.gameObject.SetActive(true);

        star1Amount = levelk.StarOne;
        star2Amount = levelk.StarTwo;
        star3Amount = levelk.StarThree;
        totalCrystals = levelk.Crystals;
        // Must run after totalCrystals is set, since it creates exactly that many crystal images.
        GenorateStarGui(star1Amount, star2Amount, star3Amount);


        //Gives flappy interval a random number, setting a percent chance of events occurintg (out of 100)
        flappyInterval = Random.Range(0, 100);

        // Exact float comparison, so only a camera whose aspect is exactly 3:4 gets this camera
        // position.
        if (Camera.main.aspect == 0.75f)
        {
            Camera.main.transform.position = new Vector3(3.5f, 3f, -10f);
        }

        //gui overhaul
        guiFlagDown.SetActive(false);
        guiQubilityDown.SetActive(false);
        guiReplayDown.SetActive(false);

        // Sizes scale with Screen.height times aspect, which equals the screen width for a
        // full-screen camera; the cog and both settings buttons are a fifth of that width.
        cogImage.setPositionAndSize(new Rect(Screen.height * aspect * 0.01f, 0.985f, Screen.height * aspect * 0.2f, Screen.height * aspect * 0.2f));
        settingsButton.setPositionAndSize(new Rect(Screen.height * aspect * 0.01f, 0.99f, Screen.height * aspect * 0.2f, Screen.height * aspect * 0.2f));
        settingsButtonDOWN.enabled = false;
        settingsButtonDOWN.setPositionAndSize(new Rect(Screen.height * aspect * 0.01f, 0.99f, Screen.height * aspect * 0.2f, Screen.height * aspect * 0.2f));
        musicMuteButtonOFF.enabled = false;
        soundMuteButtonOFF.enabled = false;
        backButton.enabled = false;

        // The gear and settings containers are as wide as the screen and are shifted left by about
        // 60% of that width, so most of each container lies off screen.
        gearCont.setPositionAndSize(new Rect(-Screen.height * aspect / 1.65f, Screen.height - Screen.height * aspect / 2 , Screen.height * aspect, Screen.height * aspect));
        settingsCont.setPositionAndSize(new Rect(-Screen.height * aspect / 1.65f,  Screen.height - Screen.height * aspect / 2 , Screen.height * aspect, Screen.height * aspect));
        iGUICode_GridTest.getInstance().qBuxCoin.setPositionAndSize(new Rect(0.03f, 10f, 0.1f, 0.06f));
        iGUICode_GridTest.getInstance().qbuxLabel.setPositionAndSize(new Rect(0.3f, 10f, 0.5f, 0.07f));

        // Stops whatever is playing before the world branch starts that world's track; each branch
        // skips Play when its track is already playing.
        AudioController.StopMusic();

        //Plays Respective World Music

        int worldsUnlocked = PlayerPrefs.GetInt("WorldsUnlocked");

        // Each world branch sets the planet name, music, star texture and end-screen characters,
        // and picks whether the ability cost is shown as Qbux or as crystals.
        if (world == 1)
        {
            planetName = "Qublos";
            if (!AudioController.IsPlaying("Mellowtron"))
                AudioController.Play("Mellowtron");

            StarON = StarReference[0];
            iGUICode_GridTest.getInstance().UpdateStarImages(0);
           
            iGUICode_GridTest.getInstance().UpdateWorldInfo();
            guiQbilityQBux.SetActive(true);
            guiQbilityCrystal.SetActive(false);

            iGUICode_GridTest.getInstance().endCubler1.setEnabled(true);
            iGUICode_GridTest.getInstance().endSadCubler1.setEnabled(true);

            // Level 2 of world 1 and level 1 of the meteor world open the help window
            // automatically, after the short delay in delayHelpWindow.
            if (level == 2)
            {
                iGUICode_GridTest.getInstance().helpButton.enabled = false;
                iGUICode_GridTest.getInstance().helpButtonOFF.enabled = true;
                guiHelpDown.SetActive(true);
                guiHelpUp.SetActive(false);

                StartCoroutine(delayHelpWindow());

                iGUICode_GridTest.getInstance().tickImage.setEnabled(true);
                iGUICode_GridTest.getInstance().helpCloseImage.setEnabled(false);
            }
            // With no world unlocked, level 3 stores 13; with WorldsUnlocked 2, level 3 stores 33.
            PlayerPrefs.SetInt("ProffyHintLevel", (worldsUnlocked == 0) ? 10 + level : ((worldsUnlocked + 1) * 10) + level);

            if (level == 15)
            {
                PlayerPrefs.SetInt("PlayedLevel15", 1);
            }
        }
        else if (world == 2)
        {
            planetName = "Quball";
            if (!AudioController.IsPlaying("JauntyGumption(slow)"))
                AudioController.Play("JauntyGumption(slow)");

            StarON = StarReference[1];
            iGUICode_GridTest.getInstance().UpdateStarImages(1);

            iGUICode_GridTest.getInstance().UpdateWorldInfo();
            guiQbilityQBux.SetActive(true);
            guiQbilityCrystal.SetActive(false);

            iGUICode_GridTest.getInstance().endCubler2.setEnabled(true);
            iGUICode_GridTest.getInstance().endSadCubler2.setEnabled(true);
            // World 2 level 5 stores 25.
            PlayerPrefs.SetInt("ProffyHintLevel", (world * 10) + level);
        }
        else if (world == 3)
        {
            planetName = "Qhon";
            if (!AudioController.IsPlaying("Silly Fun"))
                AudioController.Play("Silly Fun");

            StarON = StarReference[2];
            iGUICode_GridTest.getInstance().UpdateStarImages(2);

            iGUICode_GridTest.getInstance().UpdateWorldInfo();
            guiQbilityQBux.SetActive(true);
            guiQbilityCrystal.SetActive(false);

            iGUICode_GridTest.getInstance().endCubler3.setEnabled(true);
            iGUICode_GridTest.getInstance().endSadCubler3.setEnabled(true);
            PlayerPrefs.SetInt("ProffyHintLevel", (world * 10) + level);
        }
        else if (world == 20)
        {
            // The meteor world shows ability costs in crystals and replaces the help picture with
            // meteorHelpScreen.
            planetName = "Mashing Meteorites!";
            if (!AudioController.IsPlaying("canton_sunflower"))
                AudioController.Play("canton_sunflower");

            guiQbilityQBux.SetActive(false);
            guiQbilityCrystal.SetActive(true);

            //Qbuliks Story Begins
            iGUICode_GridTest.getInstance().helpImage.image = meteorHelpScreen;

            //Qbuliks Story Ends
            if(level == 1)
            {
                //First Level Qbulik Story Begins
                iGUICode_GridTest.getInstance().helpButton.enabled = false;
                iGUICode_GridTest.getInstance().helpButtonOFF.enabled = true;

                // Lifts GridMouseInput's menu input block while the help window opens for the
                // first meteor level.
                GridMouseInput.toggleMenuBlockInput = false;

                guiHelpDown.SetActive(true);
                guiHelpUp.SetActive(false);

                StartCoroutine(delayHelpWindow());


                iGUICode_GridTest.getInstance().tickImage.setEnabled(true);
                iGUICode_GridTest.getInstance().helpCloseImage.setEnabled(false);
                //First Level Qbulik Story Ends
            }
        }

        // The three regular summaries show "planet - Level n", while the comet summary shows only
        // the level number until ToggleEndScreen replaces it.
        iGUICode_GridTest.getInstance().summary_levelInfo.label.text = (planetName + " - Level " + level);
        iGUICode_GridTest.getInstance().failsummary_levelInfo.label.text = (planetName + " - Level " + level);
        iGUICode_GridTest.getInstance().shipsummary_levelInfo.label.text = (planetName + " - Level " + level);
        iGUICode_GridTest.getInstance().cometsummary_levelInfo.label.text = "Level " + level;

        iGUICode_GridTest.getInstance().levelProgressionLabel.label.text = level.ToString();

        // The ore label shows the ore name with its Qbux conversion factor, for example "name
        // (2X)".
        OreInfo ore = LevelGenerator.GetOreInfo(world, level);
        iGUICode_GridTest.getInstance().oreInfo.label.text = ore.Name + " (" + ore.QbuxConversion + "X)";

        

        // Half of 9 / aspect as the orthographic size makes the visible width exactly 9 world
        // units on any screen: width = 2 * size * aspect = 9.
        cameraHeight = 9f / aspect;
        Camera.main.orthographicSize = cameraHeight / 2;

        // Pins the base image to the bottom centre of the screen.
        guiBaseImage.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, 0, 10));

        // Each help and background ratio is tied to one exact screen aspect; aspects not listed
        // keep their inspector values.
        if (Camera.main.aspect == (9f / 16f))
        {
            iGUICode_GridTest.getInstance().helpImage.setAspectRatio(0.64f);
        }
        if (Camera.main.aspect == (2f / 3f))
        {
            iGUICode_GridTest.getInstance().helpImage.setAspectRatio(0.68f);
        }
        if (Camera.main.aspect == (5f / 8f))
        {
            iGUICode_GridTest.getInstance().helpImage.setAspectRatio(0.69f);
        }
        if (Camera.main.aspect == (3f / 4f))
        {
            iGUICode_GridTest.getInstance().shopBgImage.aspectRatio = 1.1f;
            iGUICode_GridTest.getInstance().cometBgImage.aspectRatio = 1.1f;
            iGUICode_GridTest.getInstance().shipBgImage.aspectRatio = 1.1f;
        }
        if (Camera.main.aspect == (3f / 5f))
        {
            iGUICode_GridTest.getInstance().helpImage.setAspectRatio(0.69f);
        }
        // Must come after the orthographic size is set above, because ScreenToWorldPoint depends
        // on it.
        qPos = Camera.main.ScreenToWorldPoint(new Vector3((Screen.width / 2) + (Screen.width * (0.05f)), (Screen.height - (0.94f * Screen.height)), 1.0f));
        
        //on the spot fix for shipcontainer, can actually be used as general guideline for real fix
        shipContainer.transform.position = guiShipLocation.transform.position + new Vector3(-4.5f, 2.5f, 0f);
        
        AudioController.Play("rocketLand1");
        SpawnBackground();
        // Slot 1 defaults to loadout 1; ToggleEndScreen writes a new slot value when a world is
        // completed.
        StartCoroutine(SpawnQubler(PlayerPrefs.GetInt("QublerLoadout_Slot1", 1)));
        GridMouseInput.Instance.QublerSkillUsed = false;
        // A random float from 5 to 15 seconds for the first wake-up.
        qBilityWakeUpTime = Random.Range(5, 15f);

        //
        //COMET CHANGES
        //
		meteorTimer = 1800 - DataMaster.instance.CheckDate();
        showMeteorTimer = true;
        
        // The countdown is 1800 minus the value DataMaster reports; outside the meteor world the
        // coroutine waits for it to reach zero and then shows the meteor reminder.
        StartCoroutine(CheckMeteor());
        //
        //COMET CHANGES
        //
    }

    /// <summary>
    /// The 0.2-second wait lets the scene finish its first frames before the help window is
    /// enabled.
    /// </summary>
    IEnumerator delayHelpWindow()
    {
        yield return new WaitForSeconds(0.2f);
        iGUICode_GridTest.getInstance().helpWindow.setEnabled(true);
    }

   

    /// <summary>
    /// Per frame it updates the meteor countdown label, the timers, the ability sleep state, Flappy
    /// spawning, the Qbux label, the flag animation and key input.
    /// </summary>
    void Update()
    {
        if (iGUICode_GridTest.getInstance().timerLabel.enabled == true)
        {

            // The countdown text changes only while the timer label is visible, which
            // ToggleEndScreen turns on for meteor-world end screens.
            if (showMeteorTimer)
            {
                meteorTimer -= Time.deltaTime;

                // Example: 3725 seconds gives hours 1, minutes floor(62.08) % 60 = 2 and seconds
                // 5, shown as "01:02:05".
                float hours = Mathf.Floor(meteorTimer / 3600);
                float minutes = Mathf.Floor(meteorTimer / 60) % 60;
                float seconds = Mathf.Floor(meteorTimer % 60);

                if (minutes >= 60)
                {
                    minutes = 0;
                }
                if (seconds >= 60)
                {
                    seconds = 0;
                }
                string t = string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds);
                iGUICode_GridTest.getInstance().timerLabel.label.text = t;

                // Once the countdown reaches zero, "Play Now!" replaces the time just written.
                if (meteorTimer <= 0)
                {
                    iGUICode_GridTest.getInstance().timerLabel.label.text = "Play Now!";
                }
                
            }

            else
            {
                iGUICode_GridTest.getInstance().timerLabel.label.text = "Ready to Play!";
            }

            // In the meteor world the play-next button is disabled once the countdown has run out.
            if (meteorTimer <= 0 && world == 20)
            {
                iGUICode_GridTest.getInstance().playNext.enabled = false;
            }
        }
        //Loops the cog image
        guiCog.transform.eulerAngles = new Vector3(0f, 0f, -cogImage.rotation);

        // The ad timer keeps running across levels because Start loads it from "AdTimer" and
        // ToggleEndScreen saves it on world completion.
        timerSinceLastAd += Time.deltaTime;
        timeSinceLastQBility += Time.deltaTime;

        reCheckMeteorTimer += Time.deltaTime;
        // Every 10 seconds the countdown is rebuilt from DataMaster, which discards any drift from
        // the per-frame subtraction.
        if (reCheckMeteorTimer > 10f)
        {
            reCheckMeteorTimer = 0f;
            meteorTimer = 1800 - DataMaster.instance.CheckDate();
        }

        // Sets the ability animator to its sleeping state once, 30 seconds into the level;
        // qBilitySleeping stops it repeating, and tutorial levels never sleep.
        if (timeSinceLastQBility > 30f && !qBilitySleeping && !levelk.IsTutorial)
        {
            if (iGUICode_GridTest.getInstance().qublerAbAnimator != null)
            {
                iGUICode_GridTest.getInstance().qublerAbAnimator.SetInteger("AbilityState", 1);
                qBilitySleeping = true;
            }
        }

        notFlappyBirdTimer += Time.deltaTime;
        // Spawns happen only in levels whose random interval is below 6, at most once every 30
        // seconds.
        if (notFlappyBirdTimer > 30f && flappyInterval < 6)
        {
            notFlappyBirdTimer = 0;
            Instantiate(fbPrefab, fbSpawn.transform.position, fbPrefab.transform.rotation);

        }

        //converts qbux int to string and persists against screen rotation
        iGUICode_GridTest.getInstance().qbuxLabel.label.text = currentQBux.ToString();

        //shows the flag is completed or not
        if (!guiFlagDown.activeSelf)
            guiFlag.GetComponent<Animator>().speed = 0f;
        else
            guiFlag.GetComponent<Animator>().speed = 1f;

        // The escape key, Android's back button, acts like a click on the ship button.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            iGUICode_GridTest.getInstance().shipButton_ClickUp(iGUICode_GridTest.getInstance().shipButton);
        }

        //settings button
        //if Menu is pressed down, open settings
        if (Input.GetKeyDown(KeyCode.Menu))
        {
            // The menu key opens settings through button1 when they are closed and closes them
            // through button9 when settingsOpen is set.
            if (!settingsOpen)
                iGUICode_GridTest.getInstance().button1_ClickUp(iGUICode_GridTest.getInstance().button1);
            else
                iGUICode_GridTest.getInstance().button9_ClickUp(iGUICode_GridTest.getInstance().button9);
        }

        //debug Purposes
        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.Alpha0))
        {
            // The debug-only keys are 0 (force a win screen), 9 (erase all PlayerPrefs) and J
            // (unlock three worlds); 7, K and L work in any build.
            ToggleEndScreen(true);
        }

        if (Input.GetKeyDown(KeyCode.Alpha7))
        {
            iTween.ValueTo(this.gameObject, iTween.Hash("from", qbuxFontSize, "to", qbuxFontSize + 5, "time", 0.3f,
                "onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdateCallBack",
                "oncomplete", "qBuxFontTweenBack",
                "easetype", iTween.EaseType.easeOutBack));
        }

        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.Alpha9))
        {
            PlayerPrefs.DeleteAll();
        }
        if (Input.GetKeyDown(KeyCode.K))
        {
            ToggleTopGUI(true);
        }
        if (Input.GetKeyDown(KeyCode.L))
        {
            ToggleTopGUI(false);
        }
        if(Debug.isDebugBuild && Input.GetKeyDown(KeyCode.J))
		{
			PlayerPrefs.SetInt("WorldsUnlocked", 3);
			
		}

        // Accumulates level play time for the metrics call in GameOver.
        _timeTaken += Time.deltaTime;
        
        
    }
    #endregion

    #region Methods
    /// <summary>
    /// Loads the prefab from Resources by world number, so world 2 loads "World2/GridBGBack" and
    /// the meteor world loads "World20/GridBGBack"; the instance is parented under bgParent and
    /// returned.
    /// </summary>
    public GameObject SpawnBackground()
    {
        Vector3 pos = new Vector3(0, 3.5f, 0);
        bgBack = Instantiate(Resources.Load<GameObject>("World" + world + "/GridBGBack"), pos, transform.rotation) as GameObject;
        bgBack.transform.parent = bgParent.transform;

        return bgBack;
    }

    /// <summary>
    /// Plays animator state 2 for 2.5 seconds, then returns to the sleeping state 1 and sets the
    /// next wake-up 15 seconds after the current ability timer.
    /// </summary>
    public IEnumerator QublerWakeUpAnimation()
    {
        iGUICode_GridTest.getInstance().qublerAbAnimator.SetInteger("AbilityState", 2);
        yield return new WaitForSeconds(2.5f);

        iGUICode_GridTest.getInstance().qublerAbAnimator.SetInteger("AbilityState", 1);

        qBilityWakeUpTime = timeSinceLastQBility + 15f;
        qBilitySleeping = true;
    }

    /// <summary>
    /// Reveals one star every half second up to earnedStars, with each star scaling from zero in an
    /// elastic ease; counts above 3 add only extra waits.
    /// </summary>
    public IEnumerator displayStars()
    {
        //Add delay past stars on video screen
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < earnedStars; i++)
        {
            if (i == 0)
            {
                iGUICode_GridTest.getInstance().star1.enabled = true;
                iGUICode_GridTest.getInstance().star1.scaleTo(new Vector2(0f, 0f), new Vector2(1f, 1f), 1f, iTweeniGUI.EaseType.easeOutElastic);
            }
            else if (i == 1)
            {
                iGUICode_GridTest.getInstance().star2.enabled = true;
                iGUICode_GridTest.getInstance().star2.scaleTo(new Vector2(0f, 0f), new Vector2(1f, 1f), 1f, iTweeniGUI.EaseType.easeOutElastic);
            }
            else if (i == 2)
            {
                iGUICode_GridTest.getInstance().star3.enabled = true;
                iGUICode_GridTest.getInstance().star3.scaleTo(new Vector2(0f, 0f), new Vector2(1f, 1f), 1f, iTweeniGUI.EaseType.easeOutElastic);
            }
            yield return new WaitForSeconds(0.5f);
        }
        yield return null;
    }

    /// <summary>
    /// Keeps the best star count per level and adjusts the world total by the improvement. Example:
    /// a previous best of 1, a new result of 3 and a world total of 10 store 3 for the level and 12
    /// for the world. A worse result changes neither value.
    /// </summary>
    void saveLevelInfo()
    {
        //This should store the stars for EACH LEVEL. 
        int currentLevelStars = PlayerPrefs.GetInt("W" + world + "_L" + level + "_Stars", 0);
        int totalWorldStars = PlayerPrefs.GetInt("World" + world + "_Stars", 0);

            if (currentLevelStars < earnedStars)
            {
                Debug.Log("this works you know");
                PlayerPrefs.SetInt("W" + world + "_L" + level + "_Stars", earnedStars);
                PlayerPrefs.SetInt("World" + world + "_Stars", totalWorldStars + earnedStars - currentLevelStars);
            }

            if (earnedStars >= 0)
            {
                PlayerPrefs.SetInt("W" + world + "_L" + level + "_Completed", 1);
            }

        // Qbux is saved here on every non-meteor win, as well as in the other end-screen branches.
        PlayerPrefs.SetInt("Qbux", currentQBux);
    }

    /// <summary>
    /// Shows the win or loss screen, saves progress and plays the matching sound; GameOver calls it
    /// after earnedStars is final.
    /// </summary>
    public void ToggleEndScreen(bool win)
    {
        if (win)
        {
            hasWon = true;

            // A meteor win only advances CometLevel and saves Qbux; the star, unlock and
            // world-completion logic below applies to worlds other than 20.
            if (world == 20)
            {
                iGUICode_GridTest.getInstance().cometLevelSummary.enabled = true;
                iGUICode_GridTest.getInstance().cometEndLevelCont.enabled = true;
                // Stores the next level to play, as the map shows it; the map and the level's
                // next and replay buttons store one less before loading, since Awake adds one.
                PlayerPrefs.SetInt("CometLevel", level + 1);
                PlayerPrefs.SetInt("Qbux", currentQBux);
                iGUICode_GridTest.getInstance().timerLabel.enabled = true;
                iGUICode_GridTest.getInstance().cometProgressionEffect();
                iGUICode_GridTest.getInstance().cometsummary_levelInfo.label.text = "Success";

                AudioController.Play("cometWin");
            }
            else
            {
                // Must run before starSum is read below, because it updates the world star total
                // that the next-level check uses.
                saveLevelInfo();
                // Defaults to 1; finishing level 3 while the stored value is 3 or less stores 4.
                int levelsCompleted = PlayerPrefs.GetInt("LevelsCompleted_" + world, 1);
                if (level >= levelsCompleted)
                    PlayerPrefs.SetInt("LevelsCompleted_" + world, level + 1);

                iGUICode_GridTest.getInstance().levelSummary.enabled = true;
                iGUICode_GridTest.getInstance().endLevelCont.enabled = true;
                iGUICode_GridTest.getInstance().endLevelCublerCont.enabled = true;
                iGUICode_GridTest.getInstance().retryCont.enabled = false;

                int starSum = PlayerPrefs.GetInt("World" + world + "_Stars", 0);
                


                // The threshold simplifies to twice the level number, compared with the world's
                // total stars after this result.
                if (starSum >= ((level + 1) * 2) - 2)
                {
                    // Markers count from 0, so the next level's marker index is this level.
                    PlayerPrefs.SetInt("LevelLocked_" + world + "_" + level, 1);
                    iGUICode_GridTest.getInstance().playNext.setEnabled(true);
                    iGUICode_GridTest.getInstance().nextLeveImage.setEnabled(true);
                    iGUICode_GridTest.getInstance().moreStarsImage.setEnabled(false);
                    iGUICode_GridTest.getInstance().moreStarsLabel.setEnabled(false);
                }
                else
                {
                    // Example: level 4 with 5 stars shows "5/8".
                    int starsNeeded = ((level + 1) * 2) - 2;
                    iGUICode_GridTest.getInstance().moreStarsLabel.label.text = starSum.ToString() + "/" + starsNeeded.ToString();
                    iGUICode_GridTest.getInstance().playNext.setEnabled(false);
                    iGUICode_GridTest.getInstance().nextLeveImage.setEnabled(false);
                    iGUICode_GridTest.getInstance().moreStarsImage.setEnabled(true);
                    iGUICode_GridTest.getInstance().moreStarsLabel.setEnabled(true);
                }

                //
                //INCEPTION 2
                //

                if (world == 1 && level== 6 && !meteorModeAlreadyUnlocked)
                {
                    // Winning world 1 level 6 turns on the meteor mode unlock flag, which
                    // ShowMeteorReminder reads.
                    PlayerPrefs.SetInt("MeteorModeUnlocked", 1);
                }


                //
                //INCEPTION 2
                //

                int currentUnlockedWorld = PlayerPrefs.GetInt("WorldsUnlocked", 0);
                Debug.Log(currentUnlockedWorld);

                // Applies only on the world's last level, as given by
                // LevelGenerator.GetLevelCount.
                if (GridManager.instance.level == LevelGenerator.GetLevelCount(GridManager.instance.world))
                {
                    // Raises WorldsUnlocked only when this world is beyond the stored value, so
                    // replaying a finished world takes the else branch.
                    if (currentUnlockedWorld < GridManager.instance.world && currentUnlockedWorld != GridManager.instance.world)
                    {
                        PlayerPrefs.SetFloat("AdTimer", GridManager.instance.timerSinceLastAd);
                        PlayerPrefs.SetInt("LevelReplay", 0);
                        PlayerPrefs.SetInt("WorldsUnlocked", GridManager.instance.world);
                        // Worlds other than 3 also unlock the next Qubler and put it in loadout
                        // slot 1, which Start reads through SpawnQubler in later levels.
                        if (GridManager.instance.world != 3)
                        {
                            PlayerPrefs.SetInt("PostWorldComplete", 1);
                            PlayerPrefs.SetInt("ResetUnderworld", 1);
                            PlayerPrefs.SetInt("UnlockedQublers", GridManager.instance.world + 1);
                            PlayerPrefs.SetInt("QublerLoadout_Slot1", GridManager.instance.world + 1);
                        }

                        PlayerPrefs.SetInt("LoadScene", 2);
                    }
                    else
                    {
                        // A replayed final level clears the post-world and underworld flags but
                        // still asks for scene 2.
                        PlayerPrefs.SetInt("ResetUnderworld", 0);
                        PlayerPrefs.SetInt("PostWorldComplete", 0);
                        PlayerPrefs.SetInt("LoadScene", 2);
                    }
                }

                //Dynamically displays posted stars on videoscreen
                StartCoroutine(displayStars());
            }

            // The win sound depends only on earnedStars, so it is chosen the same way in the
            // meteor world.
            if (earnedStars == 3)
            {
                AudioController.Play("win3Stars");
            }
            else
            {
                AudioController.Play("winGame");
            }

        }
        else
        {
            // Losing saves Qbux in both branches; regular worlds play a world-specific sound such
            // as "Q2LoseScreen" for world 2.
            hasWon = false;
            
            if(world == 20)
            {
                iGUICode_GridTest.getInstance().cometLevelSummary.enabled = true;
                iGUICode_GridTest.getInstance().cometEndLevelCont.enabled = false;
                iGUICode_GridTest.getInstance().cometRetryCont.enabled = true;
                iGUICode_GridTest.getInstance().timerLabel.enabled = true;
                iGUICode_GridTest.getInstance().cometProgressionEffect();
                iGUICode_GridTest.getInstance().cometsummary_levelInfo.label.text = "Try Again";
                //
                //COMET SOUND
                //
                AudioController.Play("cometLose");
				
				PlayerPrefs.SetInt("Qbux", currentQBux);
            }
            else
            {
                AudioController.Play("Q"+world+"LoseScreen");
                iGUICode_GridTest.getInstance().levelSummaryFail.enabled = true;
				
				PlayerPrefs.SetInt("Qbux", currentQBux);
            }
            
        }
    }

    /// <summary>
    /// Particles start at once, but the coins are added by the coroutine two seconds later.
    /// </summary>
    public void GetQBux(Vector2 blockloc)
    {
        StartCoroutine(BlockBreakQBux(blockloc));
    }
       
    /// <summary>
    /// Plays the block particles with the second argument false and adds no Qbux.
    /// </summary>
    public void GetNoBux(Vector2 loc)
    {
        BlockParticleGenorate.instance.GenorateParticles(loc.XYZ(0), false);
    }

    IEnumerator BlockBreakQBux(Vector2 loc)
    {
        BlockParticleGenorate.instance.GenorateParticles(loc.XYZ(0), true);
        yield return new WaitForSeconds(2f);
        // Each block is worth 2 times the multiplier, so a multiplier of 3 adds 6 to both the
        // running total and this level's earnings.
        instance.currentQBux += 2 * scoreMultiplier;
        _earnedQbux += 2 * scoreMultiplier;
        qBuxThrob();
        
    }

    /// <summary>
    /// iTween calls this by name with each interpolated value, so the label's font size follows the
    /// tween.
    /// </summary>
    void tweenOnUpdateCallBack(int newValue)
    {
        iGUICode_GridTest.getInstance().qbuxLabel.style.fontSize = newValue;
    }

    /// <summary>
    /// Grows the Qbux font by 5 over 0.3 seconds and then shrinks it back through qBuxNegTweenBack;
    /// the label plays animation slot 2 now and slot 3 on the way back.
    /// </summary>
    public void qBuxNegativeThrob()
    {
        iTween.ValueTo(this.gameObject, iTween.Hash("from", qbuxFontSize, "to", qbuxFontSize + 5, "time", 0.3f,
            "onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdateCallBack",
            "oncomplete", "qBuxNegTweenBack",
            "easetype", iTween.EaseType.easeOutBack));

        iGUICode_GridTest.getInstance().qbuxLabel.enableAnimation[2].act(iGUICode_GridTest.getInstance().qbuxLabel);
    }

    /// <summary>
    /// Positive counterpart of qBuxNegativeThrob, using label animations 0 and 1 and playing a pop
    /// sound.
    /// </summary>
    public void qBuxThrob()
    {
        AudioController.Play("pop1");
        iTween.ValueTo(this.gameObject, iTween.Hash("from", qbuxFontSize, "to", qbuxFontSize+5, "time", 0.3f, 
            "onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdateCallBack",
            "oncomplete", "qBuxFontTweenBack",
            "easetype", iTween.EaseType.easeOutBack));
        iGUICode_GridTest.getInstance().qbuxLabel.enableAnimation[0].act(iGUICode_GridTest.getInstance().qbuxLabel);
        
        // Multipliers of 2 or more spawn the matching score effect at scoreEffectLoc.
        if (scoreMultiplier > 1)
        {
            Instantiate(scoreEffect[scoreMultiplier - 2], scoreEffectLoc.position, scoreEffectLoc.rotation);
        }
        
    }

    void qBuxNegTweenBack()
    {
        iTween.ValueTo(this.gameObject, iTween.Hash("from", iGUICode_GridTest.getInstance().qbuxLabel.style.fontSize, "to", iGUICode_GridTest.getInstance().qbuxLabel.style.fontSize - 5, "time", 0.3f,
           "onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdateCallBack",
            "easetype", iTween.EaseType.easeOutBack));

        iGUICode_GridTest.getInstance().qbuxLabel.enableAnimation[3].act(iGUICode_GridTest.getInstance().qbuxLabel);
    }

    /// <summary>
    /// Shrinks from the current font size rather than from qbuxFontSize, so the label returns to
    /// its base size only if the grow tween finished at +5.
    /// </summary>
    void qBuxFontTweenBack()
    {
        iTween.ValueTo(this.gameObject, iTween.Hash("from", iGUICode_GridTest.getInstance().qbuxLabel.style.fontSize, "to", iGUICode_GridTest.getInstance().qbuxLabel.style.fontSize - 5, "time", 0.3f,
           "onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdateCallBack",
            "easetype", iTween.EaseType.easeOutBack));

        iGUICode_GridTest.getInstance().qbuxLabel.enableAnimation[1].act(iGUICode_GridTest.getInstance().qbuxLabel);
    }

    /// <summary>
    /// Shows only the chosen Qubler's ability, makes it fully transparent, and hands its animator
    /// and transform to iGUICode_GridTest and GridMouseInput. It then runs the teleport effect and
    /// a 3-second fade-in, and after about 2 seconds enables the loadout and ship buttons.
    /// </summary>
    public IEnumerator SpawnQubler(int selection)
    {
        loadOutSelection = selection;
        
        //activate the required ability of the qubler (of index loadOutSelection)
        for (int i = 1; i < 4; i++)
        {
            // Loop indexes 1 to 3 match loadout numbers; every slot that is not selected has its
            // parent deactivated.
            if (i == loadOutSelection)
            {
                qublerSkills[i - 1].transform.parent.gameObject.SetActive(true);
                iGUICode_GridTest.getInstance().qublerAbObject = qublerSkills[i - 1].gameObject;
                iGUICode_GridTest.getInstance().qublerAbAnimator = iGUICode_GridTest.getInstance().qublerAbObject.GetComponent<Animator>();

                qublerAbilitySprite = qublerSkills[i - 1];
                SpriteRenderer[] objSprites = qublerAbilitySprite.GetComponentsInChildren<SpriteRenderer>();

                //makes the ability invisible before fading in
                foreach(SpriteRenderer sr in objSprites)
                {
                    sr.color = new Color(1, 1, 1, 0);
                }

                GridMouseInput.Instance.qubbilityTrans = qublerSkills[i - 1].transform;
            }
            else
            {
                qublerSkills[i - 1].transform.parent.gameObject.SetActive(false);
            }
        }
        //
        //QUBLER EFFECT
        //
        teleportEffect.SetActive(true);
        AudioController.Play("teleport");
        Transform[] childs = teleportEffect.GetComponentsInChildren<Transform>();
        // Sorting order 100 draws every part of the teleport effect above the level's sprites.
        foreach (Transform c in childs) { c.gameObject.renderer.sortingOrder = 100; }
        float elapsed = 0f;
        StartCoroutine(SpriteEffects.SpriteFadeIn(qublerAbilitySprite, 3f));
        // Waits about 2 seconds by frame time while the 3-second fade keeps running in its own
        // coroutine.
        while (elapsed < 2f)
        {
            elapsed += Time.deltaTime;

            yield return null;
        }

        iGUICode_GridTest.getInstance().loadout1Button.setEnabled(true);
        iGUICode_GridTest.getInstance().shipButton.setEnabled(true);
    }

    /// <summary>
    /// Creates one crystal image per crystal in the level, spread from crystal1's x to the right
    /// edge, and moves each star marker over the crystal that earns it.
    /// </summary>
    void GenorateStarGui(int star1Point, int star2Point, int star3Point)
    {
        int amountOfCrystals = totalCrystals;
        Rect startPoint = iGUICode_GridTest.getInstance().crystal1.positionAndSize;
        float posX = 0f;
        float topGUIPositioning = 0.1f;

        //Hard Coded Positioning
        if(Camera.main.aspect == (3f/4f))
        {
            // Exact 3:4 and 9:16 aspects place the crystal row at 0.065 instead of 0.1.
            topGUIPositioning = 0.065f;
        }
        if (Camera.main.aspect == (9f / 16f))
        {
            topGUIPositioning = 0.065f;
        }
        

        for (int z = 0; z < amountOfCrystals; z++)
        {
            iGUIImage img = iGUICode_GridTest.getInstance().root1.addElement<iGUIImage>();
            guiCrystals.Add(img);
            img.image = crystalOFF;
            img.scaleMode = ScaleMode.ScaleToFit;
            Rect backrect = new Rect(startPoint.x + posX, topGUIPositioning, startPoint.width, startPoint.height);
            img.setPositionAndSize(backrect);
            // The meteor world uses a single star, so only star 1 is placed and stars 2 and 3 are
            // hidden; a threshold of 0 or above the crystal count leaves that marker where it was.
            if (world == 20)
            {

                if (z == (star1Point - 1))
                {
                    iGUICode_GridTest.getInstance().topGuiStar1.setPositionAndSize(new Rect(img.positionAndSize.x, 10f, 0.06f, 0.06f));
                }
                iGUICode_GridTest.getInstance().topGuiStar2.enabled = false;
                iGUICode_GridTest.getInstance().topGuiStar3.enabled = false;
            }
            else
            {
                if (z == (star1Point - 1))
                {
                    iGUICode_GridTest.getInstance().topGuiStar1.setPositionAndSize(new Rect(img.positionAndSize.x, 10f, 0.06f, 0.06f));
                }
                if (z == (star2Point - 1))
                {
                    iGUICode_GridTest.getInstance().topGuiStar2.setPositionAndSize(new Rect(img.positionAndSize.x, 10f, 0.06f, 0.06f));
                }
                if (z == (star3Point - 1))
                {
                    iGUICode_GridTest.getInstance().topGuiStar3.setPositionAndSize(new Rect(img.positionAndSize.x, 10f, 0.06f, 0.06f));
                }

            }
            // Example: crystal1 at x 0.1 with 6 crystals gives a step of 0.15, so the crystals sit
            // at 0.1, 0.25, and so on up to 0.85.
            posX += ((1f- startPoint.x) / amountOfCrystals);
        }

        

    }


    /// <summary>
    /// Expects foundCrystals to stay within the images GenorateStarGui made, since it indexes
    /// guiCrystals directly.
    /// </summary>
    void EnableGUICrystals()
    {
        // Example: 5 found and 2 qubloids gives 3, so crystals 0 to 2 show available, 3 and 4
        // unavailable, and the rest off.
        int countingCrystals = (foundCrystals - foundQubloids);

        for (int xy = 0; xy < totalCrystals; xy++)
        {
            guiCrystals[xy].image = crystalOFF;
        }

        // Found crystals with index up to countingCrystals are shown as available and the rest as
        // unavailable. The second check overrides the first at index countingCrystals, so exactly
        // countingCrystals crystals end up available.
        for (int z = 0; z < foundCrystals; z++)
        {
            if (z <= countingCrystals)
                guiCrystals[z].image = crystalAvailable;

            if(z > (countingCrystals - 1) && z <= (foundCrystals-1))
                guiCrystals[z].image = crystalUnavailable;
        }
    }
    
    /// <summary>
    /// Lights each star whose threshold is at most the counted crystals and then sets earnedStars
    /// to the number of lit markers. Example: thresholds 2, 4 and 6 with 4 counted crystals light
    /// stars 1 and 2, so earnedStars becomes 2.
    /// </summary>
    void EnableGUIStars()
    {
        int countingCrystals = foundCrystals - foundQubloids;
        earnedStars = 0;

        for (int z = 0; z <= totalCrystals; z++)
        {
            if(z == star1Amount)
            {
                if (z <= countingCrystals)
                    iGUICode_GridTest.getInstance().topGuiStar1.image = StarON;
                else
                    iGUICode_GridTest.getInstance().topGuiStar1.image = StarOFF;
            }
            else if (z == star2Amount)
            {
                if (z <= countingCrystals)
                    iGUICode_GridTest.getInstance().topGuiStar2.image = StarON;
                else
                    iGUICode_GridTest.getInstance().topGuiStar2.image = StarOFF;
            }
            else if (z == star3Amount)
            {
                if (z <= countingCrystals)
                    iGUICode_GridTest.getInstance().topGuiStar3.image = StarON;
                else
                    iGUICode_GridTest.getInstance().topGuiStar3.image = StarOFF;
            }
        }

        List<iGUIImage> temp = new List<iGUIImage>();
        temp.Add(iGUICode_GridTest.getInstance().topGuiStar1);
        temp.Add(iGUICode_GridTest.getInstance().topGuiStar2);
        temp.Add(iGUICode_GridTest.getInstance().topGuiStar3);

        // earnedStars is derived only from the marker images, so it is correct only right after
        // the loop above has set them.
        foreach (iGUIImage img in temp)
        {
            if (img.image == StarON)
            {
                earnedStars += 1;
            }
        }
    }
    
    /// <summary>
    /// Each discover or destroy call changes one count and then refreshes crystals before stars,
    /// which recomputes earnedStars.
    /// </summary>
    public void DiscoverQubloid()
    {
        foundQubloids++;
        EnableGUICrystals();
        EnableGUIStars();
    }

    public void DestroyQubloid()
    {
        foundQubloids--;
        EnableGUICrystals();
        EnableGUIStars();
    }

    public void DiscoverCrystal()
    {
        foundCrystals++;
        EnableGUICrystals();
        EnableGUIStars();
    }

    public void DestroyCrystal()
    {
        foundCrystals--;
        EnableGUICrystals();
        EnableGUIStars();
    }

    /// <summary>
    /// A loss forces earnedStars to 0 before the end screen; a win records metrics first, so the
    /// metric reflects the stars and time reached at that point.
    /// </summary>
    public void GameOver(bool win)
    {
        if (!win)
        {
            earnedStars = 0;
            ToggleEndScreen(false);
            return;
        }

        // End game measurments start
        _QbilityChosen = loadOutSelection;


        Metrics.instance.FinishLevelMetric(world, level, _timeTaken, earnedStars, _earnedQbux, _QbilityChosen, _QubilityUseNumber);
        // End game measurments end

        ToggleEndScreen(true);
    }

    /// <summary>
    /// Shows or hides the Qbux label, the three star markers and every crystal image together.
    /// </summary>
    public void ToggleTopGUI(bool isON)
    {
        iGUICode_GridTest.getInstance().qbuxLabel.setEnabled(isON);
        iGUICode_GridTest.getInstance().topGuiStar1.setEnabled(isON);
        iGUICode_GridTest.getInstance().topGuiStar2.setEnabled(isON);
        iGUICode_GridTest.getInstance().topGuiStar3.setEnabled(isON);

        for (int z = 0; z < guiCrystals.Count; z++)
        {
            guiCrystals[z].setEnabled(isON);
        }

    }
    public void ToggleFlag(bool isON)
    {
        guiFlag.SetActive(isON);
        guiFlagDown.SetActive(isON);
        guiFlagUp.SetActive(isON);
        iGUICode_GridTest.getInstance().flagButton.setEnabled(isON);
    }

    /// <summary>
    /// Only the replay-up graphic is toggled here.
    /// </summary>
    public void ShowShipButtonToggle(bool isON)
    {
        guiReplayUp.SetActive(isON);
    }
    public void ShowQublerButtonToggle(bool isON)
    {
        guiQubilityUp.SetActive(isON);
        guiQCost.gameObject.SetActive(isON);
        // Shows the same cost icon Start picked: crystals in the meteor world, Qbux elsewhere.
        if (world == 20)
            guiQbilityCrystal.SetActive(isON);
        else
            guiQbilityQBux.SetActive(isON);
    }

    public void ShowFlagButtonToggle(bool isON)
    {
        guiFlag.SetActive(isON);
        guiFlagUp.SetActive(isON);
    }

    public void QuizoWindowOn(string dialogue)
    {
        iGUICode_GridTest.getInstance().quizoWindow.setEnabled(true);
        iGUICode_GridTest.getInstance().quizoLabel.label.text = dialogue;
    }
    /// <summary>
    /// Hides the window at once; the delay parameter is not read.
    /// </summary>
    public void QuizoWindowOff(float delay = 3)
    {
        iGUICode_GridTest.getInstance().quizoWindow.setEnabled(false);
    }

    /// <summary>
    /// Builds a name as a number and a prefix, for example "4821-Quno".
    /// </summary>
    public static string CometNameGenorator()
    {
        List<string> prefixVocab = new List<string> {
            "Qureka", "Qhortatis", "Qule", "Quros", "Quayda", "Qugluia", "Quno", "Qlora", "Quetor", "Quail", "Qupaphis",
            "Quebe", "Quaris", "Qarida", "Qallas", "Qugenia", "Qurana", "Qursala", "Qoris", "Quropa", "Quamberga" };

        string prefixNames = prefixVocab[Random.Range(0, prefixVocab.Count)];
        // Random.Range with ints excludes the maximum, so the number runs from 1 to 99998 and the
        // prefix can be any list entry.
        int numbers = Random.Range(1, 99999);
        return numbers.ToString() + "-" + prefixNames;

    }

    #endregion

    //#COMET
    private IEnumerator CheckMeteor()
    {
        // Outside the meteor world it polls every 0.1 seconds until the countdown reaches zero;
        // inside it, the coroutine only waits once and ends.
        if(world != 20)
        {
            while (meteorTimer > 0)
            {
                yield return new WaitForSeconds(0.1f);
            }
            ShowMeteorReminder();
        }
        yield return new WaitForSeconds(0.1f);
    }

    
   
    public void ShowMeteorReminder()
    {
        // Reads the flag from PlayerPrefs rather than meteorModeAlreadyUnlocked, so an unlock
        // earned during this level also shows the reminder.
        if (PlayerPrefs.GetInt("MeteorModeUnlocked", 0).Equals(1))
        {
            iGUICode_GridTest.getInstance().cometReminderCont.moveTo(new Rect(0.45f, 0f, 0.15f, 0.08f), 3.5f, 1f, iTweeniGUI.EaseType.easeOutBounce);
        }
        
    }

    //called while game is quit
    //used for sending qbux data to player pref before app closed in full
    public void OnApplicationQuit()
    {
        // Qbux is otherwise saved only on end screens, so this keeps coins gained mid-level when
        // the app quits.
        PlayerPrefs.SetInt("Qbux", currentQBux);
    }
}
