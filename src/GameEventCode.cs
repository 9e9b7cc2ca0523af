/// <summary>
/// Cue table ids of the generic messages.
/// </summary>
public enum GameEventCode
{
	GameEvent_CommonErrorCode = 3039,
}
