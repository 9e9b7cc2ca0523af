/*
 * Downloads a list of files on background threads. downLoad resets the queue and raises
 * IsDownLoading. From then on, Update calls ReDownLoad every frame, which starts one thread per
 * file not yet started while UpdateGD_asy's count of running threads is below its maximum. The
 * arguments are packed into a '|'-separated string and split on the worker thread. That thread
 * builds the URL and hands the transfer to HttpHelper. The language data file is fetched from the
 * folder named by CheckVersionMgr.LanguageDir.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class DownThreadStart : MonoBehaviour
{
	/// <summary>
	/// Set by downLoad; while it is true, Update polls the queue every frame.
	/// </summary>
	public static bool IsDownLoading = false;

	/// <summary>
	/// Per-file state shared across instances: 0 means not started, 1 means a thread was started.
	/// </summary>
	public static Dictionary<string, int> DownLoadfileNames = new Dictionary<string, int>();

	public string rootPath = BundleConfig.LOCAL_RESOURCE_PATH;

	public string MD5_fileName = "dataMD5.ab";

	public string Data_fileName = "data.ab";

	public string Depend_fileName = "bundleDepend.ab";

	private List<string> DownLoadList = new List<string>();

	private string DownLoadSavePath;

	private string DownLoadpath;

	private bool DownLoadisLanguage;

	/// <summary>
	/// Counts threads started for the current list; it is reset by downLoad.
	/// </summary>
	private int DoloadingNum;

	public void downLanguageFile(string LanguageName)
	{
		// LanguageDir is set before queuing because DownAssetLanugae reads it on the worker thread
		// to build the URL.
		Game.CheckVersionMgr.LanguageDir = LanguageName;
		GameDebug.Log("下载语言：" + LanguageName);
		string[] fileNames = new string[]
		{
			Singleton<UpdateGD_asy>.Instance.textData_fileName
		};
		Singleton<UpdateGD_asy>.Instance.MaxTaskNUM = fileNames.Length;
		downLoad(Singleton<UpdateGD_asy>.Instance.rootPath, fileNames, LanguageName + "/", true);
	}

	private void Update()
	{
		if (IsDownLoading)
		{
			ReDownLoad();
		}
	}

	public void downLoad(string savePath, string[] fileNames, string path = "", bool isLanguage = false)
	{
		GameDebug.Log("保存的地址:" + savePath + fileNames[0]);
		GameDebug.Log("要下载的个数：" + fileNames.Length);
		Game.CheckVersionMgr.DownLoadNum = fileNames.Length;
		DownLoadSavePath = savePath;
		// Each call replaces the previous queue. Names must be distinct, because Dictionary.Add
		// throws on a repeated key.
		DownLoadfileNames.Clear();
		DownLoadList.Clear();
		for (int i = 0; i < fileNames.Length; i++)
		{
			DownLoadList.Add(fileNames[i]);
			DownLoadfileNames.Add(fileNames[i], 0);
		}
		DownLoadpath = path;
		DownLoadisLanguage = isLanguage;
		DoloadingNum = 0;
		IsDownLoading = true;
	}

	private void ReDownLoad()
	{
		if (Singleton<UpdateGD_asy>.Instance.MaxThreadNUM > Singleton<UpdateGD_asy>.Instance.ThreadNUMnow)
		{
			string savePath = DownLoadSavePath;
			for (int i = 0; i < DownLoadList.Count; i++)
			{
				// The cap is re-checked for every file; once it is reached the loop stops, and
				// later frames start the remaining files.
				if (Singleton<UpdateGD_asy>.Instance.MaxThreadNUM > Singleton<UpdateGD_asy>.Instance.ThreadNUMnow)
				{
					if (DownLoadfileNames.ContainsKey(DownLoadList[i]) && DownLoadfileNames[DownLoadList[i]] == 0)
					{
						DoloadingNum++;
						Singleton<UpdateGD_asy>.Instance.ThreadNUMnow++;
						GameDebug.Log("执行一次下载" + Singleton<UpdateGD_asy>.Instance.ThreadNUMnow + "DoloadingNum:" + DoloadingNum);
						if (DownLoadList[i] == Singleton<UpdateGD_asy>.Instance.textData_fileName)
						{
							Thread thread = new Thread(DownAssetLanugae);
							// Payload is savePath|name|1|path|index|count, for example
							// "/res/|text.ab|1|en/|0|1".
							thread.Start(savePath + "|" + DownLoadList[i] + "|" + 1 + "|" + DownLoadpath + "|" + i + "|" + DownLoadList.Count);
						}
						else
						{
							Thread thread2 = new Thread(DownAsset);
							thread2.Start(savePath + "|" + DownLoadList[i] + "|" + 1 + "|" + DownLoadpath + "|" + i + "|" + DownLoadList.Count);
						}
						// Marking the file as started keeps later frames from starting a second
						// thread for it.
						DownLoadfileNames[DownLoadList[i]] = 1;
					}
					continue;
				}
				break;
			}
		}
		else
		{
			return;
		}
	}

	private void DownAssetLanugae(object file)
	{
		string[] fileParts = file.ToString().Split('|');
		HttpHelper httpHelper = new HttpHelper(fileParts[0], true, fileParts[1], fileParts[4], fileParts[5]);
		// The URL uses LanguageDir rather than the path field of the payload.
		string url = Game.CheckVersionMgr.GetDownUrl() + Game.CheckVersionMgr.LanguageDir + "/" + fileParts[1];
		httpHelper.AsyDownLoad(url, fileParts[1]);
	}

	private void DownAsset(object file)
	{
		string[] fileParts = file.ToString().Split('|');
		HttpHelper httpHelper = null;
		// The third field chooses between a helper without id and count (0) and one with them (1);
		// ReDownLoad always sends 1.
		switch (int.Parse(fileParts[2]))
		{
		case 0:
			httpHelper = new HttpHelper(fileParts[0], false, fileParts[1], string.Empty, string.Empty);
			break;
		case 1:
			httpHelper = new HttpHelper(fileParts[0], true, fileParts[1], fileParts[4], fileParts[5]);
			break;
		}
		string url = Game.CheckVersionMgr.GetDownUrl() + fileParts[1];
		httpHelper.AsyDownLoad(url, fileParts[1]);
	}
}
