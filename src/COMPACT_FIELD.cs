/// <summary>
/// Role data keys (Game.RoleData). ROLE_FIELD_PROTECT_TIME is the player's "confirm before spending
/// gold" setting, key 209, which BuildingRequirementUpUI reads the same way before text 222.
/// </summary>
public enum COMPACT_FIELD
{
	ROLE_FIELD_PROTECT_TIME = 209,
}
