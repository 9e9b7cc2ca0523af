/*
 * Shows the current section's task panel: header text and picture from SectionTaskBtn, one
 * TaskNeedItem row per task in Game.TaskMgr, and the reward icons of the EpicGroup row that the
 * first task belongs to. InintSectionTaskUI fills everything once. While the panel is enabled, it
 * listens to Game's full-task and single-task events and rebuilds the rows and progress on each.
 * Rows and reward icons are pooled: old ones are hidden and reused before new ones are cloned.
 * After rows are built, a delayed StartGuide puts a guide finger on a task row; Close removes it,
 * and GetAllRewardsBtn closes the panel and opens SectionTaskFinishUI.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class SectionTaskUI : ComponentBase
{
    public UILabel Title;
    public UITexture SectionTex;
    public UILabel SectionTitle;
    public UILabel SectionDes;
    public UILabel Taskpro;
    public UIButton GetBtn;
    public GameObject  tip;
    public UIGrid GetParent;
    public UIGrid NeedParent;

    /// <summary>
    /// Holds the last value given to SetBtnStyle, which is true once the finished count equals the
    /// task count.
    /// </summary>
    bool CanGetReward;
    /// <summary>
    /// Pool of reward icons, where entry j shows reward j; entries past the reward count stay
    /// hidden.
    /// </summary>
    List<TaskGetItem> Tasklist = new List<TaskGetItem>();
    /// <summary>
    /// Pool of task rows; rows beyond the current task count stay hidden until needed.
    /// </summary>
    List<TaskNeedItem> TaskNeedList = new List<TaskNeedItem>();
    GameObject TaskGetItem;
    GameObject TaskNeedItem;
    public static SectionTaskUI Instance;
    SectionTaskFinishUI SectionTaskFinishUI;
    public UIScrollView NeedSv;

    //引导时间
    float CountDown;
    /// <summary>
    /// Order matters: progress and header first, then rows, then rewards, and RepositionLate last
    /// so the scroll view measures the rows just built.
    /// </summary>
    public void InintSectionTaskUI()
    {
        SetSectionPro();
        AddSectionAllTask();
        AddSectionAllRewards();
        NeedSv.RepositionLate();
    }

    /// <summary>
    /// Instance is set here so task rows can hide this panel; the reward icon template is loaded
    /// once and cloned by AddSectionAllRewards.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        TaskGetItem = GameAssetCache.LoadPrefab("Prefabs/Task/TaskGetItem", false, true) as GameObject;
        TaskNeedItem = GameAssetCache.LoadPrefab("Prefabs/Task/TaskNeedItem", false, true) as GameObject;
    }

    /// <summary>
    /// Listens only while enabled; OnDisable removes both handlers and clears FindOne so the next
    /// guide search starts fresh.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.S2CAllTaskEve += AddSectionAllTask;
        Singleton<Game>.Instance.S2CUpdateOneTaskEve += UpdateOneTask;
    }

    void OnDisable() 
    {
        Singleton<Game>.Instance.S2CAllTaskEve -= AddSectionAllTask;
        Singleton<Game>.Instance.S2CUpdateOneTaskEve -= UpdateOneTask;
        FindOne = false;
    }

    /// <summary>
    /// Button state is set before the SectionTaskBtn null check, so it follows finished/total even
    /// when the header cannot be filled: 5 of 5 enables it, 4 of 5 disables it.
    /// </summary>
    void SetSectionPro()
    {
        int curr = Game.TaskMgr.GetFinishTast();
        int all = Game.TaskMgr.getAllTastNum();
        SetBtnStyle(curr == all);
        if (SectionTaskBtn.Instance == null) return;
        Title.text = SectionTaskBtn.Instance.GetThisSection();
        SectionTitle.text = SectionTaskBtn.Instance.GetThisSectionTitle();
        SectionDes.text = SectionTaskBtn.Instance.GetThisSectionIntroduce();
        SectionTex.mainTexture = GameAssetCache.LoadTexture(SectionTaskBtn.Instance.GetThisSectionPicturePath(), true, true, true, true, true, null, DownLoadAssetCallback);
        // The format receives the current section id and the EpicGroup field count plus one.
        Taskpro.text = string.Format(ExlDataMgr.GetText(2002041), SectionTaskBtn.Instance.GetThisSectionByID(), ExlDataMgr.EpicGroup.GetFieldCount()+1);
    }

    /// <summary>
    /// Indexes TaskNeedList up to the task count, so it relies on AddSectionAllTask having built at
    /// least that many rows; the matching row is refreshed, then all rows are rebuilt and the guide
    /// manager is told a quest changed.
    /// </summary>
    void UpdateOneTask(S2CEpicMission info)
    {
        for (int i = 0; i < Game.TaskMgr.getAllTastNum(); i++)
        {
            if (TaskNeedList[i].GetTaskId() == info.missionId)
            {
                TaskNeedList[i].InitNeedTask(info , i);
                break;
            }
        }
        SetSectionPro();
        AddSectionAllTask();
        Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.Over_QUEST);
    }

    /// <summary>
    /// When rewards can be claimed, section id 1 enables the button but leaves the tip as it was;
    /// otherwise button and tip are turned off together.
    /// </summary>
    void SetBtnStyle(bool canGet)
    {
        CanGetReward = canGet;
        if (CanGetReward)
        {
            GetBtn.isEnabled = CanGetReward;
            if (SectionTaskBtn.Instance != null && SectionTaskBtn.Instance.GetThisSectionByID() == 1)
                return;
            tip.SetActive(CanGetReward);
        }
        else
        {
            GetBtn.isEnabled = CanGetReward;
            tip.SetActive(CanGetReward);
        }
    }

    public void ClickToGuide()
    {
        Game.C2CGuide();

        OpenGuide();
    }

    #region 引导功能
    bool IfGuide;
    int CurrGuideIndex;
    #endregion
    /// <summary>
    /// Rows are hidden first, and GetFreeItem reuses hidden rows from the start of the pool, so row
    /// i shows TaskList[i]: with 3 pooled rows and 5 tasks, rows 0-2 are reused and two are added.
    /// </summary>
    void AddSectionAllTask()
    {
        for (int i = 0; i < TaskNeedList.Count; i++)
        {
            TaskNeedList[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < Game.TaskMgr.getAllTastNum(); i++)
        {
            TaskNeedItem item = GetFreeItem();
            item.InitNeedTask(Game.TaskMgr.TaskList[i] , i);
        }
        NeedParent.Reposition();
        // When the guide manager reports an exit guide, no task guide is scheduled.
        if (UIGuideMgr.Instance.ISGuideforExit())
            return;
        OpenGuide();
    }

    /// <summary>
    /// Guide delays in seconds: 0.1 for section ids up to 3, and 3 for later sections.
    /// </summary>
    float Section3 = 0.1f;
    float Section_3 = 3;
    /// <summary>
    /// StartGuide is called by name through Invoke, so renaming it breaks the call without a
    /// compile error; if SectionTaskBtn.Instance is null, the previous CountDown, initially 0, is
    /// reused.
    /// </summary>
    void OpenGuide()
    {
        IfGuide = true;
        if (SectionTaskBtn.Instance != null)
        {
            if (SectionTaskBtn.Instance.GetThisSectionByID() > 3)
            {
                CountDown = Section_3;
            }
            else
            {
                CountDown = Section3;
            }
        }

        Invoke("StartGuide" , CountDown);
    }
    bool FindOne = false;
    /// <summary>
    /// Puts the finger on the row of the first task in TaskMgr order with state 0 and remembers
    /// that row's index for Close. FindOne is cleared only in OnDisable, so a later search while
    /// still enabled stops after the first task.
    /// </summary>
    void StartGuide()
    {
        for (int k = 0; k < Game.TaskMgr.getAllTastNum(); k++)
        {
            for (int i = 0; i < TaskNeedList.Count; i++)
            {
                if (Game.TaskMgr.TaskList[k].state == 0 && Game.TaskMgr.TaskList[k].missionId == TaskNeedList[i].GetTaskId())
                {
                    TaskNeedList[i].InitGuide(true);
                    CurrGuideIndex = i;
                    FindOne = true;

                    break;
                }
            }
            if (FindOne)
                break;
        }
    }
    /// <summary>
    /// The picture may still be downloading; when an asset finishes and its name matches the
    /// current section picture (case ignored), the load is repeated to assign it.
    /// </summary>
    void DownLoadAssetCallback(string assetName)
    {
        if (string.IsNullOrEmpty(assetName))
            return;
        if (SectionTaskBtn.Instance.GetThisSectionPicturePath().ToLower() == assetName.ToLower())
        {
            SectionTex.mainTexture = GameAssetCache.LoadTexture(SectionTaskBtn.Instance.GetThisSectionPicturePath(), true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

    /// <summary>
    /// Returns the first inactive row after activating it, or clones the prefab under NeedParent; a
    /// clone without TaskNeedItem returns null and is not pooled.
    /// </summary>
    TaskNeedItem GetFreeItem()
    {
        for (int i = 0; i < TaskNeedList.Count; i++)
        {
            if (!TaskNeedList[i].gameObject.activeSelf)
            {
                TaskNeedList[i].gameObject.SetActive(true);
                return TaskNeedList[i];
            }
        }

        GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/Task/TaskNeedItem", false, true) as GameObject;
        GameObject go = NGUITools.AddChild(NeedParent.gameObject, prefab);
        TaskNeedItem item = go.GetComponent<TaskNeedItem>();
        if(item!=null)
            TaskNeedList.Add(item);
        return item;
    }

    /// <summary>
    /// The reward group comes from the EpicGroup field of the first task; with no tasks or no table
    /// row, every icon stays hidden.
    /// </summary>
    void AddSectionAllRewards()
    {
        for (int i = 0; i < Tasklist.Count; i++)
        {
            Tasklist[i].gameObject.SetActive(false);
        }
        ExlRow line = Game.TaskMgr.getAllTastNum() > 0 ? ExlDataMgr.EpicQuest.GetRowById(Game.TaskMgr.TaskList[0].missionId) : null;
        if (line != null)
        {
            int id = (int)line.GetRowField(ExlField_EpicQuest.EpicGroup);
            ExlRow row = ExlDataMgr.EpicGroup.GetRowById(id);
            if (row != null)
            {
                string rewardIdList = row.GetRowField(ExlField_EpicGroup.Reward_ID).ToString();
                string rewardNumList = row.GetRowField(ExlField_EpicGroup.Reward_NUM).ToString();
                // Ids and counts are parallel '|' lists: ids "101|102|103" with counts "5|10" show
                // two icons and skip the third id. int.Parse throws on non-numeric entries.
                string[] rewardIds = rewardIdList.Split('|');
                string[] rewardNums = rewardNumList.Split('|');
                for (int j = 0; j < rewardIds.Length; j++)
                {
                    if (j >= rewardNums.Length)
                        continue;
                    if (j < Tasklist.Count)
                    {
                        Tasklist[j].gameObject.SetActive(true);
                        Tasklist[j].InitGetItem(int.Parse(rewardIds[j]), int.Parse(rewardNums[j]));
                    }
                    else
                    {
                        GameObject go = NGUITools.AddChild(GetParent.gameObject, TaskGetItem);
                        TaskGetItem item = go.GetComponent<TaskGetItem>();
                        Tasklist.Add(item);

                        if (item != null)
                            item.InitGetItem(int.Parse(rewardIds[j]), int.Parse(rewardNums[j]));
                    }
                }
                GetParent.Reposition();
            }
        }
    }

    /// <summary>
    /// CurrGuideIndex stays 0 until a finger is placed, so by default row 0's finger is turned off.
    /// </summary>
    public void Close()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
        if (TaskNeedList[CurrGuideIndex] != null)
        {
            TaskNeedList[CurrGuideIndex].InitGuide(false);
        }
        IfGuide = false;
    }

    /// <summary>
    /// Close runs first, so this panel and its guide finger go away before the finish window opens.
    /// </summary>
    public void GetAllRewardsBtn()
    {
        Close();
        ComponentBase UI = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Task/SectionTaskFinishUI");
        SectionTaskFinishUI = UI.GetComponent<SectionTaskFinishUI>();
        SectionTaskFinishUI.InintSectionUI();
        SectionTaskBtn.Instance.IfReawer();
    }
}
