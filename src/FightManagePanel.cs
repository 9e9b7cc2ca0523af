/*
 * Shows an alliance roster for one battle slot, split into five tables by member rank, and lets a
 * manager choose which members fight. Init stores the battle slot, the member list sorted by power
 * and the duel bean, then RefreshData rebuilds every row from server state; the same rebuild runs
 * whenever one of the three server events subscribed in OnEnable arrives. When a row is toggled it
 * calls RefreshCountAndPower, which keeps selectRoleIdList, the member count and the power total
 * in step. OkBtnClick compares the current selection with the snapshot taken at refresh and sends
 * it only if it changed.
 */
using net_pb;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FightManagePanel : ComponentBase
{
    /// <summary>
    /// Prefab for one roster row, loaded once in Awake and cloned by GetFightMemberInfo when no
    /// hidden row is free.
    /// </summary>
    private GameObject FightMemberInfoPre;

    public UITable ManageTable;
    /// <summary>
    /// Rows are placed under one of these tables by member rank (see GetInfoParent); rank 1 and any
    /// rank outside 2 to 5 share RewardGroupTable1.
    /// </summary>
    public UITable RewardGroupTable5;
    public UITable RewardGroupTable4;
    public UITable RewardGroupTable3;
    public UITable RewardGroupTable2;
    public UITable RewardGroupTable1;

    public UILabel MemberCountLabel;    //人数
    public UILabel PowerLabel;          //勇武力

    private int battleTimeId;

    private List<PBAllianceMember> memberList;

    /// <summary>
    /// Row pool keyed by role id; a hidden row is rekeyed to a new member rather than cloning
    /// another one.
    /// </summary>
    private Dictionary<long, FightMemberInfo> fightMemberDic = new Dictionary<long, FightMemberInfo>();
    //开始前添加到报名列表的人
    private List<long> selectRoleIdList = new List<long>();
    /// <summary>
    /// Totals shown by SetMemberCountAndPower; RefreshData rebuilds them from zero and
    /// RefreshCountAndPower adjusts them one member at a time.
    /// </summary>
    private int fightMemberCount;
    private long fightPowerCount;

    /// <summary>
    /// Role ids the server marked as selected at the last refresh; OkBtnClick compares the current
    /// selection against it to decide whether to send.
    /// </summary>
    private List<long> tempRoleIdList;

    /// <summary>
    /// True once the duel bean's start time is before server time; after that, rows show fight
    /// progress and OkBtnClick sends nothing.
    /// </summary>
    private bool StartActivity = false;
    private DuelFieldBean currentBean;

    // Use this for initialization
    void Awake()
    {
        FightMemberInfoPre = GameAssetCache.LoadPrefab("Prefabs/LeagueMatch/FightMemberInfo") as GameObject;
    }

    void OnEnable()
    {
        // Reset here so a reopened panel does not carry counts or selections from its last
        // showing; Init then rebuilds them.
        fightMemberCount = 0;
        fightPowerCount = 0;
        selectRoleIdList.Clear();
        if (tempRoleIdList != null)
        {
            tempRoleIdList.Clear();
        }
        StartActivity = false;

        // Each handler is removed again in OnDisable, so an inactive panel never refreshes.
        Game.Instance.S2CBattleGetMembersEvent += BattleGetMembers;
        Game.Instance.S2CBattleGetTopMembersEvent += BattleGetTopMembers;
        Game.Instance.S2CGetBermudaWarMembersEvent += GetBermudaWarMembers;
    }

  

    void OnDisable()
    {
        Game.Instance.S2CBattleGetMembersEvent -= BattleGetMembers;
        Game.Instance.S2CBattleGetTopMembersEvent -= BattleGetTopMembers;
        Game.Instance.S2CGetBermudaWarMembersEvent -= GetBermudaWarMembers;
    }

    public void Init(int battleTimeId, List<PBAllianceMember> memberList, DuelFieldBean currentBean)
    {
        this.battleTimeId = battleTimeId;
        this.memberList = memberList;
        if (memberList != null)
        {
            // Sorts the caller's list in place, so the caller sees the new order too.
            memberList.Sort(SortMemberList);
        }

        this.currentBean = currentBean;

        RefreshData(true);
    }

   

    private void BattleGetMembers(S2CBattleGetMembers ays)
    {
        RefreshData(false);
    }

    private void BattleGetTopMembers(S2CBattleTopGetMembers ays)
    {
        RefreshData(false);
    }

    private void RefreshData(bool isInit)
    { 
        // Without a roster there is nothing to show, so the window is closed instead.
        if (memberList == null)
        {
            WorldUIMain.Instance.CloseUIWindow(UI_WINDOW_TYPE.INSTANCE);
            return;
        }

        // Every pooled row is hidden first; GetFightMemberInfo reactivates only rows for members
        // in the current list, and the rest become free for reuse.
        if (fightMemberDic != null)
        {
            foreach (FightMemberInfo member in fightMemberDic.Values)
            {
                if (member.gameObject.activeSelf)
                {
                    member.gameObject.SetActive(false);
                }
            }
        }
        fightMemberCount = 0;
        fightPowerCount = 0;
        selectRoleIdList.Clear();
        if (tempRoleIdList != null)
        {
            tempRoleIdList.Clear();
        }

        long serTime = Game.GetServerTimeMilliseconds();
        if (currentBean != null)
        {
            // Example: a start time of 1000 ms and a server time of 1001 ms give true; equal times
            // give false.
            StartActivity = currentBean.GetStartTime() < serTime;
        }
        else
        {
            StartActivity = false;
        }

        Dictionary<long, BattleRoleBean> stateDic = null;
        // In the race course and end show states the state map comes from the top members;
        // otherwise it comes from the player's own alliance, and it stays null when the player has
        // no alliance, leaving every member unselected.
        if (Game.LeagueMatchMgr.GetBean().GetState() == LeagueMatchState.RaceCourse || Game.LeagueMatchMgr.GetBean().GetState() == LeagueMatchState.EndShow)
        {
            stateDic = Game.LeagueMatchMgr.GetTopMembers();
        }
        else if (Game.AlliancesMgr.AllianceInfo != null)
        {
            stateDic = Game.LeagueMatchMgr.GetMemberStateDic(Game.AlliancesMgr.AllianceInfo.id);
        }


        for (int i = 0; i < memberList.Count; i++)
        {
            RefreshItemMemberInfo(stateDic, memberList[i]);
        }

        SetMemberCountAndPower(fightMemberCount, fightPowerCount);

        // All five rank tables are laid out before the outer table is repositioned.
        RewardGroupTable5.Reposition();
        RewardGroupTable4.Reposition();
        RewardGroupTable3.Reposition();
        RewardGroupTable2.Reposition();
        RewardGroupTable1.Reposition();
        ManageTable.RepositionLate();
    }
     
    private void RefreshItemMemberInfo(Dictionary<long, BattleRoleBean> stateDic, PBAllianceMember member)
    {
        // The row is fetched and activated before the checks below, so in the started case it may
        // be hidden again straight away.
        FightMemberInfo temp = GetFightMemberInfo(member);
        bool isSelect = false;
        bool isRemind = false;
        bool isJoin = false; 
        BattleRoleBean roleBean = null;
        if (stateDic != null && stateDic.ContainsKey(member.role_id))
        {
            isSelect = stateDic[member.role_id].GetSelect();
            isRemind = stateDic[member.role_id].GetReminded();
            isJoin = stateDic[member.role_id].GetJoined();
            roleBean = stateDic[member.role_id];
        }
        if (StartActivity)//已开始需有StateDic数据才展示
        {
            if (stateDic != null && stateDic.ContainsKey(member.role_id))
            { 
                RefreshItemMemberInfo(StartActivity, isSelect, isRemind, isJoin, temp, member, roleBean);
            }
            else
            {
                if (temp != null)
                    temp.gameObject.SetActive(false);
            }
        }
        else
        {
            RefreshItemMemberInfo(StartActivity, isSelect, isRemind, isJoin, temp, member, roleBean);
        }

        // Selected members go into the snapshot even when their row is hidden, so OkBtnClick
        // compares against the server's full selection.
        if (isSelect)
        {
            if (tempRoleIdList == null)
            {
                tempRoleIdList = new List<long>();
            }
            tempRoleIdList.Add(member.role_id);
        }
    }

    private void RefreshItemMemberInfo(bool isStart, bool isFight, bool isRemind, bool isJoint, FightMemberInfo temp, PBAllianceMember memberBean, BattleRoleBean roleBean)
    {
        if (temp != null)
        {
            long time = 0;

            if (currentBean == null)//兼容以前的方案
            {
                time = Game.LeagueMatchMgr.GetBean().GetBattleStartTime();
            }
            else
            {
                time = currentBean.GetStartTime();
            }

            // The row works out its own state; only rows whose GetFightState is true count, so
            // before the start only selected members add to the totals, and after it every member
            // whose state is anything other than none.
            temp.InitMemberInfo(memberBean, isFight, time, isRemind, isStart, isJoint, roleBean);
            if (temp.GetFightState())
            {
                fightMemberCount++;
                fightPowerCount += memberBean.power;
                selectRoleIdList.Add(memberBean.role_id);
            }
        }
    }
     
    private void SetMemberCountAndPower(int fightMemberCount, long fightPowerCount)
    {
        // Shown as selected over maximum, for example "12/30".
        MemberCountLabel.text = string.Format("{0}/{1}", fightMemberCount, Game.LeagueMatchMgr.GetMaxMemberCount());
        PowerLabel.text = fightPowerCount.ToString();
    }

    /// <summary>
    /// Called by a row after it changed its state locally; false tells the row to roll back. A
    /// deselection is refused when the member is not in the list. Any other state leaves the totals
    /// unchanged and only redraws the labels.
    /// </summary>
    public bool RefreshCountAndPower(byte fightState, PBAllianceMember member)
    {
        //选入首发人数已达上限
        if (fightState == FightMemberInfo.FIGHTSTATE_SELECT && selectRoleIdList.Count >= Game.LeagueMatchMgr.GetMaxMemberCount())
        {
            // Example: with a maximum of 30 and 30 ids already selected, a 31st is refused.
            return false;
        }

        if (fightState == FightMemberInfo.FIGHTSTATE_SELECT)
        {
            fightMemberCount++;
            fightPowerCount += member.power;
            selectRoleIdList.Add(member.role_id);
        }
        else if (fightState == FightMemberInfo.FIGHTSTATE_CANSELECT)
        {
            if (selectRoleIdList.Contains(member.role_id))
            {
                fightMemberCount--;
                fightPowerCount -= member.power;
                selectRoleIdList.Remove(member.role_id);
            }
            else
            {
                return false;
            }
        }

        SetMemberCountAndPower(fightMemberCount, fightPowerCount);

        return true;
    }

    private FightMemberInfo GetFightMemberInfo(PBAllianceMember member)
    {
        FightMemberInfo temp = null;
        if (fightMemberDic.ContainsKey(member.role_id))
        {
            temp = fightMemberDic[member.role_id];
        }

        // When no row is keyed by this role id, the first hidden row is taken over and rekeyed; a
        // new row is cloned under RewardGroupTable1 only when none is hidden.
        if (temp == null)
        {
            long id = 0;
            foreach (long key in fightMemberDic.Keys)
            {
                if (!fightMemberDic[key].gameObject.activeSelf)
                {
                    id = key;
                    break;
                }
            }

            // An id of 0 serves as the marker for "no hidden row found".
            if (id != 0)
            {
                temp = fightMemberDic[id];
                fightMemberDic.Remove(id);
                fightMemberDic.Add(member.role_id, temp);
            }
        }

        if (temp == null)
        {
            temp = NGUITools.AddChild(RewardGroupTable1.gameObject, FightMemberInfoPre).GetComponent<FightMemberInfo>();
            fightMemberDic.Add(member.role_id, temp);
        }

        // Moved to its rank's table on every call, since a reused row may have belonged to a
        // member of another rank.
        Transform parent = GetInfoParent(member.rank);
        if (temp.transform.parent != parent)
        {
            temp.transform.parent = parent;
        }

        if (!temp.gameObject.activeSelf)
        {
            temp.gameObject.SetActive(true);
        }

        return temp;
    }

    private Transform GetInfoParent(int rank)
    {
        // Example: rank 4 goes to RewardGroupTable4; ranks 1, 0 or 6 go to RewardGroupTable1.
        switch (rank)
        {
            case 5:
                return RewardGroupTable5.transform;
            case 4:
                return RewardGroupTable4.transform;
            case 3:
                return RewardGroupTable3.transform;
            case 2:
                return RewardGroupTable2.transform;
            default:
                return RewardGroupTable1.transform;
        }
    }


    public void CloseBtnClick()
    {
        // Closing submits the selection the same way confirming does.
        OkBtnClick();
    }

    public void OkBtnClick()
    {
        // The selection counts as unchanged only when both lists have the same length and every
        // selected id is in the snapshot; when there is no snapshot it always counts as changed.
        bool unchanged = false;
        if (tempRoleIdList != null && selectRoleIdList.Count == tempRoleIdList.Count)
        {
            if (selectRoleIdList.Where(t => tempRoleIdList.Contains(t) == false).Count() == 0)
            {
                unchanged = true;
            }
        }

        // Sending needs a change, the manage permission and a battle that has not started; the
        // window closes in every case.
        if (!unchanged && Game.LeagueMatchMgr.GetManageFightAuth() && !StartActivity)
        {
            LittleLoading.Open(3);
            //C2S_BATTLE_SET_MEMBERS
            //byte 战场ID
            //byte 人数
            //long[人数] 角色ID
            if (Game.LeagueMatchMgr.GetBean().GetState() == LeagueMatchState.RaceCourse || Game.LeagueMatchMgr.GetBean().GetState() == LeagueMatchState.EndShow)
            {
                GameSendMsg.C2SNewBattleSetMembers(battleTimeId,selectRoleIdList);
            }
            else
            {
                GameSendMsg.C2SBattleSetMembers(battleTimeId, selectRoleIdList);
            }
        }

        WorldUIMain.Instance.CloseUIWindow(UI_WINDOW_TYPE.INSTANCE);
    }


   
    /// <summary>
    /// 群雄逐鹿中增加服务器接收添加队员情况
    /// </summary>
    /// <param name="ays"></param>
    private void GetBermudaWarMembers(S2CBermudaWarAllianceMembers ays)
    {
        RefreshData(false);
    }

    /// <summary>
    /// 按照战力倒排序
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    private int SortMemberList(PBAllianceMember x, PBAllianceMember y)
    {
        // Descending by power: a member with 900 sorts ahead of one with 500; equal powers return
        // 0, and List.Sort does not keep their order.
        if (x.power>y.power)
        {
            return -1;
        }
        else if (x.power < y.power)
        {
            return 1;
        }
        else
        {
             
            return 0;
        }
 
    }
    
}
