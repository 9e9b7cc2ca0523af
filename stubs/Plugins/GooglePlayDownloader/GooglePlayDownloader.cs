// Stands in for the Google Play OBB downloader plug-in (expansion files of the Android build).
// Expansion files exist only on an Android device; on this desktop player there is no external
// storage, so no path is found and no download starts.
using UnityEngine;

public static class GooglePlayDownloader
{
    public static bool RunningOnAndroid()
    {
        return Application.platform == RuntimePlatform.Android;
    }

    public static string GetExpansionFilePath()
    {
        return null;
    }

    public static string GetMainOBBPath(string expansionFilePath)
    {
        return null;
    }

    public static string GetPatchOBBPath(string expansionFilePath)
    {
        return null;
    }

    public static void FetchOBB()
    {
        PluginLog.Call("GooglePlayDownloader", "FetchOBB");
    }
}
