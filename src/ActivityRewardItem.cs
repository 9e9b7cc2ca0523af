/*
 * Renders one ranking tier: a title built from a rank range and a column of reward slots. Init
 * formats the range, hides every slot, then fills slots in order from slot 1 through AddItemLest,
 * putting the gift first when there is one. The first four slots are fixed references that Awake
 * collects into rewardList; later slots are clones of the first one, made on demand and appended
 * to the same list. Each filled slot also stretches the row's box collider to reach it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityRewardItem : MonoBehaviour
{
    public UILabel title;
    public ActivityRewardItemList RewardItemList1;
    public ActivityRewardItemList RewardItemList2;
    public ActivityRewardItemList RewardItemList3;
    public ActivityRewardItemList RewardItemList4;
    BoxCollider boxCollider;
    List<ActivityRewardItemList> rewardList;
    int index;
    /// <summary>
    /// Base collider height and center; AddItemLest adds 50 to the height and subtracts 25 from the
    /// center per slot index.
    /// </summary>
    float initBoxSizeY = 60;
    float initBoxCenterY = 45;

    void Awake()
    {
        boxCollider = this.GetComponent<BoxCollider>();
        rewardList = new List<ActivityRewardItemList>();
        rewardList.Add(RewardItemList1);
        rewardList.Add(RewardItemList2);
        rewardList.Add(RewardItemList3);
        rewardList.Add(RewardItemList4);
    }

    /// <summary>
    /// Replaces each rank in place with a text template: "1", "2" and "3" each have their own
    /// template, and any other text, such as "10" or "01", gets the general one.
    /// </summary>
    public void FormatNum(string[] ranks)
    {
        for (int i = 0; i < ranks.Length; i++)
        {
            if (ranks[i] == "1")
            {
                ranks[i] = string.Format(ExlDataMgr.GetText(133), ranks[i]);
            }
            else if (ranks[i] == "2")
            {
                ranks[i] = string.Format(ExlDataMgr.GetText(134), ranks[i]);
            }
            else if (ranks[i] == "3")
            {
                ranks[i] = string.Format(ExlDataMgr.GetText(135), ranks[i]);
            }
            else
            {
                ranks[i] = string.Format(ExlDataMgr.GetText(136), ranks[i]);
            }
        }
    }

    public void Init(string rankRange, int rewardGift, List<net_pb.PBReward> rankRewards)
    {
        string[] ranks = rankRange.Split(',');
        FormatNum(ranks);
        // Parts are compared after formatting, so "5,5" shows one rank and "4,10" shows both ends
        // joined by "~"; a range with no comma uses its only part.
        if (ranks.Length >= 2 && ranks[0] != ranks[1])
        {
            title.text = ranks[0] + "~" + ranks[1] + " " + ExlDataMgr.GetText(2733);
        }
        else
        {
            title.text = ranks[0]  + " " + ExlDataMgr.GetText(2733);
        }
        index = 1;
        //清空列表
        RewardItemList1.gameObject.SetActive(false);
        RewardItemList2.gameObject.SetActive(false);
        RewardItemList3.gameObject.SetActive(false);
        RewardItemList4.gameObject.SetActive(false);
        // Clones beyond the first four are hidden too, so a reused row with fewer rewards shows no
        // leftover slots.
        if (rewardList != null)
        {
            for (int i = 0; i < rewardList.Count; i++)
            {
                if (rewardList[i].gameObject.activeSelf)
                {
                    rewardList[i].gameObject.SetActive(false);
                }
            }
        }
        // A gift of -1 means none; otherwise the gift fills slot 1 and rewards start at slot 2.
        if (rewardGift != -1)
        {
            AddItemLest(index, rewardGift);
            index++;
        }
        for (int i = 0; i < rankRewards.Count; i++)
        {
            int reward_type = rankRewards[i].type;

            long arg1 = rankRewards[i].arg1;
            int arg2 = rankRewards[i].arg2;

            // Rewards typed -1 are skipped without taking a slot, so filled slots stay contiguous.
            if (reward_type != -1)
            {
                AddItemLest(index, reward_type, arg1, arg2);
                index++;
            }
        }
    }

    void AddItemLest(int index, int ag1, long ag2 = 0, int ag3 = 0)
    {
        ActivityRewardItemList item = null;
        if (index == 1)
        {
            item = RewardItemList1;
        }
        else if (index == 2)
        {
            item = RewardItemList2;
        }
        else if (index == 3)
        {
            item = RewardItemList3;
        }
        else if (index == 4)
        {
            item = RewardItemList4;
        }
        else
        {
            item = GetFreeRewardItem(index);
        }
        // The collider follows the latest slot, e.g. slot 3 gives height 60 + 150 = 210 and center
        // 45 - 75 = -30. The resize happens before the null check, so it applies even when no slot
        // is found.
        Vector3 boxCollidersize = boxCollider.size;
        boxCollidersize.y = initBoxSizeY + index * 50;
        boxCollider.size = boxCollidersize;
        Vector3 boxCollidercenter = boxCollider.center;
        boxCollidercenter.y = initBoxCenterY - index * 25;
        boxCollider.center = boxCollidercenter;

        if (item == null)
        {
            GameDebug.LogError("==GetFreeRewardItem Error==" + index);
            return;
        }

        item.gameObject.SetActive(true);
        // A zero second argument marks a gift: icon and name come from the gift table through
        // GetgiftID, and the count shows "1". IDs from 10001 to 10011 other than 10010 also show
        // "1"; other rewards show their count through GameCoinUtil.
        if (ag2 == 0)
        {
            item.Init(ExlField_AllianceGift.GetGiftIcon(GetgiftID(ag1)), ExlField_AllianceGift.GetGiftName(GetgiftID(ag1)), "1", ag2);
        }
        else if (ag2 > 10000 && ag2 <= 10011 && ag2 != 10010)
        {
            item.Init(RewardIcon(ag1, ag2, ag3), RewardText(ag1, ag2, ag3), "1", ag2);
        }
        else
        {
            item.Init(RewardIcon(ag1, ag2, ag3), RewardText(ag1, ag2, ag3), GameCoinUtil.ToQianFenHaoString(ag3), ag2);
        }
    }

    ActivityRewardItemList GetFreeRewardItem(int index)
    {
        // An index already backed by a slot returns it; clones are appended in order, so index n
        // maps to rewardList[n - 1]. A new clone sits 50 units lower per index, e.g. index 5 lies
        // 200 below slot 1.
        if (index <= rewardList.Count && index > 0)
        {
            return rewardList[index - 1];
        }
        ActivityRewardItemList item = null;
        GameObject newobj = NGUITools.AddChild(RewardItemList1.transform.parent.gameObject, RewardItemList1.gameObject);
        item = newobj.GetComponent<ActivityRewardItemList>();
        if (item == null)
        {
            newobj.SetActive(false);
        }
        else
        {
            Vector3 itemPos = RewardItemList1.transform.localPosition;
            itemPos.y += 50f;
            itemPos.y -= index * 50;
            newobj.transform.localPosition = itemPos;            
            rewardList.Add(item);
        }
        return item;
    }

    string RewardText(int type, long arg1, int arg2)
    {
        return RewardTools.GetRewardNameLab(new net_pb.PBReward()
        {
            type = type,
            arg1 = arg1,
            arg2 = arg2
        });
    }

    string RewardIcon(int type, long arg1, int arg2)
    {
        return RewardTools.GetRewardIconPath(new net_pb.PBReward()
        {
            type = type,
            arg1 = arg1,
            arg2 = arg2
        });
    }

    /// <summary>
    /// Returns the GiftID of the first gift-table row whose QualityID equals the given value, or 0
    /// when none matches.
    /// </summary>
    int GetgiftID(int type)
    {
        int count = ExlDataMgr.AllianceGift.GetRowCount();
        for (int i = 0; i <= count; i++)
        {
            ExlRow r = ExlDataMgr.AllianceGift.GetRowByIndex(i);
            if (r != null)
            {
                int quality = (int)r.GetRowField(ExlField_AllianceGift.QualityID);
                if (quality == type)
                {
                    return (int)r.GetRowField(ExlField_AllianceGift.GiftID);
                }
            }
        }
        return 0;
    }
}
