/// <summary>
/// Attribute ids (AttributeID of the RoleBoosts table) and the ratio value type (ValueType; 0 is
/// an absolute value, 1 a ratio in basis points).
/// </summary>
public enum ROLE_ATTRIBUTE
{
	VALUE_TYPE_RATIO = 1,
	CV_DEF = 2,
	COMMAIND = 3,
	LOAD = 4,
	RUN_SPEED = 5,
	MARCH_SPEED = 6,
}
