/// <summary>
/// The WindowPopType values that CrossServerMgr use, numbered in the order the code first names them.
/// </summary>
public enum WindowPopType
{
    BackgroundInteractable,
}
