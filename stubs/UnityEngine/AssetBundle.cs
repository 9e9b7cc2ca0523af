// Stand-in for the Unity engine (UnityEngine.dll): an AssetBundle in the stand-in's plain form is a zip archive whose entries
// are assets in the forms Resources reads (text files as TextAsset, .asset JSON as ScriptableObject); the entry
// "AssetBundleManifest.json" ({"bundle": ["dependency", ...]}) is the bundle's AssetBundleManifest. Not a zip: null, as Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text.Json;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		readonly string m_File;
		readonly List<string> m_Entries = new List<string>();

		AssetBundle(string file)
		{
			m_File = file;
			name = Path.GetFileName(file);
		}

		public static AssetBundle LoadFromFile(string path)
		{
			if (!File.Exists(path)) { Debug.LogError("Unable to open archive file: " + path); return null; }
			AssetBundle bundle = new AssetBundle(path);
			try
			{
				using (ZipArchive zip = ZipFile.OpenRead(path))
					foreach (ZipArchiveEntry e in zip.Entries) if (e.Length > 0) bundle.m_Entries.Add(e.FullName);
			}
			catch (InvalidDataException)
			{
				Debug.LogError("Failed to read data for the AssetBundle '" + path + "'.");
				return null;
			}
			return bundle;
		}

		public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return new AssetBundleCreateRequest(LoadFromFile(path)); }

		public Object mainAsset { get { return m_Entries.Count > 0 ? LoadEntry(m_Entries[0]) : null; } }

		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }

		public Object LoadAsset(string name, Type type)
		{
			foreach (string e in m_Entries)
			{
				if (!Names(e, name)) continue;
				Object asset = LoadEntry(e);
				if (type.IsInstanceOfType(asset)) return asset;
			}
			return null;
		}

		public bool Contains(string name) { return m_Entries.Exists(e => Names(e, name)); }

		// an entry is named by its path or file name, with or without extension, regardless of case
		static bool Names(string entry, string name)
		{
			string wanted = name.Replace('\\', '/'), noExt = Path.ChangeExtension(entry, null);
			return Same(entry, wanted) || Same(noExt, wanted) || Same(Path.GetFileName(entry), wanted) || Same(Path.GetFileName(noExt), wanted);
		}

		static bool Same(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }

		Object LoadEntry(string entry)
		{
			MemoryStream data = new MemoryStream();
			using (ZipArchive zip = ZipFile.OpenRead(m_File))
			using (Stream s = zip.GetEntry(entry).Open()) s.CopyTo(data);
			string name = Path.GetFileNameWithoutExtension(entry);
			if (Same(Path.GetFileName(entry), "AssetBundleManifest.json"))
				return new AssetBundleManifest(JsonSerializer.Deserialize<Dictionary<string, string[]>>(data.ToArray())) { name = name };
			return Resources.LoadData(name, Path.GetExtension(entry), data.ToArray());
		}

		public void Unload(bool unloadAllLoadedObjects) { m_Entries.Clear(); }
	}

	public class AssetBundleManifest : Object
	{
		readonly Dictionary<string, string[]> m_Dependencies;

		internal AssetBundleManifest(Dictionary<string, string[]> dependencies) { m_Dependencies = dependencies; }

		// the direct dependencies and theirs in turn
		public string[] GetAllDependencies(string assetBundleName)
		{
			List<string> all = new List<string>();
			Collect(assetBundleName, all);
			return all.ToArray();
		}

		void Collect(string bundle, List<string> into)
		{
			string[] direct;
			if (!m_Dependencies.TryGetValue(bundle, out direct)) return;
			foreach (string d in direct)
				if (!into.Contains(d)) { into.Add(d); Collect(d, into); }
		}
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		readonly AssetBundle m_Bundle;
		internal AssetBundleCreateRequest(AssetBundle bundle) : base(true) { m_Bundle = bundle; }
		public AssetBundle assetBundle { get { return m_Bundle; } }
	}
}
