/// <summary>
/// Event object types of the activity entry: activities, the world boss, and the cross-server entry.
/// </summary>
public enum ActivityEnum
{
	Activity = 1,
	Boss,
	CrossServerIcon,
}
