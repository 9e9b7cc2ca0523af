/// <summary>
/// Step of the start written by LogManager.PushLoginLog(step).
/// </summary>
public enum LogStatus
{
    Login
}
