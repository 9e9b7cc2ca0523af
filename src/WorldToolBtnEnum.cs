/// <summary>
/// 世界界面工具按钮：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum WorldToolBtnEnum
{
    AllianceBtn,
    WorldBtn,
}
