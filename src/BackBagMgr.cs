/// <summary>
/// 背包类型（BackPackStaple）：4飞机制造材料，6飞机芯片（S2CItemUpdate.type，AirPlaneMgr.UpdateAirChipItem 按此更新芯片）
/// </summary>
public static class BackBagMgr
{
	/// <summary>
	/// Plain int constants, compared directly with the type field of bag updates.
	/// </summary>
	public const int UPDATE_BAG_TYPE_MATERIAL = 4;
	public const int UPDATE_BAG_TYPE_AIR = 6;
}
