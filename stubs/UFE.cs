// Stand-in for the fighting engine (class UFE and its screens), which can't be had here. No fight
// is simulated: it swaps the screens on its canvas, and a battle is an object named
// BattleGUI(Clone). Story mode starts its battles through GameManager.StartFight, as the game
// hooks it; a won battle is reported to GameManager.FightCompleted by the caller.
using UnityEngine;

public class UFE : MonoBehaviour {
	public class StoryMode {
		public int currentBattle;
	}

	public static StoryMode storyMode = new StoryMode();
	public static UFEScreen currentScreen;
	static GameObject canvas;

	public void awake()
	{
		if (canvas == null || canvas.destroyed)
			canvas = new GameObject("UFE Canvas", typeof(RectTransform), typeof(Canvas));
		Show<DefaultMainMenuScreen>("MainMenuScreen");
	}

	// Shows a screen as the canvas's first child, in place of the one shown.
	internal static void Show<T>(string name) where T : UFEScreen
	{
		if (canvas.transform.childCount > 0)
			Destroy(canvas.transform.GetChild(0).gameObject);
		var screen = new GameObject(name, typeof(RectTransform), typeof(T));
		screen.transform.SetParent(canvas.transform);
		screen.transform.SetAsFirstSibling();
		currentScreen = screen.GetComponent<T>();
	}

	public static void StartGame(float fadeTime)
	{
		Show<UFEScreen>("BattleGUI(Clone)");
		Debug.Log("UFE: battle " + storyMode.currentBattle);
	}

	public static void NextFight() => GameManager.StartFight();
}

public class UFEScreen : MonoBehaviour { }

public class DefaultMainMenuScreen : UFEScreen {
	public void GoToStoryModeScreen() => UFE.Show<DefaultCharacterSelectionScreen>("CharacterSelectionScreen");
}

public class CharacterSelectionScreen : UFEScreen {
	public void OnCharacterSelectionAllowed(int characterIndex, int player)
	{
		Debug.Log("UFE: character " + characterIndex + " for player " + player);
		GameManager.StartFight();
	}
}

public class DefaultCharacterSelectionScreen : CharacterSelectionScreen { }
public class DefaultStageSelectionScreen : UFEScreen { }
