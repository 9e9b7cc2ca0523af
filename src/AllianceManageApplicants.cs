/*
 * Shows the alliance's pending applicants and its recruitment on/off switch. On enable it
 * subscribes to three game events, opens a loading indicator and asks the server for the apply
 * list. The list reply rebuilds the rows from the shared Game.AlliancesMgr.ApplicantsInvites, and
 * an operation reply removes one applicant and rebuilds them again. Rows are pooled: hiding every
 * child of ApplicantsParents frees them, and GetFreeInviteList reactivates a hidden row before it
 * makes a new copy of the prefab. The recruit toggle sends a status change, and the success event
 * for it redraws the switch.
 */
using net_pb;
using System.Collections.Generic;
using UnityEngine;

/// <summary> .cs .
/// 管理申请者 .
/// </summary>
public class AllianceManageApplicants : ComponentBase
{
    public GameObject ApplicantsParents;

    public UILabel StateLabal;

    public GameObject StateFlag;

    public UISprite StateBgSpr;

    public UILabel TipLab;

    private GameObject ApplicantsPrefab;

    /// <summary>
    /// Only the first OnEnable places the flag at once. The flag is cleared at the end of that call
    /// and never set back, so every later redraw animates, including one on a later enable.
    /// </summary>
    private bool isFirst = true;
    //已经存在的控件
    private List<AllianceManageInvitesList> totalInviteList = new List<AllianceManageInvitesList>();

    void OnEnable()
    {
        // These subscriptions must match the removals in OnDisable. Removing a new delegate works
        // because C# delegates compare equal by target and method.
        Game.Instance.AllianceApplyListResp += new Game.OnAllianceApplyListResp(InitManageApplicants);
        Game.Instance.AllianceOptResp += new Game.OnAllianceOptResp(S2CApplyResp);
        Game.Instance.AllianceChangeRecruitSuccess += new Game.OnAllianceChangeRecruitSuccess(InitAllianceOpenRecruitment);
        // InitManageApplicants or InitAllianceOpenRecruitment closes the indicator again.
        LittleLoading.Open(10f);
        GameSendMsg.AllianceGetApplyList();

        InitAllianceOpenRecruitment();

        isFirst = false;
    }

    void Awake()
    {
        this.gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(115), 0, false);
        // Loaded once here and used as the template for every new row made in GetFreeInviteList.
        ApplicantsPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceManageApplicantList", false, true) as GameObject;
    }

    void OnDisable()
    {
        Game.Instance.AllianceApplyListResp -= new Game.OnAllianceApplyListResp(InitManageApplicants);
        Game.Instance.AllianceOptResp -= new Game.OnAllianceOptResp(S2CApplyResp);
        Game.Instance.AllianceChangeRecruitSuccess -= new Game.OnAllianceChangeRecruitSuccess(InitAllianceOpenRecruitment);
    }

    void InitAllianceOpenRecruitment()
    {
        LittleLoading.Close();
        // When recruit_state is 0, the switch uses text 163, the flag at x -30 and sprite
        // TY_shurukuang2. Any other value uses text 164, x 35 and sprite TY_kaiguan.
        if (Game.AlliancesMgr.AllianceInfo.recruit_state == 0)
        {
            StateLabal.text = ExlDataMgr.GetText(163);
            if (isFirst)
            {
                StateFlag.transform.localPosition = new Vector3(-30f, 0f, 0f);
            }
            else
            {
                // Begin gets a zero target, then from and to are overwritten. The flag slides from
                // x 35 to -30 over 0.1 s and plays once.
                TweenPosition tp = TweenPosition.Begin(StateFlag, 0.1f, Vector3.zero);
                tp.from = new Vector3(35f, 0, 0);
                tp.to = new Vector3(-30f, 0, 0);
                tp.style = UITweener.Style.Once;
            }
            StateBgSpr.spriteName = "TY_shurukuang2";
        }
        else
        {
            StateLabal.text = ExlDataMgr.GetText(164);
            if (isFirst)
            {
                StateFlag.transform.localPosition = new Vector3(35f, 0f, 0f);

            }
            else
            {
                TweenPosition tp = TweenPosition.Begin(StateFlag, 0.1f, Vector3.zero);
                tp.from = new Vector3(-30f, 0, 0);
                tp.to = new Vector3(35f, 0, 0);
                tp.style = UITweener.Style.Once;
            }
            StateBgSpr.spriteName = "TY_kaiguan";
        }
    }

    void S2CApplyResp(S2CAllianceOperate ays)
    {
        // The accept and refuse buttons of an applicant row both send OPT_TYPE_ACCEPT and differ
        // only in one argument, so either answer removes that player here.
        if (ays.opt_type == (int)EConstants.OPT_TYPE_ACCEPT)
        {
            foreach (PBPlayerInfo p in Game.AlliancesMgr.ApplicantsInvites)
            {
                if (p.role_id == ays.be_opt_role_id)
                {
                    // The loop breaks right after Remove, so it never steps on through the changed
                    // collection.
                    Game.AlliancesMgr.ApplicantsInvites.Remove(p);
                    InitManageApplicants();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Rows are hidden, not destroyed, so GetFreeInviteList can reuse them.
    /// </summary>
    void ClearChild()
    {
        if (ApplicantsParents.transform.childCount > 0)
        {
            for (int i = 0; i < ApplicantsParents.transform.childCount; i++)
            {
                ApplicantsParents.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    void InitManageApplicants()
    {
        ClearChild();

        LittleLoading.Close();
        TipLab.gameObject.SetActive(false);
        // An empty list shows the tip. The rows were already hidden above, so no old rows remain
        // on screen.
        if (Game.AlliancesMgr.ApplicantsInvites.Count == 0)
        {
            TipLab.gameObject.SetActive(true);
        }
        int count = 0;
        foreach (PBPlayerInfo info in Game.AlliancesMgr.ApplicantsInvites)
        {
            //装备控件
            AllianceManageInvitesList alv = GetFreeInviteList();
            // Applicant rows get no owner window, so clicking them does not trigger a sent-invite
            // refresh.
            alv.InitManageInvitesList(info, (int)ManageInviteListType.Applicant);

            count++;
        }

        // Re-lays the table after rows were shown or hidden.
        ApplicantsParents.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Returns the first hidden row in the pool, made active again. Only when no row is hidden does
    /// it add a new prefab copy under ApplicantsParents and put it in the pool. Example: with 3
    /// pooled rows all hidden and 5 applicants, rows 1–3 are reused, 2 new rows are made, and the
    /// pool grows to 5.
    /// </summary>
    private AllianceManageInvitesList GetFreeInviteList()
    {
        foreach (AllianceManageInvitesList l in totalInviteList)
        {
            if (l != null && !l.gameObject.activeSelf)
            {
                l.gameObject.SetActive(true);

                return l;
            }
        }
        GameObject childitem = NGUITools.AddChild(ApplicantsParents, ApplicantsPrefab);

        AllianceManageInvitesList stl = childitem.GetComponent<AllianceManageInvitesList>();

        totalInviteList.Add(stl);

        return stl;
    }

    public void OnClickChangeRecruitment()
    {
        LittleLoading.Open(10f);
        // The reply comes as AllianceChangeRecruitSuccess, which closes the indicator and redraws
        // the switch.
        GameSendMsg.C2SAllianceOperate((int)EConstants.OPT_TYPE_RECRUIT_STATUS_CHANGE, 0L, string.Empty, string.Empty, null, string.Empty);
    }

    public void OnClickInvite()
    {
        WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceManageInvite", (int)WindowRemoveStyle.TIDYSELF);
    }
}
