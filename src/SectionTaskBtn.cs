/*
 * Drives the HUD button for the current chapter ("section") of epic quests. The section is always
 * read from the first entry of Game.TaskMgr.TaskList: its EpicQuest row gives an EpicGroup, and
 * that group's epic quest decides whether the section is locked. Two flags, ShowThisBtn and Lock,
 * are set by JudgeIFShowBtn and then applied by ShowBtnInfor and SetPosition. OnEnable publishes
 * the instance and subscribes to the task events, which refresh the progress label. Update runs
 * the lock countdown and the blinking guide finger. Clicking opens SectionTaskUI, first sending an
 * unlock request if the section is locked.
 */
using net_pb;
using UnityEngine;

public class SectionTaskBtn : MonoBehaviour
{
    public GameObject All;
    public bool ShowThisBtn;
    public GameObject IsUnlock;
    public UISprite Btnbg;
    /// <summary>
    /// True means the section's epic quest is not finished yet. JudgeIFShowBtn and
    /// JudgeIFOpenNextSection recompute it from quest state.
    /// </summary>
    public bool Lock = true;
    public UILabel OnclickLab;
    public UIButton Btn;
    public GameObject FinishEffect;
    public GameObject SectionOverffect;
    public GameObject OutLab;
    /// <summary>
    /// Local position of All while locked. SectionChangePos below is used once unlocked.
    /// </summary>
    private Vector3 SectionPos = new Vector3(0f, 80f, 0f);
    private Vector3 SectionChangePos = new Vector3(-15f, -125f, 0f);
    public UILabel UnlockedLab;
    public UILabel proLab;
    public UILabel OutLabDes;
    private bool ShowThisLab = false;
    private SectionTaskUI SectionTaskUI;
    /// <summary>
    /// Set in OnEnable and cleared in OnDisable, so other components see null whenever this button
    /// is disabled.
    /// </summary>
    public static SectionTaskBtn Instance;
    private int QuestType;
    private string arg1;
    private int arg2;
    private int arg3;
    /// <summary>
    /// Seconds the locked button stays visible. Update counts it down and hides the button at zero.
    /// </summary>
    public float TaskShowTime;
    public GameObject LockEffect;
    public GameObject ThisFinger;
    private GameObject Tasktip;
    private GameObject Parents;
    public GameObject upTask;
    public GameObject FingerEffect;
    private bool IfShowFinger = false;
    /// <summary>
    /// Seconds left in the current finger blink phase. It alternates between ShowTime (finger on)
    /// and AllTime - ShowTime (finger off).
    /// </summary>
    private float CountDown;
    private float AllTime;
    private float ShowTime;
    private int ShowLv;
    private int BaceLv;
    public int CurrTaskID;
    public int CurrTaskType;
    public int CurrEpicQuestType;
    public int CurrSection;
    public JudgeSectionTask JudgeSectionTask;
    private int arg;
    private void Awake()
    {
        // All config reads are parsed with float.Parse and int.Parse, so non-numeric config text
        // throws here.
        this.TaskShowTime = float.Parse(ExlField_GameConfig.GetArg1(210).ToString());
        this.ShowThisBtn = false;
        this.Lock = true;
        if (this.FinishEffect.activeSelf)
        {
            this.FinishEffect.SetActive(false);
        }
        if (this.LockEffect.activeSelf)
        {
            this.LockEffect.SetActive(false);
        }
        if (this.OutLab.activeSelf)
        {
            this.OutLab.SetActive(false);
        }
        this.Tasktip = (GameObject)GameAssetCache.LoadPrefab("Prefabs/TipBox/SectionTipBox", false, true);
        this.Parents = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
        this.AllTime = float.Parse(ExlField_GameConfig.GetArg2(100));
        this.ShowTime = float.Parse(ExlField_GameConfig.GetArg3(100));
        this.ShowLv = int.Parse(ExlField_GameConfig.GetArg1(100));
        this.CountDown = 0f;
        this.IfShowFinger = false;
        this.BaceLv = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        // At base level 1 or below, setup stops here, so the finger state, FingerEffect and
        // CurrSection are left as they are.
        if (this.BaceLv <= 1)
        {
            return;
        }
        if (this.ThisFinger.activeSelf != this.IfShowFinger)
        {
            this.ThisFinger.SetActive(this.IfShowFinger);
        }
        if (this.FingerEffect != null)
        {
            this.FingerEffect.SetActive(this.SetAjustGuideEffect());
        }
        this.CurrSection = this.GetThisSectionByID();
    }

