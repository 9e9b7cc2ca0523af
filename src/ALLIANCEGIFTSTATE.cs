/// <summary>
/// 联盟礼物状态：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum ALLIANCEGIFTSTATE
{
    NEW,
    OPEN,
    FROZEN,
    CLOSE,
}
