/// <summary>
/// Categories of the EmpireQuest table's EmpireQuestType column that the quest list groups by.
/// </summary>
public enum EmpireQuestType
{
	Tracking = 0,
	Reward,
	Build,
	Research,
	Shipyard,
	Fight,
	Special,
	Shop,
	ExceptionSignal,
	EssWarQuest,
}
