/// <summary>
/// 循环复用子项的滚动视图（拖动结束通知沿用UIScrollView）
/// </summary>
public class UIRepeatScrollView : UIScrollView
{
}
