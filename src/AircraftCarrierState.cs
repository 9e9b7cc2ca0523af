/// <summary>
/// 航母状态（S2CAirCraftCarrier.state）：3为维修中，4为击毁（EnumCVState）
/// </summary>
public enum AircraftCarrierState
{
	good,
	inFormation,
	damage,
	repairing,
}
