// Stand-in for the Unity engine (UnityEngine.dll): PlayerPrefs kept in the file PlayerPrefs.json under persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// key -> [kind ("int", "float", "string"), value]
		static Dictionary<string, string[]> s_Prefs;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string[]> Prefs
		{
			get
			{
				if (s_Prefs == null)
					s_Prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)) : new Dictionary<string, string[]>();
				return s_Prefs;
			}
		}

		static void Set(string key, string kind, string value)
		{
			Prefs[key] = new[] { kind, value };
			// Each change is written to the file at once. Unity keeps changes in memory until
			// PlayerPrefs.Save is called or the application quits.
			Save();
		}

		static string Get(string key, string kind)
		{
			string[] v;
			return Prefs.TryGetValue(key, out v) && v[0] == kind ? v[1] : null;
		}

		static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs)); }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		public static void DeleteKey(string key) { if (Prefs.Remove(key)) Save(); }

		public static void SetInt(string key, int value) { Set(key, "int", value.ToString(CultureInfo.InvariantCulture)); }

		public static void SetFloat(string key, float value) { Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture)); }

		public static void SetString(string key, string value) { Set(key, "string", value); }

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			string v = Get(key, "int");
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key) { return GetFloat(key, 0f); }

		public static float GetFloat(string key, float defaultValue)
		{
			string v = Get(key, "float");
			return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
		}

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue) { return Get(key, "string") ?? defaultValue; }
	}
}
