/*
 * One roster row: shows a member's name and power, turns the flags it is given into a single fight
 * state, and that state decides which buttons and markers are visible. Before the battle starts
 * the possible states are select, can select and cannot; after it they are joined, reminded,
 * remind and none. Button handlers set the state locally first and then report it to the enclosing
 * FightManagePanel, rolling back a selection the panel refuses.
 */
using net_pb;
using UnityEngine;

public class FightMemberInfo : MonoBehaviour
{

    public UITexture IconTex;
    public UILabel PowerLabel;
    public UILabel NameLabel;

    public GameObject FightBtn;
    public GameObject CancelBtn;

    public GameObject CanFightObj;
    public UILabel FightOrRemindOrFightedLabel;

    public GameObject FightObj;
    public GameObject SelectedObj;

    public GameObject RemindObj;

    /// <summary>
    /// These values are only compared with each other and passed to
    /// FightManagePanel.RefreshCountAndPower; their numbers imply no order.
    /// </summary>
    public const byte FIGHTSTATE_CANSELECT = 1;
    public const byte FIGHTSTATE_SELECT = 2;
    public const byte FIGHTSTATE_CANNT = 3;
    public const byte FIGHTSTATE_NONE = 0;
    public const byte FIGHTSTATE_JOINT = 5;
    public const byte FIGHTSTATE_REMINDED = 6;
    public const byte FIGHTSTATE_REMIND = 4;

    private byte fightState = FIGHTSTATE_NONE;
    private long startTime;
    private PBAllianceMember member;

    private FightManagePanel fightPanel;

    private bool isStart;
    private bool isJoint;

    BattleRoleBean roleBean;

    void Awake()
    {
        // The status text label sits on CanFightObj, so it is visible only in the cannot, joined
        // and reminded states.
        FightOrRemindOrFightedLabel = CanFightObj.GetComponent<UILabel>();
    }

    public void  InitMemberInfo(PBAllianceMember member,bool isFight,long startTime,bool reminded,bool isStart,bool isJoint,BattleRoleBean roleBean)
    {
        if (member == null)
        {
            gameObject.SetActive(false);
            return;
        }

        this.roleBean = roleBean;
        this.isStart = isStart;
        this.isJoint = isJoint;
        this.startTime = startTime;
        this.member = member;

        fightState = FIGHTSTATE_NONE;
        PowerLabel.text = member.power.ToString();
        NameLabel.text = member.role_name.ToString();

        RefreshMemberState(member, isFight, reminded, isStart, isJoint);
    }

    private void RefreshMemberState(PBAllianceMember member, bool isFight, bool reminded, bool isStart, bool isJoint)
    {
        // After the start, joined outranks reminded, which outranks selected; before it, a
        // selection outranks the sign-up time check.
        if (isStart)
        {
            if (isJoint)
            {
                fightState = FIGHTSTATE_JOINT;
            }
            else if (reminded)
            {
                fightState = FIGHTSTATE_REMINDED;
            }
            else if (isFight)
            {
                fightState = FIGHTSTATE_REMIND;
            }
            else
            {
                fightState = FIGHTSTATE_NONE;
            }
        }
        else if (isFight)
        {
            fightState = FIGHTSTATE_SELECT;
        }
        else if (CanFight(member) == FIGHTSTATE_CANSELECT)
        {
            fightState = FIGHTSTATE_CANSELECT;
        }
        else
        {
            fightState = FIGHTSTATE_CANNT;
        }

        RefreshBtnState();
    }

