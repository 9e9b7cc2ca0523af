/*
 * Sorts a list of PBAllianceMember records into five rank buckets and shows them on the alliance
 * member screen. Rank 5 goes into one leader row, and ranks 4 to 1 go into pooled rows under four
 * parent tables. InitMemberList is the entry point. While the component is enabled, Game's member,
 * rank and leader events call it again with the manager's current members and the cached
 * _isMyAlliance flag. Rows are reused: CleanMemberInfo deactivates every child, then the
 * GetFreeTwoList methods hand back an inactive row before making a new one. Each section has an
 * arrow toggle whose open state lives in the isOnClick fields, and tween-finish callbacks relayout
 * the tables and hide collapsed panels.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;
using System.Linq;


/// <summary>
/// Awake stores the last awakened instance in the static Instance, and nothing here clears it.
/// </summary>
public class AllianceMember : ComponentBase {
    /// <summary>
    /// A single row serves every rank 5 member. InitMemberList hides it when there are none, and
    /// InitAllianceMember re-initialises it once per rank 5 member, so with several the last one
    /// stays shown.
    /// </summary>
    public AllianceMemberList MemberLeader;
    /// <summary>
    /// Outer UITable holding all sections. Its transform parent must carry a UIScrollView, because
    /// RefreshGrid and AllianceChangeRankSuccess fetch one from it.
    /// </summary>
    public GameObject Grid;
    public GameObject MemberList4Parents;
    public GameObject MemberList3Parents;
    public GameObject MemberList2Parents;
    public GameObject MemberList1Parents;
    /// <summary>
    /// Each label is set to the count of its rank bucket on every rebuild.
    /// </summary>
    public UILabel Rank5NumLabel;
    public UILabel Rank4NumLabel;
    public UILabel Rank3NumLabel;
    public UILabel Rank2NumLabel;
    public UILabel Rank1NumLabel;
    /// <summary>
    /// On each rebuild every flag is reset to white, and in own-alliance mode only the one matching
    /// SelfRank is tinted green.
    /// </summary>
    public UISprite Rank5SelfFlag;
    public UISprite Rank4SelfFlag;
    public UISprite Rank3SelfFlag;
    public UISprite Rank2SelfFlag;
    public UISprite Rank1SelfFlag;
    /// <summary>
    /// Awake reads a UIPlayTween from each of these objects, so each needs that component for the
    /// toggles to work.
    /// </summary>
    public GameObject Rank5MoreMember;
    public GameObject Rank4MoreMember;
    public GameObject Rank3MoreMember;
    public GameObject Rank2MoreMember;
    public GameObject Rank1MoreMember;
    /// <summary>
    /// Collapsible containers for each rank's rows. Sections 4 to 1 are activated before opening
    /// and deactivated by the PlayScaleTweenFinish callbacks after closing.
    /// </summary>
    public GameObject Rank5MoreMemberPanel;
    public GameObject Rank4MoreMemberPanel;
    public GameObject Rank3MoreMemberPanel;
    public GameObject Rank2MoreMemberPanel;
    public GameObject Rank1MoreMemberPanel;
    /// <summary>
    /// Each arrow rotates from 0 to -90 degrees on Z when its section opens, and back when it
    /// closes.
    /// </summary>
    public UISprite Rank5Arrow;
    public UISprite Rank4Arrow;
    public UISprite Rank3Arrow;
    public UISprite Rank2Arrow;
    public UISprite Rank1Arrow;

    private UIPlayTween uiPlayTween5 = null;
    private UIPlayTween uiPlayTween4 = null;
    private UIPlayTween uiPlayTween3 = null;
    private UIPlayTween uiPlayTween2 = null;
    private UIPlayTween uiPlayTween1 = null;

    /// <summary>
    /// Loaded only when still null, so whichever prefab the first call picks, the other-alliance
    /// one or the own-alliance one, is kept for every later call.
    /// </summary>
    private GameObject MemberListPrefab = null;

    /// <summary>
    /// Refilled on every InitMemberList. The public Rank*List properties return these same live
    /// lists, so callers see them change on each rebuild.
    /// </summary>
    private List<PBAllianceMember> Rank1 = new List<PBAllianceMember>();
    private List<PBAllianceMember> Rank2 = new List<PBAllianceMember>();
    private List<PBAllianceMember> Rank3 = new List<PBAllianceMember>();
    private List<PBAllianceMember> Rank4 = new List<PBAllianceMember>();
    private List<PBAllianceMember> Rank5 = new List<PBAllianceMember>();
    /// <summary>
    /// Lets only the first rebuild schedule the automatic opening of the rank 5 section.
    /// </summary>
    private bool isFirst = true;

    public List<PBAllianceMember> Rank1List { get { return Rank1; } }
    public List<PBAllianceMember> Rank2List { get { return Rank2; } }
    public List<PBAllianceMember> Rank3List { get { return Rank3; } }
    public List<PBAllianceMember> Rank4List { get { return Rank4; } }
    public List<PBAllianceMember> Rank5List { get { return Rank5; } }

    /// <summary>
    /// Kept so the event handlers rebuild in the same mode the screen was last opened with.
    /// </summary>
    private bool _isMyAlliance = false;
    /// <summary>
    /// Row pools, one per rank from 4 to 1. Entries are only ever added, and rows are recycled by
    /// toggling them inactive rather than removing them.
    /// </summary>
    private List<AllianceMemberList> totalList4 = new List<AllianceMemberList>();
    private List<AllianceMemberList> totalList3 = new List<AllianceMemberList>();
    private List<AllianceMemberList> totalList2 = new List<AllianceMemberList>();
    private List<AllianceMemberList> totalList1 = new List<AllianceMemberList>();

    private GameObject _infomationObj;
    /// <summary>
    /// Backing field for Instance.
    /// </summary>
    private static AllianceMember _instance = null;
    public static AllianceMember Instance { get { return _instance; } }

    /// <summary>
    /// Holds the window opened by CreateAViewPermissions so the ClickRank methods can initialise
    /// it.
    /// </summary>
    private AllianceViewPerTotal ViewPer;

    /// <summary>
    /// These subscriptions pair with the removals in OnDisable, so the screen is only refreshed by
    /// events while it is enabled.
    /// </summary>
    void OnEnable() {
        Singleton<Game>.Instance.AllianceChangeMember += ChangeMemberNumSuccess;
        Singleton<Game>.Instance.AllianceChangeRank += AllianceChangeRankSuccess;
        Singleton<Game>.Instance.AllianceChangeLeaderSuccess += ChangeLeaderSuccess;
    }

    void OnDisable() {
        Singleton<Game>.Instance.AllianceChangeMember -= ChangeMemberNumSuccess;
        Singleton<Game>.Instance.AllianceChangeRank -= AllianceChangeRankSuccess;
        Singleton<Game>.Instance.AllianceChangeLeaderSuccess -= ChangeLeaderSuccess;
    }

    void Awake() {
        _instance = this;
        uiPlayTween5 = Rank5MoreMember.GetComponent<UIPlayTween>();
        uiPlayTween4 = Rank4MoreMember.GetComponent<UIPlayTween>();
        uiPlayTween3 = Rank3MoreMember.GetComponent<UIPlayTween>();
        uiPlayTween2 = Rank2MoreMember.GetComponent<UIPlayTween>();
        uiPlayTween1 = Rank1MoreMember.GetComponent<UIPlayTween>();
    }

    /// <summary>
    /// Closes the loading indicator, then rebuilds from the manager's current member list; the 0
    /// and empty name are not read by InitMemberList.
    /// </summary>
    void ChangeMemberNumSuccess() {
        LittleLoading.Close();
        InitMemberList(Game.AlliancesMgr.AllianceInfo.members, 0, string.Empty, _isMyAlliance);

    }
    /// <summary>
    /// Rebuilds the same way but leaves LittleLoading open.
    /// </summary>
    void ChangeLeaderSuccess() {
        InitMemberList(Game.AlliancesMgr.AllianceInfo.members, 0, string.Empty, _isMyAlliance);
    }
    /// <summary>
    /// Each entry in changeRank triggers a full rebuild, so three changes cause three rebuilds, and
    /// then the scroll view is reset once.
    /// </summary>
    void AllianceChangeRankSuccess(List<S2CAllianceRankChange> changeRank) {
        LittleLoading.Close();
        foreach(S2CAllianceRankChange v in changeRank) {
            AllianceInfoMemberUpdate(v.role_id);
        }
        Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// 这个是匹配成员信息面板上显示的战力，等级，头像等
    /// </summary>
    /// <param name="roleId"></param>
    void AllianceInfoMemberUpdate(long roleId) {
        // roleId is not used; the whole list is rebuilt from AllianceInfo.members.
        InitMemberList(Game.AlliancesMgr.AllianceInfo.members, 0, string.Empty, _isMyAlliance);

    }

    /// <summary>
    /// The id and name parameters are not read. Steps run in this order: reset the flags, clear the
    /// buckets, store the mode, load the prefab, bucket by rank, hide an empty leader row,
    /// deactivate the old rows, then fill them.
    /// </summary>
    public void InitMemberList(List<PBAllianceMember> AllianceMemberList, long id = 0, string name = "", bool isMyAlliance = true) {

        // All five are reset first so that, after a rank change, only the current SelfRank flag
        // ends up green.
        if (Rank1SelfFlag != null) { // 如果是普通成员的话，重新刷新颜色的显示
            Rank1SelfFlag.color = Color.white;
        }
        if (Rank2SelfFlag != null) {
            Rank2SelfFlag.color = Color.white;
        }
        if (Rank3SelfFlag != null) {
            Rank3SelfFlag.color = Color.white;
        }
        if (Rank4SelfFlag != null) {
            Rank4SelfFlag.color = Color.white;
        }
        if (Rank5SelfFlag != null) {
            Rank5SelfFlag.color = Color.white;
        }

        Rank5.Clear();
        Rank4.Clear();
        Rank3.Clear();
        Rank2.Clear();
        Rank1.Clear();

        _isMyAlliance = isMyAlliance;

        // For another alliance, the other-alliance prefab is used, and neither the title nor the
        // self flag is touched.
        if (false == isMyAlliance) {
            if (null == MemberListPrefab) {
                MemberListPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceMemberListOther", false, true, true, null) as GameObject;
            }
            // Members whose rank is outside 1 to 5 match no case and are dropped.
            foreach (PBAllianceMember member in AllianceMemberList) {
                switch (member.rank) {
                    case 1:
                        Rank1.Add(member);
                        break;
                    case 2:
                        Rank2.Add(member);
                        break;
                    case 3:
                        Rank3.Add(member);
                        break;
                    case 4:
                        Rank4.Add(member);
                        break;
                    case 5:
                        Rank5.Add(member);
                        break;
                }
            }

        } else {
            // Needs a CommonUITitleSmall somewhere under this object; its title text comes from a
            // text-table lookup.
            gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(2000130), 0, false);
            if (null == MemberListPrefab) {
                MemberListPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceMemberList", false, true, true, null) as GameObject;
            }
            //主要是为了更改自己的名字颜色绿色。
            if (Game.AlliancesMgr.SelfRank == 1) {
                if (Rank1SelfFlag != null) {
                    Rank1SelfFlag.color = new Color(0.003921569f, 1f, 0);
                }
            } else if (Game.AlliancesMgr.SelfRank == 2) {
                if (Rank2SelfFlag != null) {
                    Rank2SelfFlag.color = new Color(0.003921569f, 1f, 0);
                }
            } else if (Game.AlliancesMgr.SelfRank == 3) {
                if (Rank3SelfFlag != null) {
                    Rank3SelfFlag.color = new Color(0.003921569f, 1f, 0);
                }
            } else if (Game.AlliancesMgr.SelfRank == 4) {
                if (Rank4SelfFlag != null) {
                    Rank4SelfFlag.color = new Color(0.003921569f, 1f, 0);
                }
            } else if (Game.AlliancesMgr.SelfRank == 5) {
                if (Rank5SelfFlag != null) {
                    Rank5SelfFlag.color = new Color(0.003921569f, 1f, 0);
                }
            }
            // Buckets exactly as the other branch does; ranks outside 1 to 5 are ignored here too.
            foreach (PBAllianceMember member in AllianceMemberList) {
                if (member.rank == 1) {
                    Rank1.Add(member);
                } else if (member.rank == 2) {
                    Rank2.Add(member);
                } else if (member.rank == 3) {
                    Rank3.Add(member);
                } else if (member.rank == 4) {
                    Rank4.Add(member);
                } else if (member.rank == 5) {
                    Rank5.Add(member);
                }
            }
        }

        // Only hides the row; InitAllianceMember turns it back on for each rank 5 member.
        if (Rank5.Count.Equals(0)) {
            MemberLeader.gameObject.SetActive(false);
        }
        // Must run before InitAllianceMember so the pool lookups find the previous rows inactive
        // and reuse them.
        CleanMemberInfo();
        InitAllianceMember();
    }


    private void ResetGridPanel() {
        Rank4MoreMemberPanel.gameObject.SetActive(false);
        Rank3MoreMemberPanel.gameObject.SetActive(false);
        Rank2MoreMemberPanel.gameObject.SetActive(false);
        Rank1MoreMemberPanel.gameObject.SetActive(false);
        Rank4MoreMemberPanel.transform.localScale = new Vector3(0, 0.01f, 0);
        Rank3MoreMemberPanel.transform.localScale = new Vector3(0, 0.01f, 0);
        Rank2MoreMemberPanel.transform.localScale = new Vector3(0, 0.01f, 0);
        Rank1MoreMemberPanel.transform.localScale = new Vector3(0, 0.01f, 0);
    }

    /// <summary>
    /// Row names are a section letter, the rank, and the index padded to two digits. The letters b
    /// to e run opposite to ranks 4 to 1, so name order follows section order and, up to index 99,
    /// list order.
    /// </summary>
    private void InitAllianceMember() {
        Rank5NumLabel.text = Rank5.Count.ToString();
        foreach (PBAllianceMember member5 in Rank5) {
            MemberLeader.gameObject.SetActive(true);
            MemberLeader.InitMemberList(member5, _isMyAlliance);
        }
        int rank4Index = 0;
        Rank4NumLabel.text = Rank4.Count.ToString();
        foreach (PBAllianceMember member4 in Rank4) {
            // For example, the fourth rank 4 member has index 3 and gets "bRank403"; from index
            // 100 on the number has three digits.
            string strCon4 = "bRank4" + string.Format("{0:d2}", rank4Index);
            MemberObjPlace(strCon4, member4, 4);          
            rank4Index++;
        }
        int rank3Index = 0;
        Rank3NumLabel.text = Rank3.Count.ToString();
        foreach (PBAllianceMember member3 in Rank3) {
            string strCon3 = "cRank3" + string.Format("{0:d2}", rank3Index);
            MemberObjPlace(strCon3, member3, 3); 
            rank3Index++;
        }
        int rank2Index = 0;
        Rank2NumLabel.text = Rank2.Count.ToString();
        foreach (PBAllianceMember member2 in Rank2) {
            string strCon2 = "dRank2" + string.Format("{0:d2}", rank2Index);
            MemberObjPlace(strCon2, member2, 2);            
            rank2Index++;
        }
        int rank1Index = 0;
        Rank1NumLabel.text = Rank1.Count.ToString();
        foreach (PBAllianceMember member1 in Rank1) {
            string strCon1 = "eRank1" + string.Format("{0:d2}", rank1Index);
            MemberObjPlace(strCon1, member1, 1);            
            rank1Index++;
        }
        // Inner section tables are laid out before RefreshGrid lays out the outer Grid that
        // contains them.
        MemberList2Parents.GetComponent<UITable>().Reposition();
        MemberList3Parents.GetComponent<UITable>().Reposition();
        MemberList4Parents.GetComponent<UITable>().Reposition();
        MemberList1Parents.GetComponent<UITable>().Reposition();

        // Opens the rank 5 section 0.08 seconds after the first build only; later builds keep
        // whatever state the user left.
        if (isFirst) {
            Invoke("OnClickPlayTween5", 0.08f);
            isFirst = false;
        }
        // Toggling an open section whose bucket is now empty collapses it, so no empty section
        // stays expanded.
        if (isOnClick5 && Rank5.Count == 0) {
            OnClickPlayTween5();
        }
        if (isOnClick4 && Rank4.Count == 0) {
            OnClickPlayTween4();
        }
        if (isOnClick3 && Rank3.Count == 0) {
            OnClickPlayTween3();
        }
        if (isOnClick2 && Rank2.Count == 0) {
            OnClickPlayTween2();
        }
        if (isOnClick1 && Rank1.Count == 0) {
            OnClickPlayTween1();
        }

        // Lays out now and again 0.09 seconds later, after the 0.08 second rank 5 toggle has run.
        RefreshGrid();
        Invoke("RefreshGrid", 0.09f);
    }

    /// <summary>
    /// Repositions the outer table, then asks the scroll view to recompute its bounds on a later
    /// update.
    /// </summary>
    void RefreshGrid() {
        Grid.GetComponent<UITable>().Reposition();
        Grid.transform.parent.GetComponent<UIScrollView>().RepositionLate();
    }

    /// <summary>
    /// Only levels 4 to 1 are handled; any other value, including 5, places nothing.
    /// </summary>
    private void MemberObjPlace(string str, PBAllianceMember member, int lv) {
        if (lv == 4) {
            AllianceMemberList rank4Row = GetFreeTwoList4();
            rank4Row.name = str;
            rank4Row.InitMemberList(member, _isMyAlliance);
        } else if (lv == 3) {
            AllianceMemberList rank3Row = GetFreeTwoList3();
            rank3Row.name = str;
            rank3Row.InitMemberList(member, _isMyAlliance);
        } else if (lv == 2) {
            AllianceMemberList rank2Row = GetFreeTwoList2();
            rank2Row.name = str;
            rank2Row.InitMemberList(member, _isMyAlliance);
        } else if (lv == 1) {
            AllianceMemberList rank1Row = GetFreeTwoList1();
            rank1Row.name = str;
            rank1Row.InitMemberList(member, _isMyAlliance);
        }


    }


    /// <summary>
    /// Returns the first inactive pooled row after reactivating it, skipping entries that compare
    /// as null. If none is free, it instantiates MemberListPrefab under the rank 4 parent and adds
    /// the new row to the pool. The prefab needs an AllianceMemberList component.
    /// </summary>
    private AllianceMemberList GetFreeTwoList4() {
        foreach (AllianceMemberList popup in totalList4) {
            if (popup != null && popup.gameObject.activeSelf == false) {
                popup.gameObject.SetActive(true);
                return popup;
            }
        }
        GameObject chatObj = NGUITools.AddChild(MemberList4Parents, MemberListPrefab);
        AllianceMemberList newPopup1 = chatObj.GetComponent<AllianceMemberList>();
        totalList4.Add(newPopup1);
        return newPopup1;
    }
    /// <summary>
    /// Same pooling as GetFreeTwoList4, but for rank 3 rows under MemberList3Parents.
    /// </summary>
    private AllianceMemberList GetFreeTwoList3() {
        foreach (AllianceMemberList popup in totalList3) {
            if (popup != null && popup.gameObject.activeSelf == false) {
                popup.gameObject.SetActive(true);
                return popup;
            }
        }
        GameObject chatObj = NGUITools.AddChild(MemberList3Parents, MemberListPrefab);
        AllianceMemberList newPopup1 = chatObj.GetComponent<AllianceMemberList>();
        totalList3.Add(newPopup1);
        return newPopup1;
    }
    /// <summary>
    /// Same pooling, for rank 2 rows under MemberList2Parents.
    /// </summary>
    private AllianceMemberList GetFreeTwoList2() {
        foreach (AllianceMemberList popup in totalList2) {
            if (popup != null && popup.gameObject.activeSelf == false) {
                popup.gameObject.SetActive(true);
                return popup;
            }
        }
        GameObject chatObj = NGUITools.AddChild(MemberList2Parents, MemberListPrefab);
        AllianceMemberList newPopup1 = chatObj.GetComponent<AllianceMemberList>();
        totalList2.Add(newPopup1);
        return newPopup1;
    }
    /// <summary>
    /// Same pooling, for rank 1 rows under MemberList1Parents.
    /// </summary>
    private AllianceMemberList GetFreeTwoList1() {
        foreach (AllianceMemberList popup in totalList1) {
            if (popup != null && popup.gameObject.activeSelf == false) {
                popup.gameObject.SetActive(true);
                return popup;
            }
        }
        GameObject chatObj = NGUITools.AddChild(MemberList1Parents, MemberListPrefab);
        AllianceMemberList newPopup1 = chatObj.GetComponent<AllianceMemberList>();
        totalList1.Add(newPopup1);
        return newPopup1;
    }

    /// <summary>
    /// Deactivates every child of the four parents, pooled or not, which marks them all as free for
    /// the GetFreeTwoList methods.
    /// </summary>
    private void CleanMemberInfo() {
        for (int i = 0; i < MemberList4Parents.transform.childCount; i++) {
            MemberList4Parents.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < MemberList3Parents.transform.childCount; i++) {
            MemberList3Parents.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < MemberList2Parents.transform.childCount; i++) {
            MemberList2Parents.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < MemberList1Parents.transform.childCount; i++) {
            MemberList1Parents.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// All five ClickRank methods do the same thing: open the permissions window, then initialise
    /// it whatever rank was clicked.
    /// </summary>
    private void ClickRank1() {

        CreateAViewPermissions();
        ViewPer.InitViewPer();
    }

    private void ClickRank2() {

        CreateAViewPermissions();
        ViewPer.InitViewPer();
    }

    private void ClickRank3() {

        CreateAViewPermissions();
        ViewPer.InitViewPer();
    }

    private void ClickRank4() {

        CreateAViewPermissions();
        ViewPer.InitViewPer();
    }

    private void ClickRank5() {

        CreateAViewPermissions();
        ViewPer.InitViewPer();
    }
    /// <summary>
    /// The cast throws InvalidCastException if the opened window is not an AllianceViewPerTotal.
    /// </summary>
    void CreateAViewPermissions() {
        ComponentBase comBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceViewPerTotal", 0);
        ViewPer = (AllianceViewPerTotal)comBase;
    }


    /// <summary>
    /// True while the matching section is expanded; each toggle flips it, and the scale-finish
    /// callbacks read it.
    /// </summary>
    private bool isOnClick1 = false, isOnClick2 = false, isOnClick3 = false, isOnClick4 = false, isOnClick5 = false;
    /// <summary>
    /// The section toggled last, from 1 to 5, or -1 before any toggle; PlayTweenFinish uses it to
    /// choose which table to relayout.
    /// </summary>
    private int clickArrowType = -1;
    /// <summary>
    /// Unlike sections 4 to 1, this toggle does not activate Rank5MoreMemberPanel itself. It passes
    /// true to Play both when opening and when closing.
    /// </summary>
    void OnClickPlayTween5() {
        clickArrowType = 5;
        if (isOnClick5 == false) {

            isOnClick5 = true;
            TweenRotation tr5 = TweenRotation.Begin(Rank5Arrow.gameObject, 0.2f, Quaternion.identity);
            tr5.from = new Vector3(0, 0, 0);
            tr5.to = new Vector3(0, 0, -90);
            uiPlayTween5.Play(true);
        } else {
            isOnClick5 = false;
            TweenRotation tr5 = TweenRotation.Begin(Rank5Arrow.gameObject, 0.2f, Quaternion.identity);
            tr5.from = new Vector3(0, 0, -90);
            tr5.to = new Vector3(0, 0, 0);
            uiPlayTween5.Play(true);
        }
    }

    /// <summary>
    /// Opening activates the panel before tweening so the expansion is visible. Closing leaves it
    /// active until PlayScaleTweenFinish4 sees isOnClick4 false and hides it.
    /// </summary>
    void OnClickPlayTween4() {
        clickArrowType = 4;
        if (isOnClick4 == false) {
            Rank4MoreMemberPanel.gameObject.SetActive(true);
            isOnClick4 = true;
            TweenRotation tr4 = TweenRotation.Begin(Rank4Arrow.gameObject, 0.2f, Quaternion.identity);
            tr4.from = new Vector3(0, 0, 0);
            tr4.to = new Vector3(0, 0, -90);
            uiPlayTween4.Play(true);
        } else {
            isOnClick4 = false;
            TweenRotation tr4 = TweenRotation.Begin(Rank4Arrow.gameObject, 0.2f, Quaternion.identity);
            tr4.from = new Vector3(0, 0, -90);
            tr4.to = new Vector3(0, 0, 0);
            uiPlayTween4.Play(true);
        }
    }

    /// <summary>
    /// Same toggle as section 4, using the rank 3 panel, arrow and tween.
    /// </summary>
    void OnClickPlayTween3() {
        clickArrowType = 3;
        if (isOnClick3 == false) {
            Rank3MoreMemberPanel.gameObject.SetActive(true);
            isOnClick3 = true;
            TweenRotation tr3 = TweenRotation.Begin(Rank3Arrow.gameObject, 0.2f, Quaternion.identity);
            tr3.from = new Vector3(0, 0, 0);
            tr3.to = new Vector3(0, 0, -90);
            uiPlayTween3.Play(true);

        } else {
            isOnClick3 = false;
            TweenRotation tr3 = TweenRotation.Begin(Rank3Arrow.gameObject, 0.2f, Quaternion.identity);
            tr3.from = new Vector3(0, 0, -90);
            tr3.to = new Vector3(0, 0, 0);
            uiPlayTween3.Play(true);
        }
    }

    /// <summary>
    /// Same toggle as section 4, using the rank 2 panel, arrow and tween.
    /// </summary>
    void OnClickPlayTween2() {
        clickArrowType = 2;
        if (isOnClick2 == false) {
            Rank2MoreMemberPanel.gameObject.SetActive(true);
            isOnClick2 = true;
            TweenRotation tr2 = TweenRotation.Begin(Rank2Arrow.gameObject, 0.2f, Quaternion.identity);
            tr2.from = new Vector3(0, 0, 0);
            tr2.to = new Vector3(0, 0, -90);
            uiPlayTween2.Play(true);
        } else {
            isOnClick2 = false;
            TweenRotation tr2 = TweenRotation.Begin(Rank2Arrow.gameObject, 0.2f, Quaternion.identity);
            tr2.from = new Vector3(0, 0, -90);
            tr2.to = new Vector3(0, 0, 0);
            uiPlayTween2.Play(true);
        }
    }

    /// <summary>
    /// Same open path as the other sections, but collapsing calls Play(false) where sections 2 to 5
    /// pass true.
    /// </summary>
    void OnClickPlayTween1() {
        clickArrowType = 1;
        if (isOnClick1 == false) {
            Rank1MoreMemberPanel.gameObject.SetActive(true);
            isOnClick1 = true;
            TweenRotation tr1 = TweenRotation.Begin(Rank1Arrow.gameObject, 0.2f, Quaternion.identity);
            tr1.from = new Vector3(0, 0, 0);
            tr1.to = new Vector3(0, 0, -90);
            uiPlayTween1.Play(true);

        } else {
            isOnClick1 = false;
            TweenRotation tr1 = TweenRotation.Begin(Rank1Arrow.gameObject, 0.2f, Quaternion.identity);
            tr1.from = new Vector3(0, 0, -90);
            tr1.to = new Vector3(0, 0, 0);
            uiPlayTween1.Play(false);
        }
    }

    /// <summary>
    /// Relayouts only the last toggled section's table, then the outer Grid; for values 5 and -1
    /// only the Grid is repositioned.
    /// </summary>
    public void PlayTweenFinish() {
        if (clickArrowType == 4)
            MemberList4Parents.GetComponent<UITable>().Reposition();
        else if (clickArrowType == 3)
            MemberList3Parents.GetComponent<UITable>().Reposition();
        else if (clickArrowType == 2)
            MemberList2Parents.GetComponent<UITable>().Reposition();
        else if (clickArrowType == 1)
            MemberList1Parents.GetComponent<UITable>().Reposition();
        Grid.GetComponent<UITable>().Reposition();

    }
    /// <summary>
    /// Closes through WorldUIMain with a null argument, and does nothing when no WorldUIMain
    /// instance exists.
    /// </summary>
    public void CloseWindow() {
        if (WorldUIMain.Instance != null) {
            WorldUIMain.Instance.CloseWindowsBase(null);
        }
    }
    /// <summary>
    /// Hides the panel only if the section is still collapsed, so reopening it during the tween
    /// keeps it visible.
    /// </summary>
    public void PlayScaleTweenFinish1() {
        if (isOnClick1 == false) {
            Rank1MoreMemberPanel.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Same rule for the rank 2 panel.
    /// </summary>
    public void PlayScaleTweenFinish2() {
        if (isOnClick2 == false) {
            Rank2MoreMemberPanel.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Same rule for the rank 3 panel.
    /// </summary>
    public void PlayScaleTweenFinish3() {
        if (isOnClick3 == false) {
            Rank3MoreMemberPanel.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Same rule for the rank 4 panel.
    /// </summary>
    public void PlayScaleTweenFinish4() {
        if (isOnClick4 == false) {
            Rank4MoreMemberPanel.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Same rule for the rank 5 panel, which is the only way this panel is deactivated here.
    /// </summary>
    public void PlayScaleTweenFinish5() {
        if (isOnClick5 == false) {
            Rank5MoreMemberPanel.gameObject.SetActive(false);
        }
    }
}
