/*
 * Alliance management panel that builds a grid of permission buttons from the AllianceLimit table.
 * A row becomes a button when show_2 is 1 and the local player's rank gives it a level above 0; on
 * the audit server, limit 21 is left out. Buttons are grouped MaxLineCount per row line and placed
 * left to right. The grid is rebuilt on every enable and whenever a rank-change event names the
 * local player. The Click methods here are the named targets that AllianceLimitList binds each
 * button to, and leave or dismiss events close the open windows and panels.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllianceLimit : ComponentBase
{
    public GameObject ALimitParents;
    /// <summary>
    /// Buttons per row line; it is also the divisor for the row-line count in InitAllianceLimit.
    /// </summary>
    public int MaxLineCount = 4;


    GameObject AllianceLimitPrefab;
    GameObject AllianceRowPrefab;

    AllianceManageMember manageMember;
    AllianceLeaveOrDismissB dismiss;
    /// <summary>
    /// Position for the next button in the current row line. Each row line resets it to (-220, 27)
    /// and SetPostion moves x right by 144.
    /// </summary>
    int x = -220;
    int y = 27;
    /// <summary>
    /// Suffix for row-line names. It starts at 10 and is never reset, so later rebuilds continue
    /// the numbering.
    /// </summary>
    int index = 10;


    void Awake()
    {
        gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(2000119), 0, false);
        AllianceLimitPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceLimitList", false, true) as GameObject;
        AllianceRowPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceManageRowLine", false, true) as GameObject;
    }
    void OnEnable()
    {
        Game.Instance.AllianceDisMiss += AllianceDisMiss;
        Game.Instance.AllianceLeave += AllianceLeaver;
		Game.Instance.AllianceChangeRank +=ReFreshList; 
        // Rebuilding on each enable keeps the buttons in line with the player's current rank.
        InitAllianceLimit();
    }

    void OnDisable()
    {
		Game.Instance.AllianceChangeRank -=ReFreshList; 
        Game.Instance.AllianceDisMiss -= AllianceDisMiss;
        Game.Instance.AllianceLeave -= AllianceLeaver;
    }
    // Use this for initialization
    void Start()
    {
    }

    void AllianceLeaver()
    {
        WorldUIMain.Instance.CloseAllWindows();
        WorldUIMain.Instance.CloseAllUIPanel();
    }

    void AllianceDisMiss()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
    }

    int AllianceRankLevel(int id)
    {
        // Finds the local player in the member list and returns the level for this limit id and
        // the player's rank. Returns -1 when the player is not a member.
        foreach (net_pb.PBAllianceMember vt in Game.AlliancesMgr.AllianceInfo.members)
        {
            if (vt.role_id == Game.Instance.ClientRoleInfo.role_id)
            {
                int rankId = vt.rank;
                int level = ExlField_AllianceLimit.GetAllianceLimitRank(id, rankId);
                {
                    return level;
                }
            }
        }
        return -1;
    }		
		
	private void ReFreshList(List<net_pb.S2CAllianceRankChange> changeRank)
	{
		foreach(net_pb.S2CAllianceRankChange change in changeRank){
			// Rebuilds only for a change affecting the local player, and stops at the first match.
			if(change.role_id.Equals (Game.Instance.ClientRoleInfo.role_id))
			{
                if (ALimitParents != null)
                {
				    InitAllianceLimit();
                }
				break;
            } 
        }
     }		
    private void InitAllianceLimit()
    {
        // Removes the previous grid before rebuilding, so repeated rebuilds do not stack buttons.
        NGUITools.ClearChildren(ALimitParents.transform);

        GameObject AllianceLimitList1;
        List<ExlRow> listRows = new List<ExlRow>();
        for (int i = 0; i < ExlDataMgr.AllianceLimit.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.AllianceLimit.GetRowByIndex(i);
            if (row != null && (int)row.GetRowField(ExlField_AllianceLimit.show_2) == 1)
            {
                if (row != null)
                {
                    int limit = (int)row.GetRowField(ExlField_AllianceLimit.Limits);
                    if (AllianceRankLevel(limit) > 0)
                    {
                        if (!Game.Instance.IfInAuditService())
                        {
                            listRows.Add(row);
                        }
                        else
                        {
                            //在审核服，屏蔽设置语言
                            if (limit != 21)
                            {
                                listRows.Add(row);
                            }
                        }

                    }
                }
            }
        }

        // Ceiling division: 9 buttons with 4 per line gives 9/4+1 = 3 row lines, 8 gives 2 and 0
        // gives none.
        int count = listRows.Count % MaxLineCount == 0 ? listRows.Count / MaxLineCount : listRows.Count / MaxLineCount + 1;
        for (int i = 0; i < count; i++)
        {
            AllianceLimitList1 = NGUITools.AddChild(ALimitParents, AllianceRowPrefab);
            SetRowName(AllianceLimitList1);
            x = -220;
            y = 27;
            // Buttons are taken from the front of listRows, so 9 buttons fill row lines of 4, 4
            // and 1.
            for (int j = 0; j < MaxLineCount; j++)
            {
                if (listRows.Count != 0&&listRows[0] != null)
                {
                        GameObject allianceLimitL = NGUITools.AddChild(AllianceLimitList1, AllianceLimitPrefab);
                        SetPostion(allianceLimitL).GetComponent<AllianceLimitList>().InitAllianceLimitList(listRows[0], gameObject);
                    listRows.RemoveAt(0);
                    
                }                
            }
        }
        // Invoke calls by name, so "RefreshTable" must match the method name. The delay lets the
        // new children exist before the table repositions.
        Invoke("RefreshTable",0.1f);
    }
    
    void RefreshTable()
    {
        ALimitParents.GetComponent<UITable>().Reposition();
    }

    GameObject SetPostion(GameObject obj)
    {
        // Each row line of four buttons sits at x = -220, -76, 68 and 212, all at y = 27.
        obj.transform.localPosition = new Vector3(x, y);
        x += 144;
        return obj;
    }

    void SetRowName(GameObject obj)
    {
        // Gives names such as "row10", "row11" and so on.
        obj.name = "row" + index;
        index++;
    }


    void ClickViewPerTotal()
    {
        ComponentBase viewper = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceViewPerTotal", 0);
        ((AllianceViewPerTotal)viewper).InitViewPer();
    }

    void ClickAllianceGiftBtn()
    {
        WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceGifts", 0);
    }

    void ClickChangeColor()
    {
        WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceChangeColor", 0);
    }

    void ClickDescriptionBtn()
    {
        WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceDescription", 0);
    }

    void ClickManageApplicants()
    {
        WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceManageApplicants", 0);
    }

    void ClickManageInvite()
    {
        WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceManageInvite", 0);
    }

    void ClickBlackManage()
    {
        WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceBlackManage", 0);
    }

    void CreatManageMemberObj()
    {
        ComponentBase member = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceManageMember", 0);
        if (member == null)
        {
            return;
        }
        // manageMember is assigned only when the panel opens; the caller uses it straight after
        // this method.
        manageMember = (AllianceManageMember)member;
    }

    void ClickTransterLeader()
    {
        CreatManageMemberObj();
        // Mode values passed to the member panel: 2 transfer leader, 1 raise rank, 0 lower rank,
        // -1 remove member.
        manageMember.InitAllianceManageMember(2);
    }

    void ClickUpRoleRank()
    {
        CreatManageMemberObj();
        manageMember.InitAllianceManageMember(1);
    }

    void ClickDownRoleRank()
    {
        CreatManageMemberObj();
        manageMember.InitAllianceManageMember(0);
    }

    void ClickDeleteRole()
    {
        CreatManageMemberObj();
        manageMember.InitAllianceManageMember(-1);
    }

    void ClickChangeNameBtn()
    {
        WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceChangeName", 0);
    }

    void ClickChangeRecruitBtn()
    {
        WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceOpenRecruitment", 0);
    }

    void ClickChangeSignBtn(GameObject go)
    {
        int id = 0;
        if (go != null)
        {
            id = go.GetComponent<AllianceLimitList>().LimitId;
        }
        ComponentBase sIcon = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceSelectIcon", 0);
        ((AllianceSelectIcon)sIcon).InitAIcon(gameObject, 1);
    }

    void CreatLeaveOrDismissObj()
    {
        WorldUIMain.Instance.CloseWindowsBase();
        ComponentBase Leave = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceLeaveOrDismissB", 0);
        dismiss = (AllianceLeaveOrDismissB)Leave;
    }

    bool CheckPlayerOutAlliance()
    {
        return false;
    }

    /// <summary>
    /// Returns false only when the alliance has exactly one member and that member is the local
    /// player; every other case returns true.
    /// </summary>
    bool CheckAllanceInOther()
    {
        if(Game.AlliancesMgr.AllianceInfo.members.Count == 1)
        {
            if(Game.AlliancesMgr.AllianceInfo.members[0].role_id == Game.Instance.ClientRoleInfo.role_id)
            {
                return false;
            }
            return true;
            
        } 
        return true; 
    }
    void ClickDismissBtn()
    {
        if (CheckAllanceInOther())
        {
            // Disbanding is refused with message -11125 unless the player is the only member.
            MessageTotalMgr.Instance.PushMessage(-11125,false);
            return;
        }
        CreatLeaveOrDismissObj();
        // Type must be set before the window is configured, because the window passes it on to the
        // second confirmation.
        dismiss.Type = 1;
        dismiss.CreateDisbandAlliance();
    }

    void ClickLeaveBtn()
    {
        // Blocks leaving while a duel exists and the player is in a fight state, and shows error
        // tip 3 instead.
        if (Game.LeagueMatchMgr.GetCurrentDuelBean()!=null&&Game.LeagueMatchMgr.GetFightState(Game.Instance.ClientRoleInfo.role_id))
        {
            Game.LeagueMatchMgr.ErrorTip(3,gameObject);
            return;
        }
        CreatLeaveOrDismissObj();
        dismiss.Type = 0;
        dismiss.CreateLeaveAlliance();
    }

    void OnClickSetLanguage()
    {
        ComponentBase Sic = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceChatLanguagePanel", 0);
        AllianceChatLanguage panel = (AllianceChatLanguage)Sic;
        panel.Init();
    }
	
}
