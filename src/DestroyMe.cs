using UnityEngine;

public class DestroyMe : MonoBehaviour
{

	float timer;
	public float timerLength;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		timer += Time.deltaTime;

		// Strictly greater, so a timerLength of zero or less destroys the object on the first
		// frame.
		if (timer > timerLength) {
						Destroy (gameObject);
				}
	}
}
