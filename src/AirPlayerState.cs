/// <summary>
/// What the aircraft factory's queue makes (args.values[0] of its PBQueueTimeInfo): a part (1),
/// an aircraft, or a repair.
/// </summary>
public enum AirPlayerState
{
	AIRPLAY_PART = 1,
	AIRPLAY_MAKE,
	AIRPLAY_FIX,
}
