using UnityEngine;

/// <summary>
/// Input on the level map; allowInput is turned off while a level summary is open and back on
/// when it closes.
/// </summary>
public class UnderworldInput : MonoBehaviour
{
	public static UnderworldInput instance;

	public bool allowInput = true;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// A tap on an unlocked level marker opens its summary; a locked one only plays the locked sound.
	/// </summary>
	void Update()
	{
		if (!allowInput || !Input.GetMouseButtonUp(0))
			return;
		Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		RaycastHit2D hit = Physics2D.Raycast(new Vector2(point.x, point.y), Vector2.zero, 0f);
		if (hit.transform == null)
			return;
		UnderworldManager map = UnderworldManager.instance;
		int index = map.levelObjects.IndexOf(hit.transform.gameObject);
		if (index < 0)
			return;
		if (PlayerPrefs.GetInt("LevelLocked_" + map.planetNumber + "_" + index).Equals(0))
		{
			AudioController.Play("ButtonLocked");
			return;
		}
		map.UpdateSummaryInfo(index);
		allowInput = false;
	}
}
