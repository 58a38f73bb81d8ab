/*
 * Builds the three scenes that Engine can load, by creating named GameObjects and filling in the
 * fields the game scripts read. Register adds Loading, Gameplay and Dungeon once, in that order,
 * so each scene's index in Engine.scenes matches its builder. Engine.Load runs a builder with
 * loading set. Objects hidden here therefore get no Awake until they are activated, and whatever
 * is active is woken after the builder returns. The helpers make objects under a parent, hide
 * them, make buttons whose onClick is a given action, and make trigger zones. The names given here
 * are the keys that commands and tests look up.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

// The engine's part: one builder a scene, making the objects and wiring the scripts' fields.
public static class Scenes {

	public static void Register()
	{
		// A second AddScene call would append duplicate names and builders, so later calls return
		// here.
		if (Engine.scenes.Count > 0) return;
		Engine.AddScene("Loading", Loading);
		Engine.AddScene("Gameplay", Gameplay);
		Engine.AddScene("Dungeon", Dungeon);
	}

	static GameObject Make(string name, GameObject parent, params Type[] components)
	{
		var g = new GameObject(name, components);
		// A null parent leaves the object at the scene root.
		if (parent != null) g.transform.SetParent(parent.transform);
		return g;
	}

	static GameObject Hidden(GameObject g)
	{
		// While a scene loads, SetActive returns before waking anything, so a hidden object's
		// scripts stay unawoken until it is activated later.
		g.SetActive(false);
		return g;
	}

	static Button Button(string name, GameObject parent, Action click)
	{
		// Including RectTransform makes this a UI object; Program.Click requires the Button
		// component.
		var button = Make(name, parent, typeof(RectTransform), typeof(Button)).GetComponent<Button>();
		button.onClick = click;
		return button;
	}

	/// <summary>
	/// Every zone gets a BoxCollider because Engine.Trigger reads the zone's Collider.enabled, and
	/// a body's Collider is what OnTriggerEnter receives.
	/// </summary>
	static T Zone<T>(string name, GameObject parent) where T : Component =>
		Make(name, parent, typeof(T), typeof(BoxCollider)).GetComponent<T>();

	static void Loading()
	{
		var loading = Make("Loading", null, typeof(RectTransform), typeof(Loading), typeof(Image)).GetComponent<Loading>();
		loading.load = loading.GetComponent<Image>();
		// The bar starts empty.
		loading.load.fillAmount = 0f;
		Button("Dungeon", loading.gameObject, () => loading.OnClick("Dungeon"));
	}

	static void Gameplay()
	{
		var ufe = Make("UFE", null, typeof(UFE)).GetComponent<UFE>();
		// A disabled behaviour is skipped by the engine's Start and Update passes until something
		// enables it.
		ufe.enabled = false;
		var mainCamera = Make("MainCamera", null, typeof(FreeLookCam));
		mainCamera.GetComponent<FreeLookCam>().enabled = false;
		// The third-person camera starts hidden with FreeLookCam disabled; a test expects it
		// enabled once TapToPlay has run.
		mainCamera.SetActive(false);
		var player = Make("Player", null, typeof(BoxCollider));
		// The default tag is "Untagged", and the fall test relies on this tag telling the player
		// apart.
		player.tag = "Player";
		var ui = Make("UI", null, typeof(RectTransform));
		var black = Make("BlackScreen", ui, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
		// The black screen starts fully transparent.
		black.color = new Color(0f, 0f, 0f, 0f);

		// The selection screens live on the GameManager object, so the manager and the boss zone
		// share the same instances.
		var manager = Make("GameManager", null, typeof(GameManager), typeof(DefaultCharacterSelectionScreen), typeof(DefaultStageSelectionScreen));
		var gm = manager.GetComponent<GameManager>();
		gm.ufe = ufe;
		gm.thirdperson_Cam = mainCamera;
		gm.ufe_Cam = Hidden(Make("UFECamera", null));
		gm.thirdperson = player;
		gm.tpscontrols = Hidden(Make("Controls", ui, typeof(RectTransform)));
		gm.gameplay = Hidden(Make("HUD", ui, typeof(RectTransform)));
		gm.paused = Hidden(Make("PauseMenu", ui, typeof(RectTransform)));
		gm.BlackScreen = black;
		gm.characterselection = manager.GetComponent<DefaultCharacterSelectionScreen>();
		gm.levelmanager = Make("LevelManager", null, typeof(LevelManager)).GetComponent<LevelManager>();
		// These buttons sit under hidden panels, so Program.Click refuses them until their panel
		// is shown.
		Button("Pause", gm.gameplay, gm.pausebtn);
		Button("Resume", gm.paused, gm.Resumebtn);
		Button("Home", gm.paused, gm.GoToMainMenu);

		// The level roots go into LevelManager.Levels in play order, so index 0 is Level1 and
		// matches Preferences.Level 0.
		var levels = gm.levelmanager.Levels = new[] { "Level1", "Level2", "Level3" }.Select(n => Make(n, null)).ToArray();
		// Level1 and Level2 each get a fight zone, with fightno 0 and 1; Level3 holds the boss
		// zone, whose fightno is 2.
		for (int i = 0; i < 2; i++) {
			var zone = Zone<NextFight>("FightZone" + (i + 1), levels[i]);
			zone.gamemanager = gm;
			zone.fightno = i;
		}
		Zone<Fall>("FallZone", levels[0]).gamemanager = gm;
		var boss = Zone<StartFight>("BossZone", levels[2]);
		boss.ufe = ufe;
		boss.thirdperson_Cam = mainCamera;
		boss.ufe_Cam = gm.ufe_Cam;
		boss.thirdperson = player;
		boss.BlackScreen = black;
		boss.characterselection = gm.characterselection;
		boss.stageselection = manager.GetComponent<DefaultStageSelectionScreen>();
		boss.gamemanager = gm;
		boss.fightno = 2;
		// All levels start hidden, so only LevelManager.StartGame decides which one shows.
		foreach (var level in levels) level.SetActive(false);

		var music = Make("Music", null, typeof(AudioSource)).GetComponent<AudioSource>();
		var moving = Make("MovingCamera", null);
		// A nonzero roll of 30 is set here, so the test can see Rotation clear z while keeping 10
		// and 20.
		moving.transform.eulerAngles = new Vector3(10f, 20f, 30f);
		var menu = Make("Menu", ui, typeof(MainMenuUI)).GetComponent<MainMenuUI>();
		menu.bgm1 = new AudioClip("bgm1");
		menu.srcBtnClick = music;
		menu.MainMenu = Make("MainMenu", ui, typeof(RectTransform));
		menu.panelLevel = Hidden(Make("LevelSelection", ui, typeof(RectTransform), typeof(LevelSelection)));
		menu.helpScreen = Hidden(Make("HelpScreen", ui, typeof(RectTransform)));
		menu.exit_Panel = Hidden(Make("ExitPanel", ui, typeof(RectTransform)));
		menu.rate_Us_Panel = Hidden(Make("RateUsPanel", ui, typeof(RectTransform)));
		menu.movingcamera = moving;
		Button("Play", menu.MainMenu, menu.btn_Play);
		Button("Help", menu.MainMenu, menu.btn_help);
		Button("MoreFun", menu.MainMenu, menu.btn_More_Fun);
		Button("RemoveAds", menu.MainMenu, menu.btn_RemoveAds);
		Button("Exit", menu.MainMenu, menu.btn_Exit);
		Button("HelpBack", menu.helpScreen, menu.btn_help_Back);
		Button("ExitYes", menu.exit_Panel, menu.btn_Exit_Yes);
		Button("ExitNo", menu.exit_Panel, menu.btn_Exit_No);
		Button("RateNow", menu.rate_Us_Panel, menu.btn_rate_Now);
		Button("RateLater", menu.rate_Us_Panel, menu.btn_rate_Later);

		var select = menu.panelLevel.GetComponent<LevelSelection>();
		select.bgm1 = menu.bgm1;
		select.bgm2 = new AudioClip("bgm2");
		select.srcBtnClick = music;
		select.mainMenu = menu.MainMenu;
		select.levelSelection = menu.panelLevel;
		select.movingcamera = moving;
		select.maincamera = mainCamera;
		select.blackscreen = black.gameObject;
		select.levelmanager = gm.levelmanager;
		Button("Back", menu.panelLevel, select.btn_back);
		// The Start button is also stored in select.start, so the level selection can reach it.
		select.start = Button("Start", menu.panelLevel, () => select.btnSelectLevel(0));
		var scroll = Make("Scroll", menu.panelLevel, typeof(RectTransform), typeof(ScrollRect), typeof(ScrollRectSnap));
		var snap = select.scroll = scroll.GetComponent<ScrollRectSnap>();
		snap.Content = (RectTransform)Make("Content", scroll, typeof(RectTransform)).transform;
		snap.center = (RectTransform)Make("center", scroll, typeof(RectTransform)).transform;
		// Each lambda captures its own i from Select, so Level3Button calls Goto(2). The same
		// array becomes both snap.bttn and select.levels.
		snap.bttn = select.levels = Enumerable.Range(0, 3).Select(i => {
			var button = Button("Level" + (i + 1) + "Button", snap.Content.gameObject, () => snap.Goto(i));
			((RectTransform)button.transform).anchoredPosition = new Vector2(0f, -300f * i);
			return button;
		}).ToArray();

		// The CanvasGroup is what the tap-to-play test reads for alpha and blocksRaycasts.
		var overlay = Make("PlayOverlay", ui, typeof(RectTransform), typeof(CanvasGroup), typeof(MainMenu)).GetComponent<MainMenu>();
		overlay.camera = mainCamera;
		overlay.mainmenu = overlay.gameObject;
		overlay.gamemanager = gm;
		Button("TapToPlay", overlay.gameObject, overlay.Playbtn);
	}

	static void Dungeon()
	{
		// The name "main player" matches Program.Enter's default body in this scene.
		Make("main player", null, typeof(BoxCollider));
		// Dungeon zones and their doors are root objects, so hiding one affects no other.
		Zone<Game_start>("Entrance", null).door = Make("EntranceDoor", null);
		var pedestal = Zone<Gem_collect>("GemPedestal", null);
		pedestal.door = Make("GemDoor", null);
		pedestal.gem = Make("Gem", null);
		pedestal.ring = Make("Ring", null);
		// The Enemies object has its own BoxCollider so that it can serve as a body entering a
		// zone, as the end-zone test does.
		Zone<door_open>("Ambush", null).enemies = Make("Enemies", null, typeof(BoxCollider));
		var exit = Zone<Game_end>("Exit", null);
		exit.door = Make("ExitDoor", null);
		exit.Particles = Make("Particles", null);
		Zone<endgame>("EndZone", null);
		// The Smoke object's deadTime of 2 seconds is what the dungeon test times its two waits
		// against.
		Make("Smoke", null, typeof(KillScript)).GetComponent<KillScript>().deadTime = 2f;
	}
}
