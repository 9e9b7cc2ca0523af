/*
 * Reads a text asset from Resources and returns its distinct, lower-cased lines with spaces
 * removed, skipping lines that start with "#". It returns null if the asset is missing or empty.
 * When asked, and when the current language is one of the listed non-English ones, it inserts the
 * language directory before the last path segment of each line. The asset is unloaded before
 * returning.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class LoadTextAsset : Singleton<LoadTextAsset>
{
    private char[] _SplitChars1 = new char[] { '\r', '\n' };
    public List<string> ReadTextAsset(string textPath, bool containLanguage = false)
    {
        List<string> dataList = new List<string>();
        TextAsset textAsset = Resources.Load(textPath) as TextAsset;
        if (textAsset == null || string.IsNullOrEmpty(textAsset.text))
            return null;
        // Splitting on both \r and \n with RemoveEmptyEntries handles either line ending and drops
        // blank lines.
        string[] contents = textAsset.text.Split(_SplitChars1, StringSplitOptions.RemoveEmptyEntries);
        string currentData = null;

        // The language directory is used only if the caller asks for it and
        // JudgeContainsLanguageDir also agrees.
        if (containLanguage && JudgeContainsLanguageDir())
            containLanguage = true;
        else
            containLanguage = false;

        for (int i = 0; i < contents.Length; i++)
        {
            currentData = contents[i];
            currentData = currentData.Replace(" ", string.Empty);
            currentData = currentData.Replace("\n", string.Empty);
            // Example: "ui/icons/a.png" with LanguageDir "Korean" becomes "ui/icons/Korean/a.png",
            // then "ui/icons/korean/a.png" after lower-casing.
            if (containLanguage && currentData.Contains("/"))
                currentData = currentData.Substring(0, currentData.LastIndexOf("/")) + "/" + Game.CheckVersionMgr.LanguageDir + currentData.Substring(currentData.LastIndexOf("/"));
            // Duplicates are detected after lower-casing, so "A.png" and "a.png" count once; the
            // first occurrence keeps its position.
            if (dataList.Contains(currentData.ToLower()) || currentData.StartsWith("#"))
                continue;

            dataList.Add(currentData.ToLower());
        }

        if (textAsset != null)
            Resources.UnloadAsset(textAsset);

        return dataList;
    }

    /// <summary>
    /// True only for chinese, chinesetraditional, japanese or korean, compared case-insensitively;
    /// empty, english or anything else gives false.
    /// </summary>
    public bool JudgeContainsLanguageDir()
    {
        GameDebug.Log("Game.CheckVersionMgr.LanguageDir : " + Game.CheckVersionMgr.LanguageDir);
        if (string.IsNullOrEmpty(Game.CheckVersionMgr.LanguageDir))
            return false;

        if (Game.CheckVersionMgr.LanguageDir.ToLower() == "english".ToLower())
            return false;
        else if (Game.CheckVersionMgr.LanguageDir.ToLower() == "chinese".ToLower() || Game.CheckVersionMgr.LanguageDir.ToLower() == "chinesetraditional".ToLower() || Game.CheckVersionMgr.LanguageDir.ToLower() == "japanese".ToLower() || Game.CheckVersionMgr.LanguageDir.ToLower() == "korean".ToLower())
            return true;

        return false;
    }
}
