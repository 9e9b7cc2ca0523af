/// <summary>
/// mission_type of the empire (main) quests in the mission messages; the daily kinds (2 to 4) are QuestTab.
/// </summary>
public static class QuestConstant
{
	public const int QUEST_TYPE_EMPIRE = 1;
}
