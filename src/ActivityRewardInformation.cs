/*
 * Fills a scrollable reward panel with one row per ranking tier, from either server reward
 * messages or configuration table rows. Each Init method sets the title, hides the table's current
 * children, then for every usable source entry takes a row from GetFreeReward, names it by index
 * and hands ActivityRewardItem.Init a rank-range string, a gift ID and a reward list.
 * GetFreeReward pools rows in totalReward and reuses any inactive one, so hiding children first is
 * what frees earlier rows for reuse. After filling, each method repositions the table, and all but
 * InitCrossServerReward also reset the scroll view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivityRewardInformation : ComponentBase
{
    public GameObject TableOb;
    public UIScrollView scrollview;
    /// <summary>
    /// Cached in Awake from TableOb; every Init method calls Reposition on it, so Awake must run
    /// before any Init.
    /// </summary>
    private UITable table;
    /// <summary>
    /// Row prefab, loaded by GetFreeReward on first use and kept for later instances.
    /// </summary>
    private GameObject eventitem;
    public UILabel TitleLabel;
    /// <summary>
    /// Every row ever created under TableOb; the inactive entries are the ones GetFreeReward hands
    /// out again.
    /// </summary>
    List<ActivityRewardItem> totalReward = new List<ActivityRewardItem>();

    void Awake()
    {
        table = TableOb.GetComponent<UITable>();
    }

    public void InitEventRewardInformation(List<net_pb.S2CEventRankReward> rankrewards)
    {
        TitleLabel.text = ExlDataMgr.GetText(2724);
        //清空列表
        for (int i = 0; i < TableOb.transform.childCount; i++)
        {
            // Deactivating each child marks all pooled rows free, so a second call reuses them
            // instead of stacking new rows after the old ones.
            TableOb.transform.GetChild(i).gameObject.SetActive(false);
        }

        // A null list returns before Reposition, leaving only the title; an empty list runs the
        // normal path and repositions an empty table.
        if (rankrewards == null)
            return;

        for (int i = 0; i < rankrewards.Count; i++)
        {
            ActivityRewardItem reward = GetFreeReward();
            // Indices under 10 are zero-padded so names compare in row order as strings: Item09
            // sorts before Item10, whereas Item9 would sort after it. The padding covers two
            // digits, so from index 100 string order and row order no longer agree.
            if (i < 10)
            {
                reward.gameObject.name = "Item0" + i; 
            }
            else
            {
                reward.gameObject.name = "Item" + i; 
            }
            // Server messages already carry the range text, gift ID and reward list, so they pass
            // straight through.
            reward.Init(rankrewards[i].ranking_range, rankrewards[i].reward_gift, rankrewards[i].rewards);
        }
        table.Reposition();
        scrollview.ResetPosition();
    }

    /// <summary>
    /// Builds rows from cost-ranking table rows. Each row contributes up to three rewards from its
    /// numbered ID and count columns, and the gift is -1, so the item shows no gift slot.
    /// </summary>
    public void InitPayactivityCostRank(List<ExlRow> rankrewards)
    {
        TitleLabel.text = ExlDataMgr.GetText(2724);
        for (int i = 0; i < TableOb.transform.childCount; i++)
        {
            TableOb.transform.GetChild(i).gameObject.SetActive(false);
        }

        if (rankrewards == null)
            return;

        for (int i = 0; i < rankrewards.Count; i++)
        {
            ActivityRewardItem reward = GetFreeReward();
            if (i < 10)
            {
                reward.gameObject.name = "Item0" + i;
            }
            else
            {
                reward.gameObject.name = "Item" + i;
            }

            if (rankrewards != null)
            {
                // The Goal column is the range text that ActivityRewardItem.Init splits on a
                // comma; e.g. "4,10" becomes a two-rank span and "1" a single rank.
                string rankingRange = (string)rankrewards[i].GetRowField(ExlField_CostRank.Goal);
                List<net_pb.PBReward> rankRewards = new List<net_pb.PBReward>();
                int RewardID_1 = (int)rankrewards[i].GetRowField(ExlField_CostRank.RewardID_1);
                int RewardNUM_1 = (int)rankrewards[i].GetRowField(ExlField_CostRank.RewardNUM_1);
                // IDs 0 and -1 both mark an empty reward column, which adds nothing; a row whose
                // three columns are all empty shows only its title. Each built reward gets type 7,
                // which the item passes on when building icon and text.
                if (RewardID_1 != 0 && RewardID_1 != -1)
                {
                    net_pb.PBReward rankReward = new net_pb.PBReward();
                    rankReward.arg1 = RewardID_1;
                    rankReward.arg2 = RewardNUM_1;
                    rankReward.type = 7;
                    rankRewards.Add(rankReward);
                }
                int RewardID_2 = (int)rankrewards[i].GetRowField(ExlField_CostRank.RewardID_2);
                int RewardNUM_2 = (int)rankrewards[i].GetRowField(ExlField_CostRank.RewardNUM_2);
                if (RewardID_2 != 0 && RewardID_2 != -1)
                {
                    net_pb.PBReward rankReward = new net_pb.PBReward();
                    rankReward.arg1 = RewardID_2;
                    rankReward.arg2 = RewardNUM_2;
                    rankReward.type = 7;
                    rankRewards.Add(rankReward);
                }
                int RewardID_3 = (int)rankrewards[i].GetRowField(ExlField_CostRank.RewardID_3);
                int RewardNUM_3 = (int)rankrewards[i].GetRowField(ExlField_CostRank.RewardNUM_3);
                if (RewardID_3 != 0 && RewardID_3 != -1)
                {
                    net_pb.PBReward rankReward = new net_pb.PBReward();
                    rankReward.arg1 = RewardID_3;
                    rankReward.arg2 = RewardNUM_3;
                    rankReward.type = 7;
                    rankRewards.Add(rankReward);
                }
                // A gift of -1 makes ActivityRewardItem.Init skip the gift slot, so the first
                // reward fills slot 1.
                reward.Init(rankingRange, -1, rankRewards);
            }
        }
        table.Reposition();
        scrollview.ResetPosition();
    }

    /// <summary>
    /// Same construction as InitPayactivityCostRank, reading the power-ranking table's columns
    /// instead.
    /// </summary>
    public void InitPayActivityPowerRank(List<ExlRow> rankrewards)
    {
        TitleLabel.text = ExlDataMgr.GetText(2724);
        for (int i = 0; i < TableOb.transform.childCount; i++)
        {
            TableOb.transform.GetChild(i).gameObject.SetActive(false);
        }

        if (rankrewards == null)
            return;

        for (int i = 0; i < rankrewards.Count; i++)
        {
            ActivityRewardItem reward = GetFreeReward();
            if (i < 10)
            {
                reward.gameObject.name = "Item0" + i;
            }
            else
            {
                reward.gameObject.name = "Item" + i;
            }

            if (rankrewards != null)
            {
                string rankingRange = (string)rankrewards[i].GetRowField(ExlField_PowerRankDetail.Goal);
                List<net_pb.PBReward> rankRewards = new List<net_pb.PBReward>();
                int RewardID_1 = (int)rankrewards[i].GetRowField(ExlField_PowerRankDetail.RewardID_1);
                int RewardNUM_1 = (int)rankrewards[i].GetRowField(ExlField_PowerRankDetail.RewardNUM_1);
                if (RewardID_1 != 0 && RewardID_1 != -1)
                {
                    net_pb.PBReward rankReward = new net_pb.PBReward();
                    rankReward.arg1 = RewardID_1;
                    rankReward.arg2 = RewardNUM_1;
                    rankReward.type = 7;
                    rankRewards.Add(rankReward);
                }
                int RewardID_2 = (int)rankrewards[i].GetRowField(ExlField_PowerRankDetail.RewardID_2);
                int RewardNUM_2 = (int)rankrewards[i].GetRowField(ExlField_PowerRankDetail.RewardNUM_2);
                if (RewardID_2 != 0 && RewardID_2 != -1)
                {
                    net_pb.PBReward rankReward = new net_pb.PBReward();
                    rankReward.arg1 = RewardID_2;
                    rankReward.arg2 = RewardNUM_2;
                    rankReward.type = 7;
                    rankRewards.Add(rankReward);
                }
                int RewardID_3 = (int)rankrewards[i].GetRowField(ExlField_PowerRankDetail.RewardID_3);
                int RewardNUM_3 = (int)rankrewards[i].GetRowField(ExlField_PowerRankDetail.RewardNUM_3);
                if (RewardID_3 != 0 && RewardID_3 != -1)
                {
                    net_pb.PBReward rankReward = new net_pb.PBReward();
                    rankReward.arg1 = RewardID_3;
                    rankReward.arg2 = RewardNUM_3;
                    rankReward.type = 7;
                    rankRewards.Add(rankReward);
                }
                reward.Init(rankingRange, -1, rankRewards);
            }
        }
        table.Reposition();
        scrollview.ResetPosition();
    }
    /// <summary>
    /// Builds rows from one of two tables: crossservertype 1 reads MeleeRank and any other value
    /// reads MeleeGroupRank. Only rows whose Tier equals WarZone are shown, and of those only rows
    /// whose range text splits on a comma into exactly two parts.
    /// </summary>
    public void InitCrossServerReward(int WarZone,int crossservertype)
    {
        TitleLabel.text = ExlDataMgr.GetText(2724);
        //清空列表
        for (int i = 0; i < TableOb.transform.childCount; i++)
        {
            TableOb.transform.GetChild(i).gameObject.SetActive(false);
        }

        if (crossservertype == 1)
        {
            for (int i = 0; i <= ExlDataMgr.MeleeRank.GetRowCount(); i++)
            {
                ExlRow r = ExlDataMgr.MeleeRank.GetRowByIndex(i);
                // Any index that yields a null row is skipped.
                if (r != null)
                {
                    if ((int)r.GetRowField(ExlField_MeleeRank.Tier) == WarZone)
                    {
                        string rankingRange = r.GetRowField(ExlField_MeleeRank.RankingRange).ToString();
                        string[] s = rankingRange.Split(',');
                        // A single-value range such as "5" is dropped here, so each row shown has
                        // a two-part range such as "11,20".
                        if (s.Length == 2)
                        {
                            //生成新的奖励表
                            int rewardid1 = (int)r.GetRowField(ExlField_MeleeRank.RewardID_1);
                            int rewardid2 = (int)r.GetRowField(ExlField_MeleeRank.RewardID_2);
                            int rewardid3 = (int)r.GetRowField(ExlField_MeleeRank.RewardID_3);

                            int rewardNum1 = (int)r.GetRowField(ExlField_MeleeRank.RewardNUM_1);
                            int rewardNum2 = (int)r.GetRowField(ExlField_MeleeRank.RewardNUM_2);
                            int rewardNum3 = (int)r.GetRowField(ExlField_MeleeRank.RewardNUM_3);

                            int reward_gift = -1;

                            // Names use the table index i, not a count of shown rows, so skipped
                            // table rows leave gaps such as Item02 followed by Item05 while order
                            // is kept.
                            ActivityRewardItem reward = GetFreeReward();
                            if (i < 10)
                            {
                                reward.gameObject.name = "Item0" + i;
                            }
                            else
                            {
                                reward.gameObject.name = "Item" + i;
                            }
                            List<net_pb.PBReward> rankRewards = new List<net_pb.PBReward>();
                            if (rewardid1 != 0 && rewardid1 != -1)
                            {
                                net_pb.PBReward rankReward = new net_pb.PBReward();
                                rankReward.arg1 = rewardid1;
                                rankReward.arg2 = rewardNum1;
                                rankReward.type = 7;
                                rankRewards.Add(rankReward);
                            }
                            if (rewardid2 != 0 && rewardid2 != -1)
                            {
                                net_pb.PBReward rankReward = new net_pb.PBReward();
                                rankReward.arg1 = rewardid2;
                                rankReward.arg2 = rewardNum2;
                                rankReward.type = 7;
                                rankRewards.Add(rankReward);
                            }
                            if (rewardid3 != 0 && rewardid3 != -1)
                            {
                                net_pb.PBReward rankReward = new net_pb.PBReward();
                                rankReward.arg1 = rewardid3;
                                rankReward.arg2 = rewardNum3;
                                rankReward.type = 7;
                                rankRewards.Add(rankReward);
                            }
                            reward.Init(rankingRange,reward_gift, rankRewards);
                        }
                    }
                }
            }
        }
        else
        {
            // Same filtering and reward building as the branch above, on the group-ranking table's
            // columns.
            for (int i = 0; i <= ExlDataMgr.MeleeGroupRank.GetRowCount(); i++)
            {
                ExlRow r = ExlDataMgr.MeleeGroupRank.GetRowByIndex(i);
                if (r != null)
                {
                    if ((int)r.GetRowField(ExlField_MeleeGroupRank.Tier) == WarZone)
                    {
                        string rankingRange = r.GetRowField(ExlField_MeleeGroupRank.RankingRange).ToString();
                        string[] s = rankingRange.Split(',');
                        if (s.Length == 2)
                        {
                            //生成新的奖励表
                            int rewardid1 = (int)r.GetRowField(ExlField_MeleeGroupRank.RewardID_1);
                            int rewardid2 = (int)r.GetRowField(ExlField_MeleeGroupRank.RewardID_2);
                            int rewardid3 = (int)r.GetRowField(ExlField_MeleeGroupRank.RewardID_3);

                            int rewardNum1 = (int)r.GetRowField(ExlField_MeleeGroupRank.RewardNUM_1);
                            int rewardNum2 = (int)r.GetRowField(ExlField_MeleeGroupRank.RewardNUM_2);
                            int rewardNum3 = (int)r.GetRowField(ExlField_MeleeGroupRank.RewardNUM_3);

                            int reward_gift = -1;

                            ActivityRewardItem reward = GetFreeReward();
                            if (i < 10)
                            {
                                reward.gameObject.name = "Item0" + i;
                            }
                            else
                            {
                                reward.gameObject.name = "Item" + i;
                            }
                            List<net_pb.PBReward> rankRewards = new List<net_pb.PBReward>();
                            if (rewardid1 != 0 && rewardid1 != -1)
                            {
                                net_pb.PBReward rankReward = new net_pb.PBReward();
                                rankReward.arg1 = rewardid1;
                                rankReward.arg2 = rewardNum1;
                                rankReward.type = 7;
                                rankRewards.Add(rankReward);
                            }
                            if (rewardid2 != 0 && rewardid2 != -1)
                            {
                                net_pb.PBReward rankReward = new net_pb.PBReward();
                                rankReward.arg1 = rewardid2;
                                rankReward.arg2 = rewardNum2;
                                rankReward.type = 7;
                                rankRewards.Add(rankReward);
                            }
                            if (rewardid3 != 0 && rewardid3 != -1)
                            {
                                net_pb.PBReward rankReward = new net_pb.PBReward();
                                rankReward.arg1 = rewardid3;
                                rankReward.arg2 = rewardNum3;
                                rankReward.type = 7;
                                rankRewards.Add(rankReward);
                            }
                            reward.Init(rankingRange, reward_gift, rankRewards);
                        }
                    }
                }
            }
        }
        // Layout is recomputed once after all rows are filled.
        table.Reposition();
    }
    /// <summary>
    /// Builds rows from season reward rows, where rewards are pipe-separated lists rather than
    /// three fixed columns, so a row may hold any number of rewards. The range text is the
    /// RewardPoint field as it stands, and the title comes from the caller's text ID.
    /// </summary>
    public void InitMiracleLeagueRank(List<ExlRow> miracleLeagueTableList, int titleId)
    {
        TitleLabel.text = ExlDataMgr.GetText(titleId);
        ExtendTransformTools.ShowAllChild(TableOb.transform, false);

        if (miracleLeagueTableList == null)
        {
            return;
        }

        ExlRow r = null;
        for (int i = 0; i < miracleLeagueTableList.Count; i++)
        {
            r = miracleLeagueTableList[i];
            // Null entries are skipped; names still use i, so numbering follows list positions and
            // may have gaps.
            if (r == null)
            {
                continue;
            }

            string rewardArr = r.GetRowField(ExlField_SeasonReward.Reward).ToString();
            string rewardNumArr = r.GetRowField(ExlField_SeasonReward.RewardNum).ToString();
            string[] rewardArr2 = rewardArr.Split('|');
            string[] rewardNumArr2 = rewardNumArr.Split('|');

            // A row is skipped when its ID and count lists differ in length, e.g. "101|102" with
            // "5". Lists of equal length pair by position: "101|102" with "5|10" gives rewards
            // (101, 5) and (102, 10).
            if (rewardArr2 == null || rewardArr2.Length < 1 ||
                rewardNumArr2 == null || rewardNumArr2.Length < 1 ||
                rewardArr2.Length != rewardNumArr2.Length)
            {
                continue;
            }

           List<net_pb.PBReward> rankRewards = new List<net_pb.PBReward>(rewardArr2.Length);
            for (int j = 0; j < rewardArr2.Length; j++)
            {
                // Each entry must be integer text; int.Parse throws on anything else, including an
                // empty field, and that ends the whole call before Reposition.
                int rewardType = int.Parse(rewardArr2[j]);
                int rewardNum = int.Parse(rewardNumArr2[j]);
                net_pb.PBReward rankReward = new net_pb.PBReward();
                rankReward.arg1 = rewardType;
                rankReward.arg2 = rewardNum;
                rankReward.type = 7;
                rankRewards.Add(rankReward);
            }

            ActivityRewardItem reward = GetFreeReward();
            if (i < 10)
            {
                reward.gameObject.name = "MiracleLeague0" + i;
            }
            else
            {
                reward.gameObject.name = "MiracleLeague" + i;
            }

            string rankingRange = r.GetRowField(ExlField_SeasonReward.RewardPoint).ToString();
            int reward_gift = -1;
            reward.Init(rankingRange, reward_gift, rankRewards);
            r = null;
        }
        table.Reposition();
        scrollview.ResetPosition();
    }

    /// <summary>
    /// Same parsing as InitMiracleLeagueRank on the exclusive-award table, differing only in the
    /// row names and in how the rank range is formed.
    /// </summary>
    public void InitExclusiveRank(List<ExlRow> miracleLeagueTableList, int titleId)
    {
        TitleLabel.text = ExlDataMgr.GetText(titleId);
        ExtendTransformTools.ShowAllChild(TableOb.transform, false);

        if (miracleLeagueTableList == null)
        {
            return;
        }

        ExlRow r = null;
        for (int i = 0; i < miracleLeagueTableList.Count; i++)
        {
            r = miracleLeagueTableList[i];
            if (r == null)
            {
                continue;
            }

            string rewardArr = r.GetRowField(ExlField_ExclusiveAward.RewardID).ToString();
            string rewardNumArr = r.GetRowField(ExlField_ExclusiveAward.RewardNumber).ToString();
            string[] rewardArr2 = rewardArr.Split('|');
            string[] rewardNumArr2 = rewardNumArr.Split('|');

            if (rewardArr2 == null || rewardArr2.Length < 1 ||
                rewardNumArr2 == null || rewardNumArr2.Length < 1 ||
                rewardArr2.Length != rewardNumArr2.Length)
            {
                continue;
            }

            List<net_pb.PBReward> rankRewards = new List<net_pb.PBReward>(rewardArr2.Length);
            for (int j = 0; j < rewardArr2.Length; j++)
            {
                int rewardType = int.Parse(rewardArr2[j]);
                int rewardNum = int.Parse(rewardNumArr2[j]);
                net_pb.PBReward rankReward = new net_pb.PBReward();
                rankReward.arg1 = rewardType;
                rankReward.arg2 = rewardNum;
                rankReward.type = 7;
                rankRewards.Add(rankReward);
            }

            ActivityRewardItem reward = GetFreeReward();
            if (i < 10)
            {
                reward.gameObject.name = "Exclusive0" + i;
            }
            else
            {
                reward.gameObject.name = "Exclusive" + i;
            }

            // TopRanking goes first and LowestRanking second, e.g. TopRanking 4 and LowestRanking
            // 10 give "4,10", which the item shows as a span; equal values show one rank.
            string rankingRange = string.Format("{1},{0}", r.GetRowField(ExlField_ExclusiveAward.LowestRanking).ToString(), r.GetRowField(ExlField_ExclusiveAward.TopRanking).ToString());
            int reward_gift = -1;
            reward.Init(rankingRange, reward_gift, rankRewards);
            r = null;
        }
        table.Reposition();
        scrollview.ResetPosition();
    }
    /// <summary>
    /// Same parsing as InitMiracleLeagueRank on the knockout-award table, with the range formed
    /// from TopRanking and LowestRanking as in InitExclusiveRank.
    /// </summary>
    public void InitKnockoutRank(List<ExlRow> miracleLeagueTableList, int titleId)
    {
        TitleLabel.text = ExlDataMgr.GetText(titleId);
        ExtendTransformTools.ShowAllChild(TableOb.transform, false);

        if (miracleLeagueTableList == null)
        {
            return;
        }

        ExlRow r = null;
        for (int i = 0; i < miracleLeagueTableList.Count; i++)
        {
            r = miracleLeagueTableList[i];
            if (r == null)
            {
                continue;
            }

            string rewardArr = r.GetRowField(ExlField_KnockoutAward.RewardID).ToString();
            string rewardNumArr = r.GetRowField(ExlField_KnockoutAward.RewardNumber).ToString();
            string[] rewardArr2 = rewardArr.Split('|');
            string[] rewardNumArr2 = rewardNumArr.Split('|');

            if (rewardArr2 == null || rewardArr2.Length < 1 ||
                rewardNumArr2 == null || rewardNumArr2.Length < 1 ||
                rewardArr2.Length != rewardNumArr2.Length)
            {
                continue;
            }

            List<net_pb.PBReward> rankRewards = new List<net_pb.PBReward>(rewardArr2.Length);
            for (int j = 0; j < rewardArr2.Length; j++)
            {
                int rewardType = int.Parse(rewardArr2[j]);
                int rewardNum = int.Parse(rewardNumArr2[j]);
                net_pb.PBReward rankReward = new net_pb.PBReward();
                rankReward.arg1 = rewardType;
                rankReward.arg2 = rewardNum;
                rankReward.type = 7;
                rankRewards.Add(rankReward);
            }

            ActivityRewardItem reward = GetFreeReward();
            if (i < 10)
            {
                reward.gameObject.name = "Knockout0" + i;
            }
            else
            {
                reward.gameObject.name = "Knockout" + i;
            }

            string rankingRange = string.Format("{1},{0}", r.GetRowField(ExlField_KnockoutAward.LowestRanking).ToString(), r.GetRowField(ExlField_KnockoutAward.TopRanking).ToString());
            int reward_gift = -1;
            reward.Init(rankingRange, reward_gift, rankRewards);
            r = null;
        }
        table.Reposition();
        scrollview.ResetPosition();
    }

    /// <summary>
    /// Returns an active row: the first inactive pooled row, reactivated, or else a new prefab
    /// instance recorded in totalReward. Rows are never removed from the pool, so callers free them
    /// by deactivating.
    /// </summary>
    ActivityRewardItem GetFreeReward()
    {
        if (eventitem == null)
        {
            eventitem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityRewardItem");
        }

        for (int i = 0; i < totalReward.Count; i++)
        {
            // Null entries are passed over rather than reused.
            if (totalReward[i] != null && !totalReward[i].gameObject.activeSelf)
            {
                totalReward[i].gameObject.SetActive(true);
                return totalReward[i];
            }
        }

        // The new instance is parented to TableOb, so the table's Reposition lays it out with the
        // other rows.
        GameObject newobj = NGUITools.AddChild(TableOb, eventitem);
        ActivityRewardItem free = newobj.GetComponent<ActivityRewardItem>();
        totalReward.Add(free);      
        return free;
    }
    /// <summary>
    /// Same as InitEventRewardInformation except for the title text.
    /// </summary>
    public void InitStormRewardInformation(List<net_pb.S2CEventRankReward> rankrewards)
    {
        TitleLabel.text = ExlDataMgr.GetText(2001209);
        //清空列表
        for (int i = 0; i < TableOb.transform.childCount; i++)
        {
            TableOb.transform.GetChild(i).gameObject.SetActive(false);
        }

        if (rankrewards == null)
            return;

        for (int i = 0; i < rankrewards.Count; i++)
        {
            ActivityRewardItem reward = GetFreeReward();
            if (i < 10)
            {
                reward.gameObject.name = "Item0" + i;
            } 
            else
            {
                reward.gameObject.name = "Item" + i; 
            }
            reward.Init(rankrewards[i].ranking_range, rankrewards[i].reward_gift, rankrewards[i].rewards);
        }
        table.Reposition();
        scrollview.ResetPosition();
    }
}
