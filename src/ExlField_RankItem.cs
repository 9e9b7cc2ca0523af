/*
 * Resolves the ranking item table's column indices once, in the static constructor, and offers
 * lookups over the rows of ExlDataMgr.RankItem. Two filters match the PromotePayID column against
 * a caller's id and split rows by the Type column: rows of type 2 feed GetUltimateprizeLineList,
 * and rows of type 1 feed GetMaxRank. A chosen row can then be turned into reward messages by
 * GetReward, or into a rank count by GetRankNum. RankingRange is always read as comma-separated
 * text.
 */
using System.Collections.Generic;

/// <summary>
/// 排名项表(FL_Ranking_Item)
/// </summary>
public class ExlField_RankItem : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// 1 :活动id。 活动客户端id
    /// </summary>
    public static readonly int ID;
    /// <summary>
    /// 2 :付费ID。充值金额
    /// </summary>
    public static readonly int PromotePayID;
    /// <summary>
    /// 4 :奖励类型
    /// </summary>
    public static readonly int Type;
    /// <summary>
    /// 7 :排名范围。参加排名的个数及类型
    /// </summary>
    public static readonly int RankingRange;
    /// <summary>
    /// 9 :奖励类型。三种类型随机奖励
    /// </summary>
    public static readonly int RewardType;
    /// <summary>
    /// 10 :奖励ID_1。第一种奖励ID
    /// </summary>
    public static readonly int RewardID_1;
    /// <summary>
    /// 11 :奖励数量_1。第一种奖励数量
    /// </summary>
    public static readonly int RewardNUM_1;
    /// <summary>
    /// 12 :奖励ID_2。第二种奖励ID
    /// </summary>
    public static readonly int RewardID_2;
    /// <summary>
    /// 13 :奖励数量_2。第二种奖励数量
    /// </summary>
    public static readonly int RewardNUM_2;
    /// <summary>
    /// 14 :奖励ID_3。第三种奖励ID
    /// </summary>
    public static readonly int RewardID_3;
    /// <summary>
    /// 15 :奖励数量_3。第三中奖励数量
    /// </summary>
    public static readonly int RewardNUM_3;

    /// <summary>
    /// Runs once, before the first use of any member, and fills each static index from its column
    /// name. If the table is null, every index keeps its default 0, so later GetRowField calls
    /// receive 0.
    /// </summary>
    static ExlField_RankItem()
    {
        ExlData exlData = ExlDataMgr.RankItem;
        if (null != exlData)
        {
            exlData.GetFieldByName("ID", out ID);
            exlData.GetFieldByName("PromotePayID", out PromotePayID);
            exlData.GetFieldByName("Type", out Type);
            exlData.GetFieldByName("RankingRange", out RankingRange);
            exlData.GetFieldByName("RewardType", out RewardType);
            exlData.GetFieldByName("RewardID_1", out RewardID_1);
            exlData.GetFieldByName("RewardNUM_1", out RewardNUM_1);
            exlData.GetFieldByName("RewardID_2", out RewardID_2);
            exlData.GetFieldByName("RewardNUM_2", out RewardNUM_2);
            exlData.GetFieldByName("RewardID_3", out RewardID_3);
            exlData.GetFieldByName("RewardNUM_3", out RewardNUM_3);
        }
    }

    /// <summary>
    /// Scans every row in table order and keeps those whose PromotePayID equals id and whose Type
    /// is 2, skipping null rows. When nothing matches, the result is an empty list rather than
    /// null.
    /// </summary>
    public static System.Collections.Generic.List<ExlRow> GetUltimateprizeLineList(int id)
    {
        System.Collections.Generic.List<ExlRow> list = new System.Collections.Generic.List<ExlRow>();
        for (var i = 0; i < ExlDataMgr.RankItem.GetRowCount(); i++)
        {
            var line = ExlDataMgr.RankItem.GetRowByIndex(i);
            if (line != null)
            {
                var pid = (int)line.GetRowField(ExlField_RankItem.PromotePayID);
                var type = (int)line.GetRowField(ExlField_RankItem.Type);
                if (pid == id && type == 2)
                {
                    list.Add(line);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Builds up to three rewards from the row's three ID/count pairs, in slot order. Ids 101, 0,
    /// 205 with counts 5, 3, 0 give one reward (101 x 5), because slot 2 has id 0 and slot 3 has
    /// count 0. A null row gives an empty list.
    /// </summary>
    public static System.Collections.Generic.List<net_pb.PBReward> GetReward(ExlRow line)
    {
        var result = new System.Collections.Generic.List<net_pb.PBReward>();
        if (line != null)
        {
            int id1 = (int)line.GetRowField(ExlField_RankItem.RewardID_1),
                num1 = (int)line.GetRowField(ExlField_RankItem.RewardNUM_1),
                id2 = (int)line.GetRowField(ExlField_RankItem.RewardID_2),
                num2 = (int)line.GetRowField(ExlField_RankItem.RewardNUM_2),
                id3 = (int)line.GetRowField(ExlField_RankItem.RewardID_3),
                num3 = (int)line.GetRowField(ExlField_RankItem.RewardNUM_3);
            var reward1 = GetReward(id1, num1);
            if (reward1 != null)
                result.Add(reward1);
            var reward2 = GetReward(id2, num2);
            if (reward2 != null)
                result.Add(reward2);
            var reward3 = GetReward(id3, num3);
            if (reward3 != null)
                result.Add(reward3);
        }
        return result;
    }

    /// <summary>
    /// Returns the last comma-separated number of RankingRange, so "1,10" gives 10 and "7" gives 7.
    /// A null row gives 1, and a part that is not an integer makes int.Parse throw FormatException.
    /// </summary>
    public static int GetRankNum(ExlRow line)
    {
        if (line != null)
        {
            var rnk = line.GetRowField(ExlField_RankItem.RankingRange).ToString();
            string[] ranks = rnk.Split(',');
            if (ranks.Length > 0)
                return int.Parse(ranks[ranks.Length - 1]);
        }
        return 1;
    }

    /// <summary>
    /// Helper for GetReward(ExlRow). A zero id or a zero count marks an empty slot and yields null;
    /// otherwise the id goes to arg1 and the count to arg2, with type fixed at 7.
    /// </summary>
    private static net_pb.PBReward GetReward(int id, int num)
    {
        if (num == 0 || id == 0)
            return null;
        return new net_pb.PBReward()
        {
            arg1 = id,
            arg2 = num,
            type = 7
        };
    }

    /// <summary>
    /// Among rows with PromotePayID equal to activityid and Type 1, this takes the largest upper
    /// bound of a two-part RankingRange, so rows "1,3" and "4,10" give 10. Ranges that do not have
    /// exactly two parts are skipped, and 0 comes back when no row qualifies.
    /// </summary>
    public static int GetMaxRank(int activityid)
    {
        var result = 0;
        for (var i = 0; i < ExlDataMgr.RankItem.GetRowCount(); i++)
        {
            var line = ExlDataMgr.RankItem.GetRowByIndex(i);
            if (line != null)
            {
                var pid = (int)line.GetRowField(ExlField_RankItem.PromotePayID);
                var type = (int)line.GetRowField(ExlField_RankItem.Type);
                if (pid == activityid && type == 1)
                {
                    var rnk = line.GetRowField(ExlField_RankItem.RankingRange).ToString();
                    string[] ranks = rnk.Split(',');
                    if (ranks.Length == 2)
                    {
                        var max = int.Parse(ranks[1]);
                        if (result < max)
                            result = max;
                    }
                }
            }
        }
        return result;
    }
}
