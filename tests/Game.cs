using System;
using System.IO;
using UnityEngine;

/// <summary>Starts the host as the program does and runs its typed commands, returning what they print.</summary>
public static class Game {
	public static string Start(bool fresh = true) {
		if(fresh) File.Delete("PlayerPrefs.txt");
		return Capture(Host.Start);
	}

	public static string Do(params string[] commands) {
		return Capture(() => { foreach(string c in commands) Host.Do(c); });
	}

	public static string Screen() { return Host.Screen(); }

	static string Capture(Action action) {
		StringWriter output = new StringWriter();
		TextWriter old = Console.Out;
		Console.SetOut(output);
		try { action(); } finally { Console.SetOut(old); }
		return output.ToString();
	}

	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
