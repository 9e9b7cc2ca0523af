/*
 * Holds the current group of epic missions received from the server, sorted by each mission's Sort
 * value from the EpicQuest table. AllTask replaces the whole list, first granting the locally
 * configured rewards of the group being replaced. UpdateOneTask swaps in one changed mission. Both
 * re-sort the list and then notify Game, and the counting helpers read the list as it stands.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class TaskMgr
{
    public List<net_pb.S2CEpicMission> TaskList
    {
        get { return _TaskList; }
        set { _TaskList = value; }
    }
    public int _STaskList;
    public int _CurrSection;
    List<net_pb.S2CEpicMission> _TaskList = new List<net_pb.S2CEpicMission>();

    public int GetFinishTast()
    {
        // Counts missions whose state is 1; an empty list gives 0.
        int FinishNum = 0;
        for (int i = 0; i < _TaskList.Count; i++)
        {
            if (_TaskList[i].state == 1)
            {
                FinishNum++;
            }
        }
        return FinishNum;
    }

    public bool IfOneTaskOver()
    {
        // True if any mission has rewardState 1, although the loop always scans the whole list.
        bool ifOver = false;
        for (int i = 0; i < _TaskList.Count; i++)
        {
            if (_TaskList[i].rewardState == 1/*已经完成了*/)
            {
                ifOver = true;
            }
        }
        return ifOver;
    }

    public int getAllTastNum()
    {
        return _TaskList.Count;
    }

    /// <summary>
    /// 收到 初始化 所以任务
    /// </summary>
    /// <param name="info"></param>
    public void AllTask(S2CEpicMissions info)
    {
        // The outgoing group is read from its first mission, so its rewards are granted only when
        // that mission's EpicQuest row exists.
        if (_TaskList.Count != 0)
        {
            // 清空之前  将之前的奖励领出来
            ExlRow line = ExlDataMgr.EpicQuest.GetRowById(TaskList[0].missionId);
            if (line != null)
            {
                int GroupID = (int)line.GetRowField(ExlField_EpicQuest.EpicGroup);
                GetRewards(GroupID);
            }
            _TaskList.Clear();
        }
        _TaskList.AddRange(info.mission);
        _STaskList = info.state;
        // Sorting happens before Game.AllTask, so listeners see the list in Sort order.
        _TaskList.Sort(SortByOrder);
        Game.AllTask();
        if (SectionTaskBtn.Instance != null)
        {
            SectionTaskBtn.Instance.IfOpenNextTask();
        }
        _CurrSection = info.groupId;
        LittleLoading.Close();
        if (SectionTaskBtn.Instance != null)
        {
            SectionTaskBtn.Instance.SectionOpenTipUI();
        }

    }

    void GetRewards(int GroupID)
    {
        if (TaskBtn.Instance != null)
        {
            TaskBtn.Instance.CloseTaskUI();
        }
        ExlRow Line = ExlDataMgr.EpicGroup.GetRowById(GroupID);
        List<PBReward> PBRewardlist = new List<PBReward>();
        if (Line != null)
        {
            string ItemIDS = Line.GetRowField(ExlField_EpicGroup.Reward_ID).ToString();
            string ItemNum = Line.GetRowField(ExlField_EpicGroup.Reward_NUM).ToString();
            string[] ItemIDS_array = ItemIDS.Split('|');
            string[] ItemNum_array = ItemNum.Split('|');
            // Reward_ID and Reward_NUM are parallel '|' lists. "201|10001|305" with "5|1|2" yields
            // item 201 ×5 and item 305 ×2, because 10001 is skipped. Ids beyond the count list are
            // dropped, and a non-numeric entry makes int.Parse throw.
            for (int i = 0; i < ItemIDS_array.Length; i++)
            {
                if (i >= ItemNum_array.Length)//当数组越界的时候，不添加
                {
                    continue;
                }
                int ItemID = int.Parse(ItemIDS_array[i]);
                if (ItemID == 10001)
                {
                    continue;
                }
                PBReward pb = new PBReward();
                pb.type = (int)GameReward.ITEM;
                pb.arg1 = ItemID;
                pb.arg2 = int.Parse(ItemNum_array[i]);
                PBRewardlist.Add(pb);
            }
            if (PBRewardlist.Count > 0)
            {
                Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(PBRewardlist, 0, false, 1.0f);
            }
        }
    }



    public void UpdateOneTask(S2CEpicMission info)
    {
        // Replaces the matching mission by removing it and appending the new one, and relies on
        // the sort below to restore order. An unknown missionId adds nothing, yet
        // Game.UpdateOneTask is still called.
        for (int i = 0; i < _TaskList.Count; i++)
        {
            if (_TaskList[i].missionId == info.missionId)
            {
                _TaskList.Remove(_TaskList[i]);
                _TaskList.Add(info);
                break;
            }
        }
        _TaskList.Sort(SortByOrder);
        Game.UpdateOneTask(info);
    }

    int SortByOrder(S2CEpicMission a, S2CEpicMission b)
    {
        ExlRow aQuest = ExlDataMgr.EpicQuest.GetRowById(a.missionId);
        ExlRow bQuest = ExlDataMgr.EpicQuest.GetRowById(b.missionId);
        // Orders ascending by Sort. If either mission has no EpicQuest row, the pair compares
        // equal, and since List.Sort is not stable, equal items may swap.
        if (aQuest != null && bQuest != null)
        {
            int aSort = (int)aQuest.GetRowField(ExlField_EpicQuest.Sort);
            int bSort = (int)bQuest.GetRowField(ExlField_EpicQuest.Sort);
            if (aSort < bSort)
            {
                return -1;
            }
            else if (aSort > bSort)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
        else
        {
            return 0;
        }
    }
}
