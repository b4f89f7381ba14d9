using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level's grid of blocks: Start lays out Columns x Rows blocks, block (c, r) at the origin +
/// (c, r), and fills them from the level's data; a broken block is reported to GridManager.
/// ColumnCheck gives where something falling down a column lands.
/// </summary>
public class GridSpawn : MonoBehaviour
{
	// IceControllor's eight icicle columns.
	public const int Columns = 8;
	public const int Rows = 8;

	public static GridSpawn Instance;

	public Sprite blockSprite;
	public Sprite flagSprite;
	// Indexed by BLockTypes: what a revealed block shows.
	public Sprite[] contentSprites;
	// Set once a Bomb or the Qubler ends the level; the grid takes no more taps.
	public bool levelOver;

	Block[,] blocks;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		Level level = LevelGenerator.GetLevel(GridManager.instance.world, GridManager.instance.level);

		// Contents in cell order, then shuffled so each goes to a random, distinct cell.
		List<BLockTypes> contents = new List<BLockTypes>();
		contents.Add(BLockTypes.Qubler);
		for (int i = 0; i < level.Crystals; i++) contents.Add(BLockTypes.Star);
		for (int i = 0; i < level.Qubloids; i++) contents.Add(BLockTypes.Qubloid);
		for (int i = 0; i < level.Bombs; i++) contents.Add(BLockTypes.Bomb);
		while (contents.Count < Columns * Rows) contents.Add(BLockTypes.Empty);
		for (int i = contents.Count - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			BLockTypes swap = contents[i];
			contents[i] = contents[j];
			contents[j] = swap;
		}

		blocks = new Block[Columns, Rows];
		for (int c = 0; c < Columns; c++)
		{
			for (int r = 0; r < Rows; r++)
			{
				GameObject go = new GameObject("Block" + c + r);
				go.transform.parent = transform;
				go.transform.position = transform.position + new Vector3(c, r, 0);
				go.AddComponent<SpriteRenderer>().sprite = blockSprite;
				go.AddComponent<BoxCollider2D>();
				Block block = go.AddComponent<Block>();
				block.type = contents[c * Rows + r];
				block.column = c;
				block.row = r;
				block.broken += OnBlockBroken;
				blocks[c, r] = block;
			}
		}
	}

	/// <summary>
	/// The standing block at (column, row), or null when it is broken or outside the grid.
	/// </summary>
	public Block GetBlock(int column, int row)
	{
		if (column < 0 || column >= Columns || row < 0 || row >= Rows)
			return null;
		return blocks[column, row];
	}

	/// <summary>
	/// The cell on top of the highest block still standing in the column, or the column's floor
	/// (the grid's origin moved right by the column number) when none stands.
	/// </summary>
	public Vector3 ColumnCheck(int column)
	{
		int top = Rows - 1;
		while (top >= 0 && GetBlock(column, top) == null)
			top--;
		return transform.position + new Vector3(column, top + 1, 0);
	}

	void OnBlockBroken(Block block)
	{
		blocks[block.column, block.row] = null;

		GridManager gm = GridManager.instance;
		if (block.type == BLockTypes.Empty)
		{
			gm.GetQBux(block.transform.position);
			return;
		}
		gm.GetNoBux(block.transform.position);
		if (block.type == BLockTypes.Star)
		{
			gm.DiscoverCrystal();
			// In the comet world crystals also pay for the Qubler's ability, up to the 2 it costs.
			if (gm.world == 20 && gm.currentCrystalCurrency < 2)
			{
				gm.currentCrystalCurrency++;
				gm.guiQCost.text = gm.currentCrystalCurrency + "/2";
			}
		}
		else if (block.type == BLockTypes.Qubloid && !block.frozen)
		{
			gm.DiscoverQubloid();
		}
		else if (block.type == BLockTypes.Bomb && !block.frozen)
		{
			levelOver = true;
			gm.GameOver(false);
		}
		else if (block.type == BLockTypes.Qubler)
		{
			levelOver = true;
			gm.GameOver(true);
		}
	}
}
