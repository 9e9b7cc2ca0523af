/// <summary>
/// Event kinds of an activity (EventObjType): the rank events, then the cross-server (kvk) ones, which all come after eventKvk.
/// </summary>
public enum ActivityType
{
	rankTroop = 1,
	rankDead,
	allianceTotalPower,
	eventKvk,
	kvktotalpower,
	kvkkill,
	kvkalliance,
}
