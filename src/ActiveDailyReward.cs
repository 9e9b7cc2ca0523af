/*
 * Reward window that lists reward items in a table and sends one of four claim requests. Each Init
 * method hides the pooled ActiveDailyRewardItem entries, reactivates or creates entries for its
 * reward list, then sets the claim button, its red light and the labels. InitTaskReward,
 * InitPromotePayReward and InitPowerRankReward also set a mode flag. GetReward checks those flags
 * in the order task, promote pay, power rank, and otherwise claims the daily box by ScoreBoxID.
 * OnEnable clears the flags; entries are kept in ItemList and reused rather than destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActiveDailyReward : ComponentBase
{

    public UILabel Title;
    public GameObject ActiveBoost;
    public UIScrollView SV;
    public UITable table;
    public UIButton GetBtn;
    public UILabel GetBtnLabel;
    /// <summary>
    /// Loaded once in Awake and instantiated under table whenever ItemList has no hidden entry to
    /// reuse.
    /// </summary>
    private GameObject ActiveDailyRewardItemPrefab;
    /// <summary>
    /// Box id sent by the plain daily claim; InitPromotePayReward and InitPowerRankReward also
    /// write it from their own row.
    /// </summary>
    private int ScoreBoxID;
    /// <summary>
    /// Pool of reward entries; an entry's active state marks it as in use.
    /// </summary>
    List<ActiveDailyRewardItem> ItemList = new List<ActiveDailyRewardItem>();
    /// <summary>
    /// Mode flags read by GetReward and cleared in OnEnable.
    /// </summary>
    private bool IsTaskPanel = false;
    private bool isPromotePay=false;
    public GameObject RedLight;
    private bool isPowerRank = false;
    void Awake()
    {
        ActiveDailyRewardItemPrefab = GameAssetCache.LoadPrefab("Prefabs/ActiveDaily/ActiveDailyRewardItem") as GameObject;
    }

    void OnEnable()
    {
        IsTaskPanel = false;
        isPromotePay=false;
        isPowerRank=false;
    }

    void OnDisable()
    {
        // Hides ActiveBoost whenever the window is disabled.
        if (ActiveBoost.activeSelf)
        {
            ActiveBoost.SetActive(false);
        }
    }


    public void InitActiveDailyReward(bool CanGet, ExlRow line, bool alreadyGot = false,bool haveboost=false)
    {
        if (line == null)
            return;

     
        // Item ids and counts are parallel '|'-separated lists, such as ids "101|102" with counts
        // "5|1". Ids beyond the number of counts are skipped.
        string id = line.GetRowField(ExlField_PointsCorrespondingReward.Arg1_1).ToString();
        string counts = line.GetRowField(ExlField_PointsCorrespondingReward.Arg1_2).ToString();
        string[] itemIds = id.Split('|');
        string[] itemCounts = counts.Split('|');


        GameObject tmpGO = null;
        int curItemId = -1;
        int curItemNum = -1;
        for (int i = 0; i < ItemList.Count;i++ )
        {
            ItemList[i].gameObject.SetActive(false);
        }
        int TmpNum = 1;
        // With haveboost, every count is multiplied by config arg 200: a count of 5 with a
        // multiplier of 2 shows 10.
        if (haveboost)
            TmpNum = int.Parse(ExlField_GameConfig.GetArg1(200));
        for (int i = 0; i < itemIds.Length; i++)
        {
            if (i >= itemCounts.Length)
                continue;            
            curItemId = int.Parse(itemIds[i]);
            curItemNum = int.Parse(itemCounts[i]);
            // An id or count of -1 is skipped.
            if (curItemId != -1 && curItemNum != -1)
            {
                bool needCreate = false;
                // Reuses the first hidden entry. needCreate becomes true when an entry was reused,
                // so the creation branch below runs only when every pooled entry is already
                // active.
                for (int j = 0; j < ItemList.Count; j++)
                {
                    if (!ItemList[j].gameObject.activeSelf)
                    {
                        needCreate = true;
                        ItemList[j].gameObject.SetActive(true);
                        ItemList[j].InitActiveDailyRewardItem(curItemId,curItemNum*TmpNum);
                        break;
                    }
                }
                if (!needCreate)
                {


                    tmpGO = NGUITools.AddChild(table.gameObject, ActiveDailyRewardItemPrefab);
                    ActiveDailyRewardItem rewardItem = tmpGO.GetComponent<ActiveDailyRewardItem>();
                    ItemList.Add(rewardItem);
                    if (rewardItem != null)
                    {
                        rewardItem.InitActiveDailyRewardItem(curItemId, curItemNum * TmpNum);
                    }
                }
            }
                
        }
        // The button's enabled state and the red light both follow CanGet; alreadyGot only changes
        // the label text.
        GetBtn.isEnabled = CanGet;
        RedLight.SetActive(CanGet);
        ScoreBoxID =(int)line.GetRowField(ExlField_PointsCorrespondingReward.ID);
        if (alreadyGot)
        {
            GetBtnLabel.text = ExlDataMgr.GetText(4812);//已领取
        }
        else
        {
            GetBtnLabel.text = ExlDataMgr.GetText(2000239);//领取
        }
        if (CanGet)
        {
            Title.text = ExlDataMgr.GetText(2000238);//恭喜您获得以下奖励
        }
        else
        {
            Title.text = ExlDataMgr.GetText(2000240);//现在领取以下奖励:
        }
        // Deferred layout of the table and scroll view after entries were shown, hidden or added.
        table.RepositionLate();
        SV.RepositionLate();

    }
    public void InitTaskReward(bool CanGet)
    {
        GetBtn.isEnabled = CanGet;
        RedLight.SetActive(CanGet);
        Title.text = ExlDataMgr.GetText(2000340);
        GetBtnLabel.text = ExlDataMgr.GetText(2000239);//领取
        // Makes GetReward send the task-reward request instead of a box claim.
        IsTaskPanel = true;
        for (int i = 0; i < ItemList.Count; i++)
        {
            ItemList[i].gameObject.SetActive(false);
        }
        // The reward list comes from the group of the first task in TaskMgr.TaskList. If either
        // lookup fails, all entries stay hidden and no layout is requested.
        ExlRow line = ExlDataMgr.EpicQuest.GetRowById(Game.TaskMgr.TaskList[0].missionId);
        if (line != null)
        {
            int id = (int)line.GetRowField(ExlField_EpicQuest.EpicGroup);
            ExlRow groupLine = ExlDataMgr.EpicGroup.GetRowById(id);
            if (groupLine != null)
            {
                string IDstr = groupLine.GetRowField(ExlField_EpicGroup.Reward_ID).ToString();
                string NUMStr = groupLine.GetRowField(ExlField_EpicGroup.Reward_NUM).ToString();

                string[] itemIds = IDstr.Split('|');
                string[] itemCounts = NUMStr.Split('|');
                GameObject tmpGO = null;
                for (int i = 0; i < itemIds.Length; i++)
                {
                    if (i >= itemCounts.Length)
                        continue;
                    // Entries are reused by position i rather than by first hidden slot; this
                    // works because every entry was just hidden above.
                    if (i < ItemList.Count)
                    {
                        ItemList[i].gameObject.SetActive(true);
                        ItemList[i].InitActiveDailyRewardItem(int.Parse(itemIds[i]), int.Parse(itemCounts[i]));
                    }
                    else
                    {
                        tmpGO = NGUITools.AddChild(table.gameObject, ActiveDailyRewardItemPrefab);
                        ActiveDailyRewardItem rewardItem = tmpGO.GetComponent<ActiveDailyRewardItem>();
                        ItemList.Add(rewardItem);
                        if (rewardItem != null)
                        {
                            rewardItem.InitActiveDailyRewardItem(int.Parse(itemIds[i]), int.Parse(itemCounts[i]));
                        }
                    }
                }
                table.RepositionLate();
                SV.RepositionLate();
            }
        }
    }

    /// <summary>
    /// Ids captured by the promote-pay and power-rank inits, then sent by GetReward.
    /// </summary>
    private int curPromotePayId;
    private int curEventId;
    private int curId;

    public void InitPromotePayReward(bool CanGet, ExlRow line, bool alreadyGot = false)
    {
        // Set before the null check, so GetReward takes the promote-pay path even when line is
        // null.
        isPromotePay = true;
        if (line == null)
            return;

        curPromotePayId = (int)line.GetRowField(ExlField_CostRank.PromotePayID);
        curId = (int)line.GetRowField(ExlField_CostRank.ID);

        for (int i = 0; i < ItemList.Count; i++)
        {
            ItemList[i].gameObject.SetActive(false);
        }
        int curItemId = -1;
        int curItemNum = -1;
        #region arg1
        curItemId = (int)line.GetRowField(ExlField_CostRank.RewardID_1);
        // Each of the three reward slots is shown only when its id is neither 0 nor -1, and its
        // count is read only in that case.
        if(curItemId!=0 && curItemId!=-1)
        {
            curItemNum =(int) line.GetRowField(ExlField_CostRank.RewardNUM_1);
            ActiveDailyRewardItem rewardItem = GetFreeRewardItem();
            if (rewardItem != null)
            {
                rewardItem.InitActiveDailyRewardItem(curItemId, curItemNum);
            }
        }
        #endregion

        #region arg2
        curItemId = (int)line.GetRowField(ExlField_CostRank.RewardID_2);
        if (curItemId != 0 && curItemId != -1)
        {
            curItemNum = (int)line.GetRowField(ExlField_CostRank.RewardNUM_2);
            ActiveDailyRewardItem rewardItem = GetFreeRewardItem();
            if (rewardItem != null)
            {
                rewardItem.InitActiveDailyRewardItem(curItemId, curItemNum);
            }
        }
        #endregion

        #region arg3
        curItemId = (int)line.GetRowField(ExlField_CostRank.RewardID_3);
        if (curItemId != 0 && curItemId != -1)
        {
            curItemNum = (int)line.GetRowField(ExlField_CostRank.RewardNUM_3);
            ActiveDailyRewardItem rewardItem = GetFreeRewardItem();
            if (rewardItem != null)
            {
                rewardItem.InitActiveDailyRewardItem(curItemId, curItemNum);
            }
        }
        #endregion
       
        // Lays the table out at once; deferred repositions follow at the end.
        table.Reposition();

        GetBtn.isEnabled = CanGet;
        RedLight.SetActive(CanGet);
        ScoreBoxID = (int)line.GetRowField(ExlField_PointsCorrespondingReward.ID);
        if (alreadyGot)
        {
            GetBtnLabel.text = ExlDataMgr.GetText(4812);//已领取
        }
        else
        {
            GetBtnLabel.text = ExlDataMgr.GetText(2000239);//领取
        }
        if (CanGet)
        {
            Title.text = ExlDataMgr.GetText(2000238);//恭喜您获得以下奖励
        }
        else
        {
            Title.text = ExlDataMgr.GetText(2000240);//现在领取以下奖励:
        }
        table.RepositionLate();
        SV.RepositionLate();

    }

    public void InitPowerRankReward(bool CanGet, ExlRow line, bool alreadyGot = false)
    {
        // As with promote pay, the mode is set before line is checked.
        isPowerRank = true;
        if (line == null)
            return;

        // The row's SevenDayID and ID are the two values GetReward sends for a power-rank claim.
        curEventId = (int)line.GetRowField(ExlField_PowerRankDetail.SevenDayID);
        curId = (int) line.GetRowField(ExlField_PowerRankDetail.ID);
        for (int i = 0; i < ItemList.Count; ++i)
        {
            ItemList[i].gameObject.SetActive(false);
        }
        int curItemId = -1;
        int curItemNum = -1;
        #region arg1
        curItemId = (int)line.GetRowField(ExlField_PowerRankDetail.RewardID_1);
        if (curItemId != 0 && curItemId != -1)
        {
            curItemNum = (int)line.GetRowField(ExlField_PowerRankDetail.RewardNUM_1);
            ActiveDailyRewardItem rewardItem = GetFreeRewardItem();
            if (rewardItem != null)
            {
                rewardItem.InitActiveDailyRewardItem(curItemId, curItemNum);
            }
        }
        #endregion

        #region arg2
        curItemId = (int)line.GetRowField(ExlField_PowerRankDetail.RewardID_2);
        if (curItemId != 0 && curItemId != -1)
        {
            curItemNum = (int)line.GetRowField(ExlField_PowerRankDetail.RewardNUM_2);
            ActiveDailyRewardItem rewardItem = GetFreeRewardItem();
            if (rewardItem != null)
            {
                rewardItem.InitActiveDailyRewardItem(curItemId, curItemNum);
            }
        }
        #endregion

        #region arg3
        curItemId = (int)line.GetRowField(ExlField_PowerRankDetail.RewardID_3);
        if (curItemId != 0 && curItemId != -1)
        {
            curItemNum = (int)line.GetRowField(ExlField_PowerRankDetail.RewardNUM_3);
            ActiveDailyRewardItem rewardItem = GetFreeRewardItem();
            if (rewardItem != null)
            {
                rewardItem.InitActiveDailyRewardItem(curItemId, curItemNum);
            }
        }
        #endregion

        table.Reposition();

        GetBtn.isEnabled = CanGet;
        RedLight.SetActive(CanGet);
        ScoreBoxID = (int)line.GetRowField(ExlField_PointsCorrespondingReward.ID);//礼包ID
        if (alreadyGot)
        {
            GetBtnLabel.text = ExlDataMgr.GetText(4812);//已领取
        }
        else
        {
            GetBtnLabel.text = ExlDataMgr.GetText(2000239);//领取
        }
        if (CanGet)
        {
            Title.text = ExlDataMgr.GetText(2000238);//恭喜您获得以下奖励
        }
        else
        {
            // For power rank the not-claimable title uses text 2743 instead of 2000240.
            Title.text = ExlDataMgr.GetText(2743);//奖励预览
        }
        table.RepositionLate();
        SV.RepositionLate();
    }

    /// <summary>
    /// Activates and returns the first hidden pooled entry, or instantiates a new one, adds it to
    /// ItemList and returns it. The result is null if the prefab lacks the component, which the
    /// callers check.
    /// </summary>
    private ActiveDailyRewardItem GetFreeRewardItem()
    {
        // active free
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (!ItemList[i].gameObject.activeSelf)
            {
                ItemList[i].gameObject.SetActive(true);
                return ItemList[i];
            }
        }

        // create new
        var tmpGO = NGUITools.AddChild(table.gameObject, ActiveDailyRewardItemPrefab);
        ActiveDailyRewardItem rewardItem = tmpGO.GetComponent<ActiveDailyRewardItem>();
        ItemList.Add(rewardItem);
        return rewardItem;
    }

    public void Close()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
    public void GetReward()
    {
        // The flags are checked in a fixed order, so if more than one is set, the task mode wins.
        // Only the task path opens LittleLoading.
        if (IsTaskPanel)
        {
            LittleLoading.Open(3);
            GameSendMsg.GetTaskReward();
        }
        else if (isPromotePay)
        {
            GameSendMsg.C2SGetPromoteReward(curPromotePayId,curId);
        }
        else if(isPowerRank)
        {
            GameSendMsg.C2SGetPowerRankReward(curEventId, curId);
        }
        else
        {
            GameSendMsg.C2SActiveDailyBox(ScoreBoxID);
        }

        // The window closes right after sending, whichever request went out.
        Close();
    }

}
