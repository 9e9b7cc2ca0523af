/// <summary>
/// Attribute ids of boosts (AttributeID of the RoleBoosts table) that ROLE_ATTRIBUTE does not name.
/// </summary>
public enum EnumBoostsAttribute
{
	Hp = 1,
}
