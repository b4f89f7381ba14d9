using UnityEngine;

public class Metrics : MonoBehaviour {

	public static Metrics instance;
	
	string filePath;
	
	void Awake()
	{
		instance = this;
	}
	
	
	// Use this for initialization
	void Start () 
	{
		filePath = Application.persistentDataPath + "/levelMetrics.txt";
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// The body is empty, so calls record no level results.
	/// </summary>
	public void FinishLevelMetric( int world, int level, float timeTaken, int stars, int qbuxEarned, int qbilityChosen, int qbilityUsed ){
	}
	
}
