/*
 * Detail panel for one rally (type 0) or one defense (other types), showing owner, target,
 * coordinates, troop count against capacity, a countdown and a list of joined marches.
 * InitRallyInfo must be called after the panel opens; it resets the shared
 * Game.Instance.RallyCount and DefenCount, fills the labels and sends a member request. The list
 * is rebuilt whole when EmbassyReinforcesSuccess fires, and S2CPlayerMarchChangeEvt adds or
 * removes one march at a time. An alliance war count update re-requests the alliance's marches,
 * and the panel closes itself when its rally is no longer among them.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;


public class HallOfWarRally : ComponentBase
{
    public GameObject AllianceWarListParent;
    public UISlider TimeSlider;
    public UILabel RallyOwnerLab;
    public UITexture RallyOwnerRankTex;
    public UITexture TargetRankTex;
    public UILabel TargetLab;
    public UILabel TarCoordinateLab;
    public UIButton ReinforceBtn;
    public UILabel ReinforceBtnLab;
    public UILabel RallyCountLab;
    public UILabel TimeLab;
    public UILabel MemLab;
    public UILabel RallyOwnerLabel;
    public UILabel GotoBtnLabel;
    public UILabel RallyTargetLabel;
    public UILabel TimeUnitlMarchLabel;
    public UILabel ReinforceSlotLabel;
    public UILabel ReinforceStatusLabel;
    /// <summary>
    /// InitRallyInfo replaces this; the empty instance only avoids null access before that.
    /// </summary>
    private PBMarchInfo MInfo = new PBMarchInfo();
    private int RallyType;
    /// <summary>
    /// Copied from the march in InitRallyInfo and matched against the server lists in
    /// S2CAllianceMarches.
    /// </summary>
    private int RallyId = 0;
    private bool bol = false;
    private float TimeSecond = 0;
    private float AllTimeSecond = 0;
    /// <summary>
    /// March ids already shown as rows, so repeated change events for one march don't add it twice.
    /// </summary>
    private List<int> RallyaddId = new List<int>();
    private List<int> DefenAddId = new List<int>();
    /// <summary>
    /// Per-event troop accumulators, reset to 0 right after each add.
    /// </summary>
    private int RallyAddCount = 0;
    private int DefenAddCount = 0;
    /// <summary>
    /// Maps each row's march to its row, so the row of a leaving march can be found and destroyed.
    /// </summary>
    private Dictionary<PBMarchInfo, EmbassyList> dict = new Dictionary<PBMarchInfo, EmbassyList>();
    private CommonUITitleSmall titlesmall;

    /// <summary>
    /// Sum of the rally march's own troops, added to the rally capacity for type 0.
    /// </summary>
    int currentCount = 0;

    /// <summary>
    /// Counter that ResetItemName appends to row names.
    /// </summary>
    private int index = 0;
    void Awake()
    {
        // These subscriptions follow the object's lifetime, not its enabled state; OnDestroy
        // removes them.
        Game.Instance.S2CPlayerMarchChangeEvt += Instance_S2CPlayerMarchChangeEvt;
        Game.Instance.EmbassyReinforcesSuccess += PlayerReinforcesSuccess;
        Game.Instance.AllianceWarCountUpdate += AllianceWarChangeUpdate;
        Game.Instance.HallWarAllianceMarches += S2CAllianceMarches;
        InitUILabel();
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void Instance_S2CPlayerMarchChangeEvt(PBMarchInfo info)
    {
        // Only marches of the rally shown here are handled; all other marches are ignored.
        if (info.rallyId.Equals(MInfo.rallyId))
        {
            if (info.marchType.Equals(7) || info.marchType.Equals(9))
            {
                // Adds a row when the march is in state 7, isn't listed yet and comes from the
                // player's own alliance tag. Its troops go into the shared RallyCount, so troops
                // of 300 and 200 raise it by 500.
                if (info.state.Equals(7) && !RallyaddId.Contains(info.marchId) && info.originAllianceTag.Equals(Game.AlliancesMgr.AllianceInfo.tag))
                {
                    GameObject EmbassyObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Embassy/EmbassyList");
                    GameObject TransFormObj = NGUITools.AddChild(AllianceWarListParent, EmbassyObj);
                    ResetItemName(TransFormObj);
                    EmbassyList em = TransFormObj.GetComponent<EmbassyList>();
                    em.InitEmbassyList(info, 1);
                    RallyaddId.Add(info.marchId);
                    foreach (var item in info.troop)
                    {
                        RallyAddCount += item.value;
                    }
                    Game.Instance.RallyCount += RallyAddCount;
                    RallyAddCount = 0;
                    // For type 0 the capacity also includes currentCount, which matches the label
                    // built in InitRallyInfo.
                    RallyCountLab.text = GameCoinUtil.ToQianFenHaoString(Game.Instance.RallyCount) + "/" + GameCoinUtil.ToQianFenHaoString((RallyType == 0) ? (MInfo.rallyTroopCapacity + currentCount) : MInfo.targetReinforceTroopCapacity);
                    AllianceWarListParent.GetComponent<UITable>().RepositionLate();
                }
            }
            if (info.marchType.Equals(12) || info.marchType.Equals(15))
            {
                // For reinforce types 12 and 15 in state 8, only in defend mode. A row is added once
                // per marchId, because DefenAddId guards against duplicates.
                if (info.state.Equals(8) && !DefenAddId.Contains(info.marchId) && info.originAllianceTag.Equals(Game.AlliancesMgr.AllianceInfo.tag) && RallyType == 1)
                {
                    GameObject EmbassyObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Embassy/EmbassyList");
                    GameObject TransFormObj = NGUITools.AddChild(AllianceWarListParent, EmbassyObj);
                    ResetItemName(TransFormObj);
                    EmbassyList em = TransFormObj.GetComponent<EmbassyList>();
                    em.InitEmbassyList(info, 1);
                    dict.Add(info, em);
                    DefenAddId.Add(info.marchId);
                    foreach (var item in info.troop)
                    {
                        DefenAddCount += item.value;
                    }
                    Game.Instance.DefenCount += DefenAddCount;
                    DefenAddCount = 0;
                    RallyCountLab.text = GameCoinUtil.ToQianFenHaoString(Game.Instance.DefenCount) + "/" + GameCoinUtil.ToQianFenHaoString((RallyType == 0) ? MInfo.rallyTroopCapacity : MInfo.targetReinforceTroopCapacity);
                    AllianceWarListParent.GetComponent<UITable>().RepositionLate();
                }
            }
            if (info.marchType.Equals(12) || info.marchType.Equals(15))
            {
                // In defend mode, state 6 removes a march. Each dict entry with the same marchId
                // adds the event's troops to DropOutCount and has its row object destroyed.
                if (info.state.Equals(6) && info.originAllianceTag.Equals(Game.AlliancesMgr.AllianceInfo.tag) && RallyType == 1)
                {
                    int DropOutCount = 0;
                    foreach (var item in dict)
                    {
                        if (info.marchId == item.Key.marchId)
                        {
                            foreach (var temp in info.troop)
                            {
                                DropOutCount += temp.value;
                            }
                            Destroy(item.Value.gameObject);
                        }
                    }
                    // The label uses DefenCount minus the drop before the shared count itself is
                    // lowered, so both end up with the same value. For example, 4000 with 1500
                    // leaving shows 2500.
                    RallyCountLab.text = GameCoinUtil.ToQianFenHaoString(Game.Instance.DefenCount - DropOutCount) + "/" + GameCoinUtil.ToQianFenHaoString((RallyType == 0) ? MInfo.rallyTroopCapacity : MInfo.targetReinforceTroopCapacity);
                    Game.Instance.DefenCount -= DropOutCount;
                    AllianceWarListParent.GetComponent<UITable>().RepositionLate();
                }
            }
        }
    }

    void OnDestroy()
    {
        Game.Instance.S2CPlayerMarchChangeEvt -= Instance_S2CPlayerMarchChangeEvt;
        Game.Instance.EmbassyReinforcesSuccess -= PlayerReinforcesSuccess;
        Game.Instance.AllianceWarCountUpdate -= AllianceWarChangeUpdate;
        Game.Instance.HallWarAllianceMarches -= S2CAllianceMarches;
    }

    private void InitUILabel()
    {
        if (RallyOwnerLabel != null)
        {
            RallyOwnerLabel.text = ExlDataMgr.GetText(2804);
        }
        if (RallyTargetLabel != null)
        {
            RallyTargetLabel.text = ExlDataMgr.GetText(2805);
        }
        if (GotoBtnLabel != null)
        {
            GotoBtnLabel.text = ExlDataMgr.GetText(2809);
        }
        if (ReinforceSlotLabel != null)
        {
            ReinforceSlotLabel.text = ExlDataMgr.GetText(2810);
        }
        if (ReinforceStatusLabel != null)
        {
            ReinforceStatusLabel.text = ExlDataMgr.GetText(2812);
        }
        if (TimeUnitlMarchLabel != null)
        {
            TimeUnitlMarchLabel.text = ExlDataMgr.GetText(2813);
        }
    }

    void Update()
    {
        // Same countdown as the list row, without the under-900-second effect. The slider ratio
        // uses the march's targetTime.
        if (bol)
        {
            if (TimeSecond <= 0)
            {
                bol = false;
                GameDebug.Log("时间到了网服务器同步消息");
                return;
            }
            TimeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)TimeSecond);
            TimeSecond -= RealTime.deltaTime;
            TimeSlider.value = TimeSecond / AllTimeSecond;
        }
    }

    private void AllianceWarChangeUpdate()
    {
        // The loading indicator stays open until S2CAllianceMarches runs and closes it.
        LittleLoading.Open();
        GameSendMsg.HallOfWarAllianceMarches(Game.AlliancesMgr.GetWarCount());
    }

    private void S2CAllianceMarches(S2CAllianceMarches Marches)
    {
        // The indicator is closed before the null check, so a null reply still clears it.
        LittleLoading.Close();
        if (Marches == null)
        {
            return;
        }
        // Becomes true when RallyId appears in the defend list or, failing that, in the rally
        // list.
        bool isok = false;
        if (Marches.defend_marches != null)
        {
            foreach (var info in Marches.defend_marches)
            {
                if (info != null)
                {
                    if (RallyId == info.rallyId)
                    {
                        isok = true;
                        break;
                    }
                }
            }
        }
        if (!isok)
        {
            if (Marches.rally_marches != null)
            {
                foreach (var info in Marches.rally_marches)
                {
                    if (info != null)
                    {
                        if (RallyId == info.rallyId)
                        {
                            isok = true;
                            break;
                        }
                    }
                }
            }
        }
        if (!isok)
        {
            // The rally is in neither list, so this panel closes.
            WorldUIMain.Instance.CloseLastUIPanel();
        }
    }

    /// <summary>
    /// 大使馆增援
    /// </summary>
    /// <param name="MarchInfo"></param>
    private void PlayerReinforcesSuccess(List<PBMarchInfo> MarchInfo)
    {
        CreatPlayerReinforces(MarchInfo);
    }

    /// <summary>
    /// 清除
    /// </summary>
    private void ClearTransform()
    {
        if (AllianceWarListParent.transform.childCount > 0)
        {
            // Skips the clear call when there are no rows.
            NGUITools.ClearChildren(AllianceWarListParent.transform);
        }
    }

    private void CreatPlayerReinforces(List<PBMarchInfo> MarchInfo)
    {
        // Rebuilds the list from scratch. The maps and rows are cleared first, then every given
        // march becomes a row and its id is recorded in RallyaddId.
        dict.Clear();
        RallyaddId.Clear();
        // The prefab is loaded once before the loop and instantiated once per march.
        GameObject EmbassyObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Embassy/EmbassyList");
        ClearTransform();
        foreach (PBMarchInfo info in MarchInfo)
        {
            GameObject TransFormObj = NGUITools.AddChild(AllianceWarListParent, EmbassyObj);
            ResetItemName(TransFormObj);
            EmbassyList em = TransFormObj.GetComponent<EmbassyList>();
            em.InitEmbassyList(info, 1);
            dict.Add(info, em);
            RallyaddId.Add(info.marchId);
        }
        // Repositions right away, unlike the single-march adds, which use RepositionLate.
        AllianceWarListParent.GetComponent<UITable>().Reposition();
    }

    public void InitRallyInfo(PBMarchInfo MarchInfo, int Type, float TimeSeconds, List<PBIntKeyValue> mCount)
    {
        MInfo = MarchInfo;
        RallyType = Type;
        GameObject tempGo = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall");
        if (titlesmall == null)
            titlesmall = NGUITools.AddChild(this.gameObject, tempGo).GetComponent<CommonUITitleSmall>();
        // Title text is 1087 for rally type 0 and 146 otherwise.
        titlesmall.Init(ExlDataMgr.GetText(Type.Equals(0) ? 1087 : 146));
        // The shared counters restart at 0; further down, one of them is set to marchcount,
        // depending on type.
        Game.Instance.RallyCount = Game.Instance.DefenCount = 0;
        RallyAddCount = DefenAddCount = 0;
        RallyaddId.Clear();
        DefenAddId.Clear();
        RallyOwnerLab.text = "(" + MarchInfo.originAllianceTag + ")" + MarchInfo.heroName;
        AllianceUI.SelectRankIcon(RallyOwnerRankTex, MarchInfo.originAllianceRank);
        TargetLab.text = "(" + MarchInfo.targetAllianceTag + ")" + MarchInfo.targetRoleName;
        AllianceUI.SelectRankIcon(TargetRankTex, MarchInfo.targetAllianceRank);
        // The target is converted from land coordinates to a world unit, then to view coordinates,
        // before display.
        WorldUnit mainCityCoordinate = World.TransformLandToUnit(MarchInfo.target.x, MarchInfo.target.y);
        WorldUnit baseCoordinate = World.TransformUnitToViewUnit(mainCityCoordinate.x, mainCityCoordinate.y);
        TarCoordinateLab.text = "X:" + baseCoordinate.x + " Y:" + baseCoordinate.y;
        int marchcount = 0;
        // The last entry with this rallyId wins; if none match, marchcount stays 0.
        foreach (PBIntKeyValue item in mCount)
        {
            if (MarchInfo.rallyId == item.key)
            {
                marchcount = item.value;
            }
        }
        // Adds the march's troops into currentCount for the type 0 capacity shown below.
        foreach (var item in MarchInfo.troop)
        {
            currentCount += item.value;
        }
        RallyCountLab.text = GameCoinUtil.ToQianFenHaoString(marchcount) + "/" + GameCoinUtil.ToQianFenHaoString((RallyType == 0) ? (MarchInfo.rallyTroopCapacity + currentCount) : MarchInfo.targetReinforceTroopCapacity);
        AllTimeSecond = MarchInfo.targetTime;
        TimeSecond = TimeSeconds;
        bol = true;
        RallyId = MarchInfo.rallyId;
        // Rallies disable the button for the rally owner and request the rally's marches. Defenses
        // disable it for the target and request reinforcements at the target's coordinates.
        if (RallyType == 0)
        {
            if (MarchInfo.roleId == Game.Instance.ClientRoleInfo.role_id)
            {
                ReinforceBtn.isEnabled = false;
            }
            Game.Instance.RallyCount = marchcount;
            ReinforceBtnLab.text = ExlDataMgr.GetText(2814);
            MemLab.text = ExlDataMgr.GetText(2816);
            GameSendMsg.HallOfWarRallyMarches(RallyId);
        }
        else
        {
            if (MarchInfo.targetRoleId == Game.Instance.ClientRoleInfo.role_id)
            {
                ReinforceBtn.isEnabled = false;
            }
            Game.Instance.DefenCount = marchcount;
            ReinforceBtnLab.text = ExlDataMgr.GetText(2808);
            MemLab.text = ExlDataMgr.GetText(2815);
            GameSendMsg.EmbassyPlayerReinforces(MarchInfo.target.x, MarchInfo.target.y);
        }
    }

    private void ClickGoToBtn()
    {
        // Closes every panel, then moves the world view to the rally's origin rather than its
        // target.
        WorldUIMain.Instance.CloseAllUIPanel();
        WorldUnit MainCityCoordinate = World.TransformLandToUnit(MInfo.origin.x, MInfo.origin.y);
        WorldUIMain.Instance.GotoPositionByUnit(MainCityCoordinate.x, MainCityCoordinate.y);
    }

    private void ClickReinforceBtn()
    {
        // Type 0 asks for the maximum rally by RallyId. Otherwise, only marchType 15 sends a
        // request, and other types do nothing.
        if (RallyType == 0)
            GameSendMsg.HallOfWallPlayerMaxRally(RallyId);
        else
        {
            if(MInfo.marchType == 15)
            {
                GameSendMsg.AllianceWonderReinforceMax(MInfo.targetRoleId,MInfo.targetUserId);
            }
        }
    }

    void ResetItemName(GameObject obj)
    {
        // Appends an increasing number so sibling rows get different names. For example, new rows
        // named "Row" become "Row0", then "Row1".
        obj.name = obj.name + (index);
        index++;
    }
}
