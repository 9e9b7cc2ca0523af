/*
 * Keeps the client's copy of the server's timed queues, answers UI queries about them, and turns
 * their deadlines into server messages, local notifications and a list of building queues close
 * enough to their end to be finished for free. InitQueueTimeList loads the list, QueueTimeUpdate
 * and QueueTimeDelete apply server changes, and Update, run each frame, asks the server to close
 * expired entries and moves near-finished building queues into FinishQueueTimeList. Remaining time
 * is endTime minus server milliseconds divided by 1000, compared with FreeTime.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class QueueTimeMgr {
	/// <summary>
	/// Seconds of RealTime since StartCountDown reset it; Update adds to it whether or not Start is
	/// set.
	/// </summary>
	public float CountDown;
	private bool Start;
	public long ItemTime;

	private PBQueueTimeInfo QueueTimeInfo;
	/// <summary>
	/// Entries are matched by type and index; UpdateQueue appends a replaced entry at the end
	/// without re-sorting.
	/// </summary>
	private List<PBQueueTimeInfo> _QueueTimeList = new List<PBQueueTimeInfo>();

	//是否刚刚完成的标记
	public bool IsJustFinish = false;
	//紧急完成神器的页面列表
	private List<PBQueueTimeInfo> _FinishQueueTimeList = new List<PBQueueTimeInfo>();

	//免费秒数的标记
	private double d_delta                   = 0.0;
	/// <summary>
	/// The default is never compared: each read of FreeTime follows a QueueFreeTime call that loads
	/// the VIP free-time limit.
	/// </summary>
	private int FreeTime                    = 30;//默认为30
	//总时长
	private int AllTime                     = 0;

	public QueueTimeMgr() 
	{

	}

	/// <summary>
	/// Only TIMELIMIT_ITEM updates are taken, read back from Game's RoleData table rather than from
	/// pbdata, and cast to int before being stored.
	/// </summary>
	public void RoleDataUpdateTo(net_pb.PBRoleData pbdata)
	{
		if (pbdata.type == (int)PBRoleDataType.TIMELIMIT_ITEM)
		{
			ItemTime = (int)Singleton<Game>.Instance.RoleData[(int)PBRoleDataType.TIMELIMIT_ITEM];
		}
	}

	public List<PBQueueTimeInfo> QueueTimeList
	{
		get{
			return _QueueTimeList;
		}
		set{
			_QueueTimeList = value;
		}
	}
	public List<PBQueueTimeInfo> FinishQueueTimeList
	{
		get{
			return _FinishQueueTimeList;
		}
		set{
			_FinishQueueTimeList = value;
		}
	}
    /// <summary>
    /// 获取队列剩余时间  如果队列不存在  或队列已结束  则返回0
    /// </summary>
    /// <param name="Type"></param>
    /// <returns></returns>
    public long GetQueueTimeSurplusTimes(QueueTimeType Type)
    {
        foreach (PBQueueTimeInfo item in QueueTimeList)
        {
            if (item.type == (int)Type)
            {
                // Dividing GetServerTimeMilliseconds by 1000 gives seconds here. The result goes negative
                // once the queue has ended, and only a missing queue returns 0.
                return item.endTime - Game.GetServerTimeMilliseconds() / 1000;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// True when any building queue has at most FreeTime seconds left, expired ones included; e.g.
	/// 25 seconds left with FreeTime 30 gives true, 40 seconds gives false.
	/// </summary>
	public bool CheckBuildingQueue()
	{
		if (QueueTimeList.Count <= 0)
		{
			return false;
		}
		bool _have = false;
		for (int i = 0; i < QueueTimeList.Count; i++)
		{
			if (QueueTimeList [i].type == (int)QueueTimeType.QUEUE_BUILDING)
			{
				QueueFreeTime ();
				float _count = QueueTimeList [i].endTime - Game.GetServerTimeMilliseconds () / 1000;
				if (FreeTime >= _count) 
				{
					return true;
				}
			}
		}
		return false;
	}

	public bool CheckHealingQueue()
	{
		if (QueueTimeList.Count <= 0)
		{
			return false;
		}
		bool _have = false;
		for (int i = 0; i < QueueTimeList.Count; i++)
		{
			if (QueueTimeList [i].type == (int)QueueTimeType.QUEUE_HEALING)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// With ags at or below zero the first entry of Type in list order is returned. Above zero only
	/// building entries (matched on args.values[3]) and training entries (matched on
	/// args.values[2]) can match; other types give null.
	/// </summary>
	public PBQueueTimeInfo GetQueueTimeInfo(QueueTimeType Type,int ags = -1)
	{
		foreach (PBQueueTimeInfo item in QueueTimeList)
		{
			if(ags > 0)
			{
				if(item.type == (int)QueueTimeType.QUEUE_BUILDING)
				{
					if(item.type == (int)Type && ags == int.Parse(item.args.values[3])) 
					{
						return item;
					}
				}else if(item.type == (int)QueueTimeType.QUEUE_TRAINING)
				{
					if(item.type == (int)Type && ags == int.Parse(item.args.values[2])) 
					{
						return item;
					}
				}
			}else if (item.type == (int)Type) 
			{
				return item;
			}
		}
		return null;
	}

	public List<PBQueueTimeInfo> GetBuildingTimeInfo(QueueTimeType Type)
	{
		List<PBQueueTimeInfo> _list = new List<PBQueueTimeInfo> ();
		foreach (PBQueueTimeInfo item in QueueTimeList) {
			if (item.type == (int)Type) {
				_list.Add (item);
			}
			
		}
		return _list;
	}

	public bool HaveBuildingQueue()
	{
		for (int i = 0; i < QueueTimeList.Count; i++)
		{
			if (QueueTimeList[i].type == (int)QueueTimeType.QUEUE_BUILDING) 
			{
				return true;
			}
		}
		return false;
	}
	public bool HaveBuildingQueueForDockOrRadar()
	{
		for (int i = 0; i < QueueTimeList.Count; i++) 
		{
			if (QueueTimeList[i].type == (int)QueueTimeType.QUEUE_BUILDING) 
			{
				int BUid=int.Parse (QueueTimeList[i].args.values[1]);
				if (BUid == (int)BuildingType.AirBase || BUid == (int)BuildingType.RadarStation) 
				{
					return true;
					                                         
				}
			}
		}
		return false;
	}

	/// <summary>
	/// From here on the manager holds the caller's list object itself. Old building notifications
	/// are cleared before CheckIfPush schedules new ones.
	/// </summary>
	public void InitQueueTimeList(List<PBQueueTimeInfo> info)
	{
		QueueTimeList = new List<PBQueueTimeInfo>();
		QueueTimeList = info;
		QueueTimeListSort ();
		RemoveAllPushData ();
		CheckIfOpenLocalPush();

		QueueTimeList.ForEach((item) => 
		{
			CheckIfPush(item);
		});
	}

	/// <summary>
	/// CheckIsExists runs first so a near-finished building entry is put into FinishQueueTimeList
	/// before the list changes. A known type and index replaces the old object and skips
	/// Game.ShipFactory; a new entry is appended, re-sorted, and both Game calls are made.
	/// </summary>
	public void QueueTimeUpdate(PBQueueTimeInfo ays)
	{
		CheckIsExists (ays);

		foreach (PBQueueTimeInfo item in QueueTimeList)
		{
			if (item.type == ays.type && item.index == ays.index) 
			{							
				QueueTimeInfo = item;
				UpdateQueue (ays);
                QueueTimeList.ForEach((item1) =>
                {
                    CheckIfPush(item1);
                });
                // Returning here is required: UpdateQueue changed QueueTimeList, so advancing the
                // foreach would throw.
                return;
            }
            
        }

		//在缓存的列表中找不到该提示  添加该提示到缓存池
		QueueTimeList.Add(ays);
		QueueTimeListSort ();
		QueueTimeList.ForEach((item) => 
		{
			CheckIfPush(item);
		});
		Game.S2CQueueTimeUpdate (ays);
		Game.ShipFactory ();
	}
		
	/// <summary>
	/// QueueTimeInfo must hold the old entry before this call; it is the object removed.
	/// </summary>
	void UpdateQueue(PBQueueTimeInfo ays)
	{
		QueueTimeList.Remove (QueueTimeInfo);
		QueueTimeList.Add (ays);
		Game.S2CQueueTimeUpdate (ays);
	}
	/// <summary>
	/// Finish-list entries are matched by type alone, not index. If QueueTimeList is null or empty,
	/// Game.S2CQueueTimeFinish and Game.ShipFactory are skipped; otherwise both run even when no
	/// entry matched.
	/// </summary>
	public void QueueTimeDelete(PBQueueTimeInfo ays)
	{
		//移除临时刷新界面
		if(FinishQueueTimeList.Count > 0)
		{
			for (int i = 0; i < FinishQueueTimeList.Count; i++) {
				if (FinishQueueTimeList [i].type == ays.type) {
					FinishQueueTimeList.RemoveAt (i);
					IsJustFinish = false;
				}
			}
		}

		if (QueueTimeList == null || QueueTimeList.Count <= 0) 
				return;
		foreach (PBQueueTimeInfo item in QueueTimeList)
		{
			if(item.type == ays.type && item.index == ays.index)
			{
				DeleteTime(item);
				if(ays.type == (int)QueueTimeType.QUEUE_BUILDING) 
				{
					Game.S2CQueueTimeFinshInMgr((QueueTimeType)ays.type,ays.index,item);
				}
				else if (ays.type == (int)QueueTimeType.QUEUE_FLY_FACTORY) 
				{
					// Only when args.values[0] is 1 is args.values[1] compared with
					// AirPlaneUI.CB.cancelChipItem, which is reset to 0 on a match.
					if (int.Parse (item.args.values [0]) == 1) {
						if (AirPlaneUI.CB != null && int.Parse (item.args.values [1]) == AirPlaneUI.CB.cancelChipItem) {
							AirPlaneUI.CB.cancelChipItem = 0;
						}
					}
				}
				break;
			}
		}

		Game.S2CQueueTimeFinish((QueueTimeType)ays.type);
		Game.ShipFactory ();
	}
	/// <summary>
	/// args.values[3] of 1 or 2 selects BuildingFinish1 or BuildingFinish2; other values leave
	/// notifications alone.
	/// </summary>
	private void DeleteTime(PBQueueTimeInfo DeleTimeInfo)
	{
		QueueTimeList.Remove(DeleTimeInfo);
		if(DeleTimeInfo.type == (int)QueueTimeType.QUEUE_BUILDING)
		{
			if(int.Parse(DeleTimeInfo.args.values[3]) == 1)
			{
				RemovePushData(LocalPushManager.PushMsgKey.BuildingFinish1);
			}
			if(int.Parse(DeleTimeInfo.args.values[3]) == 2)
			{
				RemovePushData(LocalPushManager.PushMsgKey.BuildingFinish2);
			}
		}
	}

	public void QueueTimeListSort()
	{
		if (QueueTimeList.Count > 0) 
		{
            AllianceSummaryStatsSort _st = new AllianceSummaryStatsSort();
            QueueTimeList.Sort (_st.QueueTimeCompare);//排序
		}
	}

	public float returnCountDowm()
	{
		return CountDown;
	}

	public void StartCountDown()
	{
		this.Start = true;
		CountDown = 0;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update()
	{
		CountDown += RealTime.deltaTime;
		d_delta -= RealTime.deltaTime;
		QueueTimeCuuntDown ();
		SetQueueTimeInfo ();
	}

	/// <summary>
	/// Each building entry within FreeTime of its end is passed to CheckIsExists every frame.
	/// </summary>
	public void SetQueueTimeInfo()
	{ 
		if(QueueTimeList != null && QueueTimeList.Count > 0) 
		{ 
	 		for (int i=0; i<QueueTimeList.Count; i++) 
			{
				if (QueueTimeList[i].type == (int)QueueTimeType.QUEUE_BUILDING) 
				{
					QueueFreeTime ();
					float _count = QueueTimeList[i].endTime - Game.GetServerTimeMilliseconds () / 1000;
					//总时长
					AllTime = QueueTimeList[i].finalTime - QueueTimeList[i].beginTime;

					if (_count <= FreeTime) 
					{						
						CheckIsExists(QueueTimeList[i]);
					}
					_count -= UnityEngine.Time.deltaTime;
				}
			}
		}
			
	}

	void QueueFreeTime()
	{
		FreeTime = Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME);
	}

	/// <summary>
	/// An expired entry stays listed until QueueTimeDelete removes it, so C2SQueueTimeOver is sent
	/// again on each Update meanwhile. Building entries with args send args.values[0], all others
	/// "0".
	/// </summary>
	private void QueueTimeCuuntDown()
	{
		for (int i=0; i<QueueTimeList.Count; i++) 
		{
			if(QueueTimeList[i] != null)
			{
				float _count = QueueTimeList[i].endTime - Game.GetServerTimeMilliseconds () / 1000;
				if (_count <= 0) 
				{
					if(QueueTimeList[i].type == (int)QueueTimeType.QUEUE_BUILDING && QueueTimeList[i].args != null) 
					{
						GameSendMsg.C2SQueueTimeOver (QueueTimeList[i].type, QueueTimeList[i].index, System.DateTime.UtcNow.Ticks, QueueTimeList[i].args.values[0]);
					}
					else
					{
						GameSendMsg.C2SQueueTimeOver (QueueTimeList[i].type, QueueTimeList[i].index, System.DateTime.UtcNow.Ticks,"0");
					}					
				}
			}
		}
	}

	void RemovePushData(LocalPushManager.PushMsgKey key)
	{
		if (LocalPushManager.instance != null)
		{
			LocalPushManager.instance.RemovePushMsg(key);
		}
	}

	void RemoveAllPushData()
	{
		RemovePushData(LocalPushManager.PushMsgKey.BuildingFinish1);
		RemovePushData(LocalPushManager.PushMsgKey.BuildingFinish2);
	}
		
	/// <summary>
	/// Row 164 of the Cue table holds the push switch; a Push field of 0 removes both building
	/// notifications, a missing row removes nothing.
	/// </summary>
	void CheckIfOpenLocalPush()
	{
		ExlRow row = ExlDataMgr.Cue.GetRowById(164);
		if(row != null)
		{
			int _arg = (int)row.GetRowField(ExlField_Cue.Push);
			if(_arg == 0)
			{
				LocalPushManager.instance.RemovePushMsg(LocalPushManager.PushMsgKey.BuildingFinish1);
				LocalPushManager.instance.RemovePushMsg(LocalPushManager.PushMsgKey.BuildingFinish2);
			}
		}
	}

	/// <summary>
	/// Only a building entry with more than FreeTime seconds left is scheduled, at (endTime -
	/// FreeTime) * 1000 milliseconds; e.g. endTime 10000 and FreeTime 30 give 9970000.
	/// </summary>
	void CheckIfPush(PBQueueTimeInfo info)
	{
		ExlRow _pushRow = ExlDataMgr.Cue.GetRowById(164);
		if(_pushRow != null && (int)_pushRow.GetRowField(ExlField_Cue.Push) == 0)
		{
			return;
		}
		bool _isPush = false;
		if(info.type == (int)QueueTimeType.QUEUE_BUILDING)
		{
			QueueFreeTime ();
			float _count = info.endTime - Game.GetServerTimeMilliseconds () / 1000;
			_isPush = _count > FreeTime;
		}
		if(_isPush)
		{
			int _key = 0;
			if(int.Parse(info.args.values[3]) == 1)
			{
				_key = (int)LocalPushManager.PushMsgKey.BuildingFinish1;
				long endTime = info.endTime;
				LocalPushManager.instance.AddPushMsg(_key, (endTime - FreeTime) * 1000, true);
			}else if(int.Parse(info.args.values[3]) == 2)
			{
				_key = (int)LocalPushManager.PushMsgKey.BuildingFinish2;
				long endTime = info.endTime;
				LocalPushManager.instance.AddPushMsg(_key, (endTime - FreeTime) * 1000, true);
			}
		}
	}

	/// <summary>
	/// A matching type and index is overwritten with the new object; otherwise it is appended and
	/// Game.OnFinishTimeUpdateEvt fires, so the event fires once per newly added entry.
	/// </summary>
	void CheckIsExists(PBQueueTimeInfo info)
	{
		if(info.type == (int)QueueTimeType.QUEUE_BUILDING)
		{
			QueueFreeTime ();
			float _count = info.endTime - Game.GetServerTimeMilliseconds () / 1000;
			if(_count <= FreeTime)
			{
				bool _IsBck = false;
				for (int i = 0; i < FinishQueueTimeList.Count; i++) {
					if (FinishQueueTimeList [i].type == info.type && FinishQueueTimeList[i].index == info.index) {
						FinishQueueTimeList[i] = info;
						_IsBck = true;
					}
				}
				if(!_IsBck)
				{
					FinishQueueTimeList.Add (info);
					Game.OnFinishTimeUpdateEvt ();
				}
			}
		}
	}
}
