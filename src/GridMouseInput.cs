using UnityEngine;

/// <summary>
/// Taps on the grid. Tap says what the next tap does (a normal break, a flag, or one of the
/// Qubilities); the static toggles block grid taps while menus or the level start are up.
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
