/// <summary>
/// What a queue's finish button does (QueueTimeStudyList, QueueTimeSpeedUp): finish for free,
/// ask the alliance for help, or buy speed-up with gold.
/// </summary>
public enum ItemState
{
	HAVE,
	NEED_ALLSTANCES,
	PURCHASE_RESOURCE,
}
