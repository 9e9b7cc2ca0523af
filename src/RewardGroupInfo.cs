/*
 * Fills one entry of the season reward list from a SeasonReward table row: a title with the
 * required points, the season bean's progress toward them, and a grid of reward items. isSended
 * records whether the threshold is reached. The item grid reuses child objects by index and the
 * background height follows the number of rewards.
 */
using UnityEngine;
using System;
/// <summary>
/// 活动-排行奖励信息脚本
/// </summary>
public class RewardGroupInfo : MonoBehaviour
{
    public UIGrid RewardGrid;
    public UISprite RewardBgSpr;
    public UILabel TitleLabel;
    public UILabel ProcessLabel;
    public GameObject ItemRewardPre;
    public bool isSended = false;
   
    public void RefreshInfo(ExlRow exlRow)
    {
        // The threshold comes from the row's RewardPoint field; int.Parse throws if it is not an
        // integer.
        int point = int.Parse(exlRow.GetRowField(ExlField_SeasonReward.RewardPoint).ToString());
        TitleLabel.text = string.Format(ExlDataMgr.GetText(2000865), point);
        double process = Game.MiracleLeagueMgr.GetSeasonBean().GetProgress(point);
        // Exact comparison works because GetProgress caps at 100, so any score at or above the
        // threshold counts as reached.
        isSended = (process == 100);
        if (isSended)
            ProcessLabel.text = ExlDataMgr.GetText(2000867);
        else
            ProcessLabel.text = string.Format("{0}%", process.ToString("0.00"));
        int count = SetGroupRewardList(exlRow, RewardGrid);
        if (count > 0)
        {
            RewardBgSpr.gameObject.SetActive(true);
            // Items sit three per row at 123 units each: 7 rewards give CeilToInt(7 / 3f) = 3 rows
            // and a height of 369.
            RewardBgSpr.height = Mathf.CeilToInt(count / 3f)*123;
        }
        else
        {
            RewardBgSpr.gameObject.SetActive(false);
        }
    }

    private int SetGroupRewardList(ExlRow exlRow, UIGrid rewardGroup)
    {
        Transform obj_save = ItemRewardPre.transform;
        // All existing children are hidden first so items left from an entry with more rewards
        // stay hidden; children for this entry are then fetched by index.
        ExtendTransformTools.ShowAllChild(rewardGroup.transform, false);
        string[] reward = exlRow.GetRowField(ExlField_SeasonReward.Reward).ToString().Split('|');
        string[] rewardNum = exlRow.GetRowField(ExlField_SeasonReward.RewardNum).ToString().Split('|');
        // Reward ids and counts are parallel '|' lists; if their lengths differ nothing is filled
        // and the returned 0 hides the background.
        if (reward == null || reward.Length < 1 || rewardNum == null || rewardNum.Length < 1 || reward.Length != rewardNum.Length) return 0;
        for (int i = 0; i < reward.Length; i++)
        {
            int id = int.Parse(reward[i]);
            int itemCount = int.Parse(rewardNum[i]);
            GameObject item = ExtendTransformTools.GetOrCreateChild(rewardGroup.transform, i, ItemRewardPre);
            item.GetComponent<RewardItemInfo>().Init(id, itemCount, item);
        }
        rewardGroup.Reposition();
        return reward.Length;
    }
}
