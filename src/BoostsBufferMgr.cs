/// <summary>
/// 加成的种类（RoleBoosts的id）: an id of its own (as BoostsBufferIndex).
/// </summary>
public static class BoostsBufferMgr
{
	public enum BoostBufferType
	{
		QuickHeChengTime = 406,
	}
}
