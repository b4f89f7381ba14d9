/*
 * Sets up and runs the main menu scene. Start hides the shop, ad-free and rate controls and starts
 * a looping run animation. It then picks the orthographic camera size for a few exact aspect
 * ratios, sizes the settings cog and gear containers, loads the saved ship sprite and places the
 * grass, rock and base image in world space. Each frame, Update turns a world cog to follow the
 * iGUI cog's rotation. On mouse release it raycasts at the pointer and opens a web page when it
 * hits an object tagged Facebook while settings are closed. RunCycle alternates two lerp
 * coroutines that slide a transform back and forth, and HoldButtonCycle loops the play-button
 * holding animation through random phases.
 */
using UnityEngine;
using System.Collections;
using iGUI;


public class MainMenuManager : MonoBehaviour 
{
	/// <summary>
	/// Assigned in Awake; each instance that wakes overwrites it.
	/// </summary>
	public static MainMenuManager instance;

	public iGUIButton playButton;

	public iGUIButton settingsButton;
	public iGUIButton settingsButtonDOWN;
	public iGUIButton musicMuteButton;
	public iGUIButton musicMuteButtonOFF;
	public iGUIButton soundMuteButton;
	public iGUIButton soundMuteButtonOFF;
	public iGUIButton infoButton;
	public iGUIButton infoButtonOFF;
	public iGUIButton shopButton;
	public iGUIButton shopButtonOFF;

	public iGUIImage cogImage;
	public iGUIContainer gearCont;
	public iGUIContainer settingsCont;

	public Texture[]  cogs = new Texture[1];
	public Texture[]  latchs = new Texture[1];
	public Texture[]  gears = new Texture[1];

	public GameObject guiBaseImage;
	public GameObject guiCog;
	public GameObject guiSideBar;
	public GameObject guiMusicUp;
	public GameObject guiMusicDown;
	public GameObject guiSoundUp;
	public GameObject guiSoundDown;
	public GameObject guiInfoUp;
	public GameObject guiInfoDown;
	public GameObject guiShopUp;
	public GameObject guiShopDown;

	public Transform guiLocMusic;
	public Transform guiLocSound;
	public Transform guiLocInfo;
	public Transform guiLocShop;

	public Transform guiWebQuizzo;

	/// <summary>
	/// Read by Update so the tagged-object tap is ignored while settings are open.
	/// </summary>
	public bool settingsOpen;
	public bool musicMuted;
	public bool soundMuted;
	public bool infoOpen;
	public bool shopOpen;

	public Sprite[] shipIndex;
	public Sprite shipImage;

	public GameObject grass;
	public GameObject qublerOnRock;
	public GameObject rock;

	public Vector3 qPos;
	public float cameraHeight;

	public GameObject playbuttonSprite;


	public Animator qublerHoldingAnimator;

	public GameObject playButtonAttachmentObj;
	public Vector3 playButtonDefaultPos;

	public Transform qubRunStart;
	public Transform qubRunEnd;
	public Transform qubRunObj; 

	public Transform qubFaceBookObj; 

	/// <summary>
	/// Duration of one run leg; RunCycle waits this plus 0.5 s before starting the next leg.
	/// </summary>
	public float qubRunJTime;

	void Awake () 
	{
		instance = this;
	}


