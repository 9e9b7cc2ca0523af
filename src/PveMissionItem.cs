/*
 * Displays one PVE subsection row with its name, combat figure, reward items and a challenge
 * button whose enabled state follows the subsection's lock state. Init must run with an order id
 * before the click handlers are used, because it loads the table row they read. Reward widgets are
 * kept in a pool and reused on each Init. The button state is refreshed whenever the game raises
 * an attack-reward event that matches this item's chapter and order ids. Clicking challenge
 * records the order id on the mission window and opens the formation window unless a guide stops
 * it.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class PveMissionItem : MonoBehaviour
{   
    public UITable Grid;
    public UILabel SubsectionName;
    public UILabel Combat;
    public UIButton ChallengeBtn;
    public UILabel ChallengeLabel;

    /// <summary>
    /// Table row for the current order id. It stays null until Init finds a row, and
    /// OnClickGetMoreBtn passes it on as it is.
    /// </summary>
    private ExlRow SubsectionLine;
    private GameObject reward;
    private int curChapterId;
    //子关卡ID
    private int curOrderId;
    private string combat = string.Empty;


    /// <summary>
    /// Pooled reward widgets. Entries past the current reward count are hidden, not destroyed.
    /// </summary>
    private List<Paypackage_info> MissionRewardlist = new List<Paypackage_info>();

    void Awake()
    {
        // Loaded once per item. Every reward widget created in GetItemReward is cloned from this
        // prefab.
        reward = GameAssetCache.LoadPrefab("Prefabs/PVE/PveRewardItem") as GameObject;
        // Removed again in OnDestroy, so the shared game event does not call into a destroyed
        // item.
        Game.Instance.getPVEAttaclRewardEvent += RefreshState;
    }

    void OnDestroy()
    {
        Game.Instance.getPVEAttaclRewardEvent -= RefreshState;
    }

    public void Init(int orderId)
    {
        curOrderId = orderId;

        SubsectionLine = ExlDataMgr.PVESubsection.GetRowById(curOrderId);
        // With no row, the labels, rewards and button keep whatever an earlier Init set.
        if (SubsectionLine == null) return;

        // Cached so that RefreshState can match incoming reward messages by chapter as well as by
        // order id.
        curChapterId = (int)SubsectionLine.GetRowField(ExlField_PVESubsection.ChapterId);
        //章节名字
        SubsectionName.text = ExlField_PVESubsection.GetSubsectionName(curOrderId);
        // The Combat field is parsed with int.Parse, which throws on non-integer text, and run
        // through ToQianFenHaoString. The result is kept in combat and inserted into the localized
        // format text.
        combat = GameCoinUtil.ToQianFenHaoString(int.Parse(SubsectionLine.GetRowField(ExlField_PVESubsection.Combat).ToString()));
        if(Combat != null)
        {
            Combat.text = string.Format(ExlDataMgr.GetText(2002078), combat);
        }
        SubsectionLine.GetRowField(ExlField_PVESubsection.OrderId);
        // Rewards come from the subsection row found through this row's own OrderId field.
        GetItemReward(ExlDataMgr.PVESubsection.GetRowById((int)SubsectionLine.GetRowField(ExlField_PVESubsection.OrderId)));
        // Runs last, so the button reflects the lock state of the order id that was just set.
        setBtnState();
    }

    /// <summary>
    /// A locked subsection gets a disabled button and one localized label, and any other state
    /// enables the button with another label. Widget references that are null are skipped.
    /// </summary>
    public void setBtnState()
    {
        if (Game.PveMgr.GetSubsectionState(curOrderId) == SubsectionState.Lock)
        {
            if (ChallengeBtn != null)
            {
                ChallengeBtn.isEnabled = false;
            }
            if (ChallengeLabel != null)
            {
                ChallengeLabel.text = ExlDataMgr.GetText(2002079);
            }
        }
        else
        {
            if (ChallengeBtn != null)
            {
                ChallengeBtn.isEnabled = true;
            }
            if (ChallengeLabel != null)
            {
                ChallengeLabel.text = ExlDataMgr.GetText(2002072);
            }
        }
    }

    void RefreshState(S2CPVEStageAttackRewards ays)
    {
        // Both the chapter id and the order id must match; reward messages for other subsections
        // are ignored.
        if (ays.chapterId == curChapterId && ays.orderId == curOrderId)
        {
            setBtnState();
        }
    }

    /// <summary>
    /// RewardIds and RewardNums are parallel '|'-separated lists, e.g. "101|102" with "5|1" gives
    /// item 101 x5 and 102 x1. Extra ids beyond the count list are skipped. Pooled widgets past the
    /// new count are hidden.
    /// </summary>
    void GetItemReward(ExlRow line)
    {
        if (line != null)
        {
            //物品礼包
            string ids = line.GetRowField(ExlField_PVESubsection.RewardIds).ToString();
            // An empty field splits into one empty string, which int.Parse below does not accept
            // as a number.
            string nums = line.GetRowField(ExlField_PVESubsection.RewardNums).ToString();
            string[] id = ids.Split('|');
            string[] num = nums.Split('|');

            string boostsId = line.GetRowField(ExlField_PVESubsection.BoostsID).ToString();
            string boostsNum = line.GetRowField(ExlField_PVESubsection.BoostsNum).ToString();
            string[] boosts_Id = boostsId.Split('|');
            string[] boosts_Num = boostsNum.Split('|');

            for (int i = 0; i < id.Length; i++)
            {
                if (i >= num.Length) continue;

                // The pooled widget at index i is reactivated and refilled. Past the end of the
                // pool, a new child of Grid is created and appended, so the pool only ever grows.
                if (i < MissionRewardlist.Count)
                {
                    MissionRewardlist[i].gameObject.SetActive(true);
                    MissionRewardlist[i].InitItemList(int.Parse(id[i]), int.Parse(num[i]));
                }
                else
                {
                    GameObject obj = NGUITools.AddChild(Grid.gameObject, reward);
                    Paypackage_info tempscri = obj.GetComponent<Paypackage_info>();
                    MissionRewardlist.Add(tempscri);
                    tempscri.InitItemList(int.Parse(id[i]), int.Parse(num[i]));

                }
            }
            // Starts at the smaller list length, which is the number of widgets filled. For
            // example, 3 ids and 2 counts hide every widget from index 2 on.
            for (int j = Mathf.Min(id.Length, num.Length); j < MissionRewardlist.Count; j++)
            {
                MissionRewardlist[j].gameObject.SetActive(false);
            }
            // Lays out the table again after widgets were shown, hidden or added.
            Grid.Reposition();
        }
    }

    public void OnClickGetMoreBtn()
    {
        //海盗情报
        ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PVE/PvePirateDetailUI"); ;
        // The opened window is cast to PirateDetailUI and given the current row.
        PirateDetailUI pirate = cb as PirateDetailUI;
        pirate.InitPvePirateDetailUI(SubsectionLine);
    }


    public void OnClickChallengeBtn()
    {
        // The state is read fresh from PveMgr at click time, not from the button. A locked
        // subsection pushes a message and stops here.
        if (Game.PveMgr.GetSubsectionState(curOrderId) == SubsectionState.Lock)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127209);
            return;
        }

        if (PveMissionUI.Instance != null)
        {
            // The mission window's curOrderId filters its reward events and goes into its reward
            // request, so it is set before anything else opens.
            PveMissionUI.Instance.curOrderId = curOrderId;
        }
        Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.PVE_Message, 0);

        // When the guide manager reports an exit guide, the formation window is not opened.
        if ((UIGuideMgr.Instance != null) && UIGuideMgr.Instance.ISGuideforExit() == true)
        {
            return;
        }
        ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldUI/WorldArmSendFormationUI");
        WorldArmSendFormationUI tempWAF = cb as WorldArmSendFormationUI;
        // AddFormation is called with false on the formation window that was just opened.
        tempWAF.AddFormation(false);

    }
}
