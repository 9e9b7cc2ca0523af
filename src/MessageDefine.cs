/// <summary>
/// Message ids pushed to the tip bar (MessageTotalMgr.PushMessage) by the queue screens.
/// </summary>
public enum MessageDefine
{
	ALLIANCESHAVEASK = 3038,
}