    private void RefreshBtnState()
    {
        // Without the manage permission a selected member gets the plain fight marker instead of
        // the cancel button, and no fight button is offered. Each toggle below calls SetActive
        // only when visibility actually changes.
        bool auth = Game.LeagueMatchMgr.GetManageFightAuth();
        if (CancelBtn.activeSelf != (fightState == FIGHTSTATE_SELECT && auth))
        {
            CancelBtn.SetActive(fightState == FIGHTSTATE_SELECT && auth);
        }
        if (FightObj.activeSelf != (fightState == FIGHTSTATE_SELECT && !auth))
        {
            FightObj.SetActive(fightState == FIGHTSTATE_SELECT && !auth);
        }
        if (SelectedObj.activeSelf != (fightState == FIGHTSTATE_SELECT || fightState == FIGHTSTATE_REMIND || fightState == FIGHTSTATE_JOINT || fightState == FIGHTSTATE_REMINDED))
        {
            SelectedObj.SetActive(fightState == FIGHTSTATE_SELECT || fightState == FIGHTSTATE_REMIND || fightState == FIGHTSTATE_JOINT || fightState == FIGHTSTATE_REMINDED);
        }

        if (FightBtn.activeSelf != (fightState == FIGHTSTATE_CANSELECT && auth))
        {
            FightBtn.SetActive(fightState == FIGHTSTATE_CANSELECT && auth);
        }
        if (CanFightObj.activeSelf != (fightState == FIGHTSTATE_CANNT || fightState == FIGHTSTATE_JOINT || fightState == FIGHTSTATE_REMINDED))
        {
            CanFightObj.SetActive(fightState == FIGHTSTATE_CANNT || fightState == FIGHTSTATE_JOINT || fightState == FIGHTSTATE_REMINDED);
        }
        if (fightState == FIGHTSTATE_JOINT)
        {
            FightOrRemindOrFightedLabel.text = ExlDataMgr.GetText(2000948);    //已参战
        }
        else if (fightState == FIGHTSTATE_REMINDED)
        {
            FightOrRemindOrFightedLabel.text = ExlDataMgr.GetText(2000949);    //已提醒

        }
        else
        {
            FightOrRemindOrFightedLabel.text = ExlDataMgr.GetText(2000943);    //不能参战
        }
        if (RemindObj.activeSelf != (fightState == FIGHTSTATE_REMIND))
        {
            RemindObj.SetActive(fightState == FIGHTSTATE_REMIND);
        }
    }

    //报名结束时间
    private byte CanFight(PBAllianceMember member)
    {
        // endTime is in milliseconds and is divided by 1000 to compare with join_time: an end of
        // 1,700,000,000,000 ms allows a join_time up to 1,700,000,000. With no league bean endTime
        // stays 0, so any positive join_time gives cannot.
        long endTime = 0;
        if (Game.LeagueMatchMgr.GetBean() != null)
        {
            if (Game.LeagueMatchMgr.GetBean().GetState() == LeagueMatchState.RaceCourse)
            {
                endTime = Game.LeagueMatchMgr.GetBean().GetBattleEndTime();
            }
            else
            {
                endTime = Game.LeagueMatchMgr.GetBean().GetSignEndTime();
            }
        }
        if (endTime / 1000 < member.join_time)
        {
            return FIGHTSTATE_CANNT;
        }
        else
        {
            return FIGHTSTATE_CANSELECT;
        }
    }

    public void FightBtnClick()
    {
        // The state is set first so that RefresMemberCountAndPower reports select; if the panel
        // refuses, a tip is shown and the row goes back to can select.
        RefreshMemberState(member, true, false, isStart, isJoint);
        if (!RefresMemberCountAndPower())
        {
            Game.LeagueMatchMgr.ErrorTip(11, null);
            RefreshMemberState(member, false, false, isStart, isJoint);
        }
    }

    public void CancelBtnClick()
    {
        RefreshMemberState(member, false, false, isStart, isJoint);
        // The result is not checked here, so a refused deselection leaves the row showing can
        // select.
        RefresMemberCountAndPower();
    }

    public void RemindBtnClick()
    {
        // The remind request is sent at most once per member; the row is marked reminded either
        // way.
        if (roleBean != null && !roleBean.GetReminded())
        {
            GameSendMsg.C2SBermudaWarRemind(roleBean.GetZone(), roleBean.GetRoleId());
        }
        RefreshMemberState(member, true, true, isStart, isJoint);
    }


    private bool RefresMemberCountAndPower()
    {
        // The panel is found once among the parents and cached for later calls.
        if (fightPanel == null)
        {
            fightPanel = GetComponentInParent<FightManagePanel>();
        }

        if (fightPanel != null)
        {
            return fightPanel.RefreshCountAndPower(fightState, member);
        }
        return false;
    }

    public long GetMemberId()
    {
        return member.role_id;
    }

    public bool GetFightState()
    {
        // True for a selected member before the start, and for any state other than none after it.
        return fightState == FIGHTSTATE_SELECT || (isStart && fightState != FIGHTSTATE_NONE);
    }
}
