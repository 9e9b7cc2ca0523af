/// <summary>
/// Kinds of daily missions (mission_type of the mission messages, S2CDailyMissionInfo.type): QuestMgr
/// keeps type 2 as daily, 3 as VIP and 4 as alliance missions.
/// </summary>
public enum QuestTab
{
	QUEST_TAB_DAILY = 2,
	QUEST_TAB_VIP = 3,
	QUEST_TAB_ALLIANCE = 4,
}
