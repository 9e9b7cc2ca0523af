using System;
using System.IO;
using System.Net.Http;

/// <summary>
/// Downloads one update file on a worker thread of DownThreadStart into savePath. When it ends the
/// thread slot is given back; a file that failed goes back to waiting (DownThreadStart retries it),
/// one that arrived is reported through UpdateGD_asy (progress when showProgress, then DownloadOver).
/// </summary>
public class HttpHelper
{
	private static readonly HttpClient Client = new HttpClient();

	private string _SavePath;
	private bool _ShowProgress;
	private string _FileName;
	private int _Index;
	private int _Count;

	public HttpHelper(string savePath, bool showProgress, string fileName, string index, string count)
	{
		_SavePath = savePath;
		_ShowProgress = showProgress;
		_FileName = fileName;
		int.TryParse(index, out _Index);
		int.TryParse(count, out _Count);
	}

	public void AsyDownLoad(string url, string fileName)
	{
		try
		{
			byte[] data = Client.GetByteArrayAsync(url).GetAwaiter().GetResult();
			string path = _SavePath + fileName;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllBytes(path, data);
		}
		catch (Exception e)
		{
			GameDebug.Log("HttpHelper 下载失败 " + url + " : " + e.Message);
			lock (DownThreadStart.DownLoadfileNames)
			{
				DownThreadStart.DownLoadfileNames[_FileName] = 0;
			}
			Singleton<UpdateGD_asy>.Instance.ThreadNUMnow--;
			return;
		}
		Singleton<UpdateGD_asy>.Instance.ThreadNUMnow--;
		if (_ShowProgress && _Count > 0)
		{
			UpdateGD_asy.OnSetprogress((float)(_Index + 1) / _Count);
		}
		UpdateGD_asy.OnDownloadOverEvt(_FileName);
	}
}
