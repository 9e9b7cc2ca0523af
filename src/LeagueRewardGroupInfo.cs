/*
 * Builds a list of reward tiers from table rows, one cloned row per tier under VictoryTable.
 * SetRewardGroup sets the header texts for the given type, destroys the rows from the last call,
 * and then clones the RewardBgSpr template once for each row. Each clone holds a point-range title
 * and up to three reward slots. lastPoint carries the previous row's threshold from one row to the
 * next, so the rows must be passed in order from the highest point threshold down. The prefab
 * loaded in Awake is used only by the pooled GetRewardGroup lookup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LeagueRewardGroupInfo : MonoBehaviour
{
    public GameObject TopTitle1;
    public UITable VictoryTable;
    public UITable FailedTable;
    public UILabel VictoryLabel;
    public UILabel FailedLabel;
    public UILabel RewardTitleLabel;
    public UITable RewardTable;
    public UISprite DragObj;
    /// <summary>
    /// Prefab for a single reward entry, loaded once in Awake and cloned by GetRewardGroup.
    /// </summary>
    private GameObject ItemRewardInfoPre;
    
    /// <summary>
    /// Pool of reward entries created by GetRewardGroup; inactive entries are free for reuse.
    /// </summary>
    private List<RewardItemInfo> RewardItem = new List<RewardItemInfo>();
    /// <summary>
    /// Rows cloned by the last SetRewardGroup call, kept so the next call can destroy them.
    /// </summary>
    private List<GameObject> rewardRows = new List<GameObject>();

    public GameObject RewardBgSpr;
    /// <summary>
    /// Point threshold of the previous row that had points, used to close the next row's range; 0
    /// means no such row yet.
    /// </summary>
    int lastPoint;
    private int type;
    void Awake()
    {
        ItemRewardInfoPre = GameAssetCache.LoadPrefab("Prefabs/LeagueMatch/ItemRewardInfo", false, true, true) as GameObject;
    }

    /// <summary>
    /// Types 0 and 2 show TopTitle1 and set RewardTitleLabel. Types 1 and 3 hide it and leave
    /// RewardTitleLabel as it was. Any other type leaves every label unchanged but still rebuilds
    /// the rows.
    /// </summary>
    public void SetRewardGroup(int type, List<ExlRow> rewardGroupRowList)    
    {
        this.type = type;
        switch (type)
        {
            case 0:
                TopTitle1.gameObject.SetActive(true);
                RewardTitleLabel.text = ExlDataMgr.GetText(2000907);
                VictoryLabel.text = ExlDataMgr.GetText(2000908);
                break;
            case 1:
                TopTitle1.gameObject.SetActive(false);
                VictoryLabel.text = ExlDataMgr.GetText(2000910);
                break;
            case 2:
                TopTitle1.gameObject.SetActive(true);
                RewardTitleLabel.text = ExlDataMgr.GetText(2000911);
                VictoryLabel.text = ExlDataMgr.GetText(2000912);
                break;
            case 3:
                TopTitle1.gameObject.SetActive(false);
                VictoryLabel.text = ExlDataMgr.GetText(2000913);
                break;
            default:
                break;
        }

        // Resetting lastPoint here makes the first row of the new list open-ended ("N+") instead
        // of continuing the previous list's range.
        lastPoint = 0;
        for (int i = 0; i < rewardRows.Count; i++)
        {
            NGUITools.Destroy(rewardRows[i]);
        }
        rewardRows.Clear();
        // The template is switched on only while cloning, so the clones start active; it is
        // switched off again afterwards so the template itself never shows in the table.
        RewardBgSpr.SetActive(true);
        for (int i = 0; i < rewardGroupRowList.Count; i++)
        {
            RefreshItemRewardGroup(rewardGroupRowList[i]);
        }
        
        RewardBgSpr.SetActive(false);
        // Both tables are repositioned once, after all rows exist, so the layout is worked out a
        // single time.
        VictoryTable.Reposition();
        RewardTable.Reposition(); 


    }

    void GuiZero()
    {
        Vector3 pos = VictoryTable.transform.localPosition;
        pos.x = 0;
        VictoryTable.transform.localPosition = pos;
    }

    /// <summary>
    /// Reads Rank, RewardType and RewardPoint with int.Parse on the field text, so a non-numeric
    /// cell throws before any clone is made.
    /// </summary>
    void RefreshItemRewardGroup(ExlRow rewardGroupRow)
    {
        int rank = int.Parse(rewardGroupRow.GetRowField(ExlField_BattleReward.Rank).ToString());
        int type = int.Parse(rewardGroupRow.GetRowField(ExlField_BattleReward.RewardType).ToString());
        int point = int.Parse(rewardGroupRow.GetRowField(ExlField_BattleReward.RewardPoint).ToString());

        GameObject row = NGUITools.AddChild(VictoryTable.gameObject, RewardBgSpr);
        rewardRows.Add(row);
        UITable item = row.GetComponentInChildren<UITable>();
        UILabel title = item.transform.GetChild(0).GetComponent<UILabel>();

        // Range example for rows with points 100, 50, 0. The first row gets "100+" and lastPoint
        // becomes 100. The second gets "50-99" and lastPoint becomes 50. The third has no points,
        // so its title is destroyed and lastPoint stays 50.
        if (point > 0)
        {
            item.gameObject.SetActive(true);
            title.gameObject.SetActive(true);
            if (lastPoint != 0)
            {
                title.text = string.Format("{0}-{1}", point, lastPoint - 1);
            }
            else
            {
                title.text = string.Format("{0}+", point);
            }
            lastPoint = point;
        }
        else
        {
            if (title != null)
            { 
                // Rows without points lose their title object, so the childCount test further down
                // counts only the reward slots.
                UnityEngine.Object.Destroy(title.gameObject);
            }
        }
      
        // The cloned row must carry at least three RewardItemInfo slots. Otherwise its item table
        // is destroyed and the row stays in rewardRows with no rewards.
        var commp = item.GetComponentsInChildren<RewardItemInfo>();
        if (commp == null || commp.Length < 3)
        {
            UnityEngine.Object.Destroy(item.gameObject);
            return;
        }

        
        RewardItemInfo info = commp[0];

        int rewardResult1 = int.Parse(rewardGroupRow.GetRowField(ExlField_BattleReward.Reward_1).ToString());
        int rewardCount1 = int.Parse(rewardGroupRow.GetRowField(ExlField_BattleReward.RewardNum_1).ToString());
        // A slot is filled only when both its reward id and its count are positive. Otherwise it
        // is left as it came from the template.
        if (rewardResult1 > 0 && rewardCount1 > 0 && info != null)
        {
            info.Init(rewardResult1, rewardCount1, item.gameObject);
        }

        info = commp[1];
        int rewardResult2 = int.Parse(rewardGroupRow.GetRowField(ExlField_BattleReward.Reward_2).ToString());
        int rewardCount2 = int.Parse(rewardGroupRow.GetRowField(ExlField_BattleReward.RewardNum_2).ToString());
        if (rewardResult2 > 0 && rewardCount2 > 0 && info != null)
        {
            info.Init(rewardResult2, rewardCount2, item.gameObject);
        }

        info = commp[2];
        int rewardResult3 = int.Parse(rewardGroupRow.GetRowField(ExlField_BattleReward.Reward_3).ToString());
        int rewardCount3 = int.Parse(rewardGroupRow.GetRowField(ExlField_BattleReward.RewardNum_3).ToString());
        if (rewardResult3 > 0 && rewardCount3 > 0 && info != null)
        {
            info.Init(rewardResult3, rewardCount3, item.gameObject);
        }

        // Each row re-anchors DragObj's bottom to its own row, so after the loop the sprite is
        // anchored to the last row built.
        DragObj.bottomAnchor.Set(item.transform.parent, 0, 0f); 
        //把竖线拉出来
        if (item.transform.childCount > 1)
        {
            // The item table stays visible only if it still has more than one child. It is
            // repositioned only for rows whose title was removed, to close the gap it left.
            item.gameObject.SetActive(true);
            if (point <= 0)
            {
                item.Reposition();
            }
          
        }
        else
        {
            item.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the first inactive pooled entry, or clones the prefab under intergalObj and adds it
    /// to the pool. Either way the entry is active on return.
    /// </summary>
    private RewardItemInfo GetRewardGroup(GameObject intergalObj)
    {
        RewardItemInfo item = null;
        for (int i = 0; i < RewardItem.Count; i++)
        {
            if (!(RewardItem[i].gameObject.activeSelf))
            {
                item = RewardItem[i];
                break;
            }
        }

        if (item == null)
        {
            item = NGUITools.AddChild(intergalObj, ItemRewardInfoPre).GetComponent<RewardItemInfo>();
            RewardItem.Add(item);
        }

        if (!(item.gameObject.activeSelf))
        {
            item.gameObject.SetActive(true);
        }
       
        return item;
    }

    public bool GetActive()
    {
        return gameObject.activeSelf;
    }
}
