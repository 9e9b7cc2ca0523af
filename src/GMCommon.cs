/// <summary>
/// Runs a GM command line ("additem 1001 5"): the first word is the command, the others its
/// arguments, sent to the server as they stand.
/// </summary>
public static class GMCommon
{
	public static bool Execute(string cmdLine)
	{
		if (string.IsNullOrEmpty(cmdLine))
		{
			return false;
		}
		string[] words = cmdLine.Trim().Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return false;
		}
		string[] args = new string[words.Length - 1];
		System.Array.Copy(words, 1, args, 0, args.Length);
		return GameSendMsg.C2SGmCommon(words[0], args);
	}
}
