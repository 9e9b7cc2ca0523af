/*
 * Puts remote avatar images into NGUI textures. If a file named after the URL's last path segment
 * is already in the local HeadPhoto folder, it loads that file; otherwise it downloads the image
 * with BestHTTP and saves the bytes there. AddToDownAndLoad puts each request into one of two
 * list/dictionary queues. Each frame, Update drains both queues from the end, with no more than
 * AllDownDownNum jobs running at once, counted by DownLoadingNum. The single instance deactivates
 * itself once both dictionaries are empty, and GetInstance either creates it from a prefab or
 * reactivates it. Each image is cached by full URL in HeadImageDownAndLoadMgr.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;


public class HeadImageDownAndLoadUI : MonoBehaviour 
{
    /// <summary>
    /// Limit on running jobs, shared by downloads and local loads.
    /// </summary>
    private Int32 AllDownDownNum = 4;
    /// <summary>
    /// Goes up when a job starts and down when it ends, so Update only starts new work while it is
    /// below the limit.
    /// </summary>
    private int DownLoadingNum = 0;
    private static HeadImageDownAndLoadUI HeadImageUIInstance = null;

    /// <summary>
    /// Pending URLs in request order. An entry in DownDic also gates work: Update starts only URLs
    /// that are still present there.
    /// </summary>
    private List<String> DownList = new List<string>();
    /// <summary>
    /// Maps a URL to the texture to fill. The key stays until the download callback, so repeat
    /// requests for a URL still in progress are ignored.
    /// </summary>
    private Dictionary<string, UITexture> DownDic = new Dictionary<string, UITexture>();
    private List<UITexture> LoadList = new List<UITexture>();
    /// <summary>
    /// Keyed by texture, so a texture already waiting keeps the first URL it was given.
    /// </summary>
    private Dictionary<UITexture, string> LoadDic = new Dictionary<UITexture, string>();
    private string LOCAL_PHOTO_PATH = BundleConfig.LOCAL_RESOURCE_PATH + "HeadPhoto/";
    /// <summary>
    /// Callbacks accumulate: each one added is called after every later successful download, not
    /// only the one it was added with.
    /// </summary>
    private Action OnDownloadCallBack;
    private const string PROTOCOL = "file:///";

    public static HeadImageDownAndLoadUI GetInstance()
    {
        if (HeadImageUIInstance == null)
        {
            var mobj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/HeadImageUI/HeadImageDownAndLoadUI", false, true, true, null);
            GameObject go = UnityEngine.Object.Instantiate(mobj);
            HeadImageUIInstance = go.GetComponent<HeadImageDownAndLoadUI>();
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
	/// The cache file name is the URL's last segment; for example, ".../photo/123.jpg" becomes
	/// "123.jpg". OnCallBack is registered only on the download path, so a local load never calls
	/// it.
	/// </summary>
	public void AddToDownAndLoad(UITexture icon,string uil,Action OnCallBack=null)
    {
        string iconname = GetIconName(uil);

        if (IsExistFile(iconname))
        {

                if (!LoadDic.ContainsKey(icon))
                {
                    LoadDic.Add(icon, uil);
                    LoadList.Add(icon);
                }    

        }
        else
        {
            if (OnCallBack != null)
            {
                OnDownloadCallBack += OnCallBack;
            }

            if (!DownDic.ContainsKey(uil))
            {
                DownDic.Add(uil, icon);
                DownList.Add(uil);
                for (int i = 0; i < DownList.Count; i++)
                {
                    GameDebug.Log("---------------------------------===================================loadui AddToDownAndLoad DownList==="+DownList[i]);
                }
            }

        }
    }


 
    /// <summary>
    /// Deactivating the object stops Update until GetInstance reactivates it. The check runs before
    /// any draining, so new work in that frame waits for the next activation.
    /// </summary>
    private void Update()
    {
        if (DownDic.Count == 0 && LoadDic.Count == 0)
        {
            Close();
        }

        #region 下载
        // Walking backward means removing the current URL does not shift entries still to be
        // visited, so the newest requests start first.
        for (int i = (DownList.Count - 1); i >= 0; i--)
        {
            if (DownLoadingNum < AllDownDownNum)
            { 
                string uil = DownList[i];
                if (DownDic.ContainsKey(uil))
                {
                    DownImage(uil);
                    DownList.Remove(uil);
                }
            }
            else
            {
                break;
            }
        }
        #endregion
        #region 读取
        // Local loads use the same limit, so queued downloads started earlier in the frame can
        // leave no room for loads.
        for (int i = (LoadList.Count - 1); i >= 0; i--)
        {
            if (DownLoadingNum < AllDownDownNum)
            {
                UITexture icon = LoadList[i];
                if (LoadDic.ContainsKey(icon))
                {

                    string uil = LoadDic[icon];
                    StartCoroutine(LoadImage(icon, uil));
                    LoadList.Remove(icon);
                }

            }
            else
            {
                break;
            }
        }
        #endregion
     
    }
 
    private void DownImage(string uil)
    {
        DownLoadingNum++;
        // The BestHTTP callback reports the result. DownLoadingNum is decremented there on every
        // path.
        var request = new BestHTTP.HTTPRequest(new Uri(uil), DownImageCallBack);
        request.Send();
    }

    /// <summary>
    /// On a request exception, the error is only logged. A null response frees its slot and its URL
    /// and returns early. A texture is accepted when either side is larger than 8; an image 8 by 8
    /// or smaller is not cached, not saved and fires no callback.
    /// </summary>
    private void DownImageCallBack(BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response)
    {
        if (request.Exception != null)
        {
            GameDebug.Log("rolephoto DownImage error===" + request.Exception.Message);
        }
        else
        {
            if (response == null)
            {
                DownLoadingNum--;
                DownDic.Remove(request.Uri.ToString());
                return;
            }
            Texture mtexture = response.DataAsTexture2D;

 
					if (mtexture.width > 8 || mtexture.height > 8)
                    {
                        Game.HeadImageDownAndLoadMgr.AddTextureToCache(request.Uri.ToString(), mtexture);
                        if (DownDic.ContainsKey(request.Uri.ToString()))
                        {
                            UITexture icon = DownDic[request.Uri.ToString()];
                            if (icon != null)
                            {
                                icon.mainTexture = mtexture;
                            }
                        }

                        // The delete uses the name with ".asset" replaced by ".ab". WriteFile then
                        // opens the file with FileMode.Create, which replaces any existing file of
                        // the same name.
                        string iconname = GetIconName(request.Uri.ToString());
                        DeleteFile(iconname); //首先清除本地
                        WriteFile(response.Data, iconname);

                        if (OnDownloadCallBack != null)
                        {
                            OnDownloadCallBack();
                        }
                    }
        }
        // Freeing the slot and dropping the URL here lets a later request for the same URL be
        // queued again.
        DownLoadingNum--;
        if (DownDic.ContainsKey(request.Uri.ToString()))
        {
            DownDic.Remove(request.Uri.ToString());
        }
    }

    /// <summary>
    /// Reads the saved file through a file URL and decodes it with
    /// RolePhotoControl.ToTexture2DByByte before caching it by full URL. On success or error the
    /// texture is removed from LoadDic, so it can be requested again.
    /// </summary>
    private IEnumerator LoadImage(UITexture headicon, String uil)
    {
        DownLoadingNum++;
        string iconname = GetIconName(uil);
        using (UnityEngine.Networking.UnityWebRequest www = UnityEngine.Networking.UnityWebRequest.Get(PROTOCOL + LOCAL_PHOTO_PATH + iconname))
        {
            yield return www.Send();
            if (www.error == null)
            {
                Texture mtexture = RolePhotoControl.ToTexture2DByByte(www.downloadHandler.data,100);
                Game.HeadImageDownAndLoadMgr.AddTextureToCache(uil, mtexture);
                headicon.mainTexture = mtexture;

                DownLoadingNum--;
                if (LoadDic.ContainsKey(headicon))
                {
                    LoadDic.Remove(headicon);
                }
            }
            else
            {
                GameDebug.Log("rolephoto LoadImage error===" + www.error);
                DownLoadingNum--;
                LoadDic.Remove(headicon);
            }
        }
    }

    #region 读写本地

    /// <summary>
    /// Creates the folder of the formatted path if it is missing, then writes all the bytes,
    /// truncating any existing file.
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
        FileInfo fi = new FileInfo(LOCAL_PHOTO_PATH + filePath.Replace(".asset", ".ab"));
        if (fi.Exists)
        {
            fi.Delete();
        }
    }

    /// <summary>
    /// Keeps everything after the last '/', including any query string; for example, "a/b.png?x=1"
    /// becomes "b.png?x=1".
    /// </summary>
    private string GetIconName(string uil)
    {
        string[] uils = uil.Split('/');
        return uils[uils.Length - 1];
    }

    #endregion
}
