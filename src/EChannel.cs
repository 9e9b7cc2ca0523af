/// <summary>
/// Regional release whose login screen shows the health announcement (LoginMain.InitHealthAnnounce).
/// Its number is not one of the channels GamePlayerConfig.ClientChannel names elsewhere (1-8).
/// </summary>
public enum EChannel
{
    Tw = 9
}
