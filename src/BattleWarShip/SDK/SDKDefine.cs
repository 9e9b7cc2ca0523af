/*
 * Callback delegate types for third-party login results. Success callbacks receive the user
 * identifier and token strings each provider returns, and failure callbacks receive an error
 * string. SDKLoginType numbers the login methods.
 */
namespace BattleWarShip.SDK
{
    public delegate void OnFaceBookInit();
    public delegate void OnFaceBookLoginCancel();
    public delegate void OnFaceBookLoginFailed();
    public delegate void OnFaceBookLoginInSuccess(string userId, string accessToken);
    public delegate void OnOPPOLoginFail(string error);
    public delegate void OnOPPOLoginSuccess(string ssoid, string token);
    public delegate void OnQQLoginFail(string error);
    public delegate void OnQQLoginSuccess(string opendId, string token);
    public delegate void OnTwitterLoginFail(string error);
    public delegate void OnTwitterLoginSuccess(string userId, string token, string tokenSecret);
    public delegate void OnWeChatLoginFail(string error);
    public delegate void OnWeChatLoginSuccess(string opendId, string token, string refresh_token);

    public enum SDKLoginType
    {
        /// <summary>
        /// The values are not contiguous: 2 and 3 have no name, so casting either integer gives an
        /// unnamed SDKLoginType.
        /// </summary>
        DeviceCode = 1,
        FaceBook = 4,
        Twitter = 5,
        WeChat = 6,
        QQ = 7,
        OPPO = 8,
    }
}
