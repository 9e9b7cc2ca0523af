using net_pb;

/// <summary>
/// The history window of an activity: the past events the server sent (S2CEventRecords) for an
/// activity type, or the cross-server history of a war zone.
/// </summary>
public class ActivityHistroyDetai : ComponentBase
{
	public int ActivityType;
	public S2CEventRecords Records;
	public int WarZone;

	public void InitHistroyDetail(int activityType, S2CEventRecords info)
	{
		ActivityType = activityType;
		Records = info;
	}

	public void InitCrossServerHistroy(int warZone, int activityType)
	{
		WarZone = warZone;
		ActivityType = activityType;
		Records = null;
	}
}
