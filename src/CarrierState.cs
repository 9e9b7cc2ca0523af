/// <summary>
/// 航母状态：待命、在编队中（可换装备的状态）
/// </summary>
public enum CarrierState
{
	Stop,
	SupplyLine,
}