    /// <summary>
    /// Returns true only while the section-over effect is hidden and the base level lies in [Arg1,
    /// Arg2) of config 111. Example: with 3 and 6, levels 3, 4 and 5 give true and level 6 gives
    /// false.
    /// </summary>
    private bool SetAjustGuideEffect()
    {
        if (this.SectionOverffect.activeInHierarchy)
        {
            return false;
        }
        int minLevel = int.Parse(ExlField_GameConfig.GetArg1(111));
        int maxLevel = int.Parse(ExlField_GameConfig.GetArg2(111));
        int cvBaseLevel = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        return cvBaseLevel >= minLevel && cvBaseLevel < maxLevel;
    }

    private void OnEnable()
    {
        // Instance is set before the checks below run, so the tip and the other listeners already
        // see this object.
        SectionTaskBtn.Instance = this;
        // JudgeIFOpenNextSection leaves Lock unchanged while All is inactive. IfOpenNextTask then
        // recomputes Lock and ShowThisBtn in every case.
        this.JudgeIFOpenNextSection();
        this.IfOpenNextTask();
        Game.Instance.S2CAllTaskEve += new Game.OnS2CAllTask(this.InitAllTask);
        Game.Instance.S2CUpdateOneTaskEve += new Game.OnS2CUpdateOneTask(this.UpdateOneTask);
        Game.Instance.MainMissionRespEvt += new Game.OnS2CMainMissionResp(this.RefresQuest); 
        this.JudgeBtnWhenChangeScence();
    }

