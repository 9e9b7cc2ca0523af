/// <summary>
/// 航母状态（S2CAirCraftCarrier.state）：1在编队中待命，3维修中，4击毁（EnumCVState）
/// </summary>
public enum CVState
{
	CS_NONE = 0,
	ACRest = 1,
	CS_HEALTH = 2,
	CS_RECOVERING = 3,
	CS_PAUSE_HEALTH = 5,
	CS_PAUSE_RECOVER,
	CS_AUTO_REPAIR,
}
