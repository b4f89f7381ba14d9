/*
 * Drives the world-select screen. Start restores the comet level and position from PlayerPrefs and
 * derives the comet countdown from DataMaster. It also loads each world's star count and lays out
 * the HUD labels. Update ticks the countdown as hh:mm:ss and resyncs it every 10 s. It also opens
 * a QBux prompt when the comet is tapped, returns to MainMenu on Escape, and tilts the ship
 * according to which way the planet swipe value moves. While allowInput is true, OnGUI maps the
 * swipe value to a world band, shows that world's star tally and draws an invisible button that
 * saves the choice and sets SceneManager's sceneNum to 3.
 */
using UnityEngine;
using System.Collections;

using iGUI;

public class OverworldManager : MonoBehaviour {

	/// <summary>
	/// Ship tilt state; Update starts turnShip only when this changes between frames.
	/// </summary>
	public enum ship {	Idle,
		Left, 
		Right
	};

	public ImageDisplayXYHorizontal menu_Stars_imgDisplay;
	private int menu_Stars_guidepth;
	private float menu_Stars_parralexSpeed;
	public bool menu_Stars_animate;
	private float menu_Stars_animateSpeed; // ie. frequency of animation or how long it takes to animate from start to end.

	public ImageDisplayXYHorizontal menu_Planets_imgDisplay;
	private int menu_Planets_guidepth;
	private float menu_Planets_parralexSpeed;

	private float count;

	public iGUILabel qBux;
	public iGUIImage qBuxImage; 
	public iGUIButton backButton;
	public iGUILabel totalStars;
	public iGUILabel currentWorldStars;
	public iGUIImage totalStarsImage;

	public ship shipAngle;
	/// <summary>
	/// Swipe value from the previous frame; comparing the current value with it gives the swipe
	/// direction.
	/// </summary>
	public float cacheSmoothValue;
	/// <summary>
	/// Set by OnGUI from the swipe position; while false, Update zeroes the cache and keeps the
	/// ship idle.
	/// </summary>
	public bool calculateCache;

	public GameObject thrusterLeft;
	public GameObject thrusterRight;

	private int world1StarCount;
	private int world2StarCount;
	private int world3StarCount;



	/// <summary>
	/// 50 scaled by dpi / 160, so a 320 dpi screen gives 100. Unity reports dpi 0 when it is
	/// unknown, and then plain 50 is used.
	/// </summary>
	public float pxh;



	public GameObject meteorTextObj;
	public GameObject meteorObj;
	public GameObject meteorLock;

	public TextMesh meteorLevelText;
	public TextMesh meteortimerText;

	public float meteorTimer;
	public bool meteorCanPlay;
	public int meteorlevel;

	/// <summary>
	/// Seconds accumulated since the last resync of the comet timer.
	/// </summary>
	public float reCheckMeteorTimer;

	public float meteorBaseCost;

	/// <summary>
	/// Cleared when the purchase prompt opens; OnGUI draws world buttons only while it is true.
	/// </summary>
	public bool allowInput;

	public static OverworldManager instance;

	void Awake()
	{
		instance = this;

	}

	void Start () 
	{
			meteorBaseCost = 250;
			allowInput = true;
		// Defaults to 1 and is clamped to at least 1, so the cost formula in Update always adds at
		// least one step.
		meteorlevel = PlayerPrefs.GetInt("CometLevel", 1);
		if(meteorlevel < 1)
			meteorlevel = 1;

		// Make the Comet start in its last known position
		meteorTimer = 1800 - DataMaster.instance.CheckDate();
		meteorObj.GetComponent<CometControllor>().xCount = PlayerPrefs.GetFloat("CometXPos", -3);

		if(Screen.dpi.Equals(0))
		{
			pxh = 50;
		}else{
			pxh = 50 * (Screen.dpi/160);
			
		}

		cacheSmoothValue = menu_Planets_imgDisplay.swipeCtrl.smoothValue.x;
	
		world1StarCount = PlayerPrefs.GetInt("World1_Stars");
		world2StarCount = PlayerPrefs.GetInt("World2_Stars");
		world3StarCount = PlayerPrefs.GetInt("World3_Stars");
		
		menu_Planets_guidepth = -3;
		menu_Planets_parralexSpeed = 1;
		
		menu_Planets_imgDisplay.guiDepth = menu_Planets_guidepth;
		menu_Planets_imgDisplay.swipeModifierNew = menu_Planets_parralexSpeed;
		meteorLevelText.GetComponent<Renderer>().sortingLayerID = 1;
		meteorLock.GetComponent<Renderer>().sortingLayerID = 10;


		currentWorldStars.setPositionAndSize(new Rect(0.95f, 0.01f, 0.15f, 0.1f));
		totalStarsImage.setPositionAndSize(new Rect(0.8f, 0.01f, 0.15f, 0.1f));
		qBux.setPositionAndSize(new Rect(0.15f, 0.01f, 0.15f, 0.1f));
		qBuxImage.setPositionAndSize(new Rect(0f, 0.01f, 0.15f, 0.1f)); 
		


		if(meteorTextObj.activeSelf)
		{
			meteorTextObj.GetComponentInChildren<TextMesh>().text = meteorlevel.ToString();
		}

	}


