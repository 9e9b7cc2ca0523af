/// <summary>
/// File paths built from the platform's folders and the bundle names: '\' separators (Windows
/// folders) become '/', so a folder can be cut at the last '/'.
/// </summary>
public class GeneralPathFactory
{
	public static string FormatPath(string path)
	{
		return path.Replace('\\', '/');
	}
}
