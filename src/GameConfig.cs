using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A key=value settings file shipped with the client (a text asset under Resources, e.g.
/// ClientConfig/BundleConfig), read as DataPro reads its files: empty lines and lines starting
/// with # are skipped. A missing file or key gives the caller's default.
/// </summary>
public class GameConfig
{
    private Dictionary<string, string> _Values = new Dictionary<string, string>();

    /// <param name="fromResources">true: the file is a text asset under Resources, else a file path</param>
    public GameConfig(string path, bool fromResources)
    {
        string content = null;
        if (fromResources)
        {
            TextAsset asset = Resources.Load<TextAsset>(path);
            if (asset != null) content = asset.text;
        }
        else if (System.IO.File.Exists(path))
        {
            content = System.IO.File.ReadAllText(path);
        }
        if (content == null)
        {
            return;
        }
        foreach (string raw in content.Split('\n'))
        {
            string line = raw.TrimEnd('\r');
            int index = line.IndexOf('=');
            if (line == "" || line.StartsWith("#") || index == -1)
            {
                continue;
            }
            _Values[line.Substring(0, index)] = line.Substring(index + 1);
        }
    }

    public string GetString(string key, string defaultValue)
    {
        string value;
        return _Values.TryGetValue(key, out value) ? value : defaultValue;
    }

    public int GetInteger(string key, int defaultValue)
    {
        string value;
        int result;
        if (_Values.TryGetValue(key, out value) && int.TryParse(value, out result))
        {
            return result;
        }
        return defaultValue;
    }
}