	public void ResetMeteor()
	{

		DataMaster.instance.SaveDate();
	}
	
	void Update () 
	{
		// Move the level text with the meteor. It makes managable scaling and renderer info.
		meteorTextObj.transform.position = meteorObj.transform.position;



		if(!meteorCanPlay)
		{
			meteorTimer -= Time.deltaTime;
			// For meteorTimer = 3725.4: hours = 1, mins = floor(62.09) % 60 = 2 and seconds =
			// floor(5.4) = 5, which gives "01:02:05".
			float hours = Mathf.Floor(meteorTimer / 3600);
			float mins = Mathf.Floor(meteorTimer / 60) % 60;
			float seconds = Mathf.Floor (meteorTimer % 60);
			
			if(mins >= 60)
			{
				mins = 0;
			}	
			if(seconds >= 60)
			{
				seconds = 0;
			}
			string countdown = string.Format("{0:00}:{1:00}:{2:00}", hours, mins, seconds);
			meteortimerText.text = countdown;
			iGUICode_Overworld.getInstance().timerLabel.label.text = countdown;

			// Nothing in this class clears meteorCanPlay after this, so on later frames the
			// countdown stops and the world timer text is hidden.
			if(meteorTimer <= 0)
			{
				meteorCanPlay = true;
				iGUICode_Overworld.getInstance().timerLabel.label.text = "Play Now!";
			}
		}else{
			meteortimerText.gameObject.SetActive(false);
		}

		// Recheck time to make sure Time Hasn't been altered
		reCheckMeteorTimer += Time.deltaTime;
		// Every 10 s the timer is rebuilt as 1800 minus DataMaster.CheckDate(), matching the value
		// set in Start, so local frame-time drift is discarded.
		if(reCheckMeteorTimer > 10)
		{
			reCheckMeteorTimer = 0;
			meteorTimer = 1800 - DataMaster.instance.CheckDate();
		}

		// Check For purchase of meteor
		if(Input.GetMouseButtonUp(0))
		{
			RaycastHit2D hit = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y), Vector2.zero, 0f);
			if(hit.transform != null)
				if(hit.collider.tag == "Meteor")
				{
					// The cost rises 25% of the base per level: level 1 gives 312.5, which
					// Mathf.RoundToInt rounds to even as 312; level 2 gives 375.
					float cost = meteorBaseCost+(meteorlevel*(meteorBaseCost*0.25f));
					int roundedCost = Mathf.RoundToInt(cost);
					iGUICode_Overworld.getInstance().useQbuxLabel.label.text = "Spend " + roundedCost + " QBux to unlock next attempt?";
					iGUICode_Overworld.getInstance().cometLevelSummary.enabled = true;
					// Hides the planet display and blocks OnGUI's world buttons while the prompt
					// is up.
					menu_Planets_imgDisplay.gameObject.SetActive(false);
					allowInput = false;
				}
		}

		// Back Button
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("MainMenu");
		}


		// Set up Moving Image
		ship oldShip = shipAngle;
		
		// oldShip holds last frame's state; the branches below pick the new state, and a change
		// triggers turnShip.
		if(!calculateCache)
		{
			cacheSmoothValue = 0;
			shipAngle = ship.Idle;
			thrusterRight.SetActive(false);
			thrusterLeft.SetActive(false);
		}
		
		else if(cacheSmoothValue > menu_Planets_imgDisplay.swipeCtrl.smoothValue.x)
		{
			// A falling swipe value tilts the ship right; a rising one, handled below, tilts it
			// left.
			shipAngle = ship.Right;
			thrusterRight.SetActive(true);
			thrusterLeft.SetActive(false);
		}
		
		else if(cacheSmoothValue < menu_Planets_imgDisplay.swipeCtrl.smoothValue.x)
		{
			shipAngle = ship.Left;
			thrusterLeft.SetActive(true);
			thrusterRight.SetActive(false);
		}
		
		else
		{
			shipAngle = ship.Idle;
			thrusterRight.SetActive(false);
			thrusterLeft.SetActive(false);
		}
		
		
		if(shipAngle != oldShip)
		{
			StartCoroutine(turnShip());
		}
		if(calculateCache)
		{
			// The cache is refreshed after the comparison so the next frame compares against this
			// frame's value.
			cacheSmoothValue = menu_Planets_imgDisplay.swipeCtrl.smoothValue.x;
		}
	}



	/// <summary>
	/// Spring-rotates the ship image to -15, 15 or 0 degrees for Right, Left or Idle; the waits
	/// after it have no further effect.
	/// </summary>
	IEnumerator turnShip()
	{
		if(shipAngle == ship.Right)
		{
			iGUICode_Overworld.getInstance().shipImage.rotateTo(-15, 1f, iTweeniGUI.EaseType.spring);
		}
		else if(shipAngle == ship.Left)
		{
			iGUICode_Overworld.getInstance().shipImage.rotateTo(15, 1f, iTweeniGUI.EaseType.spring);
		}
		else if(shipAngle == ship.Idle)
		{
			iGUICode_Overworld.getInstance().shipImage.rotateTo(0, 1f, iTweeniGUI.EaseType.spring);
		}
		
		yield return new WaitForSeconds(0.5f);
		
		
		yield return null;
	}

	void OnGUI()
	{
		if(allowInput)
		{
			// Alpha 0 makes the GUI buttons invisible but still clickable over the planet art, and
			// depth -5 draws them in front.
			GUI.color = new Color(0,0,0,0);
			GUI.depth = -5;

			// Bands: below 0.8 is world 1, between 0.8 and 1.8 is world 2, and between 1.8 and 2.8
			// is world 3. Values of exactly 0.8 or 1.8, or 2.8 and above, draw no button.
			if(menu_Planets_imgDisplay.swipeCtrl.smoothValue.x > 0.2f)
			{
				calculateCache = true;
			}
			if(menu_Planets_imgDisplay.swipeCtrl.smoothValue.x < 0.8f)
			{
				// Below 0.2 caching stops, so the ship sits idle on the first planet; from 0.2
				// upward direction tracking is on.
				if(menu_Planets_imgDisplay.swipeCtrl.smoothValue.x < 0.2f)
				{
					//sets the cacheSmooth back to 0 to avoid false positive on right side.
					calculateCache = false;
				}
				
				totalStars.label.text = world1StarCount.ToString() + " / " + LevelGenerator.GetStarAmount(1);

				// A centred square one third of the width wide; on 1080x1920 it sits at (360, 780)
				// with a side of 360.
				if(GUI.Button(new Rect(Screen.width/2 - (Screen.width/3)/2, Screen.height/2 - (Screen.width/3)/2,Screen.width/3, Screen.width/3), "World 1"))
				{
					SceneManager.instance.currentWorld = 1;
					PlayerPrefs.SetInt("World", 1);
					PlayerPrefs.SetInt("LastPlayedWorld", SceneManager.instance.currentWorld);
					PlayerPrefs.SetInt("ResetUnderworld", 1);
					PlayerPrefs.SetFloat("CometXPos", meteorObj.GetComponent<CometControllor>().xCount);
					AudioController.Play("ButtonPressForward");
					// The scene change is handed to SceneManager through sceneNum; the comet
					// position is saved first so Start can restore it.
					SceneManager.instance.sceneNum = 3;
				}
			}
			
			else if (menu_Planets_imgDisplay.swipeCtrl.smoothValue.x > 0.8f && menu_Planets_imgDisplay.swipeCtrl.smoothValue.x < 1.8f)
			{
				calculateCache = true;

				// Each world's label shows its own stars against its own total.
				totalStars.label.text = world2StarCount.ToString() + " / " + LevelGenerator.GetStarAmount(2);

				// World 2 needs unlockedWorlds of at least 1, and world 3 at least 2; otherwise
				// the click does nothing.
				if(GUI.Button(new Rect(Screen.width/2 - (Screen.width/3)/2, Screen.height/2 - (Screen.width/3)/2,Screen.width/3, Screen.width/3), "World 2"))
					if (SceneManager.instance.unlockedWorlds >= 1)
					{
						SceneManager.instance.currentWorld = 2;
						PlayerPrefs.SetInt("World", 2);
						PlayerPrefs.SetInt("LastPlayedWorld", SceneManager.instance.currentWorld);					
						PlayerPrefs.SetInt("ResetUnderworld", 1);
						PlayerPrefs.SetFloat("CometXPos", meteorObj.GetComponent<CometControllor>().xCount);
						AudioController.Play("ButtonPressForward");
						SceneManager.instance.sceneNum = 3;
					}
			}
			
			else if (menu_Planets_imgDisplay.swipeCtrl.smoothValue.x > 1.8f && menu_Planets_imgDisplay.swipeCtrl.smoothValue.x < 2.8f)
			{
				calculateCache = true;

				totalStars.label.text = world3StarCount.ToString() + " / " + LevelGenerator.GetStarAmount(3);

				if(GUI.Button(new Rect(Screen.width/2 - (Screen.width/3)/2, Screen.height/2 - (Screen.width/3)/2,Screen.width/3, Screen.width/3), "World 3"))
					if (SceneManager.instance.unlockedWorlds >= 2)
					{
						SceneManager.instance.currentWorld = 3;
						PlayerPrefs.SetInt("World", 3);
						PlayerPrefs.SetInt("LastPlayedWorld", SceneManager.instance.currentWorld);			
						PlayerPrefs.SetInt("ResetUnderworld", 1);
						PlayerPrefs.SetFloat("CometXPos", meteorObj.GetComponent<CometControllor>().xCount);
						AudioController.Play("ButtonPressForward");
						SceneManager.instance.sceneNum = 3;
					}
			}
		}
	}
}
