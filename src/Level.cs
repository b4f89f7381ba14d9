/// <summary>
/// One level's setup: the crystal counts needed for each star, what the grid holds (crystals,
/// Qubloids, bombs) and whether it is the tutorial level.
/// </summary>
public class Level
{
	public int StarOne;
	public int StarTwo;
	public int StarThree;
	public int Crystals;
	public int Qubloids;
	public int Bombs;
	public bool IsTutorial;
}
