/*
 * Fetches avatar images like HeadImageDownAndLoadUI, but hands the Texture to ImageCallBack
 * delegates grouped by URL instead of filling a UITexture. DownLoadAndSetImage records the
 * callback and queues the URL once for a local load or a download. Update starts up to
 * AllDownDownNum coroutines per frame. DownImage uses WWW and gives up after 15 seconds with no
 * progress. Each successful job finishes through CallBack, which runs every callback for that URL
 * and then drops the entry. The single instance deactivates when no URL is queued and no callback
 * is pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;


public class HeadImageDownAndLoadUI_New : MonoBehaviour
{
    private Int32 AllDownDownNum = 4;
    private int DownLoadingNum = 0;
    private static HeadImageDownAndLoadUI_New HeadImageUIInstance = null;

    private List<String> DownList = new List<string>();
    private List<string> LoadList = new List<string>();

    /// <summary>
    /// Several requests for one URL share one job, and all their callbacks fire when it ends. On a
    /// failed or timed-out download the entry is removed without calling any of them.
    /// </summary>
    private Dictionary<string, List<ImageCallBack>> PathAndCallBackList = new Dictionary<string, List<ImageCallBack>>();

    private string LOCAL_PHOTO_PATH = BundleConfig.LOCAL_RESOURCE_PATH + "HeadPhoto/";
    private const string PROTOCOL = "file:///";

    public delegate void ImageCallBack(Texture texture);

    public static HeadImageDownAndLoadUI_New GetInstance()
    {
        if (HeadImageUIInstance == null)
        {
            var mobj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/HeadImageUI/HeadImageDownAndLoadUI_New", false, true, true, null);
            GameObject mGameObject = UnityEngine.Object.Instantiate(mobj);
            HeadImageUIInstance = mGameObject.GetComponent<HeadImageDownAndLoadUI_New>();
            return HeadImageUIInstance;
        }

        if (!HeadImageUIInstance.gameObject.activeSelf)
        {
            HeadImageUIInstance.gameObject.SetActive(true);
        }
        return HeadImageUIInstance;
    }

    private void Close()
    {
        HeadImageUIInstance.gameObject.SetActive(false);
    }

    /// <summary>
    /// The callback is stored before queuing. The Contains checks only cover URLs that have not
    /// started yet, so a repeat request after Update has started the job queues the URL again,
    /// while its callback joins the same list.
    /// </summary>
    public void DownLoadAndSetImage(string uil, ImageCallBack OnCallBack)
    {
        if (PathAndCallBackList.ContainsKey(uil))
        {
            if (PathAndCallBackList[uil] == null)
            {
                PathAndCallBackList[uil] = new List<ImageCallBack>();
            }
            PathAndCallBackList[uil].Add(OnCallBack);
        }
        else
        {
            List<ImageCallBack> calllist = new List<ImageCallBack>();
            calllist.Add(OnCallBack);
            PathAndCallBackList.Add(uil, calllist);
        }

        string iconname = GetIconName(uil);

        if (IsExistFile(iconname))
        {
            if (!LoadList.Contains(uil))
            {
                LoadList.Add(uil);
            }
        }
        else
        {
            if (!DownList.Contains(uil))
            {
                DownList.Add(uil);
                for (int i = 0; i < DownList.Count; i++)
                {
                    GameDebug.Log("loadui AddToDownAndLoad DownList===" + DownList[i]);
                }
            }
        }
    }

    private void Update()
    {
        // All three collections have to be empty. A URL whose callbacks are still waiting keeps
        // the object active even when both queues are empty.
        if (DownList.Count == 0 && LoadList.Count == 0 && PathAndCallBackList.Count == 0)
        {
            Close();
        }

        #region 下载
        // RemoveAt(i) while walking backward leaves the unvisited lower indices in place.
        for (int i = (DownList.Count - 1); i >= 0; i--)
        {
            if (DownLoadingNum < AllDownDownNum)
            {
                string uil = DownList[i];
                StartCoroutine(DownImage(uil));
                DownList.RemoveAt(i);
            }
            else
            {
                break;
            }
        }

        #endregion
        #region 读取
        for (int i = (LoadList.Count - 1); i >= 0; i--)
        {
            if (DownLoadingNum < AllDownDownNum)
            {
                StartCoroutine(LoadImage(LoadList[i]));
                LoadList.RemoveAt(i);
            }
            else
            {
                break;
            }
        }

        #endregion

    }

    private IEnumerator DownImage(string uil)
    {
        DownLoadingNum++;
        // Counts only the time during which progress is exactly 0; any progress resets it. For
        // example, 15 seconds without a byte disposes the request, drops its callbacks and frees
        // the slot.
        float _downLoadTimeout=0f;
        WWW www = new WWW(uil);
        while (!www.isDone)
        {
            if (www.progress==0)
            {
                _downLoadTimeout += Time.deltaTime;
            }
            else
            {
                _downLoadTimeout = 0;
            }
            if (_downLoadTimeout> 15)
            {
                www.Dispose();
                if (PathAndCallBackList.ContainsKey(uil))
                {
                    PathAndCallBackList.Remove(uil);
                }
                DownLoadingNum--;
                yield break;
            }
            // Waits one frame before checking progress again.
            yield return 1;
        }
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.Log("rolephoto DownImage error===" + www.error);
            if (PathAndCallBackList.ContainsKey(uil))
            {
                PathAndCallBackList.Remove(uil);
            }
            DownLoadingNum -= 1; //减一
        }
        else
        {
            Texture mtexture = www.texture;
            // A texture with both sides 8 or smaller is not cached and triggers no callbacks. Its
            // PathAndCallBackList entry stays, which keeps the object active.
            if (mtexture.width > 8 || mtexture.height > 8)
            {
                Game.HeadImageDownAndLoadMgr.AddTextureToCache(uil, mtexture);
                string iconname = GetIconName(uil);
                DeleteFile(iconname); //首先清除本地
                WriteFile(www.bytes, iconname);
                CallBack(uil, mtexture);
            }
            DownLoadingNum -= 1; //减一
        }
    }

    /// <summary>
    /// Reads the saved file through a file URL, caches the texture under the full URL, and hands it
    /// to the waiting callbacks before freeing the slot.
    /// </summary>
    private IEnumerator LoadImage(String uil)
    {
        DownLoadingNum++;
        string iconname = GetIconName(uil);
        WWW www = ReadFile(iconname);
        yield return www;
        Texture mtexture = www.texture;
        Game.HeadImageDownAndLoadMgr.AddTextureToCache(uil, mtexture);
        CallBack(uil, mtexture);
        DownLoadingNum--;
    }

    /// <summary>
    /// Callbacks run in the order they were registered. Removing the entry afterwards means the
    /// next request for this URL starts a fresh list.
    /// </summary>
    private void CallBack(string uil, Texture texture)
    {
        Debug.Log("回调");
        if (PathAndCallBackList.ContainsKey(uil) && PathAndCallBackList[uil] != null)
        {
            for (int i = 0; i < PathAndCallBackList[uil].Count; i++)
            {
                Debug.Log("回调OK");
                PathAndCallBackList[uil][i](texture);
            }
            PathAndCallBackList.Remove(uil);
        }
    }



    #region 读写本地

    /// <summary>
    /// Creates the folder if it is missing and writes all the bytes, replacing any existing file of
    /// that name.
    /// </summary>
    public void WriteFile(byte[] bytes, string filePath)
    {

        string fileLongName = GeneralPathFactory.FormatPath(LOCAL_PHOTO_PATH + filePath);
        string fileDir = fileLongName.Substring(0, fileLongName.LastIndexOf('/'));
        DirectoryInfo di = new DirectoryInfo(fileDir);
        if (!di.Exists)
            di.Create();

        FileStream fs = new FileStream(LOCAL_PHOTO_PATH + filePath, FileMode.Create);

        fs.Write(bytes, 0, bytes.Length);
        fs.Flush();
        fs.Close();
    }

    private WWW ReadFile(string filePath)
    {
        WWW www = new WWW(PROTOCOL + LOCAL_PHOTO_PATH + filePath);
        return www;
    }

    private Boolean IsExistFile(string uilname)
    {
        Boolean result = File.Exists(LOCAL_PHOTO_PATH + uilname);
        return result;
    }

    private void DeleteFile(string filePath)
    {
        // Deletes the name with ".asset" replaced by ".ab" if that file exists.
        FileInfo fi = new FileInfo(LOCAL_PHOTO_PATH + filePath.Replace(".asset", ".ab"));
        if (fi.Exists)
        {
            fi.Delete();
        }
    }

    /// <summary>
    /// Keeps everything after the last '/'. Different URLs with the same last segment share one
    /// cache file.
    /// </summary>
    private string GetIconName(string uil)
    {
        string[] uils = uil.Split('/');
        return uils[uils.Length - 1];
    }

    #endregion
}
