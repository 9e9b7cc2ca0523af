/// <summary>
/// 加成的种类（RoleBoosts的id）
/// </summary>
public static class BoostsBufferMgr
{
	public enum BoostBufferType
	{
		QuickHeChengTime,
	}
}
