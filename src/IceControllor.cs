using UnityEngine;
using System.Collections;

public class IceControllor : MonoBehaviour {

	public GameObject[] Icicles;
	public GameObject[] IciclesTops;
	public GameObject[] IciclesBottoms;
	public GameObject[] IcicleWarning;

	// Which Icicle Will Be Dropped
	public int[] crackCountMax;
	/// <summary>
	/// Per-column crack totals. crackCountMax holds each column's threshold, and CheckIcicleCount
	/// cracks a column when its crackCount equals that threshold.
	/// </summary>
	public int[] crackCount;
	/// <summary>
	/// Counts the shakes a column sees while it shows crackedSprite; the icicle drops when the
	/// count reaches 2.
	/// </summary>
	public int[] dropCount;

	public int currentTapCount;

	public GameObject iceEffect;

	public Sprite crackedSprite;

	public static IceControllor instance;
	
	void Awake()
	{
		instance = this;
	}

	void Start () {
		// Turn off Ice If Not In Arctic
		if(GridManager.instance.world != 3)
		{
			foreach(GameObject obj in Icicles)
			{
				obj.SetActive(false);
			}
		} else {
			// Set Up cracking sequence
			crackCount = new int[GridSpawn.Columns];
			// The three counters are allocated only in the arctic branch, so the shake paths rely
			// on world being 3.
			crackCountMax = new int[GridSpawn.Columns];
			dropCount = new int[GridSpawn.Columns];
			for(int i = 0; i < crackCountMax.Length; i++)
			{
				// With int bounds Random.Range excludes the maximum, so each threshold is 1, 2 or
				// 3.
				crackCountMax[i] = Random.Range(1,4);
			}
		}
		// Turn Off falling Ice
		foreach(GameObject obj in IciclesTops)
		{
			obj.SetActive(false);
		}
		foreach(GameObject obj in IciclesBottoms)
		{
			obj.SetActive(false);
		}
		foreach (GameObject obj in IcicleWarning)
		{
			obj.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyUp(KeyCode.I))
		{
			currentTapCount++;
			// Drops are processed before the new crack, so an icicle cracked on this shake starts
			// counting on the next one and falls on the second shake after it.
			DropIcicles();
			crackCount[Random.Range(0, GridSpawn.Columns)]++;
			CheckIcicleCount();
		}
	}

	public void ShakeIcicles()
	{
		currentTapCount++;
		DropIcicles();
		crackCount[Random.Range(0, GridSpawn.Columns)]++;
		CheckIcicleCount();
	}

	void CheckIcicleCount()
	{
		for(int i = 0; i < GridSpawn.Columns; i++)
		{
			// The test is equality, so a column cracks only on the shake that lands exactly on its
			// threshold; further cracks on that column do not call CrackIcicle again.
			if(crackCount[i] == crackCountMax[i])
			{
				CrackIcicle(i);
			}
		}
	}

	void DropIcicles()
	{
		for(int i = 0; i < GridSpawn.Columns; i++)
		{
			// Cracked state is read by comparing the sprite reference with crackedSprite, which
			// CrackIcicle assigns.
			if(Icicles[i].GetComponent<SpriteRenderer>().sprite == crackedSprite && Icicles[i].activeSelf)
			{
				dropCount[i] ++;
				if(dropCount[i] == 2)
				{
					Icicles[i].SetActive(false);
					IciclesTops[i].SetActive(true);
					IciclesBottoms[i].SetActive(true);
					IcicleWarning[i].SetActive(false);
					StartCoroutine(iceEffects(IciclesBottoms[i], i));
				}
			}
		}
	}

	/// <summary>
	/// Drops a column at once, with no crack or drop counting.
	/// </summary>
	public void DropIcicles(int num)
	{
		Icicles[num].SetActive(false);
		IciclesTops[num].SetActive(true);
		IciclesBottoms[num].SetActive(true);
		IcicleWarning[num].SetActive(false);		
		StartCoroutine(iceEffects(IciclesBottoms[num], num));
	}

	public void CrackIcicle(int num)
	{
		if(Icicles[num].GetComponent<SpriteRenderer>().sprite != crackedSprite)
		{
			// The sprite swap, shake tween and sound run only the first time a column cracks.
			Icicles[num].GetComponent<SpriteRenderer>().sprite = crackedSprite;
			iTween.ShakePosition(Icicles[num], iTween.Hash("x", 0.25f, "time", 1f, "onupdate", "myUpdateFunction"));
			AudioController.Play("icebreak");
		}
		if(!IcicleWarning[num].activeSelf && Icicles[num].activeSelf)
		{
			// The warning appears only while the standing icicle is still up. It rises 0.2 units
			// and its scale pulses back and forth until DropIcicles hides it.
			IcicleWarning[num].SetActive(true);
			iTween.MoveTo(IcicleWarning[num], iTween.Hash("y",IcicleWarning[num].transform.position.y+0.2f, "time",1, "onupdate", "myUpdateFunction", "easetype",iTween.EaseType.easeOutBack));
			iTween.ScaleTo(IcicleWarning[num], iTween.Hash("scale", new Vector3(1,1,1),  "time", 0.5f, "onupdate", "myUpdateFunction", "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
		}
	}
	IEnumerator iceEffects(GameObject bottom, int num)
	{
		// Waits one frame before asking GridSpawn for the landing point.
		yield return null;
		Vector3 landing = GridSpawn.Instance.ColumnCheck(num);
		// Fall time is proportional to the distance below y = 8; a landing at y = 2 gives (8 - 2)
		// * 0.105 = 0.63 s.
		float fallTime = (8-landing.y)* 0.105f;
		iTween.MoveTo(IciclesBottoms[num], iTween.Hash("y", landing.y, "time", fallTime, "onupdate", "myUpdateFunction", "easeType", "linear"));
		yield return new WaitForSeconds(fallTime);
		// After the fall time elapses, spawns the effect at the landing point and hides the
		// falling piece.
		GameObject iceEffectOb = Instantiate(iceEffect, landing, transform.rotation) as GameObject;
		iceEffectOb.GetComponent<Renderer>().sortingLayerID = 25;
		AudioController.Play("icesmash");
		bottom.SetActive(false);
	}

}
