using UnityEngine;
using System.Collections;

public class OverworldAdjuster : MonoBehaviour {

	public ImageDisplayXYHorizontal imgDis;
	public SwipeControlXY imgSwipeControl;
	public Color targetColor = Color.white;
	
	public bool isPostWorldComplete;

	public static OverworldAdjuster instance;
	
	public Color[] worldColor;
	
	public int unlockedWorlds;
	public int currentWorld;

	void Awake()
	{
		instance = this;

		// Any nonzero stored value counts as a pending post-completion transition.
		if(PlayerPrefs.GetInt("PostWorldComplete", 0).Equals(0))
		{
			isPostWorldComplete = false;
		}
		else
		{
			isPostWorldComplete = true;
		}
	}
	
	void Start ()
	{
		// One slot per world, so world indexes passed to fadeWorldIN must be 0 to 3.
		worldColor = new Color[4];

		unlockedWorlds = PlayerPrefs.GetInt("WorldsUnlocked", 0);
		
		currentWorld = PlayerPrefs.GetInt("LastPlayedWorld", 1);
		
		// Runs after unlockedWorlds is read, because the colors depend on it.
		SetWorldColors();
		
		
		
		imgDis = gameObject.GetComponent<ImageDisplayXYHorizontal>();
		
		//INCREASING RELIABILITY OF POSITION USING: Screen height * 0.625 (the aspect ratio) so the images have a good proportion and occupy the entire screen in any resolution

		//Screen 16:9 resolution of 1920x1080
		imgDis.imgRect.x = -Screen.width/2;
		imgDis.imgRect.y = -Screen.height/2;
		// Default layout: width is 0.625 of height, so 1080 high gives 675 wide. Screen.width/2 is
		// integer division, so odd widths round toward zero.
		imgDis.imgRect.width = Screen.height * 0.625f;
		imgDis.imgRect.height = Screen.height;
			
		//Screen 4:3 resolution of 1366x1024
		if(Camera.main.aspect == 0.75f)
		{
			imgDis.imgRect.x = -Screen.width/2 + 50;
			imgDis.imgRect.y = -Screen.height/2;
			imgDis.imgRect.width = Screen.height * 0.6525f;
			imgDis.imgRect.height = Screen.height;
		}



		if(Camera.main.aspect == 0.5625f)
		{
			print("testeste");
			imgDis.imgRect.x = -Screen.width/2 - 30;
			imgDis.imgRect.y = -Screen.height/2;
			imgDis.imgRect.width = Screen.height * 0.6525f;
			imgDis.imgRect.height = Screen.height;
		}
		
		
		//Screen 3:2 resolution of 720x320 (android power small)
		if(Camera.main.aspect == 0.6666667f)
		{
			imgDis.imgRect.x = -Screen.width/2;
			imgDis.imgRect.y = -Screen.height/2;
			imgDis.imgRect.width = Screen.height * 0.6666667f;
			imgDis.imgRect.height = Screen.height;
		}
		
		//Screen 16:10 resolution of 1280x720 (HTC ONE X)
		if(Camera.main.aspect == 0.625f)
		{
			imgDis.imgRect.x = -Screen.width/2 + 10;
			imgDis.imgRect.y = -Screen.height/2;
			imgDis.imgRect.width = Screen.height * 0.625f;
			imgDis.imgRect.height = Screen.height;
		}
		
		
		//Screen 16:10 resolution of 1280x800 
		if(Camera.main.aspect == 0.6f)
		{
			imgDis.imgRect.x = -Screen.width/2;
			imgDis.imgRect.y = -Screen.height/2;
			imgDis.imgRect.width = Screen.height * 0.625f;
			imgDis.imgRect.height = Screen.height;
		}
		
		
		//To all resolutions that don't fit in the statements above (to be as general as possible)
		if(Camera.main.aspect < 0.56f || Camera.main.aspect > 0.76f)
		{
			imgDis.imgRect.x = -Screen.width/2;
			imgDis.imgRect.y = -Screen.height/2;
			imgDis.imgRect.width = Screen.height * 0.625f;
			imgDis.imgRect.height = Screen.height;
		}

		
		//ENABLE CLICKING AROUND EDGES OF SCREEN TO SWITCH WORLDS
		imgSwipeControl.clickEdgeToSwitch = true;
		// Edge tap zones are 10% of the width and 20% of the height, centred vertically; a
		// 1080x1920 screen gives 108x384.
		imgSwipeControl.leftEdgeRectForClickSwitch = new Rect(0 - Screen.width/2, -(Screen.height*0.2f)/2, Screen.width*0.1f, Screen.height*0.2f);
		imgSwipeControl.rightEdgeRectForClickSwitch = new Rect(Screen.width/2 - Screen.width*0.1f, -(Screen.height*0.2f)/2, Screen.width*0.1f, Screen.height*0.2f);

		//FADE THE NEW WORLD DEPENDING ON THE KIND OF TRANSITION (POST-MISSION OR NORMAL)
		if(isPostWorldComplete)
		{
			// After a completion, move to the newest unlocked world and fade it in. Otherwise jump
			// straight to the last played world.
			StartCoroutine( moveToWorld(unlockedWorlds, 1) );
		}
		else
		{
			// LastPlayedWorld is 1-based while the swipe position is 0-based, so the default of 1
			// lands on index 0.
			StartCoroutine( moveToWorld(currentWorld-1, 0.5f, true) );
		}
	}
	
	public void SetWorldColors()
	{
		for( int i = 0; i < worldColor.Length; i++ )
		{
			// With unlockedWorlds 1, the colors are white, white, black, black, or white, black,
			// black, black when a completion is pending, so fadeWorldIN can reveal that world.
			if(unlockedWorlds < i)
			{
				worldColor[i] = Color.black;
			}
			else if(isPostWorldComplete && i == unlockedWorlds)
			{
				worldColor[i] = Color.black;
			}
			else
			{
				worldColor[i] = Color.white;
			}
		}
	}
	
	/// <summary>
	/// Input stays off during the delay. The completion flag is cleared in memory and in prefs, so
	/// this transition plays only once.
	/// </summary>
	public IEnumerator moveToWorld(int world, float moveDelay)
	{
		imgSwipeControl.clickEdgeToSwitch = true;

		imgSwipeControl.allowInput = false;

		yield return new WaitForSeconds(moveDelay);

		imgSwipeControl.currentValue.x = world;

		imgSwipeControl.allowInput = true;

		yield return new WaitForSeconds(1f);

		imgSwipeControl.allowInput = true;

		imgSwipeControl.clickEdgeToSwitch = true;

		StartCoroutine( fadeWorldIN(world) );

		isPostWorldComplete = false;

		PlayerPrefs.SetInt("PostWorldComplete", 0);
	}

	/// <summary>
	/// Sets the position at once and ignores moveDelay; the bool only selects this overload.
	/// </summary>
	public IEnumerator moveToWorld(int world, float moveDelay, bool noFade)
	{
		imgSwipeControl.currentValue.x = world;

		imgSwipeControl.allowInput = true;
		imgSwipeControl.clickEdgeToSwitch = false;
		imgSwipeControl.clickEdgeToSwitch = true;

		yield return null;
	}
	
	public IEnumerator fadeWorldIN(int worldCol)
	{
		// targetColor must stay white, the lerp goal, or the loop never ends. Each frame closes
		// about deltaTime of the gap, roughly 1.7% at 60 fps.
		while(worldColor[worldCol] != targetColor)
		{
			worldColor[worldCol] = Color.Lerp(worldColor[worldCol], Color.white, Time.deltaTime); 
			yield return null;
		}
	}
}
