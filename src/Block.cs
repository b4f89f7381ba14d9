using UnityEngine;

/// <summary>
/// One cell of the level grid and what it holds. A flagged block shows the flag sprite, a revealed
/// one the sprite of its content; Break takes it off the grid and raises broken with it.
/// </summary>
public class Block : MonoBehaviour
{
	public BLockTypes type;
	public int column;
	public int row;
	public bool flagged;
	public bool revealed;
	// A frozen (or eaten) block's Bomb or Qubloid does no harm and is not counted once broken.
	public bool frozen;

	public event BlockBroken broken;

	public void SetFlag(bool isON)
	{
		flagged = isON;
		ShowSprite();
	}

	public void Reveal()
	{
		revealed = true;
		ShowSprite();
	}

	public void Freeze()
	{
		frozen = true;
		GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.8f, 1f, 1f);
	}

	public void Break()
	{
		Destroy(gameObject);
		if (broken != null)
			broken(this);
	}

	void ShowSprite()
	{
		GridSpawn grid = GridSpawn.Instance;
		GetComponent<SpriteRenderer>().sprite = flagged ? grid.flagSprite : revealed ? grid.contentSprites[(int)type] : grid.blockSprite;
	}
}
