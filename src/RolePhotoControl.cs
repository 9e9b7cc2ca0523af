/*
 * Picks a photo, uploads it and caches it locally. The Windows open-file dialog, a texture fetched
 * by URL, a base64 string and a file path each lead to UpLoadPhotoToServer, which posts the bytes
 * to SdkforWin.uploadPhotoUrl with the game's upload authorization. The Android and iOS methods
 * only store the callback and call the platform SDK. The response handler parses JSON and, on a
 * result of "success", saves the bytes under LOCAL_PHOTO_PATH and calls the static
 * OnUploadSuccessEvent with the returned auth. Awake publishes the last-awoken instance through
 * Instance, and the callback is static, so the latest picker call sets it for all uploads.
 */
using System.Collections;
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;
using System.Runtime.InteropServices;
using LitJson;
using BestHTTP;


public class RolePhotoControl : MonoBehaviour
{
    public UITexture icon;
    private static RolePhotoControl instance;

    /// <summary>
    /// 上传成功的回调函数
    /// </summary>
    /// <param name="auth">返回的auth</param>
    public delegate void OnUploadSuccess(string auth);
    /// <summary>
    /// Holds the last texture decoded by LoadTextureCallBack.
    /// </summary>
    Texture BigImage = null;
    /// <summary>
    /// Set true by UpLoadPhotoCallBack after a successful upload and reset by UpLoadPhotoToServer
    /// before each new one.
    /// </summary>
    bool isUpload = false;

    /// <summary>
    /// Folder for cached uploaded photos. saveToLocalCache writes server-named files here and
    /// refuses names that resolve outside it.
    /// </summary>
    private string LOCAL_PHOTO_PATH = BundleConfig.LOCAL_RESOURCE_PATH + "HeadPhoto/";
    public static OnUploadSuccess OnUploadSuccessEvent;
    public static RolePhotoControl Instance
    {
        get { return instance; }
    }
    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 选择本地图片并上传
    /// </summary>
    public void OpenWindowsPick(OnUploadSuccess uploadSuccessEvent)
    {
        // Each pick replaces the previous callback, so only the latest one fires on upload.
        OnUploadSuccessEvent = uploadSuccessEvent;
        OpenFileName pth = new OpenFileName();
        // The dialog structure must carry its own marshalled size before the native call reads it.
        pth.structSize = Marshal.SizeOf(pth);
        // The file buffer holds 260 characters (MAX_PATH), which sets the longest path the dialog can return.
        pth.file = new string(new char[260]);
        pth.maxFile = pth.file.Length;
        // The 64-character title buffer receives the chosen file's name without its folder.
        pth.fileTitle = new string(new char[64]);
        pth.maxFileTitle = pth.fileTitle.Length;
        pth.initialDir = Application.dataPath;
        pth.title = "Open Project";
        pth.filter = "图片文件(*.jpg*.png)\0*.jpg;*.png";
        pth.defExt = "JPG";
        pth.flags = 0x00080000 | 0x00001000 | 0x00000800 | 0x00000200 | 0x00000008;
        // When the dialog is confirmed, pth.file holds the selected path, which is kept in the
        // static filePath and then read and uploaded at once. A cancelled dialog does nothing.
        if (WindowDll.GetOpenFileName(pth))
        {
            GameDebug.Log("======RolePhotoControl OpenWindowsPick======" + pth.file);
            filePath = pth.file;
            this.loadPicByUrl(filePath);
        }
    }

    static string filePath = string.Empty;
    static string fileName = string.Empty;

    void loadPicByUrl(string _url)
    {
        string url = string.Empty;
        url = "file://" + _url;
        // Backslashes from the Windows path become forward slashes before the read, and the bytes
        // go straight to the upload with the game's stored authorization.
        byte[] inputBytes = ReadFileBytes(_url.Replace("\\", "/"));
        UpLoadPhotoToServer(inputBytes, Singleton<Game>.Instance.UploadPhotoAuth);
    }


