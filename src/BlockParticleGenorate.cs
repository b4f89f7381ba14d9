using UnityEngine;

/// <summary>
/// Spawns the particles of a broken block: the QBux particles when the block pays QBux, the plain
/// ones otherwise.
/// </summary>
public class BlockParticleGenorate : MonoBehaviour
{
	public static BlockParticleGenorate instance;

	public GameObject qbuxParticles;
	public GameObject blockParticles;

	void Awake()
	{
		instance = this;
	}

	public void GenorateParticles(Vector3 position, bool withQbux)
	{
		GameObject prefab = withQbux ? qbuxParticles : blockParticles;
		Instantiate(prefab, position, Quaternion.identity);
	}
}
