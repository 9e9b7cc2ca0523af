/// <summary>
/// 账号平台 sent with the version check (C2SCheckVersionNew.platform); the server answers it back
/// as the bind type (S2CVerSion → Game.BindType), so the values are the login auth types:
/// 1 the device (Google Play) account, 4 Facebook, 5 Twitter (GameSendMsg.LoginByAccountBind).
/// </summary>
public enum Platform
{
    KZGoogle = 1,
    KZFaceBook = 4,
    KZTwitter = 5,
}
