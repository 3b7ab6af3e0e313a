// Stand-in for the Unity engine's PlayerPrefs (kept in PlayerPrefs.txt) and Resources (what the host registered).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public static class PlayerPrefs {
		const string File = "PlayerPrefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values {
			get {
				if(values != null) return values;
				values = new Dictionary<string, object>();
				if(!System.IO.File.Exists(File)) return values;
				foreach(string line in System.IO.File.ReadAllLines(File)) {
					string[] parts = line.Split('\t');
					if(parts.Length < 3) continue;
					string text = string.Join("\t", parts, 2, parts.Length - 2);
					if(parts[1] == "int") values[parts[0]] = int.Parse(text, CultureInfo.InvariantCulture);
					else if(parts[1] == "float") values[parts[0]] = float.Parse(text, CultureInfo.InvariantCulture);
					else values[parts[0]] = text;
				}
				return values;
			}
		}

		internal static void Forget() { values = null; }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }

		public static void Save() {
			List<string> lines = new List<string>();
			foreach(KeyValuePair<string, object> pair in Values) {
				string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
				lines.Add(pair.Key + "\t" + type + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			}
			System.IO.File.WriteAllLines(File, lines);
		}
	}

	public static class Resources {
		internal static List<KeyValuePair<string, Object>> assets = new List<KeyValuePair<string, Object>>();

		/// <summary>For the host: serve an asset at a path; a game object becomes a prefab, never active in the scene.</summary>
		public static void Register(string path, Object asset) {
			if(asset is GameObject go) go.asset = true;
			assets.Add(new KeyValuePair<string, Object>(path, asset));
		}

		public static T Load<T>(string path) where T : Object {
			foreach(KeyValuePair<string, Object> pair in assets) {
				if(pair.Key == path && pair.Value is T t) return t;
			}
			return null;
		}

		public static T[] LoadAll<T>(string folder) where T : Object {
			List<T> found = new List<T>();
			foreach(KeyValuePair<string, Object> pair in assets) {
				if(pair.Key.StartsWith(folder + "/") && pair.Value is T t) found.Add(t);
			}
			return found.ToArray();
		}
	}
}
