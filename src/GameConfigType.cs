/// <summary>
/// GameConfig 表的行 id（每个常量一行；PirateWanted 是 PirateFindItem 读的 109 行）
/// </summary>
public enum GameConfigType
{
    MailSendTextLength = 1639,
    PirateWanted = 109,
}
