/// <summary>
/// 玩家称号：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum PlayerTitle
{
    PT_ONLINE,
}
