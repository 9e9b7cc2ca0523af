/// <summary>
/// 航母状态（S2CAirCraftCarrier.state）：0待命，1在编队中待命，2驻防中，3维修中，4外出中，5集结中 as FleetCradCvItem shows
/// them; the paused and automatic repairs, which no caller numbers, take numbers past those (EnumCVState's dead state too)
/// </summary>
public enum CVState
{
	CS_NONE = 0,
	ACRest = 1,
	CS_HEALTH = 2,
	CS_RECOVERING = 3,
	CS_PAUSE_HEALTH = 6,
	CS_PAUSE_RECOVER = 7,
	CS_AUTO_REPAIR = 8,
}