	// Use this for initialization
	void Start () 
	{
		iGUICode_MainMenu.getInstance().buyAdFreeImage.setEnabled(false);
		iGUICode_MainMenu.getInstance().buyAdFreeButton.setEnabled(false);

		guiShopUp.SetActive(false);
		guiShopDown.SetActive(false);

		iGUICode_MainMenu.getInstance().rateButton.setEnabled(false);
		iGUICode_MainMenu.getInstance().rateImage.setEnabled(false);

		guiWebQuizzo.gameObject.SetActive(true);

		StartRunCycle();

		float aspect = Camera.main.aspect;


		print(Camera.main.aspect);

		// These are exact float comparisons: only aspects equal to one of these values change the
		// camera size, and any other aspect keeps the scene's setting. The values differ, so at
		// most one branch applies.
		if(Camera.main.aspect == 0.5625f)
		{
			Debug.Log("9:16");
			Camera.main.orthographicSize = 8;
		}
		if(Camera.main.aspect == 2f/3f)
		{
			Debug.Log("2:3");
			Camera.main.orthographicSize = 6.9f;
			iGUICode_MainMenu.getInstance().creditsBgImage.aspectRatio = 1.1f;
		}
		if(Camera.main.aspect == 0.625f)
		{
			Debug.Log("10:16");
			Camera.main.orthographicSize = 7.1f;
		}
		if(Camera.main.aspect == 0.75f)
		{
			Camera.main.orthographicSize = 6.1f;
			iGUICode_MainMenu.getInstance().shopBgImage.aspectRatio = 1.1f;
			iGUICode_MainMenu.getInstance().creditsBgImage.aspectRatio = 1.19f;
			Debug.Log("3:4");
		}
		if(Camera.main.aspect == 0.6f)
		{
			Camera.main.orthographicSize = 7.55f;
		}



		// Screen.height * aspect equals the screen width, so the cog and buttons are squares 20%
		// of the width wide; on 1080x1920 that is 216 px.
		cogImage.setPositionAndSize(new Rect(Screen.height * aspect * 0.01f, 0.99f, Screen.height* aspect * 0.2f , Screen.height * aspect * 0.2f));

		settingsButton.setPositionAndSize(new Rect(Screen.height * aspect * 0.01f, 0.99f, Screen.height* aspect * 0.2f , Screen.height * aspect * 0.2f));
		settingsButtonDOWN.enabled = false;
		settingsButtonDOWN.setPositionAndSize(new Rect(Screen.height * aspect * 0.01f, 0.99f, Screen.height* aspect * 0.2f , Screen.height * aspect * 0.2f));

		musicMuteButtonOFF.enabled = false;
		soundMuteButtonOFF.enabled = false;
		infoButtonOFF.enabled = false;

		// Both containers are width-sized squares shifted left by width / 1.65; on 1080x1920 that
		// puts them at x ≈ -655, y = 1920 - 540 = 1380.
		gearCont.setPositionAndSize(new Rect(-Screen.height* aspect/1.65f, (Screen.height) - (Screen.height* aspect /2) , Screen.height* aspect , Screen.height* aspect ));
		settingsCont.setPositionAndSize(new Rect(-Screen.height* aspect/1.65f, (Screen.height) - (Screen.height* aspect /2) , Screen.height* aspect , Screen.height* aspect ));

		if(PlayerPrefs.GetInt("Ship").Equals(0))
		{

			shipImage = shipIndex[1];
		}
		// The index comes from the saved Ship key; PlayerPrefs.GetInt returns 0 when the key is
		// absent, so shipIndex must have an entry at that index.
		shipImage = shipIndex[PlayerPrefs.GetInt("Ship")];



		// Calculate X co-ordinate for objects


		cameraHeight = 9/aspect;

		// Screen y starts at the bottom, so Screen.height - 0.7 * Screen.height puts the grass at
		// the horizontal centre, 30% up the screen, 1 unit in front of the camera.
		qPos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2,Screen.height - (0.7f * Screen.height),1));
		grass.transform.position = qPos;



		// The rock copies the grass x and y and has its z set to 1.
		qPos = new Vector3(grass.transform.position.x, grass.transform.position.y, 1);
		rock.transform.position = qPos;


		// Places the base image at bottom centre, 10 units in front of the camera.
		guiBaseImage.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2,Screen.height - (Screen.height),10));
	}


	public void StartRunCycle()
	{
		// Started by name, so it can be stopped by the same string.
		StartCoroutine("RunCycle");
	}

	void Update()
	{
		// Copies the iGUI cog's rotation onto the world cog with the sign flipped.
		guiCog.transform.eulerAngles = new Vector3(0,0,-cogImage.rotation);

		if(Input.GetMouseButtonUp(0))
		{
			// A zero-length raycast with a zero direction only reports a collider lying under the
			// pointer's world point.
			RaycastHit2D hit = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y), Vector2.zero, 0f);
			if(hit.transform != null)
				if(hit.transform.gameObject.tag == "Facebook" && !MainMenuManager.instance.settingsOpen)
				{
					Application.OpenURL ("https://www.facebook.com/examplestudio");
				}


		}




	}

	/// <summary>
	/// Style names are built from the index, so skin 2 uses "skin2"; cogs must hold an entry at
	/// skinNum.
	/// </summary>
	void SwitchGUISkins(int skinNum)
	{
		cogImage.image = cogs[skinNum];
		musicMuteButton.setCustomStyle("skin"+skinNum);
		musicMuteButtonOFF.setCustomStyle("skin"+skinNum);
		soundMuteButton.setCustomStyle("skin"+skinNum);
		soundMuteButtonOFF.setCustomStyle("skin"+skinNum);
	}


	public IEnumerator HoldButtonCycle()
	{
		// delay carries over between loops; the phase picked at the bottom sets the wait before
		// the next reset.
		int delay = 1;

		while(true)
		{

			yield return new WaitForSeconds(delay);
			iTween.MoveTo(playbuttonSprite, playButtonDefaultPos , 3);
			iTween.RotateTo(playbuttonSprite, new Vector3(0,0,0), 2);
			// Each loop starts by tweening the sprite back to its default pose and parenting it to
			// the attachment object's grandparent.
			playbuttonSprite.transform.parent = playButtonAttachmentObj.transform.parent.transform.parent;
			qublerHoldingAnimator.SetInteger("Cycle", 1);
			// With int bounds the wait is 5 to 9 whole seconds.
			yield return new WaitForSeconds(Random.Range(5,10));
			// Upper bound is exclusive, so cycle is 1 or 2.
			int cycle = Random.Range(1,3);

			// Phase 1 leaves the sprite on the grandparent and resets after 1 s. Phase 2 parents
			// it to the attachment object, so it follows that object, and resets after 5 s.
			switch(cycle)
			{
				case 1:
					qublerHoldingAnimator.SetInteger("Cycle", 2);
					delay = 1;
					playbuttonSprite.transform.parent = playButtonAttachmentObj.transform.parent.transform.parent;

					break;

				case 2:
					qublerHoldingAnimator.SetInteger("Cycle", 3);
					delay = 5;
					playbuttonSprite.transform.parent = playButtonAttachmentObj.transform;
					break;
			}
		}
	}

	public IEnumerator RunCycle()
	{

		// Right
		while(true)
		{

		

			// A rightward leg uses no rotation; 180 on z is applied to the sign child.
			qubRunObj.localEulerAngles = new Vector3(0,0,0);
			qubFaceBookObj.localEulerAngles = new Vector3(0,0,180);
			StartCoroutine(FacebookQublerRunRight(qubRunObj, qubRunStart.position, qubRunEnd.position, qubRunJTime));
			// The extra 0.5 s lets the leg coroutine finish before the next leg starts.
			yield return new WaitForSeconds(qubRunJTime+0.5f);
			

			// Left
			qubRunObj.localEulerAngles = new Vector3(0,180,0);
			// Flipping y by 180 mirrors both objects for the leftward leg.
			qubFaceBookObj.localEulerAngles = new Vector3(0,180,180);
			StartCoroutine(FacebookQublerRunLeft(qubRunObj, qubRunStart.position, qubRunEnd.position, qubRunJTime));
			yield return new WaitForSeconds(qubRunJTime + 0.5f);

		



		}
	}

	/// <summary>
	/// Moves only x, from startpoint.x toward End.x, linearly over journeyTime using frame time; y
	/// and z stay at startpoint's values. At the halfway time, x is the midpoint.
	/// </summary>
	IEnumerator FacebookQublerRunRight(Transform facebookQubler, Vector3 startpoint, Vector3 End, float journeyTime)
	{
		Vector3 PosRef = startpoint;
		float Tim = 0f;
		
		while (Tim < journeyTime)
		{
			//calculate fraction here
			PosRef.x = Mathf.Lerp(startpoint.x, End.x, (Tim/ journeyTime));
			
			facebookQubler.position = PosRef;
			Tim += Time.deltaTime;
			
			yield return null;
		}
		yield break;
	}

	/// <summary>
	/// Same as the rightward run, but x goes from End.x back to startpoint.x.
	/// </summary>
	IEnumerator FacebookQublerRunLeft(Transform facebookQubler, Vector3 startpoint, Vector3 End, float journeyTime)
	{
		Vector3 PosRef = startpoint;
		float Tim = 0f;
		
		while (Tim < journeyTime)
		{
			//calculate fraction here
			PosRef.x = Mathf.Lerp(End.x, startpoint.x, (Tim/ journeyTime));
			
			facebookQubler.position = PosRef;
			Tim += Time.deltaTime;
			
			yield return null;
		}
		yield break;
	}


}