    private void OnDisable()
    {
        Game.Instance.S2CAllTaskEve -= new Game.OnS2CAllTask(this.InitAllTask);
        Game.Instance.S2CUpdateOneTaskEve -= new Game.OnS2CUpdateOneTask(this.UpdateOneTask);
        Game.Instance.MainMissionRespEvt -= new Game.OnS2CMainMissionResp(this.RefresQuest);
        SectionTaskBtn.Instance = null;
    }
    private void Update()
    {
        // While locked, the finger stays hidden and TaskShowTime runs in unscaled time, so pausing
        // through timeScale does not stop it. Once it reaches zero, the button is hidden on every
        // frame.
        if (this.Lock)
        {
            this.ThisFinger.SetActive(false);
            if (this.TaskShowTime > 0f)
            {
                this.TaskShowTime -= Time.unscaledDeltaTime;
            }
            else
            {
                this.TaskShowTime = 0f;
                this.ShowThisBtn = false;
                this.ShowBtnInfor();
            }
            return;
        }
        // Sections 1 and below, including -1 when the task list is empty, never show the blinking
        // finger.
        if (this.GetThisSectionByID() <= 1)
        {
            this.ThisFinger.SetActive(false);
            if (this.FingerEffect != null)
            {
                this.FingerEffect.SetActive(this.SetAjustGuideEffect());
            }
            return;
        }
        // The finger blinks only below base level ShowLv. Example: with AllTime 10 and ShowTime 3,
        // it is shown for 3 s and hidden for 7 s.
        if (UIGuideMgr.Instance != null && this.ThisFinger != null && this.BaceLv < this.ShowLv)
        {
            this.CountDown -= RealTime.deltaTime;
            if (this.CountDown < 0f)
            {
                this.IfShowFinger = !this.IfShowFinger;
                if (this.IfShowFinger)
                {
                    this.CountDown = this.ShowTime;
                }
                else
                {
                    this.CountDown = this.AllTime - this.ShowTime;
                }
                // The blink phase still advances during an exit guide or a login weak guide; only
                // the visible finger update is skipped.
                if (!UIGuideMgr.Instance.ISGuideforExit())
                {
                    if (LoginRewardBtn.Instance != null && LoginRewardBtn.Instance.ShowWeakGuide)
                    {
                        return;
                    }
                    this.ThisFinger.SetActive(this.IfShowFinger);
                    if (this.FingerEffect != null)
                    {
                        this.FingerEffect.SetActive(this.SetAjustGuideEffect());
                    }
                }
            }
        }
        // If any other guide finger is visible, this one is hidden so that two fingers never show
        // at once.
        if (AjustQuest.Instance != null && UIGuideMgr.Instance != null)
        {
            if ((AjustQuest.Instance.LandFinger != null && AjustQuest.Instance.LandFinger.activeSelf) || (AjustQuest.Instance.QuestFinger != null && AjustQuest.Instance.QuestFinger.activeSelf) || this.JudgeSectionTask.SevenDayFiger.activeSelf || this.JudgeSectionTask.MonthDayFiger.activeSelf || (UIGuideMgr.Instance.Finger != null && UIGuideMgr.Instance.Finger.activeSelf))
            {
                this.ThisFinger.SetActive(false);
                if (this.FingerEffect != null)
                {
                    this.FingerEffect.SetActive(this.SetAjustGuideEffect());
                }
                return;
            }
        }
        // UIGuideMgr.Instance is null-checked here as above.
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId == 202 && UIGuideMgr.Instance.GuidetailID == 1100)
        {
            // Guide step 202/1100 also suppresses this finger.
            this.ThisFinger.SetActive(false);
            if (this.FingerEffect != null)
            {
                this.FingerEffect.SetActive(this.SetAjustGuideEffect());
            }
        }
    }
    private void FixedUpdate()
    {
    }
    private void InitAllTask()
    {
        this.RefreshTaskNum();
    }
    private void RefresQuest(S2CMissionInfo info)
    {
        this.JudgeIFOpenNextSection();
        this.IfOpenNextTask();
        this.JudgeBtnWhenChangeScence();
        int epicQuestId = int.Parse(this.GetEpicQuestIDByID());
    }
    public void JudgeBtnWhenChangeScence()
    {
        // On the world map the whole button is hidden regardless of ShowThisBtn.
        if (WorldUIMain.Instance.isInWorld)
        {
            this.All.SetActive(false);
            return;
        }
        this.All.SetActive(this.ShowThisBtn);
        this.SetPosition();
    }

    /// <summary>
    /// Spawns a SectionTipBox under the MyUI camera object, and only after the current group's epic
    /// quest has finished.
    /// </summary>
    public void SectionOpenTipUI()
    {

        int epicQuestId = int.Parse(this.GetEpicQuestIDByID());
        if (Game.QuestMgr.IfFinishQuestById(epicQuestId) && this.Parents != null)
        {
            NGUITools.AddChild(this.Parents, this.Tasktip).GetComponent<SectionTipBox>().InitSectionTip(this.GetThisSection(), this.GetThisSectionTitle());
        }
        
    }
    public void JudgeIFShowBtn()
    {
        int epicQuestId = int.Parse(this.GetEpicQuestIDByID());
        if (UIGuideMgr.Instance != null)
        {
            if (UIGuideMgr.Instance.GuideId == 3 && UIGuideMgr.Instance.GuidetailID == 0)
            {
                this.SectionOpenTipUI();
            }
        }
        // Every branch ends with ShowThisBtn true. Section 1 is always unlocked. Any other id,
        // including -1 for an empty task list, is unlocked only once its epic quest has finished.
        if (this.GetThisSectionByID() != 1)
        {
            if (Game.QuestMgr.IfFinishQuestById(epicQuestId))
            {
                this.Lock = false;
            }
            else
            {
                this.Lock = true;
            }
            this.ShowThisBtn = true;
        }
        else
        {
            this.ShowThisBtn = true;
            this.Lock = false;
        }
        if (this.ShowThisBtn)
        {
            this.SetPosition();
        }
        this.ShowBtnInfor();
    }
    public void JudgeIFOpenNextSection()
    {
        if (!this.All.activeSelf)
        {
            return;
        }
        int epicQuestId = int.Parse(this.GetEpicQuestIDByID());
        // An id of 0, which GetEpicQuestIDByID returns when there are no tasks or no matching row,
        // counts as unlocked.
        if (Game.QuestMgr.IfFinishQuestById(epicQuestId) || epicQuestId == 0)
        {
            this.Lock = false;
            return;
        }
        this.Lock = true;
    }
    private void RefreshTaskNum()
    {
        int finishTast = Game.TaskMgr.GetFinishTast();
        int allTastNum = Game.TaskMgr.getAllTastNum();
        // Both effects are only switched while unlocked, so a locked button keeps whatever state
        // they had before.
        if (this.FinishEffect != null && !this.Lock)
        {
            this.FinishEffect.SetActive(Game.TaskMgr.IfOneTaskOver());
        }
        if (this.SectionOverffect != null && !this.Lock)
        {
            this.SectionOverffect.SetActive(finishTast == allTastNum);
        }
        // A finished section forces the finger on and restarts its show phase, so the next Update
        // toggle turns it off after ShowTime.
        if (this.SectionOverffect.activeSelf)
        {
            this.CountDown = this.ShowTime;
            this.IfShowFinger = true;
            this.ThisFinger.SetActive(this.IfShowFinger);
        }
        // Produces text such as "[name]  title(2/5)", where 2 is the number of finished tasks and
        // 5 the total.
        this.OutLabDes.text = string.Concat(new object[]
        {
            "[",
            this.GetThisSection(),
            "]  ",
            this.GetThisSectionTitle(),
            "(",
            finishTast,
            "/",
            allTastNum,
            ")"
        });
        if (this.FingerEffect != null)
        {
            this.FingerEffect.SetActive(this.SetAjustGuideEffect());
        }
        if (finishTast == allTastNum)
        {
            Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.Section_Close, 0);
        }
    }
    private void UpdateOneTask(S2CEpicMission info)
    {
        this.RefreshTaskNum();
    }

    public void IfReawer()
    {
        this.JudgeIFOpenNextSection();
        this.IfOpenNextTask();
    }
    private void SetPosition()
    {
        // Locked sits at (0, 80). Unlocked moves to (-15, -125) and hides upTask.
        if (this.Lock)
        {
            this.All.transform.localPosition = this.SectionPos;
            return;
        }
        this.All.transform.localPosition = this.SectionChangePos;
        this.upTask.SetActive(false);
    }

    public void ErrorTipBtn()
    {
        if (Singleton<MessageTotalMgr>.Instance != null)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127500, false, new object[0]);
        }
    }

    /// <summary>
    /// Applies the flags. When locked, the button is disabled, the lock panel and the unlock quest
    /// progress are shown, and OutLab is hidden. When unlocked, OutLab is shown and the task count
    /// is refreshed. All always follows ShowThisBtn, and PveBtn is refreshed afterwards.
    /// </summary>
    private void ShowBtnInfor()
    {
        if (this.ShowThisBtn)
        {
            if (this.Lock)
            {
                this.Btn.isEnabled = false;
                this.OutLab.SetActive(false);
                this.IsUnlock.SetActive(true);
                this.OnclickLab.gameObject.SetActive(false);
                this.LockEffect.SetActive(false);
                this.GetLockTaskProgress();
                this.UnlockedLab.text = ExlDataMgr.GetText(2002022);
            }
            else
            {
                this.OutLab.SetActive(true);
                this.Btn.isEnabled = true;
                this.IsUnlock.SetActive(false);
                this.LockEffect.SetActive(false);
                this.OnclickLab.gameObject.SetActive(false);
                this.RefreshTaskNum();
            }
            Game.SectionTask();
        }
        this.All.SetActive(this.ShowThisBtn);
        if (PveBtn.Instance != null)
        {
            PveBtn.Instance.refresh();
        }
    }

    /// <summary>
    /// From the first task's group, it finds the group's epic quest in EmpireQuest and passes that
    /// row's type and args to QuestMgr, which writes the unlock progress into proLab.
    /// </summary>
    private void GetLockTaskProgress()
    {
        for (int i = 0; i < Game.TaskMgr.getAllTastNum(); i++)
        {
            if (i == 0)
            {
                ExlRow rowById = ExlDataMgr.EpicQuest.GetRowById(Game.TaskMgr.TaskList[i].missionId);
                if (rowById != null)
                {
                    int groupId = (int)rowById.GetRowField(ExlField_EpicQuest.EpicGroup);
                    int questId = int.Parse(ExlField_EpicGroup.GetEpicQuestIDByID(groupId));
                    ExlRow rowById2 = ExlDataMgr.EmpireQuest.GetRowById(questId);
                    // rowById2 is used without a null check, so a group whose quest id has no
                    // EmpireQuest row throws here.
                    this.QuestType = (int)rowById2.GetRowField(ExlField_EmpireQuest.EmpireQuestType);
                    this.arg1 = rowById2.GetRowField(ExlField_EmpireQuest.Arg1).ToString();
                    this.arg2 = (int)rowById2.GetRowField(ExlField_EmpireQuest.Arg2);
                    this.arg3 = (int)rowById2.GetRowField(ExlField_EmpireQuest.Arg3);
                    Game.QuestMgr.GetQuestProgress(this.QuestType, this.arg1, this.arg2, this.arg3, this.proLab, false);
                }
            }
        }
    }
    public void GoSectionTaskBtn()
    {
        // Lock is not cleared on the locked path; the unlock request is sent, and the layout below
        // still uses the current Lock value until quest state changes it.
        if (!this.Lock)
        {
            this.GotoSectionTaskUI();
            return;
        }
        GameSendMsg.C2SThisSectionUnlock(this.GetThisSectionByID());
        this.SetPosition();
        this.ShowBtnInfor();
        this.GotoSectionTaskUI();
    }
    private void GotoSectionTaskUI()
    {
        // Opens the window through WorldUIMain and initialises its SectionTaskUI component
        // straight away.
        ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Task/SectionTaskUI", 0);
        this.SectionTaskUI = componentBase.GetComponent<SectionTaskUI>();
        this.SectionTaskUI.InintSectionTaskUI();
    }
    public void IfOpenNextTask()
    {
        int epicQuestId = int.Parse(this.GetEpicQuestIDByID());
        this.JudgeIFShowBtn();
    }

    /// <summary>
    /// Only index 0 is ever read, so this returns the first task's group name. It returns "???"
    /// when the list is empty or the row is missing. The getters below follow the same pattern with
    /// different group fields.
    /// </summary>
    public string GetThisSection()
    {
        string sectionName = "???";
        for (int i = 0; i < Game.TaskMgr.getAllTastNum(); i++)
        {
            if (i == 0)
            {
                ExlRow rowById = ExlDataMgr.EpicQuest.GetRowById(Game.TaskMgr.TaskList[i].missionId);
                if (rowById != null)
                {
                    int groupId = (int)rowById.GetRowField(ExlField_EpicQuest.EpicGroup);
                    sectionName = ExlDataMgr.GetTranslation(ExlField_EpicGroup.GetGroupNameByID(groupId));
                }
            }
        }
        return sectionName;
    }

    public string GetThisSectionTitle()
    {
        string sectionTitle = "???";
        for (int i = 0; i < Game.TaskMgr.getAllTastNum(); i++)
        {
            if (i == 0)
            {
                ExlRow rowById = ExlDataMgr.EpicQuest.GetRowById(Game.TaskMgr.TaskList[i].missionId);
                if (rowById != null)
                {
                    int groupId = (int)rowById.GetRowField(ExlField_EpicQuest.EpicGroup);
                    sectionTitle = ExlDataMgr.GetTranslation(ExlField_EpicGroup.GetSectionNameByID(groupId));
                }
            }
        }
        return sectionTitle;
    }
    public string GetThisSectionIntroduce()
    {
        string introduce = "???";
        for (int i = 0; i < Game.TaskMgr.getAllTastNum(); i++)
        {
            if (i == 0)
            {
                ExlRow rowById = ExlDataMgr.EpicQuest.GetRowById(Game.TaskMgr.TaskList[i].missionId);
                if (rowById != null)
                {
                    int groupId = (int)rowById.GetRowField(ExlField_EpicQuest.EpicGroup);
                    introduce = ExlDataMgr.GetTranslation(ExlField_EpicGroup.GetSectionIntroduceByID(groupId));
                }
            }
        }
        return introduce;
    }
    public string GetThisSectionPicturePath()
    {
        string picturePath = "???";
        for (int i = 0; i < Game.TaskMgr.getAllTastNum(); i++)
        {
            if (i == 0)
            {
                ExlRow rowById = ExlDataMgr.EpicQuest.GetRowById(Game.TaskMgr.TaskList[i].missionId);
                if (rowById != null)
                {
                    int groupId = (int)rowById.GetRowField(ExlField_EpicQuest.EpicGroup);
                    picturePath = ExlDataMgr.GetTranslation(ExlField_EpicGroup.GetSectionPictureByID(groupId));
                }
            }
        }
        return picturePath;
    }
    /// <summary>
    /// The id is passed through GetTranslation and returned as text. Callers int.Parse it, and "0"
    /// is the fallback.
    /// </summary>
    public string GetEpicQuestIDByID()
    {
        string epicQuestId = "0";
        for (int i = 0; i < Game.TaskMgr.getAllTastNum(); i++)
        {
            if (i == 0)
            {
                ExlRow rowById = ExlDataMgr.EpicQuest.GetRowById(Game.TaskMgr.TaskList[i].missionId);
                if (rowById != null)
                {
                    int groupId = (int)rowById.GetRowField(ExlField_EpicQuest.EpicGroup);
                    epicQuestId = ExlDataMgr.GetTranslation(ExlField_EpicGroup.GetEpicQuestIDByID(groupId));
                }
            }
        }
        return epicQuestId;
    }
    /// <summary>
    /// Returns the first task's EpicGroup id, or -1 when there are no tasks or no row.
    /// </summary>
    public int GetThisSectionByID()
    {
        int result = -1;
        for (int i = 0; i < Game.TaskMgr.getAllTastNum(); i++)
        {
            if (i == 0)
            {
                ExlRow rowById = ExlDataMgr.EpicQuest.GetRowById(Game.TaskMgr.TaskList[i].missionId);
                if (rowById != null)
                {
                    result = (int)rowById.GetRowField(ExlField_EpicQuest.EpicGroup);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Two lookups: group to epic quest id, then that quest's description. Both pass through
    /// GetTranslation.
    /// </summary>
    public string GetLockTaskDesByEpicQuestID()
    {
        string text = "???";
        for (int i = 0; i < Game.TaskMgr.getAllTastNum(); i++)
        {
            if (i == 0)
            {
                ExlRow rowById = ExlDataMgr.EpicQuest.GetRowById(Game.TaskMgr.TaskList[i].missionId);
                if (rowById != null)
                {
                    int groupId = (int)rowById.GetRowField(ExlField_EpicQuest.EpicGroup);
                    text = ExlDataMgr.GetTranslation(ExlField_EpicGroup.GetEpicQuestIDByID(groupId));
                    text = ExlDataMgr.GetTranslation(ExlField_EmpireQuest.GetEpicQuestDesByID(int.Parse(text)));
                }
            }
        }
        return text;
    }
    /// <summary>
    /// Reads CurrTaskID, caches the result in CurrTaskType, and falls back to 0 for an unknown id.
    /// </summary>
    public int GetTaskTypeByID()
    {
        ExlRow rowById = ExlDataMgr.EpicQuest.GetRowById(this.CurrTaskID);
        if (rowById != null)
        {
            this.CurrTaskType = (int)rowById.GetRowField(ExlField_EpicQuest.EpicQuestType);
        }
        else
        {
            this.CurrTaskType = 0;
        }
        return this.CurrTaskType;
    }
    /// <summary>
    /// Same lookup as GetTaskTypeByID, but it parses Arg1 into arg; an unknown id gives 0 and
    /// non-numeric text throws.
    /// </summary>
    public int GetArg1ByID()
    {
        ExlRow rowById = ExlDataMgr.EpicQuest.GetRowById(this.CurrTaskID);
        if (rowById != null)
        {
            this.arg = int.Parse(rowById.GetRowField(ExlField_EpicQuest.Arg1).ToString());
        }
        else
        {
            this.arg = 0;
        }
        return this.arg;
    }
}
