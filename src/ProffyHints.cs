/*
 * Fits the main orthographic camera to a fixed width, then fills a label on the iGUI scene with a
 * random hint. Start does the camera setup first and then calls ProfHints. ProfHints reads the
 * saved hint level from PlayerPrefs. A higher level widens the random range, so more of the
 * numbered hints can be picked.
 */
using UnityEngine;

public class ProffyHints : MonoBehaviour {

	/// <summary>
	/// Full visible height of the camera in world units, set in Start.
	/// </summary>
	public float cameraHeight;

	void Start ()
	{
		
		float cameraAspect = Camera.main.aspect;
		// The visible width is fixed at 9 world units and the height follows the aspect ratio; for
		// a 16:9 screen, aspect 1.777… gives a height of 5.0625.
		cameraHeight = 9f/cameraAspect;
		// Orthographic size is half the visible height, so 5.0625 becomes 2.53125, which shows
		// exactly 9 units across.
		Camera.main.orthographicSize = cameraHeight/2;

        // The hint is only written when the iGUI scene instance exists; otherwise nothing is shown
        // and no call is made on a null instance.
        if (iGUICode_ADScene.getInstance() != null)
		    iGUICode_ADScene.getInstance().label1.label.text = ProfHints();
	}

	/// <summary>
	/// Picks a hint number from a range set by the saved level and returns the matching text; it is
	/// public so other scripts can request a fresh hint.
	/// </summary>
	public string ProfHints()
	{
        // When the key was never saved, the default of 10 applies, so a new player falls into the
        // first branch.
        Debug.Log("Proffy Hint level = " + PlayerPrefs.GetInt("ProffyHintLevel", 10));
        int profLevel = PlayerPrefs.GetInt ("ProffyHintLevel", 10);
		// This start value is always replaced, because the branches below cover every possible
		// level.
		int hintSelect = 1;

		// Random.Range with ints excludes the upper bound, so the pools work out as follows.
		// Levels below 16 get hints 1–15. Level 16 gets 1–24, and 17–20 get 1–25. Levels 21–25 get
		// 1–31, 26–30 get 1–37, and 31 or more get 1–42. Earlier branches win, so level 25 takes
		// the 1–31 pool.
		if (profLevel < 16)
			hintSelect = Random.Range(1,16);
		else if (profLevel >= 15 && profLevel < 17)
			hintSelect = Random.Range(1,25);
		else if (profLevel >= 17 && profLevel < 21)
			hintSelect = Random.Range(1,26);
		else if (profLevel >= 21 && profLevel < 26)
			hintSelect = Random.Range(1,32);
		else if (profLevel >= 25 && profLevel < 31)
			hintSelect = Random.Range(1,38);
		else if (profLevel >= 31)
			hintSelect = Random.Range(1,43);

		// Overwritten by the switch below.
		string proffyHint = string.Empty;

		// Hints are ordered so that topics appear with level: bomb hints start at 16, Qubloid
		// hints from 32 need level 26 or higher, and freezing and icicle hints from 38 need level
		// 31 or higher.
		switch (hintSelect)
		{
			case 1: proffyHint = "Find all the arrows as soon as possible to get the most Qbux.";
				break;
			case 2: proffyHint = "Forgetful like me? Place a flag as a reminder!";
				break;
			case 3: proffyHint = "Coloured in arrows point directly to the Qubler.";
				break;
			case 4: proffyHint = "Uncoloured arrows lead to coloured in arrows.";
				break;
			case 5: proffyHint = "Find all the arrows to get a 5x multiplier!";
				break;
			case 6: proffyHint = "To get 3 Stars find all the Crystals before you find the Qubler.";
				break;
			case 7: proffyHint = "Crystals and Qublers give off a green aura.";
				break;
			case 8: proffyHint = "Levels require a certain amount of Stars before they unlock.";
				break;
			case 9: proffyHint = "Tapping an aura will reveal how many sources are adjacent to it.";
				break;
			case 10: proffyHint = "When two or more auras overlap the colour greatly intensifies.";
				break;
			case 11: proffyHint = "I have a master’s degree in Qubology so you can trust me.";
				break;
			case 12: proffyHint = "The more you use a Qubility the more Qbux it’ll cost.";
				break;
			case 13: proffyHint = "Not sure what’s under that block? Use the X-Ray!";
				break;
			case 14: proffyHint = "Did you know that Qublos has no formal military?";
				break;
			case 15: proffyHint = "Don’t forget to tap an aura to see how many sources are nearby.";
				break;
			case 16: proffyHint = "Bombs can have varying timers. Plan accordingly.";
				break;
			case 17: proffyHint = "Double-tap or hold down on a bomb to manually detonate it.";
				break;
			case 18: proffyHint = "Bombs will destroy everything around them in a 3x3 radius.";
				break;
			case 19: proffyHint = "Bombs will only destroy uncovered objects, anything still hidden will be fine.";
				break;
			case 20: proffyHint = "Bombs give off a red aura.";
				break;
			case 21: proffyHint = "When a green and red aura overlap it gives off a yellow colour.";
				break;
			case 22: proffyHint = "Qublers will jump into any uncovered bombs. Get rid of all the bombs first.";
				break;
			case 23: proffyHint = "Bombs can safely destroy other bombs without causing a chain reaction.";
				break;
			case 24: proffyHint = "Something about Quizzo doesn’t sit right with me. Watch yourself around him.";
				break;
			case 25: proffyHint = "Tried Meteor Blitz? What’s your highest score?";
				break;
			case 26: proffyHint = "Nasty hazard getting you down? Why don’t you just eat it?";
				break;
			case 27: proffyHint = "Different Qubilities cost different amounts of Qbux.";
				break;
			case 28: proffyHint = "You can change your Qubler anytime though this will reset the level.";
				break;
			case 29: proffyHint = "Strategise! Mix up what Qubler you’re using.";
				break;
			case 30: proffyHint = "Certain levels are suited to different Qubilities.";
				break;
			case 31: proffyHint = "My moustache allows me to fly. I know you were wondering.";
				break;
			case 32: proffyHint = "Qubloid will jump into bombs first, then crystals, then the Qubler.";
				break;
			case 33: proffyHint = "Bombs and Qubloid can be used to counter each other.";
				break;
			case 34: proffyHint = "Destroy a bomb next to a Qubloid to deactivate it.";
				break;
			case 35: proffyHint = "Some say that a little Qumanity still resides in the Qubloid… a little.";
				break;
			case 36: proffyHint = "Like bombs, Qubloid will give off a red aura.";
				break;
			case 37: proffyHint = "Not getting that zing? Add a little chili but not too much!";
				break;
			case 38: proffyHint = "Freezing a bomb will stop it’s timer from going down.";
				break;
			case 39: proffyHint = "Frozen Qubloid won’t be able to do anything until they thaw out.";
				break;
			case 40: proffyHint = "Frozen crystals are shielded from bomb explosions but Qubloid can still grab them.";
				break;
			case 41: proffyHint = "Icicles destroy bombs and Qubloid as well as crystals.";
				break;
			case 42: proffyHint = "Icicle about to drop? Freeze that crystal for protection!";
				break;
			default: proffyHint = "Something about Quizzo doesn't sit right with me. Watch yourself around him.";
				break;
		}
        return proffyHint;
	}
}
