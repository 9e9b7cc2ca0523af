/// <summary>
/// 航母状态（S2CAirCraftCarrier.state）：0待命，1在编队中，3受损维修中（damage与repairing同值）；4外出、5集结，击毁见EnumCVState
/// </summary>
public enum AircraftCarrierState
{
	good,
	inFormation,
	/// <summary>
	/// damage and repairing both equal 3, so they compare equal to each other.
	/// </summary>
	damage = 3,
	repairing = 3,
}
