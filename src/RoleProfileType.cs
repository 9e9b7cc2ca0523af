/// <summary>
/// 航母属性
/// </summary>
public enum RoleProfileType
{
	Aircraft_DEF,
	Aircraft_HP,
	Aircraft_Command,
	Aircraft_CargoCapacity,
	Aircraft_Range,
	Aircraft_Investigate,
}
