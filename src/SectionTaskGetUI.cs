/*
 * Shows one epic quest's reward rows, progress and claim button. InitAllRew hides every pooled
 * GetItem and then lays out one row per '|'-separated Reward_Type entry, reusing hidden rows
 * before spawning new ones. It fills the description, progress text and slider, and sets the
 * button state. GetbtnRew sends the claim request and switches the button to its claimed state at
 * once, without waiting for a reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SectionTaskGetUI : ComponentBase
{
    private QuestRewardItemDetail QuestRewardItemDetail;
    public GameObject Parent;
    public UILabel TaskDes;
    public UILabel TaskPro;
    public UISlider Pro;
    public UIButton CollectBtn;
    public UILabel CollectBtnLab;
    private GameObject Child;
    private int height;
    private int RawCount = 3;
    private List<GetItem> Rawlist = new List<GetItem>();
    private int taskId;

    private void Awake()
    {
        this.height = 0;
        this.Child = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Task/GetItem", false, true);
    }




    public void GetbtnRew()
    {
        GameSendMsg.C2SGetReward(taskId);
        SetGetShow(2);
    }

    /// <summary>
    /// State 0 disables the button and state 1 enables it, both with text 2307. State 2 disables it
    /// with text 4812. Any other value leaves the button as it was.
    /// </summary>
    private void SetGetShow(int state)
    {
        if (state == 0)
        {
            CollectBtn.isEnabled = false;
            CollectBtnLab.text = ExlDataMgr.GetText(2307);
        }
        else if (state == 1)
        {
            CollectBtn.isEnabled = true;
            CollectBtnLab.text = ExlDataMgr.GetText(2307);
        }
        else if (state == 2)
        {
            CollectBtn.isEnabled = false;
            CollectBtnLab.text = ExlDataMgr.GetText(4812);
        }
    }

    public void InitAllRew(int TaskID, string taskDes, string taskPro, int curPro, int all,int sta)
    {
        taskId = TaskID;
        this.height = 0;
        for (int i = 0; i < this.Rawlist.Count; i++)
        {
            this.Rawlist[i].gameObject.SetActive(false);
        }
        ExlRow rowById = ExlDataMgr.EpicQuest.GetRowById(TaskID);
        if (rowById == null)
        {
            return;
        }
        // The row count comes from the Reward_Type list. Example: "1|2|3" gives 3 rows, and
        // indices 1 to 3 are then used for GetResSortByTaskID and GetResCountByTaskID.
        this.RawCount = rowById.GetRowField(ExlField_EpicQuest.Reward_Type).ToString().Split(new char[]
        {
            '|'
        }).Length;
        for (int j = 0; j < this.RawCount; j++)
        {
            Vector3 localPosition = Vector3.zero;
            // Rows stack downward 45 units apart: y = 0, -45, -90 for three rewards. height is
            // reset to 0 on each call so that the layout restarts.
            localPosition = new Vector3(0f, height, 0f);
            this.height -= 45;
            GetItem freeItem = this.GetFreeItem();
            freeItem.gameObject.transform.localPosition = localPosition;
            int resSortByTaskID = ExlField_EpicQuest.GetResSortByTaskID(TaskID, j + 1);
            int resCountByTaskID = ExlField_EpicQuest.GetResCountByTaskID(TaskID, j + 1);
            freeItem.InitItem(resSortByTaskID, resCountByTaskID);
        }
        this.TaskDes.text = taskDes;
        this.TaskPro.text = taskPro;
        // The float cast avoids integer division. Example: 3 of 4 gives 0.75.
        this.Pro.value = curPro / (float)all;
        SetGetShow(sta);
    }

    /// <summary>
    /// Returns the first inactive pooled row after activating it, or else spawns one under Parent.
    /// A spawned object without GetItem is not pooled and is returned as null.
    /// </summary>
    private GetItem GetFreeItem()
    {
        for (int i = 0; i < this.Rawlist.Count; i++)
        {
            if (!this.Rawlist[i].gameObject.activeSelf)
            {
                this.Rawlist[i].gameObject.SetActive(true);
                return this.Rawlist[i];
            }
        }
        GameObject gameObject = NGUITools.AddChild(this.Parent, this.Child);
        GetItem getItem = gameObject.GetComponent<GetItem>();
        if (getItem != null)
        {
            this.Rawlist.Add(getItem);
        }
        return getItem;
    }
}
