using System.IO;
using net_pb;

/// <summary>
/// 版本检测 of the resources that may be updated after the start (CanUpdateRes): the server names
/// their version (S2CCDNVersion.canVersion); the version last downloaded is kept in a file beside
/// them. They need an update while the two differ (or nothing was downloaded yet).
/// </summary>
public class CheckCanUpdateVersionMgr
{
	public const string VersionFileName = "canupdateversion.txt";

	private string _ServerVersion = string.Empty;

	private string VersionFilePath
	{
		get { return BundleConfig.LOCAL_RESOURCE_PATH + VersionFileName; }
	}

	public void CheckCurrentVerson(S2CCDNVersion info)
	{
		_ServerVersion = info.canVersion ?? string.Empty;
		GameDebug.Log("CheckCanUpdateVersionMgr server version " + _ServerVersion);
	}

	public bool IFNeedUpdateRes()
	{
		if (string.IsNullOrEmpty(_ServerVersion))
		{
			return false;
		}
		if (!File.Exists(VersionFilePath))
		{
			return true;
		}
		return File.ReadAllText(VersionFilePath).Trim() != _ServerVersion;
	}

	public void WriteNewVersionFile()
	{
		Directory.CreateDirectory(Path.GetDirectoryName(VersionFilePath));
		File.WriteAllText(VersionFilePath, _ServerVersion);
	}
}
