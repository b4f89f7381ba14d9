/// <summary>
/// Distinguishes whether an audio sub-item is a clip or an item.
/// </summary>
public enum AudioSubItemType
{
	Clip,
	Item
}
