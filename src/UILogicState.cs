/// <summary>
/// The UILogicState value that TrafficResouHelp passes as WorldUIMain.OnSceneChange's second argument: 0, as
/// its other callers (MailAddJumpPoint, DockUI ...) write it.
/// </summary>
public enum UILogicState
{
    Normal,
}
