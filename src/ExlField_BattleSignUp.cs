/*
 * Maps the BattleSignUp table's columns to static indexes. GetTimes wraps each row that
 * LeagueMatchTimeBean.IsInTime accepts for a season in a LeagueMatchTimeBean and returns them
 * sorted.
 */
using System.Collections.Generic;

public class ExlField_BattleSignUp
{
	public static readonly int SignUpId;
	public static readonly int BattleRank;
	public static readonly int SignUpStartTime;
	public static readonly int SignUpEndTime;
	public static readonly int BattleTimeRank;
	public static readonly int BattleTimes;

	static ExlField_BattleSignUp()
	{
		ExlData Data = ExlDataMgr.BattleSignUp; if (Data == null) return;
		Data.GetFieldByName("SignUpId", out SignUpId);
		Data.GetFieldByName("BattleRank", out BattleRank);
		Data.GetFieldByName("SignUpStartTime", out SignUpStartTime);
		Data.GetFieldByName("SignUpEndTime", out SignUpEndTime);
		Data.GetFieldByName("BattleTimeRank", out BattleTimeRank);
		Data.GetFieldByName("BattleTimes", out BattleTimes);
	}
	public static List<LeagueMatchTimeBean> GetTimes(int seasonId)
	{
		List<LeagueMatchTimeBean> times = new List<LeagueMatchTimeBean>();
		ExlData leagueOpenTime = ExlDataMgr.BattleSignUp;
		// An unloaded table yields an empty list rather than null, so callers can iterate over the
		// result without checking it.
		if (leagueOpenTime == null)
		{
			return times;
		}
		int rowCount = leagueOpenTime.GetRowCount();
		ExlRow row = null;
		for (int i = 0; i < rowCount; i++)
		{
			row = leagueOpenTime.GetRowByIndex(i);
			if (LeagueMatchTimeBean.IsInTime(row,seasonId))
			{
				LeagueMatchTimeBean time = new LeagueMatchTimeBean(seasonId, row);
				times.Add(time);
			}
			row = null;
		}
		// The order comes from LeagueMatchTimeBean.SortTime, not from the table's row order.
		times.Sort(LeagueMatchTimeBean.SortTime);
		return times;
	}
}