    /// <summary>
    /// Requests the image at pathName with backslashes normalized for the URI; LoadTextureCallBack
    /// handles the result.
    /// </summary>
    void LoadTexture(string pathName)    //Texture load
    {
        var request = new BestHTTP.HTTPRequest(new Uri(pathName.Replace("\\", "/")), LoadTextureCallBack);
        GameDebug.Log("LoadTexture path ===" + pathName.Replace("\\", "/"));
        request.Send();
    }

    void LoadTextureCallBack(BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response)
    {
        // When there is a response, the body is decoded as a texture, re-encoded to PNG and
        // uploaded. With no response, only the request's exception message is logged.
        if (response != null)
        {
            Texture tex = response.DataAsTexture2D;
            int highWeigh = tex.width;
            int height = tex.height;

            int deleHeight = 100;
            int deleWidth = 100;

            int newHeight = 0;
            int newWidth = 0;

            GetCutSize(deleHeight, deleWidth, height, highWeigh, ref newHeight, ref newWidth);
            BigImage = tex;

            // EncodeToPNG needs a Texture2D, so the decoded texture is cast back to one.
            byte[] bytes = ((Texture2D)tex).EncodeToPNG();


            UpLoadPhotoToServer(bytes, Singleton<Game>.Instance.UploadPhotoAuth);

        }
        else if (request.Exception != null)
        {
            GameDebug.Log("RolePhotoControl LoadTextureCallBack Exception ===" + request.Exception.Message);
        }
    }


    /// <summary>
    /// Shared entry for uploads: it clears isUpload and starts the coroutine that sends the bytes.
    /// </summary>
    public void UpLoadPhotoToServer(Byte[] bytes, string authorization)
    {
        isUpload = false;
        StartCoroutine(UpLoadPhoto(bytes, authorization));
    }

   IEnumerator UpLoadPhoto(Byte[] b, String authorization)
    {
        GameDebug.Log("StartCoroutine UpLoadPhoto= isUpload==" + isUpload);
        if (isUpload)
        {
            yield return null;
        }
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers["Content-Type"] = "multipart/form-data";
        headers.Add("Authorization", authorization);
        GameDebug.Log("upload photo SdkforWin.uploadPhotoUrl===" + SdkforWin.uploadPhotoUrl);

        // The raw bytes form the request body and the authorization string goes in the
        // Authorization header. UpLoadPhotoCallBack handles the reply.
        var httpReq = new BestHTTP.HTTPRequest(new System.Uri(SdkforWin.uploadPhotoUrl), BestHTTP.HTTPMethods.Post, (req, resp) =>
        {
            this.UpLoadPhotoCallBack(req, resp);
        });
        httpReq.SetHeader("Content-Type", "multipart/form-data");
        httpReq.AddHeader("Authorization", authorization);
        httpReq.RawData = b;
        httpReq.Send();
        yield break;
    }


 
    void UpLoadPhotoCallBack(BestHTTP.HTTPRequest request, BestHTTP.HTTPResponse response)
    {
        // No response means the request failed. The exception message, or the request state when
        // there is none, is logged and reported together with the role id, body length and upload
        // URL.
        if (response == null)
        {
            string errMsg = request.Exception != null ? request.Exception.Message : request.State.ToString();
            GameDebug.Log("upload photo error  www.error===" + errMsg);
            if (GameFps.GetInstance() != null)
                GameFps.GetInstance().PostErrorLog(Singleton<Game>.Instance.ClientRoleInfo.role_id, "request.RawData .Length:" + request.RawData.Length + ", error message :" + errMsg + " , uploadpath ==" + SdkforWin.uploadPhotoUrl);
        }
        else if (!string.IsNullOrEmpty(response.DataAsText))
        {
            // The reply is read as JSON with result, auth and fname. Only a result of "success"
            // marks the upload done, caches the sent bytes under fname when one is given and
            // passes auth to the registered callback. A parse or cast exception ends here without
            // a callback.
            try{
                GameDebug.Log("upload photo success  www.tex===" + response.DataAsText);
                JSONObject obj = JSONConvert.DeserializeObject(response.DataAsText);
                string photoName = (string)obj["result"];
                string auth = (string)obj["auth"];
                string fname = (string)obj["fname"]; //图片名称
                if (photoName.Equals("success"))
                {
                    isUpload = true;
                    if (!string.IsNullOrEmpty(fname))
                        saveToLocalCache(request.RawData, fname);
                    if (OnUploadSuccessEvent != null)
                    {
                        OnUploadSuccessEvent(auth);
                    }
                }
            }
            catch (Exception  ex)
            {

            }
        }
    }

