// Stands in for the ShareSDK plug-in (cn.sharesdk.unity3d: third-party sign-in and sharing).
// Sign-in services are not rebuilt: no platform client is installed on this player, nothing is
// authorized, and every Authorize answers the caller's authHandler with ResponseState.Fail.
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        Facebook,
        Twitter,
        WeChat,
        QQ
    }

    public enum ResponseState
    {
        Success,
        Fail,
        Cancel
    }

    public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

    public class ShareSDK : MonoBehaviour
    {
        public static ShareSDK Instance;

        public EventHandler authHandler;

        private int reqID;

        void Awake()
        {
            Instance = this;
        }

        public void InitSDK()
        {
            PluginLog.Call("ShareSDK", "InitSDK");
        }

        public bool IsClientValid(PlatformType type)
        {
            return false;
        }

        public bool IsAuthorized(PlatformType type)
        {
            return false;
        }

        public void DisableSSO(bool disable)
        {
            PluginLog.Call("ShareSDK", "DisableSSO " + disable);
        }

        public int Authorize(PlatformType type)
        {
            reqID++;
            PluginLog.Call("ShareSDK", "Authorize " + type + ": not signed in");
            if (authHandler != null)
            {
                Hashtable error = new Hashtable();
                error["msg"] = type + " sign-in is not available on this player";
                error["stack"] = string.Empty;
                // The handler runs inside Authorize, before the caller holds the returned reqID,
                // while ShareSDK answers later through its callback from the native side.
                authHandler(reqID, ResponseState.Fail, type, error);
            }
            return reqID;
        }

        public void CancelAuthorize(PlatformType type)
        {
            PluginLog.Call("ShareSDK", "CancelAuthorize " + type);
        }

        public Hashtable GetAuthInfo(PlatformType type)
        {
            return new Hashtable();
        }

        public int GetUserInfo(PlatformType type)
        {
            return ++reqID;
        }
    }
}
