/*
 * Turns console lines into player and engine actions. Main loads the Loading scene, then passes
 * each input line to Command until input ends or Application.quitting sets the quit flag. Command
 * makes sure the scenes are registered, then dispatches on the first word. The helpers find
 * objects by name in Engine.objects and call the same button actions, trigger messages, drag calls
 * and frame steps the engine would. In Main, a failing command prints its innermost exception's
 * message and the loop goes on. Show prints the preferences and the state of every active object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Starts the game's first scene and turns typed lines into what a player and the engine do.
public static class Program {

	const string Usage = "usage: click NAME | enter ZONE [WHO] | drag DY | wait SECONDS | load SCENE | win | show";

	public static void Main()
	{
		var quit = false;
		// The ExitYes button ends up in Application.Quit, which raises quitting, so the loop stops
		// before reading the next line.
		Application.quitting += () => quit = true;
		Command("load Loading");
		for (string line; !quit && (line = Console.ReadLine()) != null; ) {
			try {
				Command(line);
			}
			catch (Exception e) { // as the engine does, a script's error is logged and play goes on 
				Console.WriteLine(e.GetBaseException().Message);
			}
		}
	}

	public static void Command(string line)
	{
		// A count of 2 keeps everything after the first space as one argument, so "enter
		// FightZone1 Rock" gives "enter" and "FightZone1 Rock".
		var words = line.Trim().Split(' ', 2);
		var arg = words.Length > 1 ? words[1] : "";
		float number;
		// Register returns at once after its first call, which lets tests call Command without
		// going through Main.
		Scenes.Register();
		if (words[0] == "click") Click(arg);
		else if (words[0] == "enter" && arg != "") Enter(arg);
		else if (words[0] == "drag" && Parse(arg, out number)) Drag(number);
		else if (words[0] == "wait" && Parse(arg, out number)) Engine.Run(number);
		else if (words[0] == "load" && Engine.scenes.Contains(arg)) {
			// LoadLevel builds the scene and wakes its active objects; the single frame after it
			// then sends Start.
			Application.LoadLevel(arg);
			Engine.Run(Engine.step);
		}
		else if (words[0] == "win") GameManager.FightCompleted();
		else if (words[0] == "show") Show();
		else Console.WriteLine(Usage);
	}

	/// <summary>
	/// The invariant culture makes "0.1" parse the same under any locale.
	/// </summary>
	static bool Parse(string text, out float number) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);

	static GameObject Named(string name) => Engine.objects.FirstOrDefault(g => g.name == name);

	static T Find<T>() => Engine.objects.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

	static void Click(string name)
	{
		// Rotation is not a button, so it calls the menu's handler directly.
		if (name == "Rotation") {
			Find<MainMenuUI>().Rotation(); // the menu camera's animation event 
			return;
		}
		var button = Named(name)?.GetComponent<Button>();
		if (button == null) Console.WriteLine("no button " + name);
		else if (!button.gameObject.activeInHierarchy) Console.WriteLine(name + " is inactive");
		else if (!button.interactable) Console.WriteLine(name + " is not interactable");
		else button.onClick();
	}

	static void Enter(string arg)
	{
		var words = arg.Split(' ', 2);
		var zone = Named(words[0]);
		// With no body named, the default is "main player" in the Dungeon scene and "Player"
		// elsewhere.
		var body = Named(words.Length > 1 ? words[1] : Engine.scene == "Dungeon" ? "main player" : "Player");
		if (zone == null || body == null) Console.WriteLine("no such zone or body: " + arg);
		else {
			var why = Engine.Trigger(zone, body);
			if (why != null) Console.WriteLine(why);
			Engine.Run(Engine.step);
		}
	}

	static void Drag(float dy)
	{
		var snap = Find<ScrollRectSnap>();
		snap.StartDrag();
		// Adds dy to the content's y between the drag calls; for example, drag 250 from 0 leaves y
		// at 250 when EndDrag runs.
		snap.Content.anchoredPosition = new Vector2(snap.Content.anchoredPosition.x, snap.Content.anchoredPosition.y + dy);
		snap.EndDrag();
	}

	static void Show()
	{
		var p = Preferences.Instance;
		Console.WriteLine($"scene {Engine.scene}, timeScale {Time.timeScale}, Level {p.Level}, LevelUnlock {p.LevelUnlock}, RateUs {p.RateUs}");
		foreach (var g in Engine.objects.Where(g => g.activeInHierarchy)) {
			var state = new List<string>();
			foreach (var c in g.GetComponents<Component>()) {
				if (c is Behaviour b && !b.enabled) state.Add(c.GetType().Name + " disabled");
				if (c is Image i) state.Add(FormattableString.Invariant($"alpha {i.color.a:0.##}, fill {i.fillAmount:0.##}"));
				if (c is CanvasGroup group) state.Add(FormattableString.Invariant($"alpha {group.alpha:0.##}"));
				if (c is Button button && !button.interactable) state.Add("not interactable");
				// For a Canvas, the first child shows which screen it currently displays.
				if (c is Canvas && g.transform.childCount > 0) state.Add("first child " + g.transform.GetChild(0).name);
			}
			var r = g.transform.eulerAngles;
			if (r.x != 0f || r.y != 0f || r.z != 0f) state.Add("rotation " + r);
			Console.WriteLine(Path(g.transform) + (state.Count > 0 ? ": " + string.Join(", ", state) : ""));
		}
	}

	/// <summary>
	/// Builds a slash-separated path by recursing up to the root, for example "UI/MainMenu/Play".
	/// </summary>
	static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
}
