/// <summary>
/// Kind of answer the iOS store plug-in reports in the "msg" field of its JSON message
/// (SpecialWarShips_SDK.IOSResult).
/// </summary>
public enum IOSResultCode
{
    IOS_DefaultCode,
    IOS_CheckCode,
    IOS_TigerCode,
    IOS_ProductListBack,
}
