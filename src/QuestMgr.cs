/*
 * Tracks quest state received from the server and turns it into UI text and recommendations.
 * Mission requirement entries from InitQuestProgress and UpdateQuestProgress form one progress
 * list, which both GetQuestProgress overloads scan to fill a label (and optionally a slider) as
 * "current/target". Daily, VIP and alliance missions live in three lists: UpdateDailyMission
 * rebuilds them and UpdateQuestInfo patches them, while Update polls RefreshTime and sends one
 * refresh request per cycle. Empire quests start in six group lists built from the EmpireQuest
 * table, then move to the finished list or CollectedQuests as UpdateEmpireQuest reports their
 * states; the recommendation methods read these lists. Clear must run before InitEmpireQuestList
 * and before any method that walks the groups without a null check, because the six group slots
 * start as null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using net_pb;
using System.Linq;

public class QuestMgr
{
    #region Fields
    //任务进度
    private List<S2CMissionRequire> _QuestProgress = new List<S2CMissionRequire>();
    //日常任务刷新时间
    public int RefreshTime;
    //日常任务信息
    public List<S2CDailyMissionInfo> dailyMissionList = new List<S2CDailyMissionInfo>();
    /// <summary>
    /// Holds type 3 missions, while dailyMissionList holds type 2 and AllianceMissionList holds
    /// type 4, as routed by UpdateDailyMission and UpdateQuestInfo.
    /// </summary>
    public List<S2CDailyMissionInfo> VIPMissionList = new List<S2CDailyMissionInfo>();
    public List<S2CDailyMissionInfo> AllianceMissionList = new List<S2CDailyMissionInfo>();

    public S2CDailyMission dailyMission;
    /// <summary>
    /// Stays true from the refresh request in Update until UpdateDailyMission resets it. Nothing
    /// else in this class writes it.
    /// </summary>
    private bool isDelegate = false;

    /// <summary>
    /// Six group lists, indexed by the table's EmpireQuestGroup minus one; after
    /// InitEmpireQuestList each list is in ascending Sort order. The slots are null until Clear
    /// fills them.
    /// </summary>
    public List<EmpireQuest>[] EmpireQuestUnfinished = new List<EmpireQuest>[6];
    /// <summary>
    /// Quests the server reports as state 1. UpdateEmpireQuest re-sorts this list by the table's
    /// Sort after each change.
    /// </summary>
    public List<EmpireQuest> EmpireQuestFinished = new List<EmpireQuest>();
    /// <summary>
    /// Quests the server reports as state 2, appended in arrival order with no duplicate check.
    /// Clear leaves this list untouched.
    /// </summary>
    public List<EmpireQuest> CollectedQuests = new List<EmpireQuest>();
    #endregion

    #region 任务进度

    /// <summary>
    /// Exposes the backing list itself, so assigning a new list makes later InitQuestProgress and
    /// UpdateQuestProgress calls work on that list.
    /// </summary>
    public List<S2CMissionRequire> QuestProgress
    {
        get { return _QuestProgress; }
        set { _QuestProgress = value; }
    }

    /// <summary>
    /// 获取任务达成条件
    /// </summary>
    /// <param name="list"></param>
    public void InitQuestProgress(S2CMissionTypeRequireList list)
    {
        // Entries are appended without clearing first, so a second call adds every requirement
        // again next to the existing ones.
        foreach (S2CMissionTypeRequire type in list.requires)
        {
            foreach (S2CMissionRequire require in type.require)
            {
                _QuestProgress.Add(require);
            }
        }
    }

    /// <summary>
    /// 更新任务达成条件
    /// </summary>
    /// <param name="info"></param>
    public void UpdateQuestProgress(S2CMissionRequire info)
    {
        // The type codes fall into groups that decide which existing entry a new one replaces: any
        // entry of the same type, only an entry with the same arg1, or only an entry with the same
        // arg1 and arg2. When nothing is replaced, the new entry is appended at the end. The
        // method returns right after each change, so the list is never enumerated again after it
        // is modified.
        foreach (S2CMissionRequire require in _QuestProgress)
        {
            if (require.type == info.type)
            {
                switch (info.type)
                {
                    // These types never replace anything. A further entry of the same type is
                    // appended next to the first, so entries for them accumulate, one per report.
                    case 1001:
                    case 1013:
                        _QuestProgress.Add(info);
                        Game.UpdateQuestProgress(info.type);
                        return;
                    // This group keeps one entry per type by swapping the first same-type entry
                    // for the new one. For example, an entry (1006, "3") followed by a report
                    // (1006, "5") leaves just (1006, "5") at the end of the list.
                    case 1006:
                    case 1007:
                    case 1008:
                    case 1010:
                    case 1011:
                    case 1017:
                    case 1018:
                    case 1019:
                    case 1022:
                    case 1023:
                    case 1024:
                    case 1027:
                    case 1028:
                    case 1030:
                    case 1031:
                    case 1032:
                        _QuestProgress.Remove(require);
                        _QuestProgress.Add(info);
                        Game.UpdateQuestProgress(info.type);
                        return;
                    case 1002:
                    case 1004:
                    case 1005:
                    case 1009:
                    case 1012:
                    case 1015:
                    case 1016:
                    case 1020:
                    case 1021:
                    case 1025:
                    case 1026:
                        // A same-type entry with a different arg1 is left alone and the scan
                        // continues. If no entry matches, the new one is appended, so one type can
                        // hold one entry per arg1.
                        if (require.arg1 == info.arg1)
                        {
                            _QuestProgress.Remove(require);
                            _QuestProgress.Add(info);
                            Game.UpdateQuestProgress(info.type);
                            return;
                        }
                        break;
                    case 1003:
                    case 1014:
                        // Replacement needs both keys to match. For example, (1003, "7", 2) does
                        // not replace (1003, "7", 1), so both entries stay.
                        if (require.arg1 == info.arg1 && require.arg2 == info.arg2)
                        {
                            _QuestProgress.Remove(require);
                            _QuestProgress.Add(info);
                            Game.UpdateQuestProgress(info.type);
                            return;
                        }
                        break;
                }
            }
        }

        // Reached when the type is new or no keyed entry matched. Game is told the type in either
        // case.
        _QuestProgress.Add(info);
        Game.UpdateQuestProgress(info.type);
    }

    /// <summary>
    /// Writes "current/target" into label and a 0 to 1 fill into slider for one requirement, where
    /// arg1, arg2 and arg3 describe the target. The first matching entry in the progress list wins;
    /// if none matches, the fallback switch below shows zero progress, or full progress when Finish
    /// is set. When either control is null the method returns without changing anything.
    /// </summary>
    public void GetQuestProgress(int type, string arg1, int arg2, int arg3, UILabel label, UISlider slider, bool Finish = false)
    {
        if (label == null || slider == null)
        {
            return;
        }

        // Entries are checked in list order. For types that match on their keys, the scan keeps
        // going past same-type entries whose keys differ.
        foreach (S2CMissionRequire require in _QuestProgress)
        {
            if (require.type == type)
            {
                switch (type)
                {
                    case 1001:
                    case 1013:
                    case 1019:
                    case 1021:
                    case 1028:
                    case 1030:
                    case 1031:
                    case 1032:
                    case 1033:
                        // For this group arg1 is an identifier to match, not a count. A match or
                        // Finish shows 1/1; otherwise the scan moves on to later entries.
                        if (require.arg1 == arg1 || Finish)
                        {
                            slider.value = 1f;
                            label.text = 1 + "/" + 1;
                            return;
                        }
                        break;
                    case 1006:
                    case 1007:
                    case 1008:
                    case 1010:
                    case 1011:
                    case 1017:
                    case 1018:
                    case 1022:
                    case 1023:
                    case 1024:
                    case 1027:
                        // Here arg1 holds numbers as text: the entry's arg1 is the current count
                        // and the parameter is the target, and int.Parse throws on non-numeric
                        // text. For current "7" and target "10" the label shows 7/10 and the
                        // slider 0.7. The comparison is strict, but equal values still give 10/10
                        // and 1.0 through the else branch. Only the first entry of the type is
                        // used.
                        if (int.Parse(require.arg1) > int.Parse(arg1) || Finish)
                        {
                            slider.value = 1f;
                            label.text = arg1 + "/" + arg1;
                        }
                        else
                        {
                            slider.value = int.Parse(require.arg1) / (float)int.Parse(arg1);
                            label.text = require.arg1 + "/" + arg1;
                        }
                        return;
                    case 1005:
                        if (require.arg1 == arg1)
                        {
                            // A value type of 0 shows arg2 as it is. Any other value type shows it
                            // divided by 100 with integer division, while the slider still uses
                            // the undivided numbers. For target 2550 and current 1200 the label
                            // reads 12/25 and the slider about 0.47.
                            if (ExlField_RoleBoosts.GetValueType(int.Parse(arg1)) == 0)
                            {
                                if (require.arg2 > arg2 || Finish)
                                {
                                    slider.value = 1f;
                                    label.text = arg2 + "/" + arg2;
                                }
                                else
                                {
                                    slider.value = require.arg2 / (float)arg2;
                                    label.text = require.arg2 + "/" + arg2;
                                }
                            }
                            else
                            {
                                if (require.arg2 > arg2 || Finish)
                                {
                                    slider.value = 1f;
                                    label.text = (arg2 / 100) + "/" + (arg2 / 100);
                                }
                                else
                                {
                                    slider.value = require.arg2 / (float)arg2;
                                    label.text = (require.arg2 / 100) + "/" + (arg2 / 100);
                                }
                            }
                            return;
                        }
                        break;
                    case 1002:
                    case 1004:
                    case 1009:
                    case 1012:
                    case 1015:
                    case 1016:
                    case 1020:
                    case 1025:
                    case 1026:
                        // arg1 picks the entry and arg2 is the target, compared with the entry's
                        // own arg2. Current 4 against target 5 gives 4/5 and 0.8, while current 6
                        // is capped at 5/5 and 1.0.
                        if (require.arg1 == arg1)
                        {
                            if (require.arg2 > arg2 || Finish)
                            {
                                slider.value = 1f;
                                label.text = arg2 + "/" + arg2;
                            }
                            else
                            {
                                slider.value = require.arg2 / (float)arg2;
                                label.text = require.arg2 + "/" + arg2;
                            }
                            return;
                        }
                        break;
                    case 1003:
                    case 1014:
                        // The entry must match both arg1 and arg2, and arg3 is the count. Current
                        // 2 against target 3 shows 2/3 and about 0.67.
                        if (require.arg1 == arg1 && require.arg2 == arg2)
                        {
                            if (require.arg3 > arg3 || Finish)
                            {
                                slider.value = 1f;
                                label.text = arg3 + "/" + arg3;
                            }
                            else
                            {
                                slider.value = require.arg3 / (float)arg3;
                                label.text = require.arg3 + "/" + arg3;
                            }
                            return;
                        }
                        break;
                }
            }
        }

        // Reached only when no entry matched. The slider starts empty here, and only type 1002
        // below moves it.
        slider.value = 0.0f;

        // Types not listed in this switch leave the label text as it was.
        switch (type)
        {
            case 1001:
            case 1013:
            case 1019:
            case 1021:
            case 1028:
            case 1030:
            case 1031:
            case 1032:
            case 1033:
                if (Finish)
                {
                    label.text = 1 + "/" + 1;
                }
                else
                {
                    label.text = 0 + "/" + 1;
                }
                break;
            case 1006:
            case 1007:
            case 1008:
            case 1010:
            case 1011:
            case 1017:
            case 1018:
            case 1022:
            case 1023:
            case 1024:
            case 1027:
                if (Finish)
                {
                    label.text = arg1 + "/" + arg1;
                }
                else
                {
                    label.text = 0 + "/" + arg1;
                }
                break;
            case 1002:
                // Without a stored entry, type 1002 reads the live building level instead. arg1 is
                // parsed as the building type, and unparseable text becomes 0 and is skipped. For
                // arg1 "5", target 10 and an unlocked building at level 3, the label shows 3/10
                // and the slider 0.3, while level 12 is capped at 10/10. Finish is not consulted
                // in this branch.
                int buildingTypeInt = 0;
                try
                {
                    buildingTypeInt = int.Parse(arg1);
                }
                catch
                {
                    buildingTypeInt = 0;
                }
                if (buildingTypeInt != 0 && Game.CityMgr.IfUnlock((BuildingType)buildingTypeInt))
                {
                    int buildLevel = Game.CityMgr.BuildLevel((BuildingType)buildingTypeInt);
                    if (buildLevel < arg2)
                    {
                        label.text = buildLevel + "/" + arg2;
                        slider.value = buildLevel / (float)arg2;
                    }
                    else
                    {
                        label.text = arg2 + "/" + arg2;
                        slider.value = 1.0f;
                    }
                }
                else
                {
                    label.text = 0 + "/" + arg2;
                }
                break;
            case 1005:
                // Finish is not consulted here either. The label always shows zero, using the same
                // divide-by-100 rule as above, and int.Parse on arg1 must succeed.
                if (ExlField_RoleBoosts.GetValueType(int.Parse(arg1)) == 0)
                {
                    label.text = 0 + "/" + arg2;
                }
                else
                {
                    label.text = 0 + "/" + (arg2 / 100);
                }
                break;
            case 1004:
            case 1009:
            case 1012:
            case 1015:
            case 1016:
            case 1020:
            case 1025:
            case 1026:
                if (Finish)
                {
                    label.text = arg2 + "/" + arg2;
                }
                else
                {
                    label.text = 0 + "/" + arg2;
                }
                break;
            case 1003:
            case 1014:
                if (Finish)
                {
                    label.text = arg3 + "/" + arg3;
                }
                else
                {
                    label.text = 0 + "/" + arg3;
                }
                break;
        }
    }

    /// <summary>
    /// Label-only counterpart of the overload above, with the same matching and text rules and no
    /// slider. Its first and fallback groups do not list 1032 or 1033, so those two types fall
    /// through both switches and leave the label unchanged.
    /// </summary>
    public void GetQuestProgress(int type, string arg1, int arg2, int arg3, UILabel label, bool Finish = false)
    {
        if (label == null)
        {
            return;
        }

        foreach (S2CMissionRequire require in _QuestProgress)
        {
            if (require.type == type)
            {
                switch (type)
                {
                    case 1001:
                    case 1013:
                    case 1019:
                    case 1021:
                    case 1028:
                    case 1030:
                    case 1031:
                        if (require.arg1 == arg1 || Finish)
                        {
                            label.text = 1 + "/" + 1;
                            return;
                        }
                        break;
                    case 1006:
                    case 1007:
                    case 1008:
                    case 1010:
                    case 1011:
                    case 1017:
                    case 1018:
                    case 1022:
                    case 1023:
                    case 1024:
                    case 1027:
                        // Same strict comparison on the parsed arg1 counts as in the slider
                        // overload, and the first entry of the type decides the text.
                        if (int.Parse(require.arg1) > int.Parse(arg1) || Finish)
                        {
                            label.text = arg1 + "/" + arg1;
                        }
                        else
                        {
                            label.text = require.arg1 + "/" + arg1;
                        }
                        return;
                    case 1005:
                        if (require.arg1 == arg1)
                        {
                            if (ExlField_RoleBoosts.GetValueType(int.Parse(arg1)) == 0)
                            {
                                if (require.arg2 > arg2 || Finish)
                                {
                                    label.text = arg2 + "/" + arg2;
                                }
                                else
                                {
                                    label.text = require.arg2 + "/" + arg2;
                                }
                            }
                            else
                            {
                                if (require.arg2 > arg2 || Finish)
                                {
                                    label.text = (arg2 / 100) + "/" + (arg2 / 100);
                                }
                                else
                                {
                                    label.text = (require.arg2 / 100) + "/" + (arg2 / 100);
                                }
                            }

                            return;
                        }
                        break;
                    case 1002:
                    case 1004:
                    case 1009:
                    case 1012:
                    case 1015:
                    case 1016:
                    case 1020:
                    case 1025:
                    case 1026:
                        if (require.arg1 == arg1)
                        {
                            if (require.arg2 > arg2 || Finish)
                            {
                                label.text = arg2 + "/" + arg2;
                            }
                            else
                            {
                                label.text = require.arg2 + "/" + arg2;
                            }
                            return;
                        }
                        break;
                    case 1003:
                    case 1014:
                        if (require.arg1 == arg1 && require.arg2 == arg2)
                        {
                            if (require.arg3 > arg3 || Finish)
                            {
                                label.text = arg3 + "/" + arg3;
                            }
                            else
                            {
                                label.text = require.arg3 + "/" + arg3;
                            }
                            return;
                        }
                        break;
                }
            }
        }

        switch (type)
        {
            case 1001:
            case 1013:
            case 1019:
            case 1021:
            case 1028:
            case 1030:
            case 1031:
                if (Finish)
                {
                    label.text = 1 + "/" + 1;
                }
                else
                {
                    label.text = 0 + "/" + 1;
                }
                break;
            case 1006:
            case 1007:
            case 1008:
            case 1010:
            case 1011:
            case 1017:
            case 1018:
            case 1022:
            case 1023:
            case 1024:
            case 1027:
                if (Finish)
                {
                    label.text = arg1 + "/" + arg1;
                }
                else
                {
                    label.text = 0 + "/" + arg1;
                }
                break;
            // Type 1002 again falls back to the live building level when nothing was stored, here
            // writing text only.
            case 1002:
                int buildingTypeInt = 0;
                try
                {
                    buildingTypeInt = int.Parse(arg1);
                }
                catch
                {
                    buildingTypeInt = 0;
                }
                if (buildingTypeInt != 0 && Game.CityMgr.IfUnlock((BuildingType)buildingTypeInt))
                {
                    int buildLevel = Game.CityMgr.BuildLevel((BuildingType)buildingTypeInt);
                    if (buildLevel < arg2)
                    {
                        label.text = buildLevel + "/" + arg2;
                    }
                    else
                    {
                        label.text = arg2 + "/" + arg2;
                    }
                }
                else
                {
                    label.text = 0 + "/" + arg2;
                }
                break;
            case 1005:
                if (ExlField_RoleBoosts.GetValueType(int.Parse(arg1)) == 0)
                {
                    label.text = 0 + "/" + arg2;
                }
                else
                {
                    label.text = 0 + "/" + (arg2 / 100);
                }

                break;
            case 1004:
            case 1009:
            case 1012:
            case 1015:
            case 1016:
            case 1020:
            case 1025:
            case 1026:
                if (Finish)
                {
                    label.text = arg2 + "/" + arg2;
                }
                else
                {
                    label.text = 0 + "/" + arg2;
                }
                break;
            case 1003:
            case 1014:
                if (Finish)
                {
                    label.text = arg3 + "/" + arg3;
                }
                else
                {
                    label.text = 0 + "/" + arg3;
                }
                break;
        }
    }
    #endregion

    #region 每日任务
    /// <summary>
    /// Maps a mission type to a list on the shared Game.QuestMgr rather than on this instance: 2 is
    /// daily, 3 is VIP and 4 is alliance. Any other type gives null.
    /// </summary>
    public static List<S2CDailyMissionInfo> GetQuestListByType(int type)
    {
        List<S2CDailyMissionInfo> quests = null;

        if (type == 2) { quests = Game.QuestMgr.dailyMissionList; }
        if (type == 4) { quests = Game.QuestMgr.AllianceMissionList; }
        if (type == 3) { quests = Game.QuestMgr.VIPMissionList; }

        return quests;
    }

    /// <summary>
    /// True when the type's list holds at least one mission whose state is 1. An unknown type or an
    /// empty list gives false.
    /// </summary>
    public static bool IsQuestDoingByType(int type)
    {
        List<S2CDailyMissionInfo> quests = null;

        if (type == 2) { quests = Game.QuestMgr.dailyMissionList; }
        if (type == 4) { quests = Game.QuestMgr.AllianceMissionList; }
        if (type == 3) { quests = Game.QuestMgr.VIPMissionList; }

        if (quests == null || quests.Count == 0) { return false; }

        foreach (S2CDailyMissionInfo quest in quests)
        {
            if (quest.state == 1) { return true; }
        }

        return false;
    }

    /// <summary>
    /// 刷新视为完成的每日任务
    /// </summary>
    /// <param name="newInfo"></param>
    public void RefreshDailyMission(S2CRefreshMission newInfo)
    {
        // The first entry's type picks the list to clear for the whole batch, so newInfo.info must
        // be non-empty and start with type 2, 3 or 4. Each entry is then routed by its own type in
        // UpdateQuestInfo.
        List<S2CDailyMissionInfo> quests = GetQuestListByType(newInfo.info[0].type);

        // After clearing, each incoming mission of that type is new to the list and is appended in
        // order. A repeated id later in the batch replaces the earlier copy, or removes it when
        // its state is 3.
        quests.Clear();

        foreach (S2CDailyMissionInfo newQuest in newInfo.info)
        {
            UpdateQuestInfo(newQuest);
        }

        //新手引导用
        Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.FINISH_QUEST, 0);
    }

    /// <summary>
    /// Meant to be called repeatedly. With RefreshTime 1000 and a server time of 1,000,500 ms,
    /// RefreshTime minus the server seconds is not above zero, so the request is sent on that call.
    /// </summary>
    public void Update()
    {
        // GetServerTimeMilliseconds is divided by 1000 before it is compared with RefreshTime.
        // isDelegate makes sure only one refresh request goes out until UpdateDailyMission answers
        // and resets it.
        if (RefreshTime - Game.GetServerTimeMilliseconds() / 1000 <= 0 && !isDelegate)
        {
            GameSendMsg.C2SDailyMissionRefresh(0, 0);
            isDelegate = true;
        }
    }

    /// <summary>
    /// 更新所有每日任务信息
    /// </summary>
    /// <param name="mission"></param>
    public void UpdateDailyMission(S2CDailyMission mission)
    {
        // All three lists are rebuilt from this message, and missions of any type other than 2, 3
        // or 4 are dropped. Resetting isDelegate lets Update request the next refresh once the new
        // RefreshTime passes.
        dailyMissionList.Clear();
        VIPMissionList.Clear();
        AllianceMissionList.Clear();
        RefreshTime = mission.refreshTime;
        isDelegate = false;
        foreach (S2CDailyMissionInfo info in mission.info)
        {
            if (info.type == 2) { dailyMissionList.Add(info); }
            if (info.type == 3) { VIPMissionList.Add(info); }
            if (info.type == 4) { AllianceMissionList.Add(info); }
        }
    }

    /// <summary>
    /// 更新任务信息
    /// </summary>
    /// <param name="newInfo"></param>
    public void UpdateQuestInfo(S2CDailyMissionInfo newInfo)
    {
        // Routing by type matches UpdateDailyMission. Any other type returns without a change.
        List<S2CDailyMissionInfo> quests = null;

        if (newInfo.type == 2) { quests = dailyMissionList; }
        if (newInfo.type == 3) { quests = VIPMissionList; }
        if (newInfo.type == 4) { quests = AllianceMissionList; }

        if (quests == null) { return; }

        foreach (S2CDailyMissionInfo info in quests)
        {
            if (info.id == newInfo.id)
            {
                int index = quests.IndexOf(info);
                // State 3 removes the mission. Any other state replaces it in place, so its
                // position in the list is kept.
                if (newInfo.state == 3)
                {
                    quests.RemoveAt(index);
                }
                else
                {
                    quests[index] = newInfo;
                }
                return;
            }
        }

        // Only a mission with a new id reaches this point, and it is appended whatever its state.
        // Only this path notifies the guide.
        quests.Add(newInfo);
        //新手引导用
        Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.FINISH_QUEST, 0);
    }
    #endregion

    #region 帝国任务
    /// <summary>
    /// Returns 1 for a finished quest and 2 plus the group index for an unfinished one (index 0
    /// gives 2, index 5 gives 7). It returns -1 when the id is in neither. The finished list is
    /// checked first, and every group slot must be non-null.
    /// </summary>
    public int GetEmpireQuestType(int questId)
    {
        //是否为已完成任务
        foreach (EmpireQuest q in EmpireQuestFinished)
        {
            if (q.id == questId)
            {
                return 1;
            }
        }
        //是否为未完成任务
        int indexNum = 0;
        foreach (List<EmpireQuest> itemList in EmpireQuestUnfinished)
        {
            foreach (EmpireQuest itemQuest in itemList)
            {
                if (itemQuest.id == questId)
                {
                    return indexNum + 2;
                }
            }
            indexNum++;
        }
        return -1;
    }

    //获取建筑页面推荐的帝国任务ID
    public int GetBuildingRecommonedQuestId()
    {
        // Works only on group 0 and returns -1 when that group is empty. The result is the id of
        // the first table row whose Sort equals the chosen quest's Sort. If the chosen quest has
        // no row, order stays 999999, and the result is -1 unless some row has that Sort.
        int order = 999999;

        if (!Game.QuestMgr.EmpireQuestUnfinished[0].Count.Equals(0))
        {
            int itemNum = 0;

            EmpireQuest quest = Game.QuestMgr.EmpireQuestUnfinished[0][itemNum++];

            // Queued building jobs from the queue manager. An empty queue leaves the first quest
            // of group 0 as the choice.
            List<net_pb.PBQueueTimeInfo> queTimes = Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BUILDING);

            bool isWhileInRnd = true;

            // Each queued build that matches the current quest moves to the next quest in group 0
            // and rescans the queue. If every remaining quest matches a queued build, the last
            // quest in group 0 is kept.
            while (isWhileInRnd)
            {
                isWhileInRnd = false;

                foreach (var item in queTimes)
                {
                    // Each queued build's building type is read as text from args.values[1]. The
                    // quest's Referralguide column gives the building the quest points at.
                    int executeTimeBuildingType = int.Parse(item.args.values[1]);

                    int questType = 0;

                    ExlRow curQuestExlRow = ExlDataMgr.EmpireQuest.GetRowById(quest.id);

                    if (curQuestExlRow != null)
                    {
                        questType = int.Parse(curQuestExlRow.GetRowField(ExlField_EmpireQuest.Referralguide).ToString());
                    }

                    // A quest whose Referralguide is 0 also counts as matched by a queued build of
                    // type 10, 11 or 12. For group 0 = [A, B, C] with A's building queued, the
                    // quest moves to B and the queue is checked again against B. If B's building
                    // is not queued, B is the result.
                    if (executeTimeBuildingType == questType || (questType == 0 && (executeTimeBuildingType == 10 || executeTimeBuildingType == 11 || executeTimeBuildingType == 12)))
                    {
                        if (itemNum >= Game.QuestMgr.EmpireQuestUnfinished[0].Count)
                        {
                            isWhileInRnd = false;
                            break;
                        }

                        isWhileInRnd = true;

                        quest = Game.QuestMgr.EmpireQuestUnfinished[0][itemNum++];

                        // Continues the foreach, not the while: the remaining queued builds are
                        // compared with the new quest, and then the while loop repeats the full
                        // scan.
                        continue;
                    }
                }
            }

            // Only the Sort value of the chosen quest is kept, and the id is looked up again from
            // the table below.
            ExlRow row = ExlDataMgr.EmpireQuest.GetRowById(quest.id);

            if (row != null && (int)row.GetRowField(ExlField_EmpireQuest.Sort) < order)
            {
                order = (int)row.GetRowField(ExlField_EmpireQuest.Sort);
            }
        }
        else
        {
            return -1;
        }

        //通过order寻找对应的ID
        for (int i = 0; i < ExlDataMgr.EmpireQuest.GetRowCount(); i++)
        {
            // If several rows share the chosen Sort, the first one in table order gives the id.
            ExlRow row = ExlDataMgr.EmpireQuest.GetRowByIndex(i);
            if (row == null) { continue; }

            if ((int)row.GetRowField(ExlField_EmpireQuest.Sort) == order)
            {
                return (int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestID);
            }
        }

        return -1;
    }

    //是否已经完成所有海盗任务
    public bool GetFinnishedForPirate()
    {
        return false;
    }

    /// <summary>
    /// 获取帝国任务页面推荐的帝国任务ID
    /// </summary>
    /// <returns></returns>
    public int GetRecommonedQuestId()
    {
        // Looks at the first quest of each group, which holds that group's lowest Sort after
        // InitEmpireQuestList, and keeps the smallest Sort across groups. Quests whose
        // EmpireQuestType is 1020 or 1026 compete only when the level of the pirate in Arg1
        // reaches ExlField_PirateRnd.GetMinLevel(). For heads with Sort 40, 25 (type 1020, pirate
        // level too low) and 30, the result is the id of the row with Sort 30.
        if (Game.QuestMgr == null || Game.QuestMgr.EmpireQuestUnfinished == null)
        {
            return -1;
        }

        int order = 999999;

        //找到没有完成的最靠前的任务,排序越小则越靠前
        foreach (List<EmpireQuest> quests in Game.QuestMgr.EmpireQuestUnfinished)
        {
            if (quests == null)
            {
                continue;
            }
            if (!quests.Count.Equals(0))
            {
                EmpireQuest quest = quests[0];

                ExlRow row = ExlDataMgr.EmpireQuest.GetRowById(quest.id);

                // A quest of type 1020 or 1026 never takes this first branch, so it is judged only
                // by the pirate level check in the else branch.
                if (row != null && (int)row.GetRowField(ExlField_EmpireQuest.Sort) < order && (int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestType) != 1020 && (int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestType) != 1026)
                {
                    order = (int)row.GetRowField(ExlField_EmpireQuest.Sort);
                }
                else if ((int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestType) == 1020 || (int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestType) == 1026)
                {
                    if ((int)row.GetRowField(ExlField_EmpireQuest.Sort) < order)
                    {
                        // Arg1 is read as a pirate id, and its level comes from the pirate table.
                        int pirateLv = ExlField_PirateData.GetLvByID(int.Parse(row.GetRowField(ExlField_EmpireQuest.Arg1).ToString()));

                        if (pirateLv >= ExlField_PirateRnd.GetMinLevel())
                        {
                            order = (int)row.GetRowField(ExlField_EmpireQuest.Sort);
                        }
                    }
                }
            }
        }

        //通过order寻找对应的ID
        for (int i = 0; i < ExlDataMgr.EmpireQuest.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.EmpireQuest.GetRowByIndex(i);
            if (row == null) { continue; }

            if ((int)row.GetRowField(ExlField_EmpireQuest.Sort) == order)
            {
                return (int)row.GetRowField(ExlField_EmpireQuest.EmpireQuestID);
            }
        }

        return -1;
    }

    /// <summary>
    /// 获取最近一条可领取的任务ID
    /// </summary>
    /// <returns>ID</returns>
    public int GetTheLatestUncollectedQuestID()
    {
        // Scans the finished list, which UpdateEmpireQuest keeps in Sort order, and returns the
        // first id that ExlField_GameConfig.IsNotInFinishQuest does not exclude. Returns -1 when
        // the list is empty or every id is excluded.
        int uncollectedQuestID = -1;

        if (Game.QuestMgr.EmpireQuestFinished.Count >= 1)
        {
            //章节首个任务播放UI过场的任务不提示
            for (int i = 0; i < Game.QuestMgr.EmpireQuestFinished.Count; i++)
            {
                if (!ExlField_GameConfig.IsNotInFinishQuest(Game.QuestMgr.EmpireQuestFinished[i].id))
                {
                    return Game.QuestMgr.EmpireQuestFinished[i].id;
                }
            }
        }

        return uncollectedQuestID;
    }

    /// <summary>
    /// 初始化帝国任务列表
    /// </summary>
    public void InitEmpireQuestList()
    {
        //先按sort顺序生成任务列表
        List<ExlRow> preSortList = new List<ExlRow>();

        // Rows are sorted by Sort before grouping, so each group list ends up in ascending Sort
        // order; OrderBy is stable, so rows with equal Sort keep table order. Quests are appended
        // without clearing, so Clear must run first, both to create the group lists and to avoid
        // duplicates.
        for (int itemNum = 0; itemNum < ExlDataMgr.EmpireQuest.GetRowCount(); itemNum++)
        {
            ExlRow row = ExlDataMgr.EmpireQuest.GetRowByIndex(itemNum);
            preSortList.Add(row);
        }

        var res = preSortList.OrderBy(items => int.Parse(items.GetRowField(ExlField_EmpireQuest.Sort).ToString())).ToList();

        foreach (var row in res)
        {
            //添加进帝国任务未完成列表的对应帝国任务分类
            int questGroup = int.Parse(row.GetRowField(ExlField_EmpireQuest.EmpireQuestGroup).ToString()) - 1;
            // EmpireQuestGroup must be 1 to 6 to fit the six slots. Every quest starts in state
            // Common.
            List<EmpireQuest> questList = EmpireQuestUnfinished[questGroup];
            EmpireQuest quest = new EmpireQuest();
            quest.id = int.Parse(row.GetRowField(ExlField_EmpireQuest.EmpireQuestID).ToString());
            quest.state = EmpireQuestState.Common;
            questList.Add(quest);
        }
    }

    /// <summary>
    /// Creates any missing group list and empties the others, then empties the finished list.
    /// CollectedQuests is left as it is.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < EmpireQuestUnfinished.Length; i++)
        {
            if (EmpireQuestUnfinished[i] == null) { EmpireQuestUnfinished[i] = new List<EmpireQuest>(); continue; }
            EmpireQuestUnfinished[i].Clear();
        }
        EmpireQuestFinished.Clear();
    }

    /// <summary>
    /// Removes the first quest with this id from the first group that holds it. Returning right
    /// after Remove stops the loop from going on over the changed list. Every slot must be
    /// non-null.
    /// </summary>
    private void RemoveQuestInUnfinished(int questId)
    {
        for (int i = 0; i < EmpireQuestUnfinished.Length; i++)
        {
            List<EmpireQuest> list = EmpireQuestUnfinished[i];
            foreach (EmpireQuest q in list)
            {
                if (q.id == questId)
                {
                    list.Remove(q);
                    return;
                }
            }
        }
    }

    //接受，完成，收取都是调用这个函数
    public void UpdateEmpireQuest(S2CMissionInfo info)
    {
        // State 1 moves the quest from its unfinished group to the finished list without adding a
        // second copy. State 2 removes it from both lists and appends it to CollectedQuests. Any
        // other state changes nothing except the re-sort at the end.
        if (info.state == 1)
        {
            bool isExisted = false;
            foreach (EmpireQuest q in EmpireQuestFinished)
            {//是否已经结束
                if (q.id == info.id)
                {
                    isExisted = true;
                    break;
                }
            }
            if (isExisted == false)
            {
                EmpireQuest quest = new EmpireQuest();
                quest.id = info.id;
                quest.state = (EmpireQuestState)info.state;
                EmpireQuestFinished.Add(quest);
            }
            RemoveQuestInUnfinished(info.id);

	        //视线引导用
	        if(info.id == 20010101 && UIGuideMgr.gettype() && UIGuideMgr.Instance.GuideId==9)
	        {
	            Game.FreshmanGuideMgr.EndGuide(UIGuideMgr.Instance.GuideId);
	        }

            //新手引导用
            Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.FINISH_QUEST, 0);
            // After a quest finishes, the guide is checked for both the finish and the accept
            // triggers.
            Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.ACCEPT_QUEST, 0);
        }
        else if (info.state == 2)
        {
            foreach (EmpireQuest q in EmpireQuestFinished)
            {//是否已经结束
                if (q.id == info.id)
                {
                    EmpireQuestFinished.Remove(q);
                    break;
                }
            }
            RemoveQuestInUnfinished(info.id);

            EmpireQuest quest = new EmpireQuest();
            quest.id = info.id;
            quest.state = (EmpireQuestState)info.state;
            CollectedQuests.Add(quest);
            //新手引导用
            Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.Get_Quest, 0);
        }
        // Keeps the finished list in Sort order, which GetTheLatestUncollectedQuestID relies on to
        // pick the earliest finished quest.
        EmpireQuestFinished.Sort(SortByOrder);
    }

    /// <summary>
    /// Orders quests by the table's Sort, ascending. When either id has no row, the pair compares
    /// as equal.
    /// </summary>
    public static int SortByOrder(EmpireQuest a, EmpireQuest b)
    {
        ExlRow rowA = ExlDataMgr.EmpireQuest.GetRowById(a.id);
        ExlRow rowB = ExlDataMgr.EmpireQuest.GetRowById(b.id);

        if (rowA != null && rowB != null)
        {
            int orderA = (int)rowA.GetRowField(ExlField_EmpireQuest.Sort);
            int orderB = (int)rowB.GetRowField(ExlField_EmpireQuest.Sort);
            if (orderA > orderB)
            {
                return 1;
            }

            if (orderA < orderB)
            {
                return -1;
            }
        }

        return 0;
    }

    /// <summary>
    /// 海盗来袭征兵解锁判断
    /// </summary>
    /// <returns></returns>
    public bool IfUnlockFindPirateBtn()
    {
        // Returns true when quest 26068 is the current recommendation or is absent from the group
        // at index 3. Returns false while it is still in that group without being recommended.
        // That slot must be non-null.
        if (GetRecommonedQuestId() == 26068)
        {
            return true;
        }

        for (int i = 0; i < EmpireQuestUnfinished[3].Count; i++)
        {
            if (EmpireQuestUnfinished[3][i].id == 26068)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// True whenever the id is in no unfinished group, so ids missing from the table also count as
    /// finished. Null slots are skipped.
    /// </summary>
    public bool IfFinishQuestById(int id)
    {
        for (int i = 0; i < EmpireQuestUnfinished.Length; i++)
        {
            if (EmpireQuestUnfinished[i] == null)
            {
                continue;
            }
            for (int j = 0; j < EmpireQuestUnfinished[i].Count; j++)
            {
                if (EmpireQuestUnfinished[i][j].id == id)
                {
                    return false;
                }
            }
        }
        return true;
    }
    #endregion
}
