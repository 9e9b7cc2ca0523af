/// <summary>
/// 单选按钮状态：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum RaiodBtnState
{
    BeforeClick,
    AfterClick,
}
