/// <summary>
/// Cue table ids of the activity start/end messages (ActivityMgr).
/// </summary>
public static class QdMessage
{
	public const int BeginActivityShow = 1;
	public const int BeginActivity = 2;
	public const int BeforeOverActivity = 3;
	public const int OverActivity = 4;
}
