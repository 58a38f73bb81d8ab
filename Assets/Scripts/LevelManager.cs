using UnityEngine;    /*Unity Engine*/

public class LevelManager : MonoBehaviour {

	public GameObject[] Levels; // level roots in play order 

	public void StartGame()
	{
		// Only the current level is active; a level past the last leaves none active.
		for (int i = 0; i < Levels.Length; i++) {
			Levels[i].SetActive(i == Preferences.Instance.Level);
		}
	}
}
