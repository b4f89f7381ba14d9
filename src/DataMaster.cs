using UnityEngine;
using System;

public class DataMaster : MonoBehaviour {

	public static DataMaster instance;

	public string saveLocation;

	DateTime currentDate;
	DateTime oldDate;

	void Awake(){
		instance = this;
		saveLocation = "lastSavedMeteorDate1";
	}

	public float CheckDate(){


		currentDate = System.DateTime.Now;
		// With no saved date, the default "1" decodes to a date near year 1, so the first check
		// returns a very large number of seconds.
		string tempString = PlayerPrefs.GetString (saveLocation, "1" );
		// example initial date
		long tempLong = Convert.ToInt64(tempString);
		DateTime oldDate = DateTime.FromBinary(tempLong);

		print ("oldDate: " + oldDate);
		// Find the difference in time between now and the last time that the date was saved to Player Prefs
		TimeSpan difference = currentDate.Subtract(oldDate);



		print ("Difference: " + difference);

		return (float)difference.TotalSeconds;
	}

	public void SaveDate(){

		// Stored as ToBinary text so CheckDate can read it back with Convert.ToInt64 and
		// FromBinary.
		PlayerPrefs.SetString (saveLocation, System.DateTime.Now.ToBinary().ToString());

		print ("Saving this date to Player prefs: " + System.DateTime.Now);

	}
	
}
