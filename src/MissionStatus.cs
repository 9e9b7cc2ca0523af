/// <summary>
/// 任务状态, as S2CMissionInfo.state carries it to QuestMgr.UpdateEmpireQuest:
/// 1 = finished and not collected yet, 2 = collected.
/// </summary>
public enum MissionStatus
{
    FindCompleted = 1,
    ServerCompleted = 2
}
