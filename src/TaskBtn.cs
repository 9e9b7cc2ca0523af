/*
 * Drives the main-screen task button. The button shows only when the quest whose id is game config
 * arg 144 is finished and TaskMgr holds at least one task. Its label shows finished/total with
 * colour markup, plus a finish effect when every task is done. Clicking creates a TaskUI once and
 * refills it on each click, and ShowTask pops a text bubble that hides itself after 5 seconds.
 */
using UnityEngine;
using System.Collections;
using net_pb;

public class TaskBtn : MonoBehaviour
{
    public UIGrid Grid;  //父Grid
    public GameObject All;
    public GameObject Bubble;    //冒泡
    public GameObject FinishEffect;
    public UILabel TaskLabel;   //任务
    public UILabel TaskNum;  //数量5/5
    /// <summary>
    /// NGUI colour markup with no closing tag, so the colour runs to the end of the label.
    /// </summary>
    string Green = "[9BFF7C]";

    TaskUI TaskUIPanel;
    public static TaskBtn Instance;

    public void InitTaskBtn()
    {
        TaskLabel.text = string.Empty;
        RefreshTaskNum();
        Bubble.SetActive(false);
    }

    /// <summary>
    /// Handlers are added in Awake and removed in OnDestroy, so the button keeps reacting while
    /// inactive.
    /// </summary>
    void Awake()
    {
        Instance = this;
        FinishEffect.SetActive(false);
        Grid.Reposition();
        JudgeIFShowBtn();

        Singleton<Game>.Instance.S2CAllTaskEve += InitAllTask;
        Singleton<Game>.Instance.S2CUpdateOneTaskEve += UpdateOneTask;
        Singleton<Game>.Instance.MainMissionRespEvt += RefresQuest;
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.S2CAllTaskEve -= InitAllTask;
        Singleton<Game>.Instance.S2CUpdateOneTaskEve -= UpdateOneTask;
        Singleton<Game>.Instance.MainMissionRespEvt -= RefresQuest;
        Instance = null;
    }

    void OnEnable()
    {
        if(Grid != null)
            Grid.Reposition();
    }

    void OnDisable()
    {
        Bubble.SetActive(false);
        if (Grid != null)
            Grid.Reposition();
    }

    /// <summary>
    /// The panel is created once under CenterCityUI and reused; each click reactivates it if hidden
    /// and refills it.
    /// </summary>
    public void ClickTaskBtn()
    {
        if (TaskUIPanel == null)
        {
            GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/Task/TaskUI", false, true) as GameObject;
            GameObject go = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, prefab);
            TaskUIPanel = go.GetComponent<TaskUI>();
        }
        if (!TaskUIPanel.gameObject.activeSelf)
        {
            TaskUIPanel.gameObject.SetActive(true);
        }
        TaskUIPanel.InitTaskUI();
    }

    public void CloseTaskUI()
    {
        if (TaskUIPanel != null && TaskUIPanel.gameObject.activeSelf)
        {
            TaskUIPanel.ClickHide();
        }
    }

    void InitAllTask()
    {
        JudgeIFShowBtn();
        RefreshTaskNum();
    }

    void RefreshTaskNum()
    {
        int curr = Game.TaskMgr.GetFinishTast();
        int all = Game.TaskMgr.getAllTastNum();
        if (FinishEffect != null)
        {
            FinishEffect.SetActive(curr == all);
        }
        // When all tasks are done, the whole fraction is green, e.g. "[9BFF7C]5/5"; otherwise only
        // the slash and total are green, e.g. "3[9BFF7C]/5".
        TaskNum.text = curr == all ? ((Green + curr) + "/" + all) : ( curr + Green +"/" + all );
    }

    /// <summary>
    /// Visibility is re-checked only when the updated main mission is the configured quest id;
    /// int.Parse throws if that config value is not an integer.
    /// </summary>
    void RefresQuest(S2CMissionInfo info)
    {
        int id = int.Parse(ExlField_GameConfig.GetArg1(144));
        if (info.id == id)
        {
            JudgeIFShowBtn();
        }
    }

    void UpdateOneTask(S2CEpicMission info)
    {
        RefreshTaskNum();
    }

    /// <summary>
    /// Last visibility result, reused by JudgeBtnWhenChangeScence.
    /// </summary>
    bool ShowThisBtn;
    void JudgeIFShowBtn()
    {
        int id = int.Parse(ExlField_GameConfig.GetArg1(144));
        if (Game.QuestMgr.IfFinishQuestById(id) && Game.TaskMgr.getAllTastNum() > 0)
        {
            ShowThisBtn = true;
            RefreshTaskNum();
        }
        else
        {
            ShowThisBtn = false;
        }
        if (All != null)
        {
            All.SetActive(ShowThisBtn);
        }
        if (ShowThisBtn)
        {
            SetPosition();
        }
    }

    /// <summary>
    /// In the world view the button is hidden; elsewhere the stored result is restored.
    /// </summary>
    public void JudgeBtnWhenChangeScence()
    {
        if (WorldUIMain.Instance.isInWorld)
            All.SetActive(false);
        else
            All.SetActive(ShowThisBtn);
        SetPosition();
    }

    void SetPosition()
    {
        if (gameObject == null)
            return;
        Grid.Reposition();
    }

    #region 冒泡
    public void ShowTask(string text)
    {
        TaskLabel.text = text;
        Bubble.SetActive(true);
        // Stopping first restarts the timer, so repeated calls keep the bubble up for 5 seconds
        // after the latest one.
        StopAllCoroutines();
        StartCoroutine(SetTask());
    }

    IEnumerator SetTask()
    {
        float countdown = 5;
        while (countdown > 0)
        {
            // RealTime.deltaTime ignores the time scale, so the bubble closes on schedule even
            // while the game is slowed or paused.
            countdown -= RealTime.deltaTime;
            yield return 0;
        }
        Bubble.SetActive(false);
    }
    #endregion
}
