/*
 * Measures the frame rate in half-second windows and keeps the last 40 samples in a ring for
 * averaging. Optionally it draws the rate on screen and appends it to a file once a second. It
 * also sends telemetry and log posts through SdkforWin.Post coroutines. Start must run before
 * GetInstance returns anything, because that is where the static instance is set. Text logs go
 * through logPost(string), which sends at most MAX_POST_LOGS_COUNT posts at once. Further messages
 * wait in a queue that Update drains one per frame.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;

public class GameFps : MonoBehaviour {
    public bool IsDisplayFps = false;
    public bool SaveFile = false;

    /// <summary>
    /// Length in seconds of one fps measuring window.
    /// </summary>
    float time = 0.5f;
    private float lastTime;
    private int frames = 0;
    private float fps;
    private long ram;
    private float frames_time = 0;
    /// <summary>
    /// Ring size: 40 samples at about 0.5 s each cover roughly the last 20 seconds.
    /// </summary>
    private static int CountNum = 40;
    float[] fpses = new float[CountNum];
    string filePath;
    int count = 0;
    private int logCount = 20;

    /// <summary>
    /// Set in Start, so GetInstance returns null until some instance's Start has run; a later
    /// instance replaces an earlier one.
    /// </summary>
    static GameFps gameFps;
    public static GameFps GetInstance()
    {
        return gameFps;
    }

    void Start()
    {
        InitFps();
        // Starts the first measuring window at Start rather than at application launch.
        lastTime = Time.realtimeSinceStartup;
        frames = 0;


        gameFps = this;
        if (SaveFile)
        {
            filePath = string.Format("{0}/Fps.txt", Application.persistentDataPath);
            // Deletes the file so each session writes a new file instead of appending to the last
            // one's.
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            // The first write happens one second after Start; InvokeSaveFile then reschedules
            // itself.
            Invoke("InvokeSaveFile", 1);
        }
    }

    /// <summary>
    /// Messages that arrived while CurrPostCount had reached the cap; drained by Update in arrival
    /// order.
    /// </summary>
    private Queue<string> _postLogsDescription = new Queue<string>();
    private const int MAX_POST_LOGS_COUNT = 4;
    public int CurrPostCount = 0;
    private bool _PostWorking = false;
    private int logCount_time = 4;
    void Update()
    {
        // Sends at most one queued message per frame, and only while CurrPostCount is still below
        // the cap.
        if (_PostWorking)
        {
            if (_postLogsDescription != null && _postLogsDescription.Count > 0)
            {
                if (CurrPostCount < MAX_POST_LOGS_COUNT)
                {
                    CurrPostCount++;
                    logPostProcess(_postLogsDescription.Dequeue());
                    // Clears the flag once the queue is empty so Update stops checking it.
                    if (_postLogsDescription.Count < 1)
                        _PostWorking = false;
                }
            }
        }
        frames++;
        frames_time += Time.deltaTime;

        // Uses realtimeSinceStartup, so Time.timeScale does not affect the rate. Example: 31
        // frames over 0.52 s gives fps ≈ 59.6.
        if (Time.realtimeSinceStartup > lastTime + time)
        {
            fps = (frames / (Time.realtimeSinceStartup - lastTime));
            frames = 0;
            lastTime = Time.realtimeSinceStartup;
            SetFpses(fps);
        }

        // Only on Android with Bi_data_Log on: a Home key press sends a "home" post with the guide
        // ids and device details.
        if (Global.Bi_data_Log && Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Home))
            {
                if (UIGuideMgr.Instance != null)
                {
                    Dictionary<string, string> post = new Dictionary<string, string>();
                    post.Add("type", "home");
                    post.Add("gui", UIGuideMgr.Instance.GuideId + "-" + UIGuideMgr.Instance.GuidetailID);
                    post.Add("deviceType", SdkforWin.GetDeviceName());
                    post.Add("SystemVersion", SdkforWin.GetOSVersion());
                    post.Add("AvailableMemory", SdkforWin.GetAvailableMemory());
                    post.Add("TotalMemory", SdkforWin.GetTotalMemory());
                    post.Add("fbl", SdkforWin.GetDisplayHeight() + "*" + SdkforWin.GetDisplayWidth());

                    StartCoroutine(SdkforWin.Post(SdkforWin.homePostURL, post));
                }
                // Also routes a text note through the throttled log path.
                if (GameFps.GetInstance() != null)
                    GameFps.GetInstance().logPost("GameFps. Update Gamer click home code exit game.");
            }
        }
    }

    /// <summary>
    /// Sends a "Time_Btn" event straight away, outside the log queue and cap; does nothing when
    /// Bi_data_Log is off.
    /// </summary>
    public void logPost(string role_id, string action_type, string action_time)
    {
        if (!Global.Bi_data_Log)
            return;

        Dictionary<string, string> post = new Dictionary<string, string>();
        post.Add("type", "Time_Btn");
        post.Add("role_id", role_id);
        post.Add("action_type", action_type);
        post.Add("action_time", action_time);

        StartCoroutine(SdkforWin.Post(SdkforWin.timeBtnPostURL, post));
    }

    public void logPost(int num)
    {
        logPost(num.ToString());
    }

    // Log
    public void logPost(string description)
    {
        // Does nothing at all, not even local logging, when Bi_data_Log is off.
        if (!Global.Bi_data_Log)
            return;

        // Keeps the drain flag set while earlier messages still wait in the queue.
        _PostWorking = _postLogsDescription.Count > 0;
        GameDebug.Log(description, (int)LogType.Log);
        // Below the cap the message posts at once; at or above it the message is queued and the
        // flag set, so Update can send it later.
        if (CurrPostCount < MAX_POST_LOGS_COUNT)
        {
            CurrPostCount++;
            logPostProcess(description);
        }
        else
        {
            _postLogsDescription.Enqueue(description);
            _PostWorking = true;
        }
    }

    /// <summary>
    /// Removes line breaks so the posted value stays on one line. Each post carries client and CDN
    /// IPs, device codes, the client version and plugin device info.
    /// </summary>
    public void logPostProcess(string description)
    {
        //  posting logs 
        description = description.Replace("\n", string.Empty);
        description = description.Replace("\r", string.Empty);
        description = description.Replace("\r\n", string.Empty);

        Dictionary<string, string> post = new Dictionary<string, string>();
        post.Add("type", "log");
        post.Add("value", "ClientIp = " + Singleton<Game>.Instance.ClientIp + "|cdnIp = " + Singleton<Game>.Instance.CdnIp + " | " + description);
        // role_id is added to deviceType only when ClientRoleInfo is set.
        if (Singleton<Game>.Instance != null && Singleton<Game>.Instance.ClientRoleInfo != null)
            post.Add("deviceType", Singleton<Game>.Instance.devicecode2 + "  |  " + Singleton<Game>.Instance.devicecode + " | " + GamePlayerConfig.ClientVersion + " | " + Singleton<Game>.Instance.ClientRoleInfo.role_id);
        else
            post.Add("deviceType", Singleton<Game>.Instance.devicecode2 + "  |  " + Singleton<Game>.Instance.devicecode + " | " + GamePlayerConfig.ClientVersion);
        // These keys carry plugin lookups (IDFA, network type, country, IP and socket port), not
        // OS version or memory.
        post.Add("SystemVersion", Singleton<PluginMgr>.Instance.GetDeviceInfoByName("IDFA") + "   network : " + Singleton<PluginMgr>.Instance.GetDeviceInfoByName("NetworkType") + "  country : " + Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Country"));
        post.Add("AvailableMemory", Singleton<PluginMgr>.Instance.GetDeviceInfoByName("Country")+"  | " + Singleton<PluginMgr>.Instance.GetDeviceInfoByName("IP")+ "  |  port :" + Singleton<Game>.Instance.SocketPort.ToString());

        StartCoroutine(SdkforWin.Post(SdkforWin.logPostURL, post));
    }

    /// <summary>
    /// Posts immediately regardless of Bi_data_Log and bypasses the queue and cap.
    /// </summary>
    public void PostErrorLog(long roleId, string errortips)
    {
        Dictionary<string, string> post = new Dictionary<string, string>();
        post.Add("type", "WarningError");
        post.Add("value", "rold:" + roleId);
        post.Add("deviceType", "Message :" + errortips);
        StartCoroutine(SdkforWin.Post(SdkforWin.logPostURL, post));
    }

    void OnGUI()
    {
        if (!IsDisplayFps)
            return;
        Rect pos = new Rect(20, 20, 400, 400);
        GUIStyle style = new GUIStyle();
        style.normal.textColor = new Color(1f, 1f, 1f);
        style.fontSize = 50;
        // ram is in bytes; two integer divisions by 1024 give whole MiB, e.g. 52428800 → 50.
        GUI.Label(pos, "fps:" + fps.ToString("f2") + "   RAM : " + ram / 1024 / 1024, style);
    }

    void GetRam()
    {
        // Passing true forces a collection before measuring, then the method reschedules itself
        // every second.
        ram = GC.GetTotalMemory(true);
        Invoke("GetRam", 1);
    }

    /// <summary>
    /// Self-rescheduling once-per-second loop; setting SaveFile to false stops it at the next call.
    /// </summary>
    public void InvokeSaveFile()
    {
        if (!SaveFile)
            return;
        SaveFileText(Game.FormatTime(Game.GetServerTimeMilliseconds(), "HH:mm:ss"), fps);
        Invoke("InvokeSaveFile", 1);
    }

    private void SaveFileText(string time, float fps)
    {
        if (!SaveFile)
            return;
        StreamWriter sw;
        // Opens the file in append mode and closes it on each call, writing with UTF-7 encoding.
        sw = new StreamWriter(filePath, true, Encoding.UTF7);
        sw.WriteLine(string.Format("{0} : {1}", time, fps.ToString()));
        sw.Flush();
        sw.Close();
    }

    /// <summary>
    /// Seeds every slot with 30 so Getfps averages to 30 before real samples arrive.
    /// </summary>
    private void InitFps()
    {
        for (int i = 0; i < CountNum; i++)
        {
            fpses[i] = 30f;
        }
    }

    private void SetFpses(float fps)
    {
        // Advances before writing, so the first sample lands in slot 1 and the 40th wraps to slot
        // 0.
        count++;
        if (count >= CountNum)
        {
            count = 0;
        }
        fpses[count] = fps;
    }

    /// <summary>
    /// Averages all 40 slots, seeds included. Example: one sample of 60 gives (39×30+60)/40 =
    /// 30.75.
    /// </summary>
    public float Getfps()
    {
        float sum = 0;
        for (int i = 0; i < CountNum; i++)
        {
            sum += fpses[i];
        }
        return sum / CountNum;
    }

    private int fps_low_Limit = 15;
}
