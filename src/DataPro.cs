/*
 * Loads a text file of key=value lines into a dictionary and keeps it in memory. If the file is
 * missing, it is first created empty. Callers read, set and remove entries in memory, and Output
 * writes every entry back to the same path. Lines that are empty, start with '#', or have no '='
 * are skipped on load, so Output does not write them back.
 */
using System.Collections.Generic;
using System.IO;

public class DataPro
{
    //存储键值对
    public Dictionary<string, string> keyAndValue;
    string mPath = string.Empty;

    public DataPro(string path)
    {
        keyAndValue = new Dictionary<string, string>();
        // Creates an empty file so the StreamReader below can open the path.
        if (!File.Exists(path))
        {
            FileStream fs = new FileStream(path, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
            StreamWriter sw = new StreamWriter(fs);
            sw.Close();
            sw.Dispose();
            fs.Close();
            fs.Dispose();
        }
        mPath = path;
        StreamReader sr = new StreamReader(path);
        string line;
        while ((line = sr.ReadLine()) != null)
        {

            // Lines are not trimmed, so a line starting with a space and then '#' is not skipped
            // as a comment.
            if (line == "" || line.StartsWith(IGNORE))
            {
                GameDebug.Log("line 为空 continue.. "
                      + (line == null ? " null " : " 空字符"));
                continue;
            }
            // The line is split at the first '=': "a=b=c" gives key "a" and value "b=c". A later
            // duplicate key replaces the earlier value.
            int Trennstelle = line.IndexOf(DOT);
            if (Trennstelle == -1)
            {
                continue;

            }
            string dotore = line.Substring(0, Trennstelle);
            string wertore = line.Substring(Trennstelle + 1);

            if (keyAndValue.ContainsKey(dotore))
                keyAndValue[dotore] = wertore;
            else
                keyAndValue.Add(dotore, wertore);

        }
        sr.Close();
        sr.Dispose();
    }

    private void DebugFile()
    {
        StreamReader sr = new StreamReader(mPath);
        string line;
        while ((line = sr.ReadLine()) != null)
        {
            UnityEngine.Debug.Log(line);
        }
        sr.Close();
        sr.Dispose();

    }

    private const string DOT = "=";
    private const string IGNORE = "#";

    public bool HasString(string key)
    {
        return keyAndValue.ContainsKey(key);
    }

    public string GetString(string key)
    {
        if (keyAndValue.ContainsKey(key))
        {
            // The two characters backslash and n become a real newline. A missing key gives the
            // same empty string as a stored empty value, so use HasString to tell them apart.
            return keyAndValue[key].Replace("\\n", "\n");
        }
        return string.Empty;
    }

    public void SetString(string key, string value)
    {
        if (keyAndValue.ContainsKey(key))
            keyAndValue[key] = value;
        else
            keyAndValue.Add(key, value);
    }

    public void RemoveKey(string key)
    {
        if (keyAndValue.ContainsKey(key))
            keyAndValue.Remove(key);
    }

    public void ClearKey()
    {
        keyAndValue.Clear();
    }

    public void Output()
    {
        // This constructor overwrites the file, and pairs are written in dictionary enumeration
        // order.
        StreamWriter sw = new StreamWriter(mPath);

        sw.Write(string.Empty);

        foreach (KeyValuePair<string, string> kvp in keyAndValue)
        {
            sw.WriteLine(kvp.Key + DOT + kvp.Value);
        }
        sw.Close();
        sw.Dispose();

    }

    public override string ToString()
    {
        string result = mPath;

        foreach (KeyValuePair<string, string> kvp in keyAndValue)
        {
            result += string.Format(",\n[{0}:{1}]", kvp.Key, kvp.Value);
        }
        return result;
    }
}
