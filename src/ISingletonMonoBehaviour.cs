/// <summary>
/// Exposes a read-only flag reporting whether an object counts as a singleton.
/// </summary>
internal interface ISingletonMonoBehaviour
{
	bool isSingletonObject { get; }
}
