/// <summary>
/// 军备道具的用途
/// </summary>
public enum ArmPropType
{
	RallyBuildingRecall,
}
