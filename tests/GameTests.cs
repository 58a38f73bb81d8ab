/*
 * Plays the game through Program.Command and checks object states, preferences and the captured
 * console output. Start clears PlayerPrefs, resets timeScale, loads a scene and replays command
 * lines, while Run captures everything printed during its lines. The engine, the preferences and
 * the UFE state are all static, so the assembly attribute runs the tests one at a time, and every
 * test opens with Start. PlayFirstLevel and WinFirstFight are shared scripts that reach level
 * one's gameplay and then clear its first fight.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game through the example's scenes and commands, as a player would.
public class GameTests {

	/// <summary>
	/// The waits give the menu a moment, let Start settle for a second, then allow 2 seconds for
	/// the overlay fade after TapToPlay.
	/// </summary>
	static readonly string[] PlayFirstLevel = { "click Play", "wait 0.1", "click Start", "wait 1", "click TapToPlay", "wait 2" };
	/// <summary>
	/// "win" reports the battle won through GameManager.FightCompleted, and the last wait lets the
	/// return to third person finish.
	/// </summary>
	static readonly string[] WinFirstFight = { "enter FightZone1", "wait 3", "win", "wait 2" };

	static string Run(params string[] lines)
	{
		var log = new StringWriter();
		var console = Console.Out;
		Console.SetOut(log);
		try {
			// Unlike Main, Command's exceptions are not caught here, so a script error fails the
			// test.
			foreach (var line in lines) Program.Command(line);
		}
		finally {
			// Restoring the console in finally keeps a throwing command from leaving later output
			// redirected.
			Console.SetOut(console);
		}
		return log.ToString();
	}

	static string Start(string scene, params string[] lines)
	{
		// PlayerPrefs and timeScale are static and survive between tests; a test that ended paused
		// would otherwise leave timeScale at 0.
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		return Run(new[] { "load " + scene }.Concat(lines).ToArray());
	}

	/// <summary>
	/// First throws when no object has that name, so a missing object fails the test rather than
	/// yielding null.
	/// </summary>
	static GameObject Get(string name) => Engine.objects.First(g => g.name == name);
	static bool Active(string name) => Get(name).activeInHierarchy;
	/// <summary>
	/// Walks up from the shown screen to the canvas holding it.
	/// </summary>
	static Canvas FightCanvas => UFE.currentScreen.GetComponentInParent<Canvas>();

	// The battle is logged and shown on the engine's visible canvas, in place of the third person.
	static void AssertBattleShown(int battle, string log)
	{
		Assert.Contains("UFE: battle " + battle, log);
		Assert.Equal("BattleGUI(Clone)", FightCanvas.transform.GetChild(0).name);
		Assert.True(FightCanvas.enabled);
		Assert.False(Active("Player"));
		Assert.True(Active("UFECamera"));
	}

	[Fact]
	public void LoadingFillsTheBarBeforeGameplayAndOnClickSwitchesScene()
	{
		// After 6 seconds the bar is partly filled but the scene has not changed; one more second
		// moves to Gameplay with the bar full.
		Start("Loading", "wait 6");
		var bar = Get("Loading").GetComponent<Image>();
		Assert.Equal("Loading", Engine.scene);
		Assert.InRange(bar.fillAmount, 0.5f, 0.99f);
		Run("wait 1");
		Assert.Equal("Gameplay", Engine.scene);
		Assert.Equal(1f, bar.fillAmount);

		Start("Loading", "click Dungeon", "wait 1.5");
		Assert.Equal("Dungeon", Engine.scene);
	}

	[Fact]
	public void MainMenuButtonsShowTheirPanelsOpenUrlsAndQuit()
	{
		Start("Gameplay", "click Help");
		Assert.True(Active("HelpScreen"));
		Assert.False(Active("MainMenu"));
		Run("click HelpBack", "click Exit");
		Assert.False(Active("HelpScreen"));
		Assert.True(Active("ExitPanel"));
		Run("click ExitNo");
		Assert.False(Active("ExitPanel"));
		Assert.True(Active("MainMenu"));
		var log = Run("click MoreFun", "click Exit", "click ExitYes");
		Assert.Contains("OpenURL " + ZalrefenSdk.Instance.MoreFunURL(), log);
		Assert.Contains("Quit", log);
		Run("click Play");
		Assert.True(Active("LevelSelection"));
		Assert.False(Active("MainMenu"));
	}

	[Fact]
	public void EighthMenuStartAsksForARating()
	{
		Start("Gameplay");
		// Each Gameplay load adds one, so 6 becomes 7 with no panel, and the next load makes 8 and
		// shows the rating panel.
		Preferences.Instance.RateUs = 6;
		Run("load Gameplay");
		Assert.False(Active("RateUsPanel"));
		Assert.True(Active("MainMenu"));
		Run("load Gameplay");
		Assert.Equal(8, Preferences.Instance.RateUs);
		Assert.True(Active("RateUsPanel"));
		Assert.False(Active("MainMenu"));
		Assert.Contains("OpenURL " + ZalrefenSdk.Instance.RateUsURL(), Run("click RateNow"));
		Run("click RateLater");
		Assert.False(Active("RateUsPanel"));
		Assert.True(Active("MainMenu"));
	}

	[Fact]
	public void RemoveAdsIsAnsweredUnpaidAndAdsStay()
	{
		var log = Start("Gameplay", "click RemoveAds", "click Play", "wait 0.1", "click Start", "wait 1");
		// Looks only at output after the purchase reply, so the ad calls found here happened after
		// it.
		var afterPurchase = log.Substring(log.IndexOf("RemoveAds answered unpaid"));
		Assert.Contains("Ads: ShowBanner", afterPurchase);
		Assert.Contains("Ads: ShowSequence 1", afterPurchase);
	}

	[Fact]
	public void LevelListSnapsToTheNearestLevelAndScrollsToAClickedOne()
	{
		// A drag of 250 ends at y 300, the second entry's offset; clicking Level3Button then moves
		// Content to 600, matching its -600 placement.
		Start("Gameplay", "click Play", "wait 0.1", "drag 250", "wait 1");
		var content = Get("Content").GetComponent<RectTransform>();
		Assert.Equal(300f, content.anchoredPosition.y);
		Run("click Level3Button", "wait 1");
		Assert.Equal(600f, content.anchoredPosition.y);
	}

	[Fact]
	public void StartIsGatedByUnlocksAndSelectsTheShownLevel()
	{
		// Dragging 300 shows level 2 while only one level is unlocked, so Click reports Start as
		// not interactable and the panel stays open.
		Start("Gameplay", "click Play", "drag 300", "wait 1");
		Assert.Contains("Start is not interactable", Run("click Start"));
		Assert.True(Active("LevelSelection"));
		Preferences.Instance.LevelUnlock = 2;
		Run("click Back", "click Play", "wait 0.1");
		Assert.True(Get("Start").GetComponent<Button>().interactable);
		var log = Run("click Start", "wait 1");
		Assert.Equal(1, Preferences.Instance.Level);
		Assert.True(Active("Level2"));
		Assert.False(Active("Level1"));
		Assert.False(Active("LevelSelection"));
		Assert.False(Active("MovingCamera"));
		Assert.True(Active("MainCamera"));
		Assert.Contains("Play bgm2", log);
	}

	[Fact]
	public void TapToPlayFadesTheOverlayThenShowsTheControls()
	{
		// SkipLast drops the final 2-second wait so the state is checked before the fade has
		// finished.
		Start("Gameplay", PlayFirstLevel.SkipLast(1).ToArray());
		Assert.True(Get("MainCamera").GetComponent<FreeLookCam>().enabled);
		Assert.False(Active("Controls"));
		Run("wait 2");
		var overlay = Get("PlayOverlay").GetComponent<CanvasGroup>();
		Assert.Equal(0f, overlay.alpha);
		Assert.False(overlay.blocksRaycasts);
		Assert.True(Active("Controls"));
		Assert.True(Active("HUD"));
	}

	[Fact]
	public void FirstFightZoneRunsTheFullSetupForThePlayerOnce()
	{
		Start("Gameplay", PlayFirstLevel);
		// Rock has a collider but not the Player tag; its entry leaves the zone active and
		// GameManager.intialized false.
		new GameObject("Rock", typeof(BoxCollider));
		Run("enter FightZone1 Rock", "wait 3");
		Assert.True(Active("FightZone1"));
		Assert.False(GameManager.intialized);
		AssertBattleShown(0, Run("enter FightZone1", "wait 3"));
		Assert.Equal(0f, Get("BlackScreen").GetComponent<Image>().color.a);
		Assert.False(Active("MainCamera"));
		Assert.True(GameManager.intialized);
		// After its first fight the zone is inactive, and Trigger returns that reason.
		Assert.Contains("FightZone1 is inactive", Run("enter FightZone1"));
	}

	[Fact]
	public void WonFightUnlocksOnlyTheNextNewLevelAndReturnsToThirdPerson()
	{
		Start("Gameplay", PlayFirstLevel.Concat(WinFirstFight).ToArray());
		Assert.Equal(1, Preferences.Instance.Level);
		Assert.Equal(2, Preferences.Instance.LevelUnlock);
		Assert.True(Active("Level2"));
		Assert.True(Active("Player"));
		Assert.True(Active("MainCamera"));
		Assert.False(Active("UFECamera"));
		Assert.True(Active("Controls"));
		Assert.True(Active("HUD"));

		// Winning again at level 0 leaves LevelUnlock at 2. Winning at level 2 with 3 unlocked
		// moves Level to 3 and keeps LevelUnlock at 3.
		Preferences.Instance.Level = 0;
		Run("win", "wait 2");
		Assert.Equal(2, Preferences.Instance.LevelUnlock);
		Preferences.Instance.Level = 2;
		Preferences.Instance.LevelUnlock = 3;
		Run("win", "wait 2");
		Assert.Equal(3, Preferences.Instance.Level);
		Assert.Equal(3, Preferences.Instance.LevelUnlock);
	}

	[Fact]
	public void LaterFightZoneGoesStraightToItsBattle()
	{
		Start("Gameplay", PlayFirstLevel.Concat(WinFirstFight).ToArray());
		var log = Run("enter FightZone2", "wait 3");
		AssertBattleShown(1, log);
		Assert.DoesNotContain("UFE: character", log);
	}

	[Fact]
	public void BossZoneDisablesItsColliderAndShowsItsBattle()
	{
		Start("Gameplay", PlayFirstLevel);
		Preferences.Instance.Level = 2;
		// StartGame is called directly with Level 2, so it activates Level3 and the boss zone.
		Get("LevelManager").GetComponent<LevelManager>().StartGame();
		Run("enter BossZone");
		Assert.False(Get("BossZone").GetComponent<Collider>().enabled);
		// The battle appears only after the 3-second wait, while the collider is already off right
		// after entry.
		AssertBattleShown(2, Run("wait 3"));
		Assert.False(GameManager.intialized);
	}

	[Fact]
	public void FallZoneRestartsTheLevelForThePlayerTagOnly()
	{
		Start("Gameplay", PlayFirstLevel);
		// Level2 is shown by hand so the test can see falling switch back to Level1, the current
		// level.
		Get("Level2").SetActive(true);
		Get("Player").tag = "Untagged";
		Run("enter FallZone");
		Assert.True(Active("Level2"));
		Get("Player").tag = "Player";
		Assert.Contains("Falling", Run("enter FallZone"));
		Assert.False(Active("Level2"));
		Assert.True(Active("Level1"));
	}

	[Fact]
	public void PauseResumeAndHome()
	{
		Start("Gameplay", PlayFirstLevel.Concat(WinFirstFight).Append("click Pause").ToArray());
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Active("PauseMenu"));
		Run("click Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Active("PauseMenu"));
		var manager = Get("GameManager");
		Run("click Pause", "click Home", "wait 0.1");
		// Home reloads the scene, so GameManager is a new object. RateUs is 2 because Gameplay was
		// loaded twice, once by Start and once by Home.
		Assert.NotSame(manager, Get("GameManager"));
		Assert.True(Active("MainMenu"));
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GameManager.intialized);
		Assert.Equal(2, Preferences.Instance.LevelUnlock);
		Assert.Equal(2, Preferences.Instance.RateUs);
	}

	[Fact]
	public void MenuCameraRotationClearsTheRollOnly()
	{
		Start("Gameplay", "click Rotation");
		var angles = Get("MovingCamera").transform.eulerAngles;
		Assert.Equal(new Vector3(10f, 20f, 0f), angles);
	}

	[Fact]
	public void DungeonTriggersOpenDoorsSwapTheGemAndReloadForTheMainPlayer()
	{
		Start("Dungeon");
		Assert.False(Active("Ring"));
		Assert.False(Active("Enemies"));
		Assert.False(Active("ExitDoor"));
		Run("enter Entrance", "enter GemPedestal", "enter Ambush", "enter Exit");
		Assert.False(Active("EntranceDoor"));
		Assert.False(Active("Gem"));
		Assert.False(Active("GemDoor"));
		Assert.True(Active("Ring"));
		Assert.True(Active("Enemies"));
		Assert.True(Active("ExitDoor"));
		Assert.True(Active("Particles"));
		// Counting the frames the load and the four enters already ran, Smoke's 2-second deadTime
		// falls between this wait and the next.
		Run("wait 1.8");
		Assert.Contains(Engine.objects, g => g.name == "Smoke");
		Run("wait 0.2");
		Assert.DoesNotContain(Engine.objects, g => g.name == "Smoke");
		// Enemies entering leaves the ring in place; the main player entering resets the dungeon,
		// bringing the entrance door back.
		Run("enter EndZone Enemies");
		Assert.True(Active("Ring"));
		Run("enter EndZone");
		Assert.False(Active("Ring"));
		Assert.True(Active("EntranceDoor"));
	}
}
