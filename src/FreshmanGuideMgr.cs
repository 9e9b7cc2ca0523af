/*
 * Decides when to start newcomer guides and tracks which guides are finished. Game events call
 * judge with a trigger type. judge rejects or queues the trigger, then runs the matching checker.
 * Each checker scans the Guide table for rows of that type, tests the row's own parameters, then
 * calls TouchCondition. TouchCondition tests the row's shared condition, and ifHappend starts the
 * guide through UIGuideMgr when that guide is not yet over. Finished guides live in _GuidedList,
 * which the server fills through InitGuide and AddGuide or SkipAllGuide append to. EndGuide closes
 * a running guide, records it and judges the same trigger type again.
 */
using UnityEngine;
using System.Collections;
using net_pb;
using System.Collections.Generic;

public class FreshmanGuideMgr
{
	private GameObject GuideMM;

	private GameObject Finger;

	/// <summary>
	/// The trigger type that last started a guide; EndGuide re-judges it so another row of the same
	/// type can follow.
	/// </summary>
	public GuideTouchTypeEnum Nexttype;

	/// <summary>
	/// Trigger types that arrived while another type was active or a guide was showing, stored as
	/// ints and replayed first-in first-out.
	/// </summary>
	private Queue<int> TouchTypeList = new Queue<int>();

	/// <summary>
	/// judge does nothing until this is set to true, and triggers that arrive before then are
	/// dropped, not queued.
	/// </summary>
	public bool EnteredGameScene = false;

    /// <summary>
    /// Type currently being handled, as an int; 0 means none. Any other type is queued while it is
    /// non-zero.
    /// </summary>
    private int currNexttype = 0;

    /// <summary>
    /// Stored by StrongHoldLevelUp and read by pushOutLevelup; a level of 0 means no reward is
    /// pending.
    /// </summary>
    private int StrongHoldId = 0;

    private int StrongHoldLevel = 0;

    /// <summary>
    /// Guide ID last passed to ifHappend, handed on to UIGuideMgr.judgeType.
    /// </summary>
    private int GuideID;

    /// <summary>
    /// One entry per recorded guide: key is the guide ID, value is the step reached. A guide counts
    /// as over when the value equals getLastGuideDetail(key).
    /// </summary>
    private List<PBIntKeyValue> _GuidedList = new List<PBIntKeyValue>();
    /// <summary>
    /// Trained counts by key, read by TouchCondition case 2: the key is matched to
    /// TouchConditionParam_1 and the value is compared with TouchConditionParam_2.
    /// </summary>
    private List<PBIntKeyValue> Trainedlist = new List<PBIntKeyValue>();

    public List<PBIntKeyValue> GuidedList
	{
		get
		{
			return _GuidedList;
		}
		set
		{
			_GuidedList = value;
		}
	}

    /// <summary>
    /// Keeps the same list object as info.entry, so later TroopTrained calls also change
    /// info.entry.
    /// </summary>
    public void InitTrained(PBIntMap info)
    {
        Trainedlist = info.entry;
    }

	/// <summary>
	/// Overwrites the value of the first entry with the same key, or appends info when no key
	/// matches, so each key keeps at most one entry here.
	/// </summary>
	public void TroopTrained(PBIntKeyValue info)
	{
		foreach(PBIntKeyValue keyvalue in Trainedlist)
		{
			if(keyvalue.key == info.key)
			{
                keyvalue.value = info.value;
                return;
			}
		}

        Trainedlist.Add(info);
    }

	void PushTouchType(GuideTouchTypeEnum type)
	{
		TouchTypeList.Enqueue((int)type);
	}

	/// <summary>
	/// Returns 0 on an empty queue, which judge reads as no pending trigger.
	/// </summary>
	int GetTouchType()
	{
		if(TouchTypeList.Count > 0)
		{
			return TouchTypeList.Dequeue();
		}
		else 
		{
			return 0;
		}
	}

	/// <summary>
	/// Copies the entries into the existing list, so the GuidedList property keeps pointing at the
	/// same object.
	/// </summary>
	public void InitGuide(PBIntMap info)
    {
        if (_GuidedList.Count != 0)
        {
            _GuidedList.Clear();
        }
        _GuidedList.AddRange(info.entry);
	}

	/// <summary>
	/// Records a guide as reached locally and on the server. With the default -1 the stored value
	/// is the guide's last step, so IfGuideOver is true for it from then on. An explicit value is
	/// stored as it is.
	/// </summary>
	public void AddGuide(int id, int value = -1)
	{
		PBIntKeyValue newGuideEntry = new PBIntKeyValue();
		newGuideEntry.key = id;

		PBIntKeyValue guideEntry = new PBIntKeyValue();
		guideEntry.key = id;

		if(value == -1)
		{
			newGuideEntry.value = ExlField_GuideDetail.GetNewGuideID(ExlField_GuideDetail.getLastGuideDetail(id));
			guideEntry.value = ExlField_GuideDetail.getLastGuideDetail(id);
		}
		else
		{
			newGuideEntry.value = value;
            guideEntry.value = value;
		}

        // Appended without looking for an existing key, so one ID can have several entries;
        // ifHappend treats the guide as over if any of them is at the last step.
        _GuidedList.Add(guideEntry);
        
        // The server gets the value as passed, so -1 is sent when the caller used the default.
        GuideLogAndSendMessage(id, value);

	}
    
