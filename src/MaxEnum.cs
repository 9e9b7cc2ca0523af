/// <summary>
/// Role data keys (Game.RoleData) of the queue screens. MAX_STONE_HADBUY is the "confirm before
/// spending gold" setting (key 209, as COMPACT_FIELD.ROLE_FIELD_PROTECT_TIME).
/// </summary>
public enum MaxEnum
{
	MAX_STONE_HADBUY = 209,
}
