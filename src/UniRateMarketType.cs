/// <summary>
/// Lists two app stores: GooglePlay, which is zero, and AmazonAppstore, which is one.
/// </summary>
public enum UniRateMarketType
{
	GooglePlay,
	AmazonAppstore
}
