/// <summary>
/// 航母属性
/// Attribute ids (AttributeID of the RoleBoosts table), as DockSelectAC.AddValueByAttId's cases use them and
/// eRoleAttr numbers them: 2 defence, 3 durability, 4 speed (Aircraft_Command), 5 plane load, 11 command
/// (Aircraft_Range), 12 scouting.
/// </summary>
public enum RoleProfileType
{
	Aircraft_DEF = 2,
	Aircraft_HP = 3,
	Aircraft_Command = 4,
	Aircraft_CargoCapacity = 5,
	Aircraft_Range = 11,
	Aircraft_Investigate = 12,
}
