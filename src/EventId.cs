/// <summary>
/// Event ids that the rank screens ask for.
/// </summary>
public enum EventId
{
	EVENTID_TOWER_RANK = 1,
}
