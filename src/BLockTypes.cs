/// <summary>
/// Names the block kinds, with Empty as the default zero value.
/// </summary>
public enum BLockTypes
{
	Empty,
	Qubler,
	FootPrint,
	Star,
	Qubloid,
	Bomb
}
