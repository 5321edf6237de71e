/*
 * Drives the game from text commands: Start clears the engine, points scene loading at Scenes.Load
 * and opens the title scene, then Execute parses each line and hands it to Tap, Slide,
 * Input.SetTouch, frame stepping, TypeText or Show. Objects are found by walking Engine.Objects
 * and matching a name, a full path or a path suffix; when several match, the last active one in
 * that walk is used. Commands that act on the UI step the engine afterwards, so their effects are
 * in place before the reply is written.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;

//===============================================================
/// <summary>
/// プレイヤーのコマンド: tap NAME / slide NAME VALUE / touch X Y / wait S / type TEXT / show / quit
/// </summary>
//===============================================================
public static class Commands
{
	/// <summary>Clears the engine and opens the first scene.</summary>
	public static void Start()
	{
		Engine.Clear();
		// Engine.Clear runs first, then SceneLoader is set to Scenes.Load before any scene is
		// built.
		Engine.SceneLoader = Scenes.Load;
		Scenes.Load("title");
		Engine.Step();
	}

	/// <summary>Runs one command line; false on quit.</summary>
	public static bool Execute(string line, TextWriter output)
	{
		// A null separator array splits on any whitespace and empty entries are dropped, so "tap
		// OK" gives exactly two words.
		string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines whose first word starts with # are skipped and write nothing.
		if (words.Length == 0 || words[0].StartsWith("#")) return true;
		switch (words[0])
		{
			case "tap":
				// Each malformed case breaks out of the switch and falls through to the usage line
				// below.
				if (words.Length < 2) break;
				output.WriteLine(Tap(words[1]));
				return true;
			case "slide":
				if (words.Length < 3 || !IsNum(words[2])) break;
				output.WriteLine(Slide(words[1], Num(words[2])));
				return true;
			case "touch":
				if (words.Length < 3 || !IsNum(words[1]) || !IsNum(words[2])) break;
				Input.SetTouch(Num(words[1]), Num(words[2]));
				Engine.Step();
				Engine.Step();		//タッチで開いた画面が動き出すまで
				return true;
			case "wait":
				if (words.Length < 2 || !IsNum(words[1])) break;
				// Seconds become a frame count: for example 1.26 over a 0.1 frame time is 12.6,
				// rounded to 13 steps; zero or negative values run no steps.
				for (int i = (int)Math.Round(Num(words[1]) / Engine.FrameTime); i > 0; i--) Engine.Step();
				return true;
			case "type":
				if (words.Length < 2) break;
				// Takes everything after the four letters of "type", so spaces inside the text are
				// kept as typed.
				output.WriteLine(TypeText(line.Trim().Substring(4).Trim()));
				return true;
			case "show":
				foreach (string s in Show()) output.WriteLine(s);
				return true;
			case "quit":
				return false;
		}
		output.WriteLine("commands: tap NAME | slide NAME VALUE | touch X Y | wait S | type TEXT | show | quit");
		return true;
	}

	static float Num(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static bool IsNum(string s)
	{
		return float.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out _);
	}

	static string Path(GameObject go)
	{
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.gameObject.name + "/" + path;
		return path;
	}

	static bool Named(GameObject go, string name)
	{
		// For example a button at path Dialog/Window/OK matches "OK", "Window/OK" and
		// "Dialog/Window/OK", but not "ow/OK", because a slash must come right before the suffix.
		return go.name == name || Path(go) == name || Path(go).EndsWith("/" + name);
	}

	public static string Tap(string name)
	{
		List<UIButton> found = new List<UIButton>();
		foreach (GameObject go in Engine.Objects())
		{
			UIButton b = go.GetComponent<UIButton>();
			if (b != null && Named(go, name)) found.Add(b);
		}
		UIButton target = found.LastOrDefault(b => b.gameObject.activeInHierarchy && b.enabled);
		if (target == null)
		{
			// If some matching button is active but none is enabled, the reply says it is
			// disabled; if no match is active at all, the reply says there is no such button.
			return found.Any(b => b.gameObject.activeInHierarchy) ? "refused: " + name + " is disabled" : "refused: no button " + name;
		}
		// The path is taken before the click handlers run, so the reply names the button as it
		// stood when it was tapped.
		string tapped = "tapped " + Path(target.gameObject);
		EventDelegate.Execute(target.onClick);
		Engine.Step();
		return tapped;
	}

	/// <summary>Sets the named active UISlider to a value from 0 to 1, as a drag would (its onChange runs).</summary>
	public static string Slide(string name, float value)
	{
		UISlider target = Engine.Objects().Where(go => Named(go, name)).Select(go => go.GetComponent<UISlider>())
			.LastOrDefault(s => s != null && s.gameObject.activeInHierarchy && s.enabled);
		if (target == null) return "refused: no slider " + name;
		// Out-of-range values are clamped, so 1.5 becomes 1, and the reply reports the value
		// actually stored.
		target.value = Math.Clamp(value, 0f, 1f);
		Engine.Step();
		return "slid " + Path(target.gameObject) + " to " + target.value.ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>Types text into the active UIInput (the newest, as a keyboard would fill the field in focus).</summary>
	public static string TypeText(string text)
	{
		UIInput input = Engine.Objects().Select(go => go.GetComponent<UIInput>()).LastOrDefault(i => i != null && i.gameObject.activeInHierarchy);
		if (input == null) return "refused: no input field";
		input.value = text;
		return "typed " + text;
	}

	public static List<string> Show()
	{
		List<string> lines = new List<string> { "scene " + Scenes.Current };
		foreach (GameObject go in Engine.Objects())
		{
			if (!go.activeInHierarchy) continue;
			UILabel label = go.GetComponent<UILabel>();
			// Multi-line texts are joined with " / " so each object stays on one output line;
			// disabled labels and empty texts are left out.
			if (label != null && label.enabled && label.text != "") lines.Add(Path(go) + ": " + label.text.Replace("\n", " / "));
			TextMesh mesh = go.GetComponent<TextMesh>();
			if (mesh != null && mesh.text != "") lines.Add(Path(go) + ": " + mesh.text.Replace("\n", " / "));
			UIButton button = go.GetComponent<UIButton>();
			if (button != null) lines.Add(Path(go) + (button.enabled ? " [button]" : " [button, off]"));
		}
		return lines;
	}
}
