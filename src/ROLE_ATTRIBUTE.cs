/// <summary>
/// Attribute ids (AttributeID of the RoleBoosts table) and the ratio value type (ValueType; 0 is
/// an absolute value, 1 a ratio in basis points). The attribute ids are those the carrier screens
/// write (as eRoleAttr): 2 defence, 4 speed, 5 plane load, 11 command; MARCH_SPEED is one that no
/// caller writes.
/// </summary>
public enum ROLE_ATTRIBUTE
{
	VALUE_TYPE_RATIO = 1,
	CV_DEF = 2,
	COMMAIND = 11,
	LOAD = 5,
	RUN_SPEED = 4,
	MARCH_SPEED = 6,
}
