/// <summary>
/// Level data for every world. Worlds 1 to 3 read a fixed table (levels are 1-based); world 20,
/// the comet mode, is endless and builds each level from its number. Also gives each world's ore.
/// </summary>
public static class LevelGenerator
{
	/// <summary>
	/// The comet (meteor) mode's world number.
	/// </summary>
	public const int CometWorld = 20;

	// The grid is 8 x 8; comet levels stop growing at these counts so they always fit with room
	// to spare (12 + 8 + 1 Qubler = 21 of 64 cells).
	const int CometMaxCrystals = 12;
	const int CometMaxBombs = 8;

	// One row a level: StarOne, StarTwo, StarThree, Crystals, Qubloids, Bombs.
	// World 1 has no bombs before level 6 and no Qubloids; world 2 adds more bombs; world 3 alone
	// has Qubloids.
	static readonly int[][] world1 = new int[][]
	{
		new int[] { 1, 2, 3, 3, 0, 0 },	// 1 (tutorial)
		new int[] { 2, 3, 4, 4, 0, 0 },	// 2
		new int[] { 2, 4, 5, 5, 0, 0 },	// 3
		new int[] { 3, 4, 5, 5, 0, 0 },	// 4
		new int[] { 3, 5, 6, 6, 0, 0 },	// 5
		new int[] { 3, 5, 6, 6, 0, 1 },	// 6
		new int[] { 4, 6, 7, 7, 0, 2 },	// 7
		new int[] { 4, 6, 7, 7, 0, 2 },	// 8
		new int[] { 5, 7, 8, 8, 0, 3 },	// 9
		new int[] { 5, 7, 8, 8, 0, 3 },	// 10
	};

	static readonly int[][] world2 = new int[][]
	{
		new int[] { 4, 6, 7, 7, 0, 3 },	// 1
		new int[] { 5, 7, 8, 8, 0, 3 },	// 2
		new int[] { 5, 7, 8, 8, 0, 4 },	// 3
		new int[] { 5, 7, 9, 9, 0, 4 },	// 4
		new int[] { 6, 8, 9, 9, 0, 5 },	// 5
		new int[] { 6, 8, 10, 10, 0, 5 },	// 6
	};

	static readonly int[][] world3 = new int[][]
	{
		new int[] { 5, 7, 8, 8, 1, 3 },	// 1
		new int[] { 5, 7, 9, 9, 1, 4 },	// 2
		new int[] { 6, 8, 9, 9, 2, 4 },	// 3
		new int[] { 6, 8, 10, 10, 2, 5 },	// 4
		new int[] { 7, 9, 10, 10, 3, 5 },	// 5
		new int[] { 7, 9, 11, 11, 3, 6 },	// 6
	};

	/// <summary>
	/// A new Level for the world and 1-based level. A level outside a world's table is clamped to
	/// its first or last level, and an unknown world reads world 1's table; only world 1 level 1
	/// is the tutorial.
	/// </summary>
	public static Level GetLevel(int world, int level)
	{
		if (world == CometWorld)
			return GetCometLevel(level);

		int[][] table = GetTable(world);
		if (table == null)
			table = world1;

		int index = level - 1;
		if (index < 0)
			index = 0;
		if (index > table.Length - 1)
			index = table.Length - 1;

		int[] row = table[index];

		Level result = new Level();
		result.StarOne = row[0];
		result.StarTwo = row[1];
		result.StarThree = row[2];
		result.Crystals = row[3];
		result.Qubloids = row[4];
		result.Bombs = row[5];
		result.IsTutorial = (world == 1 && level == 1);
		return result;
	}

	/// <summary>
	/// Same data as GetLevel.
	/// </summary>
	public static Level GetLevelInfo(int world, int level)
	{
		return GetLevel(world, level);
	}

	/// <summary>
	/// Number of levels in the world: 10, 6 and 6 for worlds 1 to 3, 0 for an unknown world. The
	/// comet world is endless, so it gives int.MaxValue, which no played level reaches.
	/// </summary>
	public static int GetLevelCount(int world)
	{
		if (world == CometWorld)
			return int.MaxValue;

		int[][] table = GetTable(world);
		if (table == null)
			return 0;

		return table.Length;
	}

	/// <summary>
	/// Stars a world can give: 3 a level, so 30, 18 and 18. The endless comet world and unknown
	/// worlds give 0.
	/// </summary>
	public static int GetStarAmount(int world)
	{
		int[][] table = GetTable(world);
		if (table == null)
			return 0;

		return table.Length * 3;
	}

	/// <summary>
	/// The world's ore name and Qbux multiplier; the level does not change it. Unknown worlds get
	/// world 1's ore. Icon is left null.
	/// </summary>
	public static OreInfo GetOreInfo(int world, int level)
	{
		OreInfo ore = new OreInfo();

		if (world == 2)
		{
			ore.Name = "Silver";
			ore.QbuxConversion = 2;
		}
		else if (world == 3)
		{
			ore.Name = "Gold";
			ore.QbuxConversion = 3;
		}
		else if (world == CometWorld)
		{
			ore.Name = "Stardust";
			ore.QbuxConversion = 5;
		}
		else
		{
			ore.Name = "Copper";
			ore.QbuxConversion = 1;
		}

		return ore;
	}

	static int[][] GetTable(int world)
	{
		if (world == 1)
			return world1;
		if (world == 2)
			return world2;
		if (world == 3)
			return world3;
		return null;
	}

	/// <summary>
	/// Comet levels grow with their number and stop growing at the caps: crystals from 3 (level 1)
	/// up to 12 (level 18 on), bombs from 0 up to 8 (level 24 on), no Qubloids. Only StarOne is
	/// shown in comet mode; StarTwo and StarThree keep the usual order. Levels below 1 count as 1.
	/// </summary>
	static Level GetCometLevel(int level)
	{
		if (level < 1)
			level = 1;

		int crystals = System.Math.Min(3 + level / 2, CometMaxCrystals);
		int bombs = System.Math.Min(level / 3, CometMaxBombs);

		Level result = new Level();
		result.Crystals = crystals;
		result.StarThree = crystals;
		result.StarTwo = crystals - 1;
		result.StarOne = System.Math.Max(1, crystals / 2);
		result.Qubloids = 0;
		result.Bombs = bombs;
		result.IsTutorial = false;
		return result;
	}
}
