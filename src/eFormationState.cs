/// <summary>
/// 编队（军营）的状态
/// </summary>
public enum eFormationState
{
	/// <summary>
	/// Implicit values 0 to 5 in this order, so inserting or reordering members changes any stored
	/// number.
	/// </summary>
	JUNYING_STATE_HOME,
	JUNYING_STATE_SET,
	JUNYING_STATE_PREPARE,
	JUNYING_STATE_READY,
	JUNYING_STATE_OUT,
	JUNYING_STATE_AID,
}
