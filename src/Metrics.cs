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
	/// Appends one comma-separated line of the level's results to levelMetrics.txt.
	/// </summary>
	public void FinishLevelMetric( int world, int level, float timeTaken, int stars, int qbuxEarned, int qbilityChosen, int qbilityUsed ){
		System.IO.File.AppendAllText(filePath, string.Join(",", world, level, timeTaken.ToString(System.Globalization.CultureInfo.InvariantCulture), stars, qbuxEarned, qbilityChosen, qbilityUsed) + "\n");
	}
	
}
