using UnityEngine;

public class ParticleLayerSort : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The sorting layer is chosen by name, so it must match a defined layer exactly.
		particleSystem.renderer.sortingLayerName = "Foreground";
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