	/// <summary>
	/// Marks guides as done from the config string of entry 105, read as ';'-separated "id=step"
	/// pairs. For example, "3=12;5=40" appends (3,12) and (5,40). Nothing is sent to the server.
	/// </summary>
	public void SkipAllGuide()
	{
        string guids = ExlField_GameConfig.GetArg1(105);
        string[] guidids =  guids.Split(';');
        for (int i = 0;i < guidids.Length;++i)
        {
            string[] param = guidids[i].Split('=');
            // Pieces that do not split into exactly two parts, such as an empty piece after a
            // trailing ';', are skipped; a non-numeric part makes int.Parse throw.
            if(param.Length == 2)
            {
                PBIntKeyValue value = new PBIntKeyValue();
                value.key = int.Parse(param[0]);
                value.value  = int.Parse(param[1]);
                _GuidedList.Add(value);
            }
        }
    }

    public void GuideLogAndSendMessage(int id, int value = -1)
    {
        GameSendMsg.C2SAddNewGuide(id, value);
    }

    /// <summary>
    /// Entry point for every trigger. GotoType is used only by Goto_QUEST rows. A checker that
    /// returns true has already started a guide through ifHappend.
    /// </summary>
    public void judge(GuideTouchTypeEnum type, int GotoType = 0)
	{

        if(!EnteredGameScene)
        {
            return;
        }
		// Triggers rejected by this check or the scene check are dropped, not queued.
		if(GamePlayerConfig.Guide != 1)
		{
			return;
		}

        if(!Singleton<Game>.Instance.IsCityScene)
        {
            return;
        }

		// While one type is active, a different type waits in the queue; the active type itself
		// passes, which lets EndGuide re-judge Nexttype.
		if(currNexttype > 0 && currNexttype != (int)type)
		{
            PushTouchType(type);
            return;
		}

        // A guide is already showing, so the trigger is queued for later.
        if (UIGuideMgr.gettype())
        {
            GameDebug.Log("引导中 没有触发"+ type);
            PushTouchType(type);
            return;
        }

		bool needNext = false;

		switch(type)
		{
		case GuideTouchTypeEnum.ENTER_HALL:
            needNext = EnterHall(type);
			break;
		case GuideTouchTypeEnum.IS_BUILDING:
            needNext = IsBUilding(type);
			break;
		case GuideTouchTypeEnum.IS_UPGRADING:
            needNext = IsUpgrade(type);
			break;
		case GuideTouchTypeEnum.REMOVE_BUILDING:
            needNext = RemoveBuild(type);
			break;
		case GuideTouchTypeEnum.AFTER_GRADE:
            needNext = AfterGrade(type);
			break;
		case GuideTouchTypeEnum.ACCEPT_QUEST:
            needNext = AcceptQuest(type);
			break;
		case GuideTouchTypeEnum.FINISH_QUEST:
            needNext = FinishQuest(type);
			break;
		case GuideTouchTypeEnum.FINISH_TRAIN:
            needNext = FinishTrain(type);
			break;
		case GuideTouchTypeEnum.JOINED_ALLIANCE:
            needNext = JoinAlliance(type);
			break;
		case GuideTouchTypeEnum.VIP_Level:
            needNext = VIPLevel(type);
			break;
		case GuideTouchTypeEnum.Special:
            needNext = Special(type);
			break;
		case GuideTouchTypeEnum.Fix:
            needNext = Fix(type);
			break;
		case GuideTouchTypeEnum.BattleTip:
            needNext = JodgeBattle(type);
			break;
		case GuideTouchTypeEnum.GoToCVP:
            needNext = JodgeGoToCVP(type);
			break;
		case GuideTouchTypeEnum.Get_Quest:
            needNext = GetQuest(type);
			break;
		case GuideTouchTypeEnum.Goto_QUEST:
            needNext = GoToQuest(type,GotoType);
			break;
		case GuideTouchTypeEnum.Over_QUEST:
            needNext = FinishGotoQuest(type);
            break;
        case GuideTouchTypeEnum.Section_Open:
            needNext = SectionOpen(type);
            break;
        case GuideTouchTypeEnum.Section_Close:
            needNext = SectionClose(type);
            break;
        case GuideTouchTypeEnum.PVE_Message:
            needNext = PVETouch_Message(type);
            break;
        default:
			break;
		}

		// On success the type becomes active and blocks other types. On failure the next queued
		// type is judged instead.
		if(needNext)
		{
            Nexttype = type;
            currNexttype = (int)Nexttype;
		}
		else 
		{
            //获取下一个引导的type
            currNexttype = GetTouchType();
            if(currNexttype == 0)
            {
                return;
            }
            // Recurses until a queued type starts a guide or the queue is empty. Queued types are
            // judged with GotoType 0.
            judge((GuideTouchTypeEnum)currNexttype);
		}
	}

