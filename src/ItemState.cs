/// <summary>
/// The state of an item row (ItemInfo.InitItemList: 0 buy, 1 use) and of a queue's button
/// (QueueTimeStudyList: 1 opens speed-up items, 3 is sent as the alliance-help speed_type).
/// </summary>
public enum ItemState
{
	PURCHASE_RESOURCE = 0,
	HAVE = 1,
	NEED_ALLSTANCES = 3,
}
