using UnityEngine;

/// <summary>
/// Taps on the grid. Tap says what the next tap does (a normal break, a flag, or one of the
/// Qubilities); the static toggles block grid taps while menus or the level start are up.
/// An ability works once until loadOutReload clears QublerSkillUsed.
/// </summary>
public class GridMouseInput : MonoBehaviour
{
	public enum TapTypes
	{
		Normal,
		Flag,
		Reveal,
		Eat,
		Sona
	}

	public static GridMouseInput Instance;

	public static bool toggleBlockInput = true;
	public static bool toggleMenuBlockInput = true;

	public bool QublerSkillUsed;
	public Transform qubbilityTrans;
	public TapTypes Tap;

	void Awake()
	{
		Instance = this;
		// Static, so a level left with the settings open must not block the next one's grid.
		toggleMenuBlockInput = true;
	}

	void Update()
	{
		if (!Input.GetMouseButtonUp(0) || !toggleBlockInput || !toggleMenuBlockInput || GridSpawn.Instance.levelOver)
			return;

		Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		RaycastHit2D hit = Physics2D.Raycast(new Vector2(point.x, point.y), Vector2.zero, 0f);
		Block block = hit.collider == null ? null : hit.collider.GetComponent<Block>();
		if (block == null)
			return;

		if (GridManager.instance.world == 3)
			IceControllor.instance.ShakeIcicles();

		if (Tap == TapTypes.Normal)
		{
			if (!block.flagged)
				block.Break();
		}
		else if (Tap == TapTypes.Flag)
		{
			block.SetFlag(!block.flagged);
		}
		else if (!QublerSkillUsed)
		{
			UseAbility(block);
		}
	}

	/// <summary>
	/// Pays for the armed ability first, so an ending it causes saves the paid balance, then uses it
	/// on the block and puts the ability button back up.
	/// </summary>
	void UseAbility(Block block)
	{
		GridManager gm = GridManager.instance;
		QublerSkillUsed = true;
		// Only the level's first use is paid here; a later one was re-armed by loadOutReload, which took its 200.
		if (gm._QubilityUseNumber == 0 && gm.world == 20)
		{
			gm.currentCrystalCurrency -= 2;
			gm.guiQCost.text = gm.currentCrystalCurrency + "/2";
		}
		else if (gm._QubilityUseNumber == 0)
		{
			gm.currentQBux -= gm.qublerAbilityCost;
		}
		gm._QubilityUseNumber++;
		gm.guiQubilityDown.SetActive(false);
		iGUICode_GridTest.getInstance().toogleLoadout = false;

		TapTypes ability = Tap;
		Tap = TapTypes.Normal;
		if (ability == TapTypes.Reveal)
		{
			for (int c = block.column - 1; c <= block.column + 1; c++)
				for (int r = block.row - 1; r <= block.row + 1; r++)
					if (GridSpawn.Instance.GetBlock(c, r) != null)
						GridSpawn.Instance.GetBlock(c, r).Reveal();
		}
		else if (ability == TapTypes.Eat)
		{
			// Eaten: like a frozen block, a Bomb or Qubloid in it does no harm.
			block.frozen = true;
			block.Break();
		}
		else if (ability == TapTypes.Sona)
		{
			block.Freeze();
		}
	}

	public void ActivateFlag()
	{
		Tap = TapTypes.Flag;
	}

	public void ActivateReveal()
	{
		Tap = TapTypes.Reveal;
	}

	public void ActivateEat()
	{
		Tap = TapTypes.Eat;
	}

	public void ActivateSona()
	{
		Tap = TapTypes.Sona;
	}
}
