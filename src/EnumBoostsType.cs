/// <summary>
/// RoleBoosts ids of boosts that are read by id.
/// </summary>
public enum EnumBoostsType
{
	ResetNum = 201,
}
