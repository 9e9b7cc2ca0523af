/*
 * Shows one task row in SectionTaskUI. InitNeedTask keeps the server record, fills title and
 * progress and marks the row finished. It then shows the Go, Get or Received button according to
 * the reward state. GetbtnRew sends a claim only for a claimable reward, and GoTask hides
 * SectionTaskUI and hands the guide target to AjustQuest. OnClick opens SectionTaskGetUI with the
 * values stored at init.
 */
using UnityEngine;
using net_pb;

public class TaskNeedItem : MonoBehaviour
{
    public UILabel titleDes;
    public UILabel TaskPro;  //任务进度
    public GameObject Over;  //任务完成
    bool isOverTask = false;
    public GameObject GoBtn;
    public GameObject GetBtn;
    public GameObject ReceivedLabBtn;  //已领取
    int TaskID;
    ExlRow TaskLine;
    SectionTaskGetUI SectionTaskGetUI;
    string TaskDes;
    string TaskPros;
    int CurrPro;
    int CurrAllPro;

    public GameObject GuideFiger;
    string GuideStr = string.Empty;

    /// <summary>
    /// Last server record; GetbtnRew and OnClick read its reward state, so InitNeedTask must run
    /// first.
    /// </summary>
    S2CEpicMission _info;

    void Start()
    {
        isOverTask = false;
    }

    public void InitNeedTask(S2CEpicMission info , int num)
    {
        _info = info;
        TaskID = info.missionId;
        TaskLine = ExlDataMgr.EpicQuest.GetRowById(TaskID);
        if (TaskLine != null)
        {
            int type = (int)TaskLine.GetRowField(ExlField_EpicQuest.If_Now);
            GuideStr = TaskLine.GetRowField(ExlField_EpicQuest.Referralguide).ToString();
            string currstr = ExlDataMgr.GetTranslation(TaskLine.GetRowField(ExlField_EpicQuest.EpicQuestName).ToString());
            int all = (int)TaskLine.GetRowField( ExlField_EpicQuest.Arg2 );
            if (type != 0)
            {
                currstr = FString.Format(ExlDataMgr.GetTranslation(currstr), all.ToString());
            }
            int curr = info.progress;
            if (type == 0)
            {
                curr = 0;
                all = 1;
            }
            else if (type == 1)
            {
                curr = 0;
                all = 1;
            }
            titleDes.text = currstr;
            // A finished task shows all/all, so progress 101 of 100 reads (100/100).
            if (info.state == 1)
            {
                //避免出现 101/100 的情况
                curr = all;
                TaskPro.text = "(" + curr + "/" + all + ")";
            }
            else
            {
                TaskPro.text = "(" + curr + "/" + all + ")";
            }
            // Stored for OnClick, which passes them to SectionTaskGetUI.
            CurrPro = curr;
            CurrAllPro = all;
            TaskDes = currstr;

          
        }
        SetIfFinish(info.state == 1 ? true : false );
        TaskPros = TaskPro.text;
        SetGetShow(info.rewardState);
        // Gives each row's button a unique name such as GoBtn2; Find needs the exact name, so once
        // renamed, the child keeps that name on later calls.
        Transform trans = transform.Find("GoBtn");
        if (trans != null)
            trans.name = "GoBtn" + num;  
    }

    public void InitGuide(bool iftrue)
    {
        GuideFiger.SetActive(iftrue);
    }

    public void GetbtnRew()
    {
        if (_info.rewardState == 1)
        {
            GameSendMsg.C2SGetReward(TaskID);
        }
        else
        {
            Debug.Log("不可领取？BUG");
        }
    }

    public int GetTaskId()
    {
        return TaskID;
    }

    /// <summary>
    /// The checks run before the panel is hidden, so a blocked click leaves SectionTaskUI open. The
    /// task id, and the recommended id unless EmpireID is -1, are handed on only when AjustQuest
    /// exists.
    /// </summary>
    public void GoTask()
    {
        //跨服
        if (Game.CrossServerMgr.IsCrossServer)
        {
            Game.CrossServerMgr.PushMessage();
            return;
        }

        if (isOverTask)
            return;

        if (TaskLine == null)
            return;
        if (SectionTaskUI.Instance != null)
        {
            SectionTaskUI.Instance.gameObject.SetActive(false);
        }
        int type = (int)TaskLine.GetRowField(ExlField_EpicQuest.ReferralguideType);
        string toStr = TaskLine.GetRowField(ExlField_EpicQuest.Referralguide).ToString();
        int ID = (int)TaskLine.GetRowField(ExlField_EpicQuest.EpicQuestID);
        // int.Parse throws if EmpireID is not an integer.
        int RealRecomm = int.Parse(TaskLine.GetRowField(ExlField_EpicQuest.EmpireID).ToString());
        if (AjustQuest.Instance != null)
        {
            AjustQuest.Instance.GuideForTask(type , toStr);
            if(SectionTaskBtn.Instance != null)
                SectionTaskBtn.Instance.CurrTaskID = TaskID;
            if (RealRecomm != -1)
            { 
                AjustQuest.Instance.RecommonedID = RealRecomm;
            }
        }
    }

    void SetIfFinish(bool isfinish)
    {
        isOverTask = isfinish;
        Over.SetActive(isOverTask);
    }

    /// <summary>
    /// 0 shows Go, 1 shows Get and hides the guide finger, 2 shows Received; other values leave the
    /// buttons as they were.
    /// </summary>
    void SetGetShow(int state)
    {
        if (state == 0)
        {
            GetBtn.SetActive(false);
            ReceivedLabBtn.SetActive(false);
            GoBtn.SetActive(true);
        }
        else if (state == 1)
        {
            GetBtn.SetActive(true);
            GoBtn.SetActive(false);
            ReceivedLabBtn.SetActive(false);
            GuideFiger.SetActive(false);
        }
        else if (state == 2)
        {
            GetBtn.SetActive(false);
            GoBtn.SetActive(false);
            ReceivedLabBtn.SetActive(true);
        }
    }

    //打开领取奖励界面
    public void OnClick()
    {
        // Opens the reward window with the title, progress and reward state stored by
        // InitNeedTask.
        ComponentBase UI = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Task/SectionTaskGetUI");
        SectionTaskGetUI = UI.GetComponent<SectionTaskGetUI>();
        SectionTaskGetUI.InitAllRew(TaskID, TaskDes, TaskPros, CurrPro, CurrAllPro, _info.rewardState);
    }


}
