using UnityEngine;    /*Unity Engine*/

// The player's progress, kept in PlayerPrefs so that it outlives a scene load.
public class Preferences {

	public static readonly Preferences Instance = new Preferences(); // the one instance 

	public int Level { // zero-based level being played 
		get { return PlayerPrefs.GetInt("Level", 0); }
		set { PlayerPrefs.SetInt("Level", value); }
	}
	public int LevelUnlock { // count of unlocked levels, the first is open from the start 
		get { return PlayerPrefs.GetInt("LevelUnlock", 1); }
		set { PlayerPrefs.SetInt("LevelUnlock", value); }
	}
	public int RateUs { // count of main menu starts 
		get { return PlayerPrefs.GetInt("RateUs", 0); }
		set { PlayerPrefs.SetInt("RateUs", value); }
	}
}
