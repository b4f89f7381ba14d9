/*
 * Builds the level-select screen for one world. Start reads the chosen world from PlayerPrefs and
 * loads that world's background and level-base sprites from Resources. It then places one level
 * marker per hard-coded position, using a locked or unlocked sprite based on a per-level
 * PlayerPrefs flag. On the first visit to a world, those flags are seeded so that only the first
 * level is open. UpdateSummaryInfo fills the summary panel for a chosen level and saves that level
 * for the next scene.
 */
using UnityEngine;
using System.Collections.Generic;
using iGUI;

public class UnderworldManager : MonoBehaviour {

    public int planetNumber;
    public int levelSelected;
    /// <summary>
    /// The three sprites below are loaded in Start from the "World{n}/" folder of the current
    /// world.
    /// </summary>
    private Sprite _backgroundSprite;
    private Sprite _levelBase;
    private Sprite _levelBaseLocked;

    //Level Spawn Locations
    public List<Vector2> levelLocations = new List<Vector2>();

    //List for Level Objects
    public List<GameObject> levelObjects = new List<GameObject>();

    public Texture starON;
    public Texture starOFF;

    //iGUI variables
    public iGUIButton backButton;
    public iGUILabel qBux;
    public iGUIImage qBuxImage;
    public iGUILabel worldStarCount;
    public iGUIImage worldStarCountImage;
    public iGUIImage star1;
    public iGUIImage star2;
    public iGUIImage star3;


    /// <summary>
    /// Set in Awake so other scripts can reach the manager during their own Start.
    /// </summary>
    public static UnderworldManager instance;

    /// <summary>
    /// Base height of 50 scaled by dpi/160, so a 320 dpi screen gives 100; a screen reporting 0 dpi
    /// falls back to 50.
    /// </summary>
    public float pxh;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start () {

        //compensate for various screen sizes
        if (Screen.dpi.Equals(0))
            pxh = 50;
        else
            pxh = 50f * (Screen.dpi / 160.0f);

        // Width and height are both 11% of the screen height in pixels, which keeps the back
        // button square on any aspect ratio.
        backButton.setPositionAndSize(new Rect(0.03f, 0.97f, Screen.height * 0.11f, Screen.height * 0.11f));    


        // Defaults to 0 when unsaved; then no world branch below matches, so no markers are
        // created.
        planetNumber = PlayerPrefs.GetInt("World");
        _levelBase = Resources.Load<Sprite>("World" + planetNumber + "/LevelBase");
        _levelBaseLocked = Resources.Load<Sprite>("World" + planetNumber + "/LevelBaseLocked");
        _backgroundSprite = Resources.Load<Sprite>("World" + planetNumber + "/UnderWorldBackground");

        //Create underworld BG and set sprite
        Vector3 generationPos = new Vector3(4.66f, 0f, 0);
        GameObject background = (GameObject)Instantiate(Resources.Load("UnderworldBG"));
        background.transform.position = generationPos;
        background.transform.parent = transform;
        background.GetComponent<SpriteRenderer>().sprite = _backgroundSprite;

        // List order is level order: index i holds level i+1. Worlds 2 and 3 share the same six
        // positions.
        if (planetNumber.Equals(1))
        {
            //Add locations to levelLocation List.
            levelLocations.Add(new Vector2(-1.5f, 2.8f));   //1
            levelLocations.Add(new Vector2(-1.1f, -0.3f));  //2
            levelLocations.Add(new Vector2(1.9f, 0.28f));   //3
            levelLocations.Add(new Vector2(1.8f, -3.9f));   //4
            levelLocations.Add(new Vector2(4.1f, 2.8f));    //5
            levelLocations.Add(new Vector2(5.6f, -0.8f));   //6
            levelLocations.Add(new Vector2(7.0f, -3.9f));   //7
            levelLocations.Add(new Vector2(7.7f, 2.7f));    //8
            levelLocations.Add(new Vector2(10.0f, 0f));     //9
            levelLocations.Add(new Vector2(10.2f, -3.4f));  //10
        }
        else if (planetNumber.Equals(2))
        {
            //Add locations to levelLocation List.
            levelLocations.Add(new Vector2(-1.5f, 2.8f));    //1
            levelLocations.Add(new Vector2(1f, -2.4f));   //2
            levelLocations.Add(new Vector2(4.1f, 2.8f));   //3
            levelLocations.Add(new Vector2(4.8f, -0.8f));   //4
            levelLocations.Add(new Vector2(9.5f, -3.4f));     //5
            levelLocations.Add(new Vector2(9.5f, -1.4f));   //6
        }
        else if (planetNumber.Equals(3))
        {
            //Add locations to levelLocation List.
            levelLocations.Add(new Vector2(-1.5f, 2.8f));    //1
            levelLocations.Add(new Vector2(1f, -2.4f));   //2
            levelLocations.Add(new Vector2(4.1f, 2.8f));   //3
            levelLocations.Add(new Vector2(4.8f, -0.8f));   //4
            levelLocations.Add(new Vector2(9.5f, -3.4f));     //5
            levelLocations.Add(new Vector2(9.5f, -1.4f));   //6
        }

        //Lock down all levels if they are not in playerprefs
        if (PlayerPrefs.GetInt("LevelLockDown"+planetNumber).Equals(0))
            LevelLockDown();


        //Instantiate levels at locations
        for (int i = 0; i < levelLocations.Count; i++)
        {
            // Each marker is parented to the manager and given the manager's rotation.
            GameObject level = (GameObject)Instantiate(Resources.Load("Level"), levelLocations[i].XYZ(0), transform.rotation);
            level.transform.parent = transform;
            // A stored 1 means open and 0 (or unsaved) means locked, despite the key name; keys
            // use the 0-based index, so world 1 level 3 is "LevelLocked_1_2".
            int levelUnlocked = PlayerPrefs.GetInt("LevelLocked_" + planetNumber + "_" + i);

            if (levelUnlocked.Equals(0))
                level.GetComponent<SpriteRenderer>().sprite = _levelBaseLocked;
            else
                level.GetComponent<SpriteRenderer>().sprite = _levelBase;

            // levelObjects keeps the same indices as levelLocations.
            levelObjects.Add(level);

        }

        //Set Quibility Image
        int whichloadoutIsSelected = PlayerPrefs.GetInt("QublerLoadout_Slot1", 1);
        if (whichloadoutIsSelected.Equals(1))
        {
            iGUICode_UnderworldTest.getInstance().loadout1Image.image = SceneManager.instance.loadoutImages[1];
        }
        else if (whichloadoutIsSelected.Equals(2))
        {
            iGUICode_UnderworldTest.getInstance().loadout1Image.image = SceneManager.instance.loadoutImages[2];
        }
        else if (whichloadoutIsSelected.Equals(3))
        {
            iGUICode_UnderworldTest.getInstance().loadout1Image.image = SceneManager.instance.loadoutImages[3];
        }
        else if (whichloadoutIsSelected.Equals(4))
        {
            iGUICode_UnderworldTest.getInstance().loadout1Image.image = SceneManager.instance.loadoutImages[4];
        }

    }


