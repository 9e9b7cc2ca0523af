/*
 * Shows the reward list for the whole current section and claims it. The section comes from the
 * first task's EpicGroup, and that group's Reward_ID and Reward_NUM lists fill a pooled set of
 * TaskGetItem rows. Claiming, whether through the button or Close, sends the reward request,
 * advances SectionTaskBtn's section counter, re-runs its lock check, and closes and destroys the
 * window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SectionTaskFinishUI : ComponentBase
{
    public UILabel Title;

    public UILabel Des;

    public UIGrid GetParent;

    private GameObject TaskGetItem;

    /// <summary>
    /// Pool of spawned rows. Each refresh first hides them all and then reactivates only as many as
    /// it needs.
    /// </summary>
    private List<TaskGetItem> Tasklist = new List<TaskGetItem>();

    public void InintSectionUI()
    {
        this.AddSectionAllRewards();
    }

    private void Awake()
    {

        this.TaskGetItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Task/TaskGetItem", false, true);
    }

    public void GetAllReward()
    {
        
        // The request is sent before SectionTaskBtn re-evaluates, and the window is destroyed one
        // second after it is closed.
        WiteforOpen();
        if (SectionTaskBtn.Instance != null)
        {
            SectionTaskBtn.Instance.IfOpenNextTask();
        }
        if (WorldUIMain.Instance != null)
        {
            WorldUIMain.Instance.CloseWindowsBase(null);
        }
        UnityEngine.Object.Destroy(gameObject,1.0f);
    }
    private void WiteforOpen()
    {
        LittleLoading.Open(3f);
        GameSendMsg.GetTaskReward();
        if (SectionTaskBtn.Instance != null)
        {
            // Only this local counter is advanced. The button's lock state is recomputed by the
            // IfOpenNextTask call that follows.
            SectionTaskBtn.Instance.CurrSection++;
        }
    }

    public void Close()
    {
        GetAllReward();
    }

    private void AddSectionAllRewards()
    {
        for (int i = 0; i < Tasklist.Count; i++)
        {
            Tasklist[i].gameObject.SetActive(false);
        }
        // TaskList[0] is indexed directly, so an empty task list throws here.
        ExlRow rowById = ExlDataMgr.EpicQuest.GetRowById(Game.TaskMgr.TaskList[0].missionId);
        if (rowById != null)
        {
            int groupId = (int)rowById.GetRowField(ExlField_EpicQuest.EpicGroup);
            ExlRow rowById2 = ExlDataMgr.EpicGroup.GetRowById(groupId);
            if (rowById2 != null)
            {
                string rewardIdList = rowById2.GetRowField(ExlField_EpicGroup.Reward_ID).ToString();
                string rewardNumList = rowById2.GetRowField(ExlField_EpicGroup.Reward_NUM).ToString();
                // Both lists are split on '|' and paired by position. Example: "101|102|103" with
                // "5|8" shows 101 x5 and 102 x8 and skips 103, because it has no count.
                string[] rewardIds = rewardIdList.Split(new char[] { '|' });
                string[] rewardNums = rewardNumList.Split(new char[] { '|' });
                for (int j = 0; j < rewardIds.Length; j++)
                {
                    if (j < rewardNums.Length)
                    {
                        if (j < Tasklist.Count)
                        {
                            Tasklist[j].gameObject.SetActive(true);
                            Tasklist[j].InitGetItem(int.Parse(rewardIds[j]), int.Parse(rewardNums[j]));
                        }
                        else
                        {
                            GameObject rowObject = NGUITools.AddChild(GetParent.gameObject, TaskGetItem);
                            TaskGetItem getItem = rowObject.GetComponent<TaskGetItem>();
                            // The row is added to the pool before the null check, so a prefab
                            // without TaskGetItem still takes a pool slot.
                            Tasklist.Add(getItem);
                            if (getItem != null)
                            {
                                getItem.InitGetItem(int.Parse(rewardIds[j]), int.Parse(rewardNums[j]));
                            }
                        }
                    }
                }

                // Reposition lays out the grid again after rows are shown or hidden.
                GetParent.Reposition();
            }
        }
    }
}
