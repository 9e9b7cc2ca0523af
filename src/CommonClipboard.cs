/// <summary>
/// Pushes message 247 first, then copies input to the clipboard only if the PluginMgr singleton
/// exists.
/// </summary>
public class CommonClipboard
{
	public static void CopyToClipboard(string input)
	{
		Singleton<MessageTotalMgr>.Instance.PushMessage(247, false, new object[0]);
		if (Singleton<PluginMgr>.Instance != null)
		{
			Singleton<PluginMgr>.Instance.CopyTextToClipboard(input);
		}
	}
}
