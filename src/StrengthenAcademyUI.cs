/*
 * Shows a building's skill screen with three skill tabs and an upgrade tab, tracked in State as 1
 * war, 2 develop, 3 warship and 4 upgrade. Init stores the building info and opens the develop
 * tab. After 0.1 s, InitStart attaches the queue-time bar and scrolls to any pending skill. Each
 * tab click calls Addchild, which gathers the table rows of one skill type into Lines. It then
 * creates or reuses one StrengthenSkillList per row, partly at once and the rest one per frame
 * from Update. Game events subscribed in OnEnable refresh the items and the research-queue bar,
 * which Update rotates every three seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

// 科技研究场
public class StrengthenAcademyUI : ComponentBase
{
    public UIScrollView WarSkillPanel;                               //战争技能Panel
    public UIScrollView DevelopSkillPanel;                           //发展技能Panel
    public UIScrollView WarShipSkillPanel;                           //战舰技能Panel

    public GameObject UpPanel;                                       //升级科技的Panel

    public GameObject WarSkillParent;
    public GameObject DevelopSkillParent;
    public GameObject WarShipSkillParent;

    public GameObject WarSkillPic;
    public GameObject DevelopPic;
    public GameObject WarShipSkillPic;

    public GameObject SkillBottom;

    public GameObject[] Buttons;

    public GameObject BoxPanel;
    public GameObject Effect;

    public GameObject ParitcleEffect;

    private S2CBuildingInfo info;
    public CommonUITitle uiTitle;
    private GameObject AcademySkillListPrefab;
    private GameObject Parent;
    /// <summary>
    /// Holds every item created on any tab and is never cleared, so GetSkill can reuse an item by
    /// SkillId when a tab is rebuilt.
    /// </summary>
    private List<StrengthenSkillList> SkillsList = new List<StrengthenSkillList> { };
    /// <summary>
    /// Rows of the skill type built most recently, rebuilt by Addchild and read by AddOneChild at
    /// index FrameNum.
    /// </summary>
    private List<ExlRow> Lines = new List<ExlRow> { };

    /// <summary>
    /// How many items Addchild creates at once; that only happens when at least this many rows
    /// exist, and otherwise Update adds every row.
    /// </summary>
    private int AddFristNum = 5;
    /// <summary>
    /// Set by Init so the first tab built after opening resets its scroll position even when its
    /// parent already has children.
    /// </summary>
    private bool MustRefreshPosition = true;

    /// <summary>
    /// The skill type currently built; Init resets it to 0 so that the next Addchild rebuilds even
    /// the same tab.
    /// </summary>
    private int SkillType = 0;

    private QueueTimeBuildList QueueTimeBottom;
    private BuildingUpItemList UpGarade;

    /// <summary>
    /// Skill to scroll to and highlight; set by InitPosition(int) and used up once by
    /// InitPosition2.
    /// </summary>
    private int NeedBlinkID = 0;
    private bool ShowSpecialEffect = false;

    private int State = 0;//1战争2内政3战舰4升级

    #region 设置帧

    /// <summary>
    /// While true, Update calls AddOneChild each frame; FrameNum is the next index into Lines and
    /// AllNum is the row count.
    /// </summary>
    private bool AddByFrame = false;
    private int FrameNum = 0;
    private int AllNum = 0;

    #endregion 设置帧

    #region 研究队列计时器

    private int AllResearchCount = 0;
    private int ResearchIndex = 0;
    /// <summary>
    /// Seconds until the bar switches to the next research entry; Update counts it down only while
    /// AllResearchCount is above 0.
    /// </summary>
    private float ResearchCountDowm = 3.0f;
    /// <summary>
    /// Snapshot of the science queue taken by InitResearChQueuetime; ResearchIndex walks it and
    /// wraps.
    /// </summary>
    private List<PBQueueTimeInfo> ResearchQueueList = new List<PBQueueTimeInfo>();

    #endregion 研究队列计时器
    void Awake()
    {
        Effect.SetActive(false);

        // Loaded once here and instantiated by AddOneChild for every new item.
        AcademySkillListPrefab = GameAssetCache.LoadPrefab("Prefabs/LabImproved/StrengthenSkillList") as GameObject;
    }

    /// <summary>
    /// Handler for Game.ShowEffect; stores the flag and then lets SetSpecialEffect reapply it to
    /// every item.
    /// </summary>
    private void ShowEffect(bool ifshow)
    {
        ShowSpecialEffect = ifshow;
        if (Effect != null)
        {
            Effect.SetActive(ifshow);
        }

        SetSpecialEffect();
    }


    /// <summary>
    /// Called by name through Invoke from Init, so the name must stay as it is; the bar is created
    /// before InitPosition2 switches tabs.
    /// </summary>
    private void InitStart()
    {
        AddQueueTime();
        InitPosition2();
        SetSpecialEffect();
    }

    /// <summary>
    /// Creates the bar once under this object, then reloads the science-queue entries into it.
    /// </summary>
    void AddQueueTime()
    {
        if (QueueTimeBottom == null)
        {
            GameObject temp = GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeBottomUI") as GameObject;
            GameObject temp2 = NGUITools.AddChild(gameObject, temp);
            QueueTimeBottom = temp2.GetComponent<QueueTimeBuildList>();
        }
        InitResearChQueuetime();
    }

    /// <summary>
    /// Each subscription here is removed in OnDisable; SetLightEffect(0) clears any highlight left
    /// from the last time the screen was open.
    /// </summary>
    void OnEnable()
    {
        Game.Instance.AcademySkillUpdate += AcademySkillUpdate;
        Game.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Game.Instance.QueueTimeFinish += OnQueueTimeFinish;
        Game.Instance.ShowEffect += ShowEffect;
        Game.Instance.OnResourceUpdate += ResourceUpdate;
        SetLightEffect(0);
    }

    void OnDisable()
    {
        Game.Instance.AcademySkillUpdate -= AcademySkillUpdate;
        Game.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Game.Instance.QueueTimeFinish -= OnQueueTimeFinish;
        Game.Instance.ShowEffect -= ShowEffect;
        Game.Instance.OnResourceUpdate -= ResourceUpdate;
    }

    void QueueTimeUpdate(PBQueueTimeInfo qInfo)
    {
        // Type 2 is the same queue type that SetSkillBottem checks; while a skill tab is open,
        // SkillBottom is hidden and the bar reloads.
        if (qInfo.type == 2)
        {
            if (State == 1 || State == 2 || State == 3)
            {
                SkillBottom.SetActive(false);
                AddQueueTime();
                Game.C2CGuide();
                SetSpecialEffect();
            }
        }
    }

    void ResourceUpdate(int type)
    {
        for (int i = 0; i < SkillsList.Count; i++)
        {
            SkillsList[i].panduanjiesuo();
        }
    }

    private void OnQueueTimeFinish(QueueTimeType type)
    {
        // On the upgrade tab (State 4) a finished science entry is ignored, because the bar is
        // closed there.
        if (type == QueueTimeType.QUEUE_SCIENCE)
        {
            if (State == 1 || State == 2 || State == 3)
            {
                InitResearChQueuetime();
                SetSpecialEffect();
            }
        }
    }

    void AcademySkillUpdate(int id)
    {
        for (int i = 0; i < SkillsList.Count; i++)
        {
            SkillsList[i].panduanjiesuo();
        }
    }

    void Update()
    {
        // frame by frame 
        if (AddByFrame)
        {
            AddOneChild();
        }
        if (AllResearchCount > 0)
        {
            // The check comes before the decrement, so a reset value of 3.0 leads to the next
            // switch about three seconds later.
            if (ResearchCountDowm < 0)
            {
                ResearchCountDowm = 3.0f;
                ShowNestQueue();
            }
            ResearchCountDowm -= RealTime.deltaTime;
        }
    }

    public void Init(S2CBuildingInfo info)
    {
        MustRefreshPosition = true;
        SkillType = 0;
        this.info = info;

        if (uiTitle == null)
        {
            var temp1 = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle") as GameObject;
            GameObject temp2 = NGUITools.AddChild(gameObject, temp1);
            uiTitle = temp2.GetComponent<CommonUITitle>();
        }

        // Passes the same building info that AddUpGride later hands to the upgrade list.
        uiTitle.Init(info, null, null);
        uiTitle.InitStrategyId(true, ExlField_StrategyId.GetUIToStrategyId("AcademyUI"));
        WorldUIMain.WeakGuideBuildingID = info.type;
        WorldUIMain.Instance.OpenWeakGuide();

        // Runs before InitStart, which can still switch to another tab when a skill target is
        // pending.
        ClickDevelopSkill();

        Invoke("InitStart", 0.1f);

        {
            if (SectionTaskBtn.Instance != null)
            {
                int taskType = SectionTaskBtn.Instance.GetTaskTypeByID();
                // When the section task reports type 4002, the upgrade tab opens 0.2 s later,
                // after InitStart has run.
                if (taskType == 4002)
                {
                    Invoke("ClickUpBtn", 0.2f);
                }
            }
        }
    }

    /// <summary>
    /// Only records the target; InitPosition2 applies it during InitStart, after the tab's items
    /// exist.
    /// </summary>
    public void InitPosition(int skillID)
    {
        NeedBlinkID = skillID;
        Game.C2CShowEffect(true);
    }

    public void InitPosition2()
    {
        if (NeedBlinkID != 0)
        {
            var skill1 = ExlDataMgr.SkillType.GetRowById(NeedBlinkID);
            if (skill1 != null)
            {
                // The row's SkillType chooses the tab: 1 for war, 2 for develop, and any other
                // value for warship.
                if ((int)skill1.GetRowField(ExlField_SkillType.SkillType) == 1)
                {
                    ClickWarSkill();
                }
                else if ((int)skill1.GetRowField(ExlField_SkillType.SkillType) == 2)
                {
                    ClickDevelopSkill();
                }
                else
                {
                    ClickWarShipSkill();
                }

                string SkillPlace = skill1.GetRowField(ExlField_SkillType.SkillPlace).ToString();
                // SkillPlace is split on commas and its second field is the row position, so "3,4"
                // gives 4. A value with fewer than two fields throws.
                string[] Place = SkillPlace.Split(',');
                float ShowY = float.Parse(Place[1]);

                ChangDragAmount(ShowY);
            }

            // Runs even when the row is missing, and then clears the target so it is applied only
            // once.
            SetLightEffect(NeedBlinkID);
            NeedBlinkID = 0;
        }
    }

    public void ClickWarSkill()
    {
        State = 1;
        InitSkillPanel();
        WarSkillPanel.gameObject.SetActive(true);
        WarSkillPic.SetActive(true);
        AddQueueTime();
        // Passes 0 for the chosen button and 1 for the other three; the other tab methods keep the
        // same pattern.
        Game.Instance.ChangeRadioButton(0, Buttons[0], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[3], 120);
        Buttons[0].GetComponent<UIRadioButton>().Set(true);

        Addchild(WarSkillParent, 1);
        WorldUIMain.Instance.OpenSecondWeakGuide();

        SetSkillBottem();
    }

    public void ClickDevelopSkill()
    {
        State = 2;
        InitSkillPanel();
        AddQueueTime();
        DevelopSkillPanel.gameObject.SetActive(true);
        DevelopPic.SetActive(true);
        Game.Instance.ChangeRadioButton(1, Buttons[0], 120);
        Game.Instance.ChangeRadioButton(0, Buttons[1], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[3], 120);
        Buttons[1].GetComponent<UIRadioButton>().Set(true);
        Addchild(DevelopSkillParent, 2);

        SetSkillBottem();
    }

    public void ClickWarShipSkill()
    {
        // Config argument 186 is parsed as the minimum CVBase level needed for this tab.
        int minLevel = int.Parse(ExlField_GameConfig.GetArg1(186));
        int AircraftLevel = Game.CityMgr.BuildLevel(BuildingType.CVBase);

        if (minLevel > AircraftLevel)
        {
            // When the level is too low, the current tab is reopened (State 0 or 1 gives war) and
            // a message shows the required level.
            if (State <= 1)
            {
                ClickWarSkill();
            }

            if (State == 2)
            {
                ClickDevelopSkill();
            }

            if (State == 4)
            {
                ClickUpBtn();
            }

            Singleton<MessageTotalMgr>.Instance.PushMessage(-127048, false, minLevel);

            return;
        }

        State = 3;
        InitSkillPanel();
        AddQueueTime();
        WarShipSkillPanel.gameObject.SetActive(true);
        WarShipSkillPic.SetActive(true);

        Game.Instance.ChangeRadioButton(1, Buttons[0], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Game.Instance.ChangeRadioButton(0, Buttons[2], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[3], 120);
        Buttons[2].GetComponent<UIRadioButton>().Set(true);
        Addchild(WarShipSkillParent, 3);

        SetSkillBottem();
    }

    /// <summary>
    /// Hides every tab and picture; each Click method then shows only its own tab.
    /// </summary>
    void InitSkillPanel()
    {
        ParitcleEffect.SetActive(true);
        WarSkillPanel.gameObject.SetActive(false);
        DevelopSkillPanel.gameObject.SetActive(false);
        WarShipSkillPanel.gameObject.SetActive(false);
        UpPanel.SetActive(false);
        WarSkillPic.SetActive(false);
        DevelopPic.SetActive(false);
        WarShipSkillPic.SetActive(false);

    }

    void SetSkillBottem()
    {
        // SkillBottom stays visible only when no queue entry of type 2 exists.
        SkillBottom.SetActive(true);
        foreach (var qInfo in Game.QueTimeMgr.QueueTimeList)
        {
            if (qInfo.type == 2)
            {
                SkillBottom.SetActive(false);
                break;
            }
        }
    }

    void InitPosition()
    {
        SetSpecialEffect();
    }

    void ReFreshSkill()
    {
        for (int i = 0; i < SkillsList.Count; i++)
        {
            SkillsList[i].panduanjiesuo();
        }
    }

    /// <summary>
    /// Setting State to 4 makes ShowNestQueue and the queue event handlers do nothing until a skill
    /// tab is chosen again.
    /// </summary>
    public void ClickUpBtn()
    {
        ParitcleEffect.SetActive(false);
        State = 4;
        WarSkillPanel.gameObject.SetActive(false);
        DevelopSkillPanel.gameObject.SetActive(false);
        UpPanel.SetActive(true);
        WarSkillPic.SetActive(false);
        DevelopPic.SetActive(false);
        WarShipSkillPanel.gameObject.SetActive(false);
        WarShipSkillPic.SetActive(false);
        SkillBottom.SetActive(false);
        AddUpGride();

        if (QueueTimeBottom != null)
        {
            QueueTimeBottom.Close();
        }

        Game.Instance.ChangeRadioButton(1, Buttons[0], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[1], 120);
        Game.Instance.ChangeRadioButton(1, Buttons[2], 120);
        Game.Instance.ChangeRadioButton(0, Buttons[3], 120);

        Buttons[3].GetComponent<UIRadioButton>().Set(true);
        SetLightEffect(0);

        WorldUIMain.Instance.HideWeakGuide();
        WorldUIMain.Instance.OpenSecondWeakGuide();
    }

    void Addchild(GameObject parent, int skilltype)
    {
        // Parent is updated even when the rebuild is skipped, because AddOneChild and the Parent
        // checks use it.
        Parent = parent;
        if (this.SkillType == skilltype)
        {
            return;
        }
        this.SkillType = skilltype;
        if (Lines.Count != 0)
        {
            Lines.Clear();
        }
        //set frame
        FrameNum = 0;
        AddByFrame = true;

        for (int i = 0; i <= ExlDataMgr.SkillType.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.SkillType.GetRowByIndex(i);
            if (row == null)
            {
                continue;
            }
            else
            {
                if ((int)row.GetRowField(ExlField_SkillType.SkillType) == skilltype)
                {
                    Lines.Add(row);
                }
            }
        }

        //刷新
        bool Addfrist = true;
        // A parent with no children means this tab is built for the first time, which forces
        // RefreshPosition.
        if (Parent.transform.childCount > 0)
        {
            Addfrist = false;
        }

        AllNum = Lines.Count;

        // Example: with 5 rows, five items are added here, FrameNum reaches 5, and Update's next
        // call ends the per-frame add.
        if (AllNum >= AddFristNum)
        {
            for (int i = 0; i < AddFristNum; i++)
            {
                AddOneChild();
            }
        }

        // With a pending target, InitPosition2 sets the scroll position instead, so only the war
        // panel's clipping is reset here.
        if (NeedBlinkID == 0)
        {
            if (Addfrist || MustRefreshPosition)
            {
                MustRefreshPosition = false;
                RefreshPosition();
            }
        }
        else
        {
            WarSkillPanel.ResetClipping();
        }
    }

    /// <summary>
    /// Toggling the active panel off and on and zeroing its local position returns the war or
    /// develop list to its top; the warship panel is not handled here.
    /// </summary>
    void RefreshPosition()
    {
        if (WarSkillPanel.gameObject.activeSelf)
        {
            WarSkillPanel.gameObject.SetActive(false);
            WarSkillPanel.gameObject.SetActive(true);
            WarSkillPanel.gameObject.transform.localPosition = Vector3.zero;
        }

        if (DevelopSkillPanel.gameObject.activeSelf)
        {
            DevelopSkillPanel.gameObject.SetActive(false);
            DevelopSkillPanel.gameObject.SetActive(true);
            DevelopSkillPanel.gameObject.transform.localPosition = Vector3.zero;
        }
    }

    private void AddOneChild()
    {
        // Once every row is placed, the per-frame add stops and the special effects are reapplied
        // to the full list.
        if (FrameNum == AllNum)
        {
            AddByFrame = false;
            InitPosition();
            return;
        }

        ExlRow row = Lines[FrameNum];
        int id = (int)row.GetRowField(ExlField_SkillType.SkillID);
        var skill = GetSkill(id);

        

        // No item has this SkillId yet, so a new item is made under Parent and kept in SkillsList;
        // otherwise the existing item is re-initialised with the row.
        if (skill == null)
        {
            GameObject academySkill = NGUITools.AddChild(Parent, AcademySkillListPrefab);
            academySkill.name = ("AcademySkill" + row.GetRowField(ExlField_SkillType.SkillID).ToString());
            UIDragScrollView drag = academySkill.GetComponent<UIDragScrollView>();
            StrengthenSkillList script = academySkill.GetComponent<StrengthenSkillList>();
            SkillsList.Add(script);
            script.InitAcademySkillList(this, row);
        }
        else
        {
            skill.InitAcademySkillList(this, row);
        }

        FrameNum++;
    }

    /// <summary>
    /// Creates the upgrade list once under UpPanel and re-initialises it with the stored info on
    /// every visit.
    /// </summary>
    void AddUpGride()
    {
        if (UpGarade == null)
        {
            GameObject go = GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingUpItemList") as GameObject;
            GameObject go1 = NGUITools.AddChild(UpPanel, go);
            UpGarade = go1.GetComponent<BuildingUpItemList>();
        }

        UpGarade.Init(info, BuildingCreateOrUpgradeState.EUpgrade);
    }

    /// <summary>
    /// Linear search that returns the first item with a matching SkillId, or null when none
    /// matches.
    /// </summary>
    public StrengthenSkillList GetSkill(int id)
    {
        for (int i = 0; i < SkillsList.Count; i++)
        {
            if (SkillsList[i].SkillId == id)
            {
                return SkillsList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Turns a row position into a panel offset: 180 per row on the war tab and 100 on the other
    /// tabs. Row 1 gives 0; for example, war row 5 gives (5-1)*180 = 720.
    /// </summary>
    public void ChangDragAmount(float PositionY)
    {
        if (State == 1)
        {
            float ShowY = (PositionY - 1) * 180;
            // Negative offsets are held at 0; large offsets are capped so the list does not scroll
            // past its end.
            if (ShowY < 0)
            {
                ShowY = 0;
            }
            if (ShowY > 3215)
            {
                ShowY = 3125;
            }
            WarSkillPanel.gameObject.transform.localPosition = new Vector3(0, ShowY, 0);
        }
        else if (State == 2)
        {
            float ShowY = (PositionY - 1) * 100;
            if (ShowY < 0)
            {
                ShowY = 0;
            }
            if (ShowY > 625)
            {
                ShowY = 615;
            }
            DevelopSkillPanel.gameObject.transform.localPosition = new Vector3(0, ShowY, 0);
        }
        else
        {
            float ShowY = (PositionY - 1) * 100;
            if (ShowY < 0)
            {
                ShowY = 0;
            }
            if (ShowY > 1210)
            {
                ShowY = 1210;

                WarShipSkillPanel.gameObject.transform.localPosition = new Vector3(0, ShowY, 0);
                // Past the cap, the warship panel is also pinned to the end of its drag range.
                WarShipSkillPanel.SetDragAmount(0.0f, 1.0f, false);
            }
            else
            {
                WarShipSkillPanel.gameObject.transform.localPosition = new Vector3(0, ShowY, 0);
            }
        }
    }

    public void PressBoxPanel()
    {
        SetLightEffect(0);
    }

    /// <summary>
    /// Only the item whose SkillId equals id shows its Effect, and BoxPanel stays hidden when no
    /// item matches.
    /// </summary>
    public void SetLightEffect(int id = 0)
    {
        BoxPanel.SetActive(false);
        for (int i = 0; i < SkillsList.Count; i++)
        {
            if (SkillsList[i].SkillId == id)
            {
                SkillsList[i].Effect.SetActive(true);
                BoxPanel.SetActive(true);
            }
            else
            {
                SkillsList[i].Effect.SetActive(false);
            }
        }
    }

    private void SetSpecialEffect()
    {

        for (int i = 0; i < SkillsList.Count; i++)
        {
            // Stops at the first null entry, leaving later items as they were.
            if (SkillsList[i] == null)
            {
                return;
            }


            // An item's SpecialEffect is shown only when its academy queue state is true and
            // ShowSpecialEffect is set.
            if (QueueTimeUI.QueueTimeAcademyState(SkillsList[i].SkillId))
            {
                if (ShowSpecialEffect)
                {
                    SkillsList[i].SpecialEffect.SetActive(true);
                }
                else
                {
                    SkillsList[i].SpecialEffect.SetActive(false);
                }
            }
            else
            {
                SkillsList[i].SpecialEffect.SetActive(false);
            }
        }
    }

    private void InitResearChQueuetime()
    {
        // Does nothing until AddQueueTime has created the bar.
        if (QueueTimeBottom == null)
        {
            return;
        }
        ResearchQueueList = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_SCIENCE);
        AllResearchCount = ResearchQueueList.Count;
        // Each reload starts the rotation again from the first entry.
        ResearchIndex = 0;

        if (AllResearchCount > 0)
        {
            ShowNestQueue();
        }
        else
        {
            // With no science entries, SkillBottom is shown and the bar is closed.
            SkillBottom.SetActive(true);
            if (QueueTimeBottom != null)
            {
                QueueTimeBottom.Close();
            }
        }
    }


    private void ShowNestQueue()
    {
        if (State == 1 || State == 2 || State == 3)
        {
            ResearchCountDowm = 3.0f;
            if (ResearchQueueList != null && AllResearchCount > 0)
            {

                // Wraps the index, so entries are shown in turn: with 2 entries the order is 0, 1,
                // 0, and so on.
                if (ResearchIndex >= AllResearchCount)
                {
                    ResearchIndex = 0;
                }
                // The third argument value of the entry is parsed as an int and handed to the bar.
                QueueTimeBottom.InitQueueTimeBottomUI(QueueTimeType.QUEUE_SCIENCE, int.Parse(ResearchQueueList[ResearchIndex].args.values[2]));
                ResearchIndex++;
            }
        }
    }
}
