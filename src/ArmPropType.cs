/// <summary>
/// 军备道具的用途
/// RallyBuildingRecall is the recall item 108 (Item row) that WarItemList, MarchQueueMore and the other march
/// screens open for the same recall.
/// </summary>
public enum ArmPropType
{
	RallyBuildingRecall = 108,
}
