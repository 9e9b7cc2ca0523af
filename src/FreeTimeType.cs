/// <summary>
/// Kinds of free speed-up rows in the city's timer panel (QueueTimeCity.SetNormalStrct), as
/// CityFreeTime.FreeInit knows them: the guide quest's row (21), the building row (22) and the
/// row of the anti-air unlock, a research row (2).
/// </summary>
public enum FreeTimeType
{
	FREETIME_NEW_REWARD_NORMAL = 21,
	FREETIME_NEW_REWARD_HELP = 22,
	FREETIME_ANTIAERIAL_UNLOCK = 2,
}
