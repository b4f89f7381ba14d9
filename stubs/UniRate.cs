// Replacement for the UniRate app-store rating asset (an outside service): prints the rating
// request it would make instead of opening the store.
using System;

public class UniRate
{
	static UniRate instance;

	public static UniRate Instance
	{
		get
		{
			if (instance == null)
				instance = new UniRate();
			return instance;
		}
	}

	public void RateIfNetworkAvailable()
	{
		Console.WriteLine("[UniRate] rate request: open the app's store page to rate it");
	}

	public void PromptIfNetworkAvailable()
	{
		Console.WriteLine("[UniRate] rate request: ask the player to rate the app");
	}
}
