/// <summary>
/// 升级开功能奖励: when the main base reaches a level, the rewards and functions of that level
/// (LevelupReward table, row id = level) are to be shown; the manager keeps which building and
/// level they are for and the row, for the reward screen to show.
/// </summary>
public class LevelUpRewardMgr
{
	public int BuildingId;
	public int Level;
	public ExlRow RewardRow;

	public void OpenRewardPanel(int buildingId, int level)
	{
		BuildingId = buildingId;
		Level = level;
		RewardRow = ExlDataMgr.LevelupReward.GetRowById(level);
		GameDebug.Log("LevelUpRewardMgr OpenRewardPanel building " + buildingId + " level " + level + (RewardRow == null ? " no reward" : ""));
	}
}
