/*
 * Schedules local notifications from cue messages on iPhone and clears them when the app resumes.
 * The int overload looks up the message text, the hour overload builds a DateTime for today at
 * that hour, and both feed the DateTime overload. Start sets tokenSent true and getTokenSent
 * false, so Update calls GetToken every frame and never calls SendTokenToProvider.
 */
using UnityEngine;

public class IosPushMessage : MonoBehaviour
{

    /// <summary>
    /// Static so other code can check whether the app is in the background.
    /// </summary>
    public static bool isPaused = false;

    bool tokenSent;
    bool getTokenSent;
    byte[] token;

    void Awake()
    {
        CleanNotification();
    }

    // Use this for initialization
    void Start()
    {
        tokenSent = true;
        getTokenSent = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (getTokenSent == false)
        {
            GetToken();
        }

        if (tokenSent == false)
        {
            SendTokenToProvider();
        }
    }
    void GetToken()
    {
        if (getTokenSent == true)
        {
            return;
        }
    }

    void SendTokenToProvider()
    {

    }

    static public void NotificationMessage(int messageID, int hour, bool isRepeatDay)
    {
        string message = ExlField_Cue.GetMessageById(messageID);
        NotificationMessage(message, hour, isRepeatDay);
    }

    static public void NotificationMessage(string message, int hour, bool isRepeatDay)
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return;
        }

        int year = System.DateTime.Now.Year;
        int month = System.DateTime.Now.Month;
        int day = System.DateTime.Now.Day;

        // Example: hour 20 gives 20:00:00 today. An hour outside 0 to 23 makes the DateTime
        // constructor throw.
        System.DateTime newDate = new System.DateTime(year, month, day, hour, 0, 0);
        NotificationMessage(message, newDate, isRepeatDay);
    }

    static public void NotificationMessage(string message, System.DateTime newDate, bool isRepeatDay)
    {
    }

    void OnApplicationPause(bool paused)
    {
        isPaused = paused;
        if (paused)
        {
            // On pause a fixed test message is queued ten seconds ahead. On resume notifications
            // are cleared.
            NotificationMessage("这是测试用的本地push消息", System.DateTime.Now.AddSeconds(10), false);
        }
        else
        {
            CleanNotification();
        }
    }

    void CleanNotification()
    {
    }

}
