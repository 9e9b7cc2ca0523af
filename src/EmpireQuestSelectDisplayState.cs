/// <summary>
/// Category slots of the empire quest list; slot 0 holds the quests under way.
/// </summary>
public enum EmpireQuestSelectDisplayState
{
	DisplayUnderwayQuests = 0,
}