	/// <summary>
	/// True for the first row of this type whose TouchCondition passes; rows after it are not
	/// tried.
	/// </summary>
	bool EnterHall(GuideTouchTypeEnum type)
	{
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Guide.GetRowByIndex(i);
            if (row != null
                && (int)row.GetRowField(ExlField_Guide.TouchType) == (int)type
                && TouchCondition(row))
            {
                return true;
            }
        }
        return false;
	}

    /// <summary>
    /// Always false, so judge moves on to the queue.
    /// </summary>
    bool IsBUilding(GuideTouchTypeEnum type)
    {
        return false;
    }

	/// <summary>
	/// A row matches when the building of type TouchParam_1 exists, is at level TouchParam_2 and
	/// has state 3. A type-1 time queue whose second arg is "1" must also exist. Rows whose
	/// building is missing are skipped.
	/// </summary>
	bool IsUpgrade(GuideTouchTypeEnum type)
	{
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Guide.GetRowByIndex(i);
            if (row != null
              && (int)row.GetRowField(ExlField_Guide.TouchType) == (int)type)
            {
                CityBuildingMgr building = CityMainManager.Instance.GetBuildingInfoByType((BuildingType)int.Parse(row.GetRowField(ExlField_Guide.TouchParam_1).ToString()));
                if(building == null)
                {
                    continue;
                }
                if ((int)row.GetRowField(ExlField_Guide.TouchParam_2) == building.BuildingInfo.level
                    && building.BuildingInfo.state == 3)
                {
                    // TouchCondition runs once for each matching queue entry until one passes, so
                    // the same row can be tested more than once.
                    for (int qt = 0; qt < Game.QueTimeMgr.QueueTimeList.Count; qt++)
                    {
                        if (Game.QueTimeMgr.QueueTimeList[qt].type == 1
                            && Game.QueTimeMgr.QueueTimeList[qt].args.values.Count >= 2
                            &&  Game.QueTimeMgr.QueueTimeList[qt].args.values[1] == "1")
                        {
                            //判断触发条件
                            if (TouchCondition(row))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
	}

	/// <summary>
	/// Always false, so judge moves on to the queue.
	/// </summary>
	bool RemoveBuild(GuideTouchTypeEnum type)
	{
        return false;
    }

	/// <summary>
	/// Matches when the current level of building type TouchParam_1 equals TouchParam_2; for
	/// example, param 1 = 2 and param 2 = 3 fires while that building is at level 3.
	/// </summary>
	bool AfterGrade(GuideTouchTypeEnum type)
	{
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Guide.GetRowByIndex(i);
            if (row != null
                && (int)row.GetRowField(ExlField_Guide.TouchType) == (int)type
                && (int)row.GetRowField(ExlField_Guide.TouchParam_2) == Game.CityMgr.BuildLevel((BuildingType)int.Parse(row.GetRowField(ExlField_Guide.TouchParam_1).ToString())))
            {
                //判断触发条件
                if (TouchCondition(row))
                {
                    return true;
                }
            }
        }
        return false;
	}

	/// <summary>
	/// The recommended quest ID is read once, and only rows whose TouchParam_1 equals it are
	/// tested.
	/// </summary>
	bool AcceptQuest(GuideTouchTypeEnum type)
	{
        int QuestId = Game.QuestMgr.GetRecommonedQuestId();
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Guide.GetRowByIndex(i);
            if (row != null
                && (int)row.GetRowField(ExlField_Guide.TouchType) == (int)type
                && int.Parse(row.GetRowField(ExlField_Guide.TouchParam_1).ToString()) == QuestId)
            {
                //判断触发条件
                if (TouchCondition(row))
                {
                    return true;
                }
            }
        }
        return false;
	}

	/// <summary>
	/// TouchParam_1 is a '|'-separated list of quest IDs. With "101|102", a finished quest 101 or
	/// 102 in EmpireQuestFinished lets the row's condition run. A non-numeric piece makes int.Parse
	/// throw.
	/// </summary>
	bool FinishQuest(GuideTouchTypeEnum type)
	{
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Guide.GetRowByIndex(i);
            if (row != null
                && (int)row.GetRowField(ExlField_Guide.TouchType) == (int)type)
            {
                string ccc = row.GetRowField(ExlField_Guide.TouchParam_1).ToString();
                string[] ss = ccc.Split('|');
                int id = 0;
                for (int j = 0; j < ss.Length; j++)
                {
                    id = int.Parse(ss[j]);
                    foreach (EmpireQuest quest in Game.QuestMgr.EmpireQuestFinished)
                    {
                        if (quest.id == id && quest.state == EmpireQuestState.Finished)
                        {
                            //判断触发条件
                            if (TouchCondition(row))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }

        return false;
	}

	/// <summary>
	/// Returns true on the first row of this type whose condition passes, which starts its guide
	/// through ifHappend.
	/// </summary>
	bool FinishTrain(GuideTouchTypeEnum type)
	{
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Guide.GetRowByIndex(i);
            if (row != null
                && (int)row.GetRowField(ExlField_Guide.TouchType) == (int)type
                && TouchCondition(row))
            {
                return true;
            }
        }
        return false;
	}

	/// <summary>
	/// No extra row parameter; the first row of this type whose condition passes wins.
	/// </summary>
	bool JoinAlliance(GuideTouchTypeEnum type)
	{
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Guide.GetRowByIndex(i);
            if (row != null
                && (int)row.GetRowField(ExlField_Guide.TouchType) == (int)type)
            {
                //判断触发条件
                if (TouchCondition(row))
                {
                    return true;
                }
            }
        }
        return false;
	}

	/// <summary>
	/// Fires only at the exact VIP level in TouchParam_1, not at higher levels.
	/// </summary>
	bool VIPLevel(GuideTouchTypeEnum type)
	{
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Guide.GetRowByIndex(i);
            if (row != null
                && (int)row.GetRowField(ExlField_Guide.TouchType) == (int)type)
            {
                int vip = int.Parse(row.GetRowField(ExlField_Guide.TouchParam_1).ToString());
                if (vip == Singleton<Game>.Instance.ClientRoleInfo.vip_level)
                {
                    //判断触发条件
                    if (TouchCondition(row))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
	}

	/// <summary>
	/// Only the first row of this type counts: its TouchCondition result is returned and later rows
	/// are never checked.
	/// </summary>
	bool Special(GuideTouchTypeEnum type)
	{
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Guide.GetRowByIndex(i);
            if (row != null
                && (int)row.GetRowField(ExlField_Guide.TouchType) == (int)type)
            {
                //判断触发条件
                return TouchCondition(row);
            }
        }
        return false;
	}

    /// <summary>
    /// Only the first row of this type counts. It needs at least one wounded unit and at least
    /// TouchParam_1 of them; with param 10, 12 wounded go on to the condition, 5 wounded return
    /// false.
    /// </summary>
    bool Fix(GuideTouchTypeEnum type)
    {
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Guide.GetRowByIndex(i);
            if (row != null
                && (int)row.GetRowField(ExlField_Guide.TouchType) == (int)type)
            {
                if (Game.HospitalMgr.WoundNum > 0
                    && Game.HospitalMgr.WoundNum >= int.Parse(row.GetRowField(ExlField_Guide.TouchParam_1).ToString()))
                {
                    return TouchCondition(row);
                }
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Like Special: only the first row of this type is tested.
    /// </summary>
    public bool JodgeBattle(GuideTouchTypeEnum type)
    {
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Guide.GetRowByIndex(i);
            if (row != null
                && (int)row.GetRowField(ExlField_Guide.TouchType) == (int)type)
            {
                return TouchCondition(row);
            }
        }

        return false;
    }

    /// <summary>
    /// The &amp;&amp; chain short-circuits, so TouchCondition, which can start a guide, runs only
    /// after the alliance, tower point, march and reinforcement checks all pass. A tower point with
    /// x or y at 0 blocks the row.
    /// </summary>
    public bool JodgeGoToCVP(GuideTouchTypeEnum type)
    {
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Guide.GetRowByIndex(i);
            if (row != null
                && (int)row.GetRowField(ExlField_Guide.TouchType) == (int)type)
            {
                if (Game.AlliancesMgr.AllianceState
                    && Game.AlliancesMgr.AllianceInfo != null
                    && Game.AlliancesMgr.AllianceInfo.towerPoint != null
                    && Game.AlliancesMgr.AllianceInfo.towerPoint.x != 0
                    && Game.AlliancesMgr.AllianceInfo.towerPoint.y != 0
                    && Game.MyMarchListMgr.MyBattleMarchInfoList.Count == 0
                    && Game.DockMgr.GetAllReinforcesArmy(0) == 0
                    && TouchCondition(row))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Matches when quest TouchParam_1 is among the collected quests.
    /// </summary>
    public bool GetQuest(GuideTouchTypeEnum type)
    {
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Guide.GetRowByIndex(i);
            if (row != null
                && (int)row.GetRowField(ExlField_Guide.TouchType) == (int)type)
            {
                int id = int.Parse(row.GetRowField(ExlField_Guide.TouchParam_1).ToString());
                for (int j = 0;j < Game.QuestMgr.CollectedQuests.Count;++j)
                {
                    if(id == Game.QuestMgr.CollectedQuests[j].id && TouchCondition(row))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// gotype comes from judge's GotoType and must equal TouchParam_1.
    /// </summary>
    public bool GoToQuest(GuideTouchTypeEnum type, int gotype)
    {
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Guide.GetRowByIndex(i);
            if (row != null
                && (int)row.GetRowField(ExlField_Guide.TouchType) == (int)type)
            {
                int id = int.Parse(row.GetRowField(ExlField_Guide.TouchParam_1).ToString());
                if(id == gotype && TouchCondition(row))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// TouchParam_1 is read as an int field here, not parsed from text. A task with that mission ID
    /// must be in state 1.
    /// </summary>
    bool FinishGotoQuest(GuideTouchTypeEnum type)
    {
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Guide.GetRowByIndex(i);
            if (row != null
                && (int)row.GetRowField(ExlField_Guide.TouchType) == (int)type)
            {
                int id = (int)row.GetRowField(ExlField_Guide.TouchParam_1);
                foreach (S2CEpicMission quest in Game.TaskMgr.TaskList)
                {
                    if (quest.missionId == id && quest.state == 1)
                    {
                        //判断触发条件
                        if (TouchCondition(row))
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Needs SectionTaskBtn.Instance; when it is null no row matches. The current section must
    /// equal TouchParam_1.
    /// </summary>
    bool SectionOpen(GuideTouchTypeEnum type)
    {
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Guide.GetRowByIndex(i);
            if (row != null
                && (int)row.GetRowField(ExlField_Guide.TouchType) == (int)type
                && SectionTaskBtn.Instance != null
                && SectionTaskBtn.Instance.GetThisSectionByID() == int.Parse(row.GetRowField(ExlField_Guide.TouchParam_1).ToString()))
            {
                //判断触发条件
                if (TouchCondition(row))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same test as SectionOpen; only the trigger type differs.
    /// </summary>
    bool SectionClose(GuideTouchTypeEnum type)
    {
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Guide.GetRowByIndex(i);
            if (row != null
                && (int)row.GetRowField(ExlField_Guide.TouchType) == (int)type
                && SectionTaskBtn.Instance != null
                && SectionTaskBtn.Instance.GetThisSectionByID() == int.Parse(row.GetRowField(ExlField_Guide.TouchParam_1).ToString()))
            {
                //判断触发条件
                if (TouchCondition(row))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Chapter TouchParam_1 must be unlocked, and order TouchParam_2 in it must pass both the
    /// GetOrderIdUnPass and GetOrderIdLock tests before the condition runs.
    /// </summary>
    bool PVETouch_Message(GuideTouchTypeEnum type)
    {
        for (int i = 0; i < ExlDataMgr.Guide.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Guide.GetRowByIndex(i);
            if (row != null
                && (int)row.GetRowField(ExlField_Guide.TouchType) == (int)type
                && Game.PveMgr != null
                && Game.PveMgr.GetChapterState(int.Parse(row.GetRowField(ExlField_Guide.TouchParam_1).ToString())) == PveChapterState.UnLock
                && Game.PveMgr.GetOrderIdUnPass(int.Parse(row.GetRowField(ExlField_Guide.TouchParam_1).ToString()), int.Parse(row.GetRowField(ExlField_Guide.TouchParam_2).ToString())) == true
                && Game.PveMgr.GetOrderIdLock(int.Parse(row.GetRowField(ExlField_Guide.TouchParam_1).ToString()), int.Parse(row.GetRowField(ExlField_Guide.TouchParam_2).ToString())) == true)
            {
                //判断触发条件
                if (TouchCondition(row))
                {
                    return true;
                }
            }
        }
        return false;
    }

	/// <summary>
	/// Tests the row's TouchCondition code with TouchConditionParam_1 and TouchConditionParam_2.
	/// Every passing branch ends in ifHappend, so a true result means the guide was started. An
	/// unknown code has no extra test.
	/// </summary>
	bool TouchCondition(ExlRow line)
	{

        switch ((int)line.GetRowField(ExlField_Guide.TouchCondition))
        {
            // Passes when the building level equals param 2, or when param 2 is -1 and the
            // building has any non-zero level. For example, with param 2 = -1 and level 3, the
            // guide is triggered.
            case 1:
                if ((int)line.GetRowField(ExlField_Guide.TouchConditionParam_2) == 
                    Game.CityMgr.BuildLevel((BuildingType)(int)line.GetRowField(ExlField_Guide.TouchConditionParam_1)))
                {
                    return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                }
                else if ((int)line.GetRowField(ExlField_Guide.TouchConditionParam_2) == -1
                    && Game.CityMgr.BuildLevel((BuildingType)(int)line.GetRowField(ExlField_Guide.TouchConditionParam_1)) != 0)
                {
                    return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                }
                return false;
            case 2:
                // With param 1 = -1, the guide triggers when the barracks count is below param 2
                // and no type-7 time queue is running; otherwise it falls through to false.
                if ((int)line.GetRowField(ExlField_Guide.TouchConditionParam_1) == -1)
                {
                    if(Game.BarrackMgr.BarracksNum < (int)line.GetRowField(ExlField_Guide.TouchConditionParam_2))
                    {
                        foreach (PBQueueTimeInfo qt in Game.QueTimeMgr.QueueTimeList)
                        {
                            if (qt.type == 7)
                            {
                                return false;
                            }
                        }

                        return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                    }
                }
                else
                {
                    // Looks up the trained count keyed by param 1. With param 2 = 100, a count of
                    // 40 passes unless a type-7 queue runs, and a count of 100 fails.
                    foreach(PBIntKeyValue keyvalue in Trainedlist)
                    {
                        if(keyvalue.key == (int)line.GetRowField(ExlField_Guide.TouchConditionParam_1))
                        {
                            if(keyvalue.value < (int)line.GetRowField(ExlField_Guide.TouchConditionParam_2))
                            {
                                foreach (PBQueueTimeInfo qt in Game.QueTimeMgr.QueueTimeList)
                                {
                                    if (qt.type == 7)
                                    {
                                        return false;
                                    }
                                }

                                return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    // No entry for param 1 triggers the guide without the type-7 queue check.
                    return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                }
                
                return false;
            case 3: // 判断时间队列
                // Param 1 = -1 passes when any time queue exists. Otherwise the first queue whose
                // type equals param 1 decides.
                if ((int)line.GetRowField(ExlField_Guide.TouchConditionParam_1) == -1)
                {
                    if (Game.QueTimeMgr.QueueTimeList != null 
                        && Game.QueTimeMgr.QueueTimeList.Count > 0)
                    {
                        return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                    }
                }
                else
                {
                    foreach (PBQueueTimeInfo qt in Game.QueTimeMgr.QueueTimeList)
                    {
                        if (qt.type == (int)line.GetRowField(ExlField_Guide.TouchConditionParam_1))
                        {
                            // This reads args index 2 only when a type-1 queue has at least three
                            // args.
                            if (qt.type == 1 && qt.args.values.Count > 2 && qt.args.values[2] == "1")
                            {
                                return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                            }
                            // Both branches call ifHappend, so the queue type match alone decides
                            // the result.
                            return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                        }
                    }
                }
                return false;
            case 4:
                // Passes only while the name has never been changed.
                if (Singleton<Game>.Instance.ClientRoleInfo.change_name_count == 0)
                {
                    return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                }
                return false;
            case 5:
                // Param 1 = -1 needs RoleData[101] to be 0; param 1 = 1 needs alliance state and
                // RoleData[101] to be 1; any other value fails.
                if ((int)line.GetRowField(ExlField_Guide.TouchConditionParam_1) == -1)
                {
                    if (Singleton<Game>.Instance.RoleData[101] == 0)
                    {
                        return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                    }
                }
                else if ((int)line.GetRowField(ExlField_Guide.TouchConditionParam_1) == 1)
                {
                    if (Game.AlliancesMgr.AllianceState
                        && Singleton<Game>.Instance.RoleData[101] == 1)
                    {
                        return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                    }
                }
                return false;
            case 6:
                // Cases 6 to 9 pass on fixed RoleData slots: slot 8 equal to 0, slots 3 and 4
                // summing to 0, slot 28 at most 0, and slot 104 equal to 0.
                if (Singleton<Game>.Instance.RoleData[8] == 0)
                {
                    return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                }
                return false;
            case 7:
                if (Singleton<Game>.Instance.RoleData[3] + Singleton<Game>.Instance.RoleData[4] == 0)
                {
                    return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                }
                return false;
            case 8:
                if (Singleton<Game>.Instance.RoleData[28] <= 0)
                {
                    return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                }
                return false;
            case 9:
                if (Singleton<Game>.Instance.RoleData[104] == 0)
                {
                    return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                }
                return false;
            case 10:
                // Passes only with no academy skills and no type-2 time queue.
                if (Game.AcademyMgr.AcademySkillList.Count > 0)
                {
                    return false;
                }
                else
                {
                    foreach (PBQueueTimeInfo qt in Game.QueTimeMgr.QueueTimeList)
                    {
                        if (qt.type == 2)
                        {
                            return false;
                        }
                    }
                }
                return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
            case 11:

			    // Passes if any carrier has formationId at or below 0; an empty carrier list
			    // fails.
			    foreach (S2CAirCraftCarrier cvdata in Game.CVMgr.CVInfoList)
			    {
                    if(cvdata.formationId <= 0)
                    {
                        return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                    }
			    }

                return false;
            case 12:
                // Param 1 = -1 is the reverse of case 3: it passes only when the queue list is
                // null or empty.
                if ((int)line.GetRowField(ExlField_Guide.TouchConditionParam_1) == -1)
                {
                    if (Game.QueTimeMgr.QueueTimeList != null
                        && Game.QueTimeMgr.QueueTimeList.Count > 0)
                    {
                        return false;
                    }
                    return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                }
                else
                {
                    // Any queue of type param 1 with more than one second left blocks the guide.
                    // For example, endTime 1005 with server time 1000 s gives 5 and returns false.
                    foreach (PBQueueTimeInfo qt in Game.QueTimeMgr.QueueTimeList)
                    {
                        if (qt.type == (int)line.GetRowField(ExlField_Guide.TouchConditionParam_1))
                        {
                            float left = qt.endTime - Game.GetServerTimeMilliseconds() / 1000;
                            GameDebug.Log("时间队列剩余时间：" +  left);
                            if (left > 1f)
                            {
                                return false;
                            }
                        }
                    }

                    // Param 1 = 9 is decided here alone: plane opt must be 0, air chips must
                    // exist, guide 24 must not be over and the carriers must have no aircraft, or
                    // the result is false.
                    if ((int)line.GetRowField(ExlField_Guide.TouchConditionParam_1) == 9
                        && Singleton<Game>.Instance.ClientRoleInfo.planeInfo.opt == 0 
                        && Game.AirPlaneMgr.AirChipList.Count > 0
                        && !Game.FreshmanGuideMgr.ifHappendByID(24)
                        && Game.CVMgr.NoAirInAC()
                        )
                    {
                        return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                    }
                    else if ((int)line.GetRowField(ExlField_Guide.TouchConditionParam_1) == 9)
                    {
                        return false;
                    }

                    // Guide row 5 also needs CVBase at level 1 and every type-1 building in state
                    // 1.
                    if ((int)line.GetRowField(ExlField_Guide.ID) == 5)
                    {
                        if (Game.CityMgr.BuildLevel(BuildingType.CVBase) != 1)
                        {
                            return false;
                        }

                        foreach(S2CBuildingInfo info in Game.CityMgr.MainCityInfo.building_info)
                        {
                            if (info.type == 1 
                                && info.state != 1)
                            {
                                return false;
                            }
                        }

                        return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                    }

                    return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                }
                return false;
            case 13:
                // Passes when alert formation 0 is at home and the pirate quest is not finished.
                if (Game.DockMgr.IfAlertFormationAtHome(0) && !Game.QuestMgr.GetFinnishedForPirate())
                {
                    return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                }
                return false;
            case 14:
                // Needs planes, no aircraft on the first carrier, an unlocked aircraft factory and
                // the first formation at home.
                if (Game.AirPlaneMgr.AirPlaneList.Count > 0
                    && Game.CVMgr.NoAirInFristAC()
                    && Game.CityMgr.IfUnlock(BuildingType.AircraftFactory)
                    && Game.DockMgr.IsFristFormationAthome())
                {
                    return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                }
                return false;
            case 15:
                // Passes only with exactly one carrier.
                if (Game.CVMgr.CVInfoList.Count == 1)
                {
                    return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                }
                return false;
            case 16:
                // Passes while building type param 1 is still locked.
                if (!Game.CityMgr.IfUnlock((BuildingType)(int)line.GetRowField(ExlField_Guide.TouchConditionParam_1)))
                {
                    return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                }
                return false;
            case 17:
                // A type-1 queue with more than two args whose second arg is "1" blocks the guide.
                foreach (PBQueueTimeInfo qt in Game.QueTimeMgr.QueueTimeList)
                {
                        //正在建造建筑
                    if (qt.type == 1 && qt.args.values.Count > 2 && qt.args.values[1] == "1")
                    {
                        return false;
                    }
                }
                bool IsDoning = false;
                int ID = (int)line.GetRowField(ExlField_Guide.TouchConditionParam_1);
                // Then quest param 1 must be among the unfinished empire quests in group 0; an
                // empty group fails.
                if (!Game.QuestMgr.EmpireQuestUnfinished[0].Count.Equals(0))
                {
                    foreach (EmpireQuest quest in Game.QuestMgr.EmpireQuestUnfinished[0])
                    {
                        if (quest.id == ID)
                        {
                            IsDoning = true;
                        }
                    }
                }
                if (IsDoning)
                {
                    return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                }
                return false;
            case 18:
                // Any type-1 queue blocks. Otherwise Dock level 1 and no battle tips are needed.
                foreach (PBQueueTimeInfo qt in Game.QueTimeMgr.QueueTimeList)
                {
                    //正在建造建筑
                    if (qt.type == 1)
                    {
                        return false;
                    }
                }
                if (Game.CityMgr.BuildLevel(BuildingType.Dock) == 1 &&
                    WorldUIMain.Instance.HaveNoBattleTips())
                {
                    return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                }
                return false;
            case 19:
                // Building level param 2 must match. A running type-2 queue reports the guide ID
                // to the server with value -1 and returns false; _GuidedList is not updated here,
                // so the guide is not over locally.
                if ((int)line.GetRowField(ExlField_Guide.TouchConditionParam_2) == Game.CityMgr.BuildLevel((BuildingType)(int)line.GetRowField(ExlField_Guide.TouchConditionParam_1)))
                {
                    foreach (PBQueueTimeInfo info in Game.QueTimeMgr.QueueTimeList)
                    {
                        if (info.type == 2)
                        {
                            Game.FreshmanGuideMgr.GuideLogAndSendMessage((int)line.GetRowField(ExlField_Guide.ID));
                            return false;
                        }
                    }
                    return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                }
                return false;
            case 20:
                // Passes when the second formation is at home.
                if (Game.DockMgr.IsSecondFormationAthome())
                {
                    return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
                }
                return false;
            default:
                return ifHappend((int)line.GetRowField(ExlField_Guide.ID));
        }
	}

	/// <summary>
	/// Starts guide id unless it is already over, and returns whether it started. Without a
	/// UIGuideMgr instance nothing can show, so it returns false before GuideID is changed.
	/// </summary>
	bool ifHappend(int id)
	{
        if(UIGuideMgr.Instance == null)
        {
            return false;
        }
        GuideID = id;
        // Guide 37 is blocked by guide 34 being over, not by its own entry.
        if (id == 37)
        {
            foreach (PBIntKeyValue info in _GuidedList)
            {
                if (info.key == 34
                    && IfGuideOver(info))
                {
                    return false;
                }
            }

            UIGuideMgr.Instance.judgeType(GuideID);
            return true;
        }
        else
        {
            foreach (PBIntKeyValue info in _GuidedList)
            {
                if (info.key == id
                    && IfGuideOver(info))
                {
                    return false;
                }
            }
            UIGuideMgr.Instance.judgeType(GuideID);
            return true;
        }
	}

	/// <summary>
	/// Public check of whether guide id has reached its last step, using the same test as
	/// IfGuideOver.
	/// </summary>
	public bool ifHappendByID(int id)
	{
        foreach (PBIntKeyValue info in _GuidedList)
        {
            if (info.key == id
                && info.value == ExlField_GuideDetail.getLastGuideDetail(id))
            {
                return true;
            }
        }
        return false;
	}

	/// <summary>
	/// Over means the stored step equals the last step listed for that guide. A stored 1203 against
	/// a last step of 1204 is not over.
	/// </summary>
	bool IfGuideOver(PBIntKeyValue info)
	{
		if(info.value == ExlField_GuideDetail.getLastGuideDetail(info.key))
		{
			return true;
		}

		return false;
	}

    /// <summary>
    /// Stores a pending level-up reward for pushOutLevelup; a later call overwrites an earlier one.
    /// </summary>
    public void StrongHoldLevelUp(int id,int level)
    {
        StrongHoldId = id;
        StrongHoldLevel = level;
    }

    /// <summary>
    /// The level-up reward opens only when a level is stored and no trigger is queued. Otherwise
    /// the popup queue plays instead.
    /// </summary>
    public void pushOutLevelup()
    {
        if (StrongHoldLevel != 0 && TouchTypeList.Count == 0)
        {
            Game.LevelUpRewardManger.OpenRewardPanel(StrongHoldId, StrongHoldLevel);
            // Cleared so the same reward panel opens only once.
            StrongHoldId = 0;
            StrongHoldLevel = 0;
        }
        else
        {
            Game.PopupControlMgr.InitPlay();
        }
    }

    /// <summary>
    /// The GuideID parameter hides the field of the same name. Closes the guide UI and tips, then
    /// records the guide.
    /// </summary>
    public void EndGuide(int GuideID)
    {
        GameDebug.Log("特殊情况结束本次引导");
        GuideTips.CloseGuideTips();
        if (UIGuideMgr.Instance != null)
        {
            UIGuideMgr.Instance.thisline = null;
            UIGuideMgr.Instance.settype(false);
            UIGuideMgr.Instance.Box.SetActive(false);
            UIGuideMgr.Instance.Box2.SetActive(false);
            UIGuideMgr.Instance.CloseFinger();
        }
        // Recorded before the re-judge, so this guide's row now fails IfGuideOver and another row
        // of the same type can start.
        AddGuide(GuideID);
        BackPanel.Close();
        // Nexttype still equals currNexttype, so the queue gate lets this call through.
        Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);
    }
}
