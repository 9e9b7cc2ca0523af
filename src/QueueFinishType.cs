/// <summary>
/// What a queue's finish button does (QueueTimeBuildList); the free and help states are sent as
/// C2SSpeedUpTimeQueue.speed_type, as CommQueueTime and QueueTimeList send 1 speed-up, 2 free,
/// 3 alliance help: open speed-up, finish for free once the time left is below the free time, ask
/// the alliance for help.
/// </summary>
public enum QueueFinishType
{
	FINISH_SPEED_UP = 1,
	FINISH_TIME_EVENT = 2,
	FINISH_ALLIANCE_HELP = 3,
}
