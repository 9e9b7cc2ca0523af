/*
 * Maps the BattleCycle table's columns to static indexes and collects every row whose ServerId
 * ranges include a given server. The ServerId text holds inclusive "start,end" ranges separated by
 * '|', and rows come back in table order.
 */
using System.Collections.Generic;

public class ExlField_BattleCycle
{
	public static readonly int BattleRank;
	public static readonly int BattleStarTime;
	public static readonly int BattleEndTime;
	public static readonly int ServerId;
	public static readonly int CrossServerId;

	static ExlField_BattleCycle()
	{
		ExlData Data = ExlDataMgr.BattleCycle; if (Data == null) return;
		Data.GetFieldByName("BattleRank", out BattleRank);
		Data.GetFieldByName("BattleStarTime", out BattleStarTime);
		Data.GetFieldByName("BattleEndTime", out BattleEndTime);
		Data.GetFieldByName("ServerId", out ServerId);
		Data.GetFieldByName("CrossServerId", out CrossServerId);
	}
	public static List<ExlRow> GetServerRowArray(int serverId)
	{
		// A serverId of 0 returns null, not an empty list, while a serverId that matches no row
		// returns an empty list.
		if (serverId == 0)
		{
			return null;
		}
		List<ExlRow> rows = new List<ExlRow>();
		ExlRow row = null;
		for (int i = 0; i < ExlDataMgr.BattleCycle.GetRowCount(); i++)
		{
			row = ExlDataMgr.BattleCycle.GetRowByIndex(i);
			string serverIdText = row.GetRowField(ServerId).ToString();
			string[] serverRanges = serverIdText.Split('|');
			if (serverRanges.Length < 1)
			{
				continue;
			}
			for (int j = 0; j < serverRanges.Length; j++)
			{
				string[] ss = serverRanges[j].Split(',');
				if (ss != null && ss.Length == 2)
				{
					int sstart = int.Parse(ss[0]);
					int send = int.Parse(ss[1]);
					// Example: with ServerId "1,10|20,30", server 25 matches the second range. The
					// break stops the row from being added twice when ranges overlap.
					if (serverId >= sstart && serverId <= send)
					{
						rows.Add(row);
						break;
					}
				}
			}
			row = null;
		}
		return rows;
	}
}
