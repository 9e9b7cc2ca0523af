/// <summary>
/// 打开窗口时旧窗口的处理方式
/// </summary>
public enum WindowRemoveStyle
{
    TIDYSELF,
}