    /// <summary>
    /// levelNum is the 0-based marker index. For example, 2 in world 1 shows "w1l3" and reads the
    /// stars key "W1_L3_Stars".
    /// </summary>
    public void UpdateSummaryInfo(int levelNum)
    {
        // Resetting first stops a level with fewer stars from keeping the previous selection's lit
        // stars.
        star1.image = starOFF;
        star2.image = starOFF;
        star3.image = starOFF;


        levelSelected = levelNum + 1;

        iGUICode_UnderworldTest.getInstance().levelSummary.enabled = true;

        iGUICode_UnderworldTest.getInstance().summary_levelInfo.label.text = "w" + planetNumber + "l" + (levelNum + 1);
        int stars = PlayerPrefs.GetInt("W" + planetNumber + "_L" + levelSelected + "_Stars");

        // Lights the first n stars; a stored count above 3 still lights three, and 0 or unsaved
        // lights none.
        for (int i = 0; i < stars; i++)
        {
            if (i == 0)
                star1.image = starON;
            else if (i == 1)
                star2.image = starON;
            else if (i == 2)
                star3.image = starON;
        }

        // The ore lookup takes the 1-based level number.
        OreInfo ore = LevelGenerator.GetOreInfo(planetNumber, levelSelected);

        iGUICode_UnderworldTest.getInstance().oreInfo.label.text = ore.Name + " (" + ore.QbuxConversion + "X)";

        // Saves the 0-based index, unlike the 1-based levelSelected used for the star and ore
        // lookups.
        PlayerPrefs.SetInt("Level", levelNum);

    }

    /// <summary>
    /// Writes an open flag (1) for the first level and a locked flag (0) for every other position
    /// in the current world.
    /// </summary>
    private void LevelLockDown()
    {

        for (int i = 0; i < levelLocations.Count; i++)
        {
            //Unlock only first level
            if (i.Equals(0))
                PlayerPrefs.SetInt("LevelLocked_" + planetNumber + "_" + i, 1);
            else
                PlayerPrefs.SetInt("LevelLocked_" + planetNumber + "_" + i, 0);
        }
        PlayerPrefs.SetInt("LevelLockDown" + planetNumber, 1);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape also covers the Android back button, which returns to the Overworld scene.
            Application.LoadLevel("Overworld");
        }
    }
}