    /// <summary>
    /// 保存到本地
    /// </summary>
    /// <param name="bytes"></param>
    private void saveToLocalCache(byte[] bytes, string fileName)
    {
    if (GameFps.GetInstance() != null)
            GameFps.GetInstance().PostErrorLog(Singleton<Game>.Instance.ClientRoleInfo.role_id, "UploadPhoto saveToLocalCache length :" + bytes.Length + " , fileName ==" + fileName);
        // fname comes from the server, so a name such as ../x.png that resolves outside
        // LOCAL_PHOTO_PATH stops the write.
        if (!IsInsideFolder(LOCAL_PHOTO_PATH, LOCAL_PHOTO_PATH + fileName))
            return;
        string url = GeneralPathFactory.FormatPath(LOCAL_PHOTO_PATH + fileName);
        // The folder part is everything before the last '/'. It is created if missing so the file
        // can be opened.
        string dir = url.Substring(0, url.LastIndexOf('/'));
        DirectoryInfo directory = new DirectoryInfo(dir);
        if (!directory.Exists)
        {
            directory.Create();
        }
        // FileMode.Create replaces any existing file of the same name.
        FileStream fsWrite = new FileStream(LOCAL_PHOTO_PATH + fileName, FileMode.Create);
        fsWrite.Write(bytes, 0, bytes.Length);
        fsWrite.Flush();
        fsWrite.Close();
    }

    /// <summary>
    /// Both paths are made absolute, and the root gets a trailing separator before the ordinal
    /// prefix test. So with root /a/HeadPhoto, the path /a/HeadPhoto2/f gives false, because
    /// /a/HeadPhoto/ is not its prefix. An empty baseDir means the current directory.
    /// </summary>
    private static bool IsInsideFolder(string baseDir, string path)
    {
        string root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            root += Path.DirectorySeparatorChar;
        string full = Path.GetFullPath(path);
        return full.StartsWith(root, StringComparison.Ordinal);
    }


    Texture2D BttetoPic(string base64)

    {

        // LoadImage resizes the texture to the decoded image, so 600x400 is only the starting
        // size.
        Texture2D pic = new Texture2D(600, 400);

        byte[] picByte = Convert.FromBase64String(base64);

        pic.LoadImage(picByte);

        return pic;

    }
    /// <summary>
    /// highWeigh sets only the size before LoadImage replaces it with the image's own.
    /// </summary>
    public static Texture2D ToTexture2DByByte(byte[] bytes, int highWeigh = 100)
    {
        Texture2D t2d = new Texture2D(highWeigh, highWeigh);
        t2d.LoadImage(bytes);
        return t2d;
    }

    /// <summary>
    /// 计算要截取的图片大小
    /// </summary>
    static void GetCutSize(int targetHeight, int targetWidth, int curHeight, int curWidth, ref int newHeight, ref int newWidth)
    {
        // Fits the image into the target box while keeping its aspect: it first scales down to the
        // target width if the image is wider, then to the target height if it is still too tall.
        // For 400 wide by 200 high into 100x100, the scale is 0.25, giving 100 by 50. For 80 by
        // 300, the width fits but 300 exceeds 100, so the scale becomes 1/3 and the result is 26
        // by 100.
        int h = targetHeight;    //icon 的高度 目标高度
        int w = targetWidth;   //icon 的宽
        float bl = 1;

        int hh = curWidth; //百度图片的宽
        int ww = curHeight;//百度图片的高

        if (hh > w) //如果图片的宽大于按钮的宽
        {
            bl = (float)targetWidth / curWidth;

        }
        newHeight = (int)(ww * bl);
        if (newHeight > h)
        {
            bl = (float)h / ww;
        }
        newHeight = (int)(ww * bl);
        newWidth = (int)(hh * bl);
    }
    /// <summary>
    /// 显示base64的图片
    /// </summary>
    /// <param name="base64"></param>
    public void ShowPhotoBase64(string base64)
    {
        // Invalid base64 throws a FormatException here, before any upload starts.
        Byte[] inputBytes = Convert.FromBase64String(base64);
        GameDebug.Log("=========ShowPhotoBase64 inputBytes ===" + inputBytes + ",, length ==" + inputBytes.Length);
        UpLoadPhotoToServer(inputBytes, Singleton<Game>.Instance.UploadPhotoAuth);
        inputBytes = null;
        base64 = string.Empty;
    }


