/*
 * Lets the client run time queues and finish guide quests itself instead of waiting for the
 * server. AddQueue builds each queue entry, takes a negative, decreasing index from the shared
 * index field and stores the entry through Game.QueTimeMgr. The two Find methods look entries up
 * again, and UpdateQueue and DeleteQueue shorten or remove them. IsSelfControlByLv and
 * IsSelfControlByQueueType check whether a building level or queue type is handled this way.
 * FinishGuideQuest reads the current guide row and, for a quest-finishing step, builds a mission
 * message and passes it to Game.MonitorMissionResp.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;
//客户端自己控制时间队列、自己完成任务 管理类

public class ClientControlMgr
{
    /// <summary>
    /// Sequence counter for client-created entries. AddQueue decrements it before each use, so
    /// entries get -1, -2, -3 and so on. The values stay distinct and negative, which is how
    /// FindSelfQueueByTypeAndArg tells these entries apart from others.
    /// </summary>
    private int index = 0;

    /*判断是否调用客户端自己完成方法*/
    /// <summary>
    /// 航母研究所可以升级以后，全部由客户端控制队列
    /// </summary>
    /// <returns></returns>
    public bool IsSelfControlByLv()
    {
        // True only while the CVBase level is below the integer in the first argument of config
        // 104. int.Parse throws if that argument is not a number.
        if (Game.CityMgr.BuildLevel(BuildingType.CVBase) < int.Parse(ExlField_GameConfig.GetArg1(104).ToString()))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 按队列类型确定是否所有队列都在客户端自己控制
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool IsSelfControlByQueueType(int type)
    {
        // Types 7, 11 and 12 are the three that AddMakeShipsQueue can produce.
        if (type==1||type==7||type==11||type==12)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the first entry with a negative index and the given type, or null. The arg value is
    /// used only for type 1. There it is compared with the entry's first arg parsed as an int, and
    /// -1 matches any entry.
    /// </summary>
    public PBQueueTimeInfo FindSelfQueueByTypeAndArg(int type, int arg = -1)
    {
        //遍历队列
        for (int i = 0; i < Game.QueTimeMgr.QueueTimeList.Count; i++)
        {
            if (type == 1)
            {
                if (Game.QueTimeMgr.QueueTimeList[i].type == type && Game.QueTimeMgr.QueueTimeList[i].index < 0)
                {
                    if (int.Parse(Game.QueTimeMgr.QueueTimeList[i].args.values[0]) == arg || arg == -1)
                    {
                        return Game.QueTimeMgr.QueueTimeList[i];
                    }
                }
            }
            else
            {
                if (Game.QueTimeMgr.QueueTimeList[i].type == type && Game.QueTimeMgr.QueueTimeList[i].index < 0)
                {
                    return Game.QueTimeMgr.QueueTimeList[i];
                }
            }
        }
        return null;
    }
    public PBQueueTimeInfo FindSelfQueueByIndex(int index)
    {
        //遍历队列
        for (int i = 0; i < Game.QueTimeMgr.QueueTimeList.Count; i++)
        {
            // Matches any index, so this also finds entries whose index is not negative.
            if (Game.QueTimeMgr.QueueTimeList[i].index == index)
            {
                return Game.QueTimeMgr.QueueTimeList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// 建造/升级建筑
    /// </summary>
    /// <param name="usetime"></param>
    /// <param name="landid"></param>
    /// <param name="buildingid"></param>
    /// <param name="level"></param>
    public void AddBuildingQueue(int usetime,int landid,  int buildingid,  int level)
    {
        GameDebug.Log("自己增加时间队列");
        //先判定是否有存在的项
        int index = 1;

        // The second building slot is used when a building entry, local or not, holds slot 1
        // (its fourth arg), so a build after slot 1 has finished gets slot 1 again.
        foreach (var e in Game.QueTimeMgr.QueueTimeList)
        {
            if (e.type == (int)QueueTimeType.QUEUE_BUILDING && int.Parse(e.args.values[3]) == 1)
            {
                //如果存在则走2号队列
                index = 2;
                break;
            }
        }

        // Args go in as land id, building id, level and slot. None is empty, so AddQueue keeps all
        // four, and the slot lands at position 3, the position read above.
        AddQueue((int)QueueTimeType.QUEUE_BUILDING, usetime, landid.ToString(), buildingid.ToString(), level.ToString(), index.ToString());
    }
    /// <summary>
    /// 生产舰船
    /// </summary>
    /// <param name="usetime"></param>
    /// <param name="ShipId"></param>
    /// <param name="ShipNum"></param>
    public void AddMakeShipsQueue(int usetime,int ShipId, int ShipNum)
    {
        int TypeId = 0;
        // Ship id modulo 3 picks the queue type. For example, id 101 gives 2 and so type 11, while
        // id 102 gives 0 and type 12.
        switch (ShipId % 3)
        {
            case 0:
                TypeId = 12;
                break;
            case 1:
                TypeId = 7;
                break;
            case 2:
                TypeId = 11;
                break;
        }
       
        // AddQueue drops the empty fourth arg, so ship entries carry three args: "2", the ship id
        // and the ship count.
        AddQueue(TypeId, usetime,  "2", ShipId.ToString(), ShipNum.ToString(), string.Empty);
    }


    /// <summary>
    /// 建立队列
    /// </summary>
    /// <param name="type"></param>
    /// <param name="usetime"></param>
    /// <param name="arg1"></param>
    /// <param name="arg2"></param>
    /// <param name="arg3"></param>
    /// <param name="arg4"></param>
    private void AddQueue(int type, int usetime, string arg1 = "", string arg2 = "", string arg3 = "", string arg4 = "")
    {
        //自己进行绑定队列读条
        PBQueueTimeInfo pzinfo = new PBQueueTimeInfo();
        pzinfo.type = type;
        pzinfo.subType = 0;

        //序列号处理
        index--;
        pzinfo.index = index;
        pzinfo.is_helped = 1;
        pzinfo.info = string.Empty;
        // Game.GetServerTimeMilliseconds is divided by 1000 here, as begin,
        // end and final times are in seconds.
        pzinfo.beginTime = (int)(Game.GetServerTimeMilliseconds() / 1000);
        // End and final time both start usetime seconds after begin. With usetime 300 and a clock
        // at 1,000,000 s, both become 1,000,300.
        pzinfo.endTime = (int)(Game.GetServerTimeMilliseconds() / 1000) + usetime;
        pzinfo.finalTime = (int)(Game.GetServerTimeMilliseconds() / 1000) + usetime;
        pzinfo.clientTime = 0;
        pzinfo.extend = string.Empty;

        List<string> sl = new List<string>();
        // Empty strings are skipped rather than stored. A blank arg therefore shifts the later
        // ones forward, and readers that index args by position see them moved.
        if (arg1 != string.Empty) sl.Add(arg1);
        if (arg2 != string.Empty) sl.Add(arg2);
        if (arg3 != string.Empty) sl.Add(arg3);
        if (arg4 != string.Empty) sl.Add(arg4);

        PBStrings psl = new PBStrings();
        psl.values.AddRange(sl);

        pzinfo.args = psl;
      
        //向本地记录
        Game.QueTimeMgr.QueueTimeUpdate(pzinfo);
        LittleLoading.Close();
    }

    /// <summary>
    /// 更新队列
    /// </summary>
    /// <param name="ays"></param>
    /// <param name="Speedtime"></param>
    public void UpdateQueue(PBQueueTimeInfo ays,long Speedtime=0)
    {
        // Speedtime is in seconds, like endTime. Zero, or any value at least as large as the
        // seconds left, removes the entry. For example, with endTime 1000 and a clock at 900 s
        // there are 100 seconds left: Speedtime 100 deletes the entry, while 30 moves endTime to
        // 970. beginTime and finalTime stay unchanged.
        if (Speedtime >= (ays.endTime - Game.GetServerTimeMilliseconds() / 1000) || Speedtime == 0)
        {
            DeleteQueue(ays);
        }
        else
        {
            ays.endTime -= (int)Speedtime;
            Game.QueTimeMgr.QueueTimeUpdate(ays);
            GameDebug.Log("自己控制时间队列");
            LittleLoading.Close();
        } 
    }
    /// <summary>
    /// 删除队列
    /// </summary>
    /// <param name="ays"></param>
    public void DeleteQueue(PBQueueTimeInfo ays)
    {
        Game.QueTimeMgr.QueueTimeDelete(ays);
        GameDebug.Log("自己删除时间队列");
        LittleLoading.Close();
    }

    //主线任务流程
    public void FinishGuideQuest()
    {
        // Acts only for guide ids 1 to 9. Without a guide instance nothing happens.
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.GuideId > 0 && UIGuideMgr.Instance.GuideId < 10)
        {
            GameDebug.Log("当前引导：" + UIGuideMgr.Instance.GuideId);

            ExlRow pe = ExlDataMgr.Guide.GetRowById(UIGuideMgr.Instance.GuideId);

            // Only a step whose touch type is FINISH_QUEST completes a quest. The quest id comes
            // from that row's first touch parameter.
            if (pe != null && (int)pe.GetRowField(ExlField_Guide.TouchType) == (int)GuideTouchTypeEnum.FINISH_QUEST)
            {
                FinshQuest(int.Parse(pe.GetRowField(ExlField_Guide.TouchParam_1).ToString()));
            }
        }
    }
    //自己完成任务
    private void FinshQuest(int id, int state = (int)MissionStatus.FindCompleted)
    {
        GameDebug.Log("完成任务：" + id);
        // Quests that config marks as not auto-finished are left alone, after the log line.
        if (ExlField_GameConfig.IsNotAutoFinishQuest(id))
        {
            return;
        }

        S2CMissionInfo zinfo = new S2CMissionInfo();
        zinfo.id = id;

        // Quests in this config list are reported as ServerCompleted instead of the requested
        // state, which defaults to FindCompleted.
        if (ExlField_GameConfig.IsNotInFinishQuest(id))
        {
            zinfo.state = (int)MissionStatus.ServerCompleted;
        }
        else {
            zinfo.state = state;
        }

        zinfo.group = ExlField_EmpireQuest.GetGroup(id);

        // The message is built with the S2CMissionInfo type, with the group looked up from the
        // quest table, and passed to Game.MonitorMissionResp.
        Game.MonitorMissionResp(zinfo);
        LittleLoading.Close();
    }
}
