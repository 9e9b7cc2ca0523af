/// <summary>
/// 调试信息: collects the debug lines the code reports at key points; they go to the game log.
/// </summary>
public class GUIDebugger
{
    public static void AddDebugString(string str)
    {
        GameDebug.Log(str, "GUIDebugger : ");
    }
}