    /// <summary>
    /// 显示图片
    /// </summary>
    /// <param name="path"></param>
    public void ShowPhotoFilePath(string path)
    {
        // A null result means the read failed and was already logged, so nothing is uploaded.
        byte[] bytes = ReadFileBytes(path);
        if (bytes == null)
            return;

        GameDebug.Log("======RolePhotoControl ShowPhotoFilePath======" + path + ",,,bytes ==" + bytes + ",, length" + bytes.Length);
        if (GameFps.GetInstance() != null)
            GameFps.GetInstance().PostErrorLog(Singleton<Game>.Instance.ClientRoleInfo.role_id, "UploadPhoto ShowPhotoFilePath path :" + path + ",, length" + bytes.Length);
        this.UpLoadPhotoToServer(bytes, Singleton<Game>.Instance.UploadPhotoAuth);
    }
    /// <summary>
    /// Reads the whole file into one buffer sized by the stream length. Any exception is logged,
    /// reported with the role id and turned into a null return. FileShare.Read lets other readers
    /// keep the file open meanwhile.
    /// </summary>
    public static byte[] ReadFileBytes(string sPath)
    {
        byte[] buffer = null;
        try
        {
            FileStream fs = new FileStream(sPath, FileMode.Open, FileAccess.Read, FileShare.Read);
            buffer = new Byte[fs.Length];
            fs.Read(buffer, 0, buffer.Length);
            fs.Close();
        }
        catch (Exception ex)
        {
            GameDebug.Log("ReadFileBytes error==" + ex);

            if (GameFps.GetInstance() != null)
                GameFps.GetInstance().PostErrorLog(Singleton<Game>.Instance.ClientRoleInfo.role_id, "UploadPhoto ReadFileBytes error==" + ex.Message);
            return null;
        }
        return buffer;
    }
    /// <summary>
    /// 打开摄像头
    /// </summary>
    public void AndoirdOpenCamera(OnUploadSuccess uploadSuccessEvent)
    {
        // This method and the three below only store the callback and ask the SDK to open the
        // camera or gallery; no upload starts within them.
        OnUploadSuccessEvent = uploadSuccessEvent;
        BattleWarShip.SDK.SDKManager.AndoirdOpenCamera();
    }

    /// <summary>
    /// 打开相册
    /// </summary>
    public void AndoirdOpenPick(OnUploadSuccess uploadSuccessEvent)
    {
        OnUploadSuccessEvent = uploadSuccessEvent;
        BattleWarShip.SDK.SDKManager.AndoirdOpenPick();
    }
    /// <summary>
    /// 打开摄像头
    /// </summary>
    public void IOS_OpenCamera(OnUploadSuccess uploadSuccessEvent)
    {
        OnUploadSuccessEvent = uploadSuccessEvent;
        BattleWarShip.SDK.SDKManager.IOS_OpenCamera();
    }

    /// <summary>
    /// 打开相册
    /// </summary>
    public void IOS_OpenImagePick(OnUploadSuccess uploadSuccessEvent)
    {
        OnUploadSuccessEvent = uploadSuccessEvent;
        BattleWarShip.SDK.SDKManager.IOS_OpenImagePick();
    }

}
