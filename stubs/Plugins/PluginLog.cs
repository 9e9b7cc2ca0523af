// Stand-in helper for the bought and platform plug-ins (stubs/Plugins): each stand-in logs the
// calls it accepts through this one line format.
internal static class PluginLog
{
    public static void Call(string plugin, string call)
    {
        UnityEngine.Debug.Log("[" + plugin + " stand-in] " + call);
    }
}
