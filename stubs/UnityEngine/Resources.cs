// Stand-in for the Unity engine (UnityEngine.dll): Resources reads assets from the folder Resources/ at the repository root
// (found by walking up from the current directory and from the program's folder; GAME_RESOURCES overrides it).
// A .txt/.bytes/.json/.csv/.xml file is a TextAsset; a .asset file is a ScriptableObject in the stand-in's plain form of
// Unity's serialization: JSON {"m_Script": "ClassName", "field": value, ...}. Anything else (prefabs, scenes, art, sound) is null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;

		internal TextAsset(string name, byte[] bytes)
		{
			this.name = name;
			m_Bytes = bytes;
		}

		public byte[] bytes { get { return m_Bytes; } }

		// UTF-8, with a byte order mark honoured as Unity does
		public string text { get { return Decode(m_Bytes); } }

		internal static string Decode(byte[] data) { return new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd(); }

		public override string ToString() { return text; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;
		internal float m_Progress;
		readonly Func<bool> m_DoneWhen;

		public bool isDone { get { return m_Done || (m_DoneWhen != null && m_DoneWhen()); } }
		public float progress { get { return isDone ? 1f : m_Progress; } }
		public bool allowSceneActivation { get; set; } = true;

		internal AsyncOperation() { }
		internal AsyncOperation(bool done) { m_Done = done; }
		internal AsyncOperation(Func<bool> doneWhen) { m_DoneWhen = doneWhen; }
	}

	public class ResourceRequest : AsyncOperation
	{
		internal Object m_Asset;
		internal ResourceRequest(Object asset) : base(true) { m_Asset = asset; }
		public Object asset { get { return m_Asset; } }
	}

	public static class Resources
	{
		static readonly string[] s_TextExtensions = { ".txt", ".bytes", ".json", ".csv", ".xml" };
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static string s_Root;

		static string Root
		{
			get
			{
				if (s_Root != null) return s_Root;
				s_Root = Environment.GetEnvironmentVariable("GAME_RESOURCES");
				foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
					for (DirectoryInfo d = new DirectoryInfo(start); s_Root == null && d != null; d = d.Parent)
						if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) s_Root = Path.Combine(d.FullName, "Resources");
				return s_Root ?? "Resources";
			}
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (string.IsNullOrEmpty(path)) return null;
			string file = FindFile(path);
			if (file == null) return null;
			Object asset;
			if (!s_Loaded.TryGetValue(file, out asset) || !asset)
			{
				asset = LoadData(Path.GetFileNameWithoutExtension(file), Path.GetExtension(file), File.ReadAllBytes(file));
				if (asset == null) return null;
				s_Loaded[file] = asset;
			}
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }

		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }

		static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest(Load(path, type)); }

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (KeyValuePair<string, Object> pair in s_Loaded)
				if (ReferenceEquals(pair.Value, assetToUnload)) { s_Loaded.Remove(pair.Key); return; }
		}

		// nothing here is held apart from what the game holds
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(true); }

		// the file for a path without extension, the folders and name matched regardless of case as in Unity
		static string FindFile(string path)
		{
			string dir = Root;
			string[] parts = path.Replace('\\', '/').Split('/');
			for (int i = 0; i < parts.Length; i++)
			{
				if (!Directory.Exists(dir)) return null;
				if (i < parts.Length - 1)
				{
					string next = null;
					foreach (string d in Directory.GetDirectories(dir))
						if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase)) { next = d; break; }
					if (next == null) return null;
					dir = next;
					continue;
				}
				foreach (string f in Directory.GetFiles(dir))
					if (string.Equals(Path.GetFileNameWithoutExtension(f), parts[i], StringComparison.OrdinalIgnoreCase) && KnownKind(f)) return f;
			}
			return null;
		}

		static bool KnownKind(string file)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			return ext == ".asset" || Array.IndexOf(s_TextExtensions, ext) >= 0;
		}

		// an asset from its data: a TextAsset, or a ScriptableObject of a .asset
		internal static Object LoadData(string name, string extension, byte[] data)
		{
			if (!string.Equals(extension, ".asset", StringComparison.OrdinalIgnoreCase))
				return new TextAsset(name, data);
			Object asset = ReadAsset(TextAsset.Decode(data));
			if (asset != null) asset.name = name;
			return asset;
		}

		// ---- .asset: a ScriptableObject's serialized fields as JSON ----

		static ScriptableObject ReadAsset(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				JsonElement script;
				if (!doc.RootElement.TryGetProperty("m_Script", out script)) { Debug.LogError("asset without m_Script"); return null; }
				Type type = FindType(script.GetString());
				if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type)) { Debug.LogError("The script " + script.GetString() + " of an asset could not be found"); return null; }
				ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
				FillFields(so, doc.RootElement);
				StandInPlayer.CallMethod(so, "Awake", null, false);
				StandInPlayer.CallMethod(so, "OnEnable", null, false);
				return so;
			}
		}

		// the script class by full name, else by its name alone (a class in a namespace)
		static Type FindType(string name)
		{
			Assembly[] loaded = AppDomain.CurrentDomain.GetAssemblies();
			foreach (Assembly a in loaded)
			{
				Type t = a.GetType(name, false);
				if (t != null) return t;
			}
			foreach (Assembly a in loaded)
				if (!a.IsDynamic)
					foreach (Type t in a.GetExportedTypes())
						if (t.Name == name && typeof(ScriptableObject).IsAssignableFrom(t)) return t;
			return null;
		}

		static void FillFields(object target, JsonElement json)
		{
			for (Type t = target.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					JsonElement value;
					if (Object.IsSerialized(f) && json.TryGetProperty(f.Name, out value)) f.SetValue(target, ReadValue(f.FieldType, value));
				}
		}

		static object ReadValue(Type type, JsonElement json)
		{
			if (json.ValueKind == JsonValueKind.Null || typeof(Object).IsAssignableFrom(type)) return null;
			if (type.IsArray)
			{
				Type e = type.GetElementType();
				Array array = Array.CreateInstance(e, json.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in json.EnumerateArray()) array.SetValue(ReadValue(e, item), i++);
				return array;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (JsonElement item in json.EnumerateArray()) list.Add(ReadValue(type.GetGenericArguments()[0], item));
				return list;
			}
			if (json.ValueKind == JsonValueKind.Object && !type.IsPrimitive && type != typeof(string))
			{
				// a nested serializable class or struct: its serialized fields, by the same rule
				object nested = Activator.CreateInstance(type, true);
				FillFields(nested, json);
				return nested;
			}
			return json.Deserialize(type);
		}
	}
}
