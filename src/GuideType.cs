/// <summary>
/// The GuideType values that PirateTipUI use, numbered in the order the code first names them.
/// </summary>
public enum GuideType
{
    OperateHomeScene,
}
