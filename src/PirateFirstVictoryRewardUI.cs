/*
 * Shows the defeated pirate's name and one reward item per position in the PirateData row's
 * FixedItem and FixedNum lists. Item views are created on demand and reused by later calls.
 * Getting the reward sends a delivery request for the stored mail id and then closes the window.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Window after a pirate's first defeat: the pirate's name and its first-victory rewards (the PirateData row's
/// FixedItem/FixedNum lists); the get button takes them from the reward mail the server sent.
/// </summary>
public class PirateFirstVictoryRewardUI : ComponentBase
{
    public UILabel PirateName;
    public UIGrid ItemParent;

    private long rewardMailId;
    private List<PirateFirstVictoryRewardItem> rewardList = new List<PirateFirstVictoryRewardItem>();

    public void InitPirate(int pirateId, long mailId)
    {
        rewardMailId = mailId;
        if (PirateName != null)
        {
            PirateName.text = ExlField_PirateData.GetPirateNameByID(pirateId);
        }
        ExlRow line = ExlDataMgr.PirateData.GetRowById(pirateId);
        GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/Pirate/PirateFirstVictoryRewardItem") as GameObject;
        // A missing row, prefab or parent leaves only the name set, with no reward items.
        if (line == null || prefab == null || ItemParent == null)
        {
            return;
        }
        string[] items = line.GetRowField(ExlField_PirateData.FixedItem).ToString().Split('|');
        string[] nums = line.GetRowField(ExlField_PirateData.FixedNum).ToString().Split('|');
        // Items and amounts are paired by position, and the shorter list sets the count. For
        // example, items "101|102|103" with nums "5|10" give two rewards.
        for (int i = 0; i < items.Length && i < nums.Length; i++)
        {
            if (i >= rewardList.Count)
            {
                rewardList.Add(NGUITools.AddChild(ItemParent.gameObject, prefab).GetComponent<PirateFirstVictoryRewardItem>());
            }
            rewardList[i].gameObject.SetActive(true);
            // int.Parse throws when an entry is not a plain integer.
            rewardList[i].InitGetItem(int.Parse(items[i]), int.Parse(nums[i]));
        }
        ItemParent.Reposition();
    }

    public void ClickGetReward()
    {
        // A mail id of 0 means no request is sent, and the window just closes.
        if (rewardMailId != 0)
        {
            GameSendMsg.MailDeliverReward(rewardMailId);
        }
        WorldUIMain.Instance.CloseWindowsBase(this);
    }
}
