using UnityEngine;

public class AutoDestruct : MonoBehaviour
{
	public bool WithChildren;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
				// auto destruct routine
				if (!gameObject.particleSystem.IsAlive (WithChildren)) {
						// Destroys the object once no particle is alive; WithChildren also checks
						// child systems.
						Destroy (gameObject);
				}
	}
}
