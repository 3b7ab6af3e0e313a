/*
 * Drives the game from text commands: Main builds the scene, runs the engine's scene load and one
 * frame, then feeds each input line to Do until the game quits or input ends, sending a last quit
 * at end of input. Find and Screen both traverse the UI through Walk, so anything under an
 * inactive object is invisible to commands and to the printout.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host: does the engine's part of loading the scene, runs the frames, takes typed commands and
/// prints the screen.
/// </summary>
public static class Host {
	public static void Main() {
		Start();
		Run(Console.In);
	}

	public static void Start() {
		Scene.Build();
		Engine.LoadScene();
		Engine.Frame();
	}

	public static void Run(TextReader input) {
		string line;
		while(!Engine.HasQuit && (line = input.ReadLine()) != null) Do(line);
		if(!Engine.HasQuit) Do("quit");
	}

	public static void Do(string line) {
		// Blank lines and lines starting with # are skipped; only the first two words count,
		// except for click, which reads a third as the count.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0 || words[0].StartsWith("#")) return;
		string arg = words.Length > 1 ? words[1] : "";
		switch(words[0]) {
		case "wait":
			// Seconds become frames at 60 per second, rounded: wait 1.5 runs 90 frames, wait 0.01
			// runs 1; the loop stops early if the game quits.
			int frames = (int)Math.Round(double.Parse(arg, CultureInfo.InvariantCulture) * 60);
			for(int i = 0; i < frames && !Engine.HasQuit; ++i) Engine.Frame();
			break;
		case "press":
		case "release":
			bool down = words[0] == "press";
			// A word that is not a KeyCode name is tried as the name of the first active
			// HoldControl under UI.
			if(Enum.TryParse(arg, out KeyCode key)) {
				Input.SetKey(key, down);
			} else {
				HoldControl hold = Find<HoldControl>(arg, 1);
				if(hold == null) Console.WriteLine("no control " + arg);
				else hold.Hold(down);
			}
			break;
		case "click":
			Button button = Find<Button>(arg, words.Length > 2 ? int.Parse(words[2]) : 1);
			if(button == null) {
				Console.WriteLine("no button " + arg);
			} else {
				button.Click();
				Engine.Frame();
			}
			break;
		case "screen":
			Console.Write(Screen());
			break;
		case "quit":
			Application.Quit();
			Engine.Frame();
			break;
		default:
			Console.WriteLine("unknown command " + words[0]);
			break;
		}
	}

	/// <summary>The Nth active object under UI with that name and component, a button being interactable.</summary>
	static T Find<T>(string name, int n) where T : Component {
		GameObject ui = GameObject.Find("UI");
		if(ui == null) return null;
		// (Clone) is stripped from both names so instantiated copies match their template's name.
		// The count starts at 1; a count of 0 or less never reaches 0 and gives null.
		name = name.Replace("(Clone)", "");
		foreach(Transform t in Walk(ui.transform)) {
			T c = t.gameObject.GetComponent<T>();
			if(t.gameObject.name.Replace("(Clone)", "") != name || c == null || (c is Button b && !b.interactable)) continue;
			if(--n == 0) return c;
		}
		return null;
	}

	static System.Collections.Generic.IEnumerable<Transform> Walk(Transform t) {
		// An inactive object cuts off its whole subtree; the order is depth-first, each parent
		// before its children.
		if(!t.gameObject.activeInHierarchy) yield break;
		yield return t;
		for(int i = 0; i < t.childCount; ++i) {
			foreach(Transform c in Walk(t.GetChild(i))) yield return c;
		}
	}

	static string Path(Transform t) { return t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name; }

	public static string Screen() {
		StringBuilder s = new StringBuilder();
		GameObject ui = GameObject.Find("UI");
		if(ui != null) {
			foreach(Transform t in Walk(ui.transform)) {
				Text text = t.gameObject.GetComponent<Text>();
				Image image = t.gameObject.GetComponent<Image>();
				Button button = t.gameObject.GetComponent<Button>();
				if(text == null && image == null && button == null) continue;
				s.Append(Path(t));
				if(text != null) s.Append(" \"" + text.text + "\"");
				if(button != null) s.Append(" button" + (button.colors.normalColor == Color.gray ? " grey" : "") + (button.interactable ? "" : " off"));
				if(image != null && image.sprite != null) s.Append(" [" + image.sprite.name + "]");
				s.AppendLine();
			}
		}
		foreach(Collider2D c in UnityEngine.Object.FindObjectsOfType<Collider2D>()) {
			if(ui != null && Path(c.transform).StartsWith("UI/")) continue;
			Vector3 p = c.transform.position;
			// Math.Round rounds halves to even, so x 2.5 prints as 2 and 3.5 as 4.
			s.AppendLine(c.gameObject.name + " (" + Math.Round(p.x) + ", " + Math.Round(p.y) + ")");
		}
		return s.ToString();
	}
}
