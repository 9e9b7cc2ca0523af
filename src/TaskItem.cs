/*
 * Shows one task in the TaskUI list, with the title and "(curr/all)" progress taken from the
 * EpicQuest table and the server record. Clicking an unfinished task closes the task panel and
 * hands its guide target to AjustQuest. It then shows the title and progress in TaskBtn's bubble.
 */
using UnityEngine;
using net_pb;

public class TaskItem : MonoBehaviour
{
    public UILabel Title;
    public UILabel ProgressLabel;
    public GameObject GoToObj;
    public GameObject FinnishObj;
    bool Finish;
    int QuestType;
    int TaskID;
    ExlRow TaskLine;
    string GuideStr = string.Empty;
    /// <summary>
    /// Colour markup, closed by [-] in the progress text.
    /// </summary>
    string Green = "[26B433]";


    public void InitTaskItem(S2CEpicMission info)
    {
        TaskID = info.missionId;
        TaskLine = ExlDataMgr.EpicQuest.GetRowById(TaskID);
        if (TaskLine != null)
        {
            int type = (int)TaskLine.GetRowField(ExlField_EpicQuest.If_Now);
            GuideStr = TaskLine.GetRowField(ExlField_EpicQuest.Referralguide).ToString();
            string currstr = ExlDataMgr.GetTranslation(TaskLine.GetRowField(ExlField_EpicQuest.EpicQuestName).ToString());
            int all = (int)TaskLine.GetRowField( ExlField_EpicQuest.Arg2 );
            // A nonzero If_Now makes the name a format filled with the Arg2 target; types 0 and 1
            // then show a fixed 0/1.
            if (type != 0)
            {
                currstr = FString.Format(ExlDataMgr.GetTranslation(currstr), all.ToString());
            }
                int curr = info.progress;
            if (type == 0 || type == 1)
            {
                curr = 0;
                all = 1;
            }
            Title.text = currstr;
            // Finished tasks show all/all, so progress 101 of 100 reads (100/100), fully green;
            // unfinished ones colour only the slash and total.
            if (info.state == 1)
            {
                //避免出现 101/100 的情况
                curr = all;
                ProgressLabel.text = "(" + Green + curr + "/" + all + "[-])";
            }
            else
            {
                ProgressLabel.text = "(" + curr + Green + "/" + all + "[-])";
            }
        }
        SetIfFinish(info.state == 1 ? true : false );
    }

    public int GetTaskId()
    {
        return TaskID;
    }

    void SetIfFinish(bool isfinish)
    {
        Finish = isfinish;
        FinnishObj.SetActive(Finish);
        GoToObj.SetActive(!Finish);
    }

    /// <summary>
    /// Does nothing while cross-server (after pushing a message), during a league match, when
    /// finished or without a table row; otherwise it guides toward the task.
    /// </summary>
    public void OnClick()
    {
        //跨服
        if (Game.CrossServerMgr.IsCrossServer)
        {
            Game.CrossServerMgr.PushMessage();
            return;
        }

        if (Game.LeagueMatchMgr.GetJoinState())
        {
            Game.LeagueMatchMgr.ErrorTip(1, null);
            return;
        }

        //如果任务已经完成，不再跳转

        if (Finish)
        {
            return;
        }
        

        if (TaskLine == null)
            return;
        if (TaskBtn.Instance != null)
        {
            TaskBtn.Instance.CloseTaskUI();
        }
        int type = (int)TaskLine.GetRowField(ExlField_EpicQuest.ReferralguideType);
        string toStr = TaskLine.GetRowField(ExlField_EpicQuest.Referralguide).ToString();
        if (AjustQuest.Instance != null)
        {
            AjustQuest.Instance.GuideForTask(type, toStr);
        }

        if (TaskBtn.Instance != null)
        {
            TaskBtn.Instance.ShowTask(Title.text + " " + ProgressLabel.text); //显示任务气泡
        }
    }
}
