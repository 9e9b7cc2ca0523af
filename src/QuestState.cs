/// <summary>
/// State of a daily mission (S2CDailyMissionInfo.state): offered, under way, finished, reward taken (QuestMgr drops a mission in state 3).
/// </summary>
public enum QuestState
{
	QUEST_STATE_INIT = 0,
	QUEST_STATE_GIVED,
	QUEST_STATE_FINISHED,
	QUEST_STATE_DELIVERED,
}
