// Stand-in for the Unity engine (UnityEngine.dll): Application as a desktop player; its folders lie under <cwd>/PlayerData.
using System;
using System.Globalization;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French,
		German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese,
		Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
		ChineseTraditional, Unknown
	}

	public static class Application
	{
		static string Folder(string name)
		{
			string path = Path.Combine(Directory.GetCurrentDirectory(), "PlayerData", name);
			Directory.CreateDirectory(path);
			return path.Replace('\\', '/');
		}

		public static string persistentDataPath { get { return Folder("Persistent"); } }
		public static string temporaryCachePath { get { return Folder("Cache"); } }
		/// <summary>
		/// Unity's dataPath points at the game's own data folder and does not create it; here every
		/// read creates the folder if it is missing.
		/// </summary>
		public static string dataPath { get { return Folder("Data"); } }

		public static bool isPlaying { get { return true; } }

		public static bool runInBackground { get; set; }

		public static RuntimePlatform platform
		{
			get
			{
				if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
				if (OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
				return RuntimePlatform.LinuxPlayer;
			}
		}

		// the language of the user's culture; the invariant culture of a bare machine counts as English
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				if (c.Name.Length == 0) return SystemLanguage.English;
				if (c.TwoLetterISOLanguageName == "zh")
					return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") || c.Name.EndsWith("MO") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				SystemLanguage l;
				string english = c.IsNeutralCulture ? c.EnglishName : c.Parent.EnglishName;
				return Enum.TryParse(english, out l) ? l : SystemLanguage.Unknown;
			}
		}

		public static void Quit() { StandInPlayer.QuitRequested = true; }

		/// <summary>
		/// The address is only logged, while Unity opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

		[Obsolete("Use SceneManager.LoadScene")]
		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }

		/// <summary>The scene of that build index: scenes have no names here, so the index stands for it.</summary>
		[Obsolete("Use SceneManager.LoadScene")]
		public static void LoadLevel(int index) { SceneManager.LoadScene(index.ToString()); }

		[Obsolete("Use SceneManager.LoadSceneAsync")]
		public static AsyncOperation LoadLevelAsync(string levelName) { return SceneManager.LoadSceneAsync(levelName); }
	}
}
