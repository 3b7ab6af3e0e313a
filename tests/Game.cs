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

	public static string Capture(Action action) {
		StringWriter output = new StringWriter();
		TextWriter old = Console.Out;
		Console.SetOut(output);
		try { action(); } finally { Console.SetOut(old); }
		return output.ToString();
	}

	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}

/// <summary>Shortcuts into a started game.</summary>
public static class Play {
	/// <summary>Starts the host, unlocks the levels, starts one from the level select and waits out its intro.</summary>
	public static string Level(int number, int unlocked = 3) {
		Game.Start();
		PlayerData.m_nLevelsUnlocked = unlocked;
		return Game.Do("click Play", "click StartLevel " + number, "wait 2.1");
	}

	public static Player Player { get { return Game.Get<Player>("Player"); } }
	public static LevelManager Levels { get { return Game.Get<LevelManager>("LevelManager"); } }

	/// <summary>Puts the player just before the golden spike with some coins, as if it had walked there.</summary>
	public static string Win(int coins) {
		Player.m_nCoinsCollected = coins;
		Player.transform.position = GameObject.Find("GoldenSpike").transform.position + new Vector3(-50, -10, 0);
		return Game.Do("wait 0.2");
	}
}
