/// <summary>
/// Attribute ids of boosts (AttributeID of the RoleBoosts table) that ROLE_ATTRIBUTE does not name: 3 is
/// durability, as eRoleAttr.ERA_CV_MAXHP and CVDesPanel number it.
/// </summary>
public enum EnumBoostsAttribute
{
	Hp = 3,
}
