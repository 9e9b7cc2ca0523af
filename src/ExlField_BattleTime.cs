/*
 * Maps the BattleTime table's columns to static indexes and turns the EndTime text of rows, looked
 * up by id, into timestamps with DateTimeExtend.ToTimeStamp.
 */
using System.Collections.Generic;

public class ExlField_BattleTime
{
	public static readonly int Rank;
	public static readonly int StarTime;
	public static readonly int EndTime;
	public static readonly int PlaceId;

	static ExlField_BattleTime()
	{
		ExlData Data = ExlDataMgr.BattleTime; if (Data == null) return;
		Data.GetFieldByName("Rank", out Rank);
		Data.GetFieldByName("StarTime", out StarTime);
		Data.GetFieldByName("EndTime", out EndTime);
		Data.GetFieldByName("PlaceId", out PlaceId);
	}
	public static long GetEndTimeById(int id)
	{
		ExlRow row = ExlDataMgr.BattleTime.GetRowById(id);
		if (row != null)
		{
			return DateTimeExtend.ToTimeStamp(row.GetRowField(EndTime).ToString());
		}
		return 0;
	}
	public static long GetBattlesOverTime(int[] battleTimeRanks)
	{
		// Returns the latest end time of the given ids: for ids [3, 5] with end times 100 and 200,
		// the result is 200. A null or empty array, or ids with no row, give 0.
		if (battleTimeRanks == null)
		{
			return 0;
		}
		long time = 0;
		for (int i=0;i< battleTimeRanks.Length;i++)
		{
			int id = battleTimeRanks[i];
			long end = GetOverTimeByRankId(id);
			if (time < end)
			{
				time = end;
			}

		}
		return time;
	}

	static long GetOverTimeByRankId(int id)
	{
		ExlRow row = ExlDataMgr.BattleTime.GetRowById(id);
		if (row != null)
		{
			return DateTimeExtend.ToTimeStamp(row.GetRowField(EndTime).ToString());
		}
		return 0;
	}
	public static List<ExlRow> GetListForID(int[] ids)
	{
		if (ids == null || ids.Length < 1)
		{
			return null;
		}
		List<ExlRow> rows = new List<ExlRow>(ids.Length);
		for (int i=0;i< ids.Length;i++)
		{
			// No null check here, so each position in the list lines up with the same position in
			// ids, and a repeated id adds its row again.
			rows.Add(ExlDataMgr.BattleTime.GetRowById(ids[i]));
		}
	
		return rows;
	}
}
