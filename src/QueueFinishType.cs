/// <summary>
/// What a queue's finish button does (QueueTimeBuildList), in the order of ItemState: finish for
/// free once the time left is below the free time, ask the alliance for help, or open speed-up.
/// </summary>
public enum QueueFinishType
{
	FINISH_TIME_EVENT = ItemState.HAVE,
	FINISH_ALLIANCE_HELP = ItemState.NEED_ALLSTANCES,
	FINISH_SPEED_UP = ItemState.PURCHASE_RESOURCE,
}
