/*
 * Drives the activity entry buttons and the countdown on the building label. Refresh rebuilds
 * activitys, adding world boss and cross-server entries at once, then Update hands one Event table
 * row to refreshData every second frame. refreshData adds an entry when its hour window, game
 * start days, power range and server range all match. Update also ticks myTime once per delayTime
 * and, with two or more entries, rotates the shown one through typeList every DelayChangeTime
 * seconds. Game events subscribed in Start trigger Refresh; EnterEvent asks for server time, and
 * OpenWindow opens the panel when it arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ActivityEnter : MonoBehaviour {
	public bool IfSendGetTime = false;
	public float DelayChangeTime = 20;
	public ActivityEnterUI CityActivity;
	public ActivityEnterUI WorldActivity;
	CityBuildingText TimeLab;
	/// <summary>
	/// Seconds left on the entry currently shown; Update lowers it by one per delayTime and clamps
	/// it at 0.
	/// </summary>
	double myTime = 0;
	int eventType = 0;
	int eventObjType = 0;
	float nextChangeTime = 0;
	string activityName = string.Empty;
	/// <summary>
	/// Rotation order for Update. refreshData adds an object type here before its rows are checked,
	/// so the list can hold keys absent from activitys, which is why rotation checks ContainsKey.
	/// </summary>
	List<int> typeList = new List<int>();
	long power = 0;
	/// <summary>
	/// EventData rows grouped by their EventType, built once in Start and looked up for each Event
	/// row in refreshData.
	/// </summary>
	Dictionary<int,List<ExlRow>>eventDatas = new Dictionary<int,List<ExlRow>>();
	/// <summary>
	/// Keyed by object type: 100 for the world boss, the CrossServerIcon value, or an Event row's
	/// Object. It stays null until the first Refresh passes its checks.
	/// </summary>
	private Dictionary<int,ActivityEffectData>activitys;
	/// <summary>
	/// Read in Awake from config; refreshData compares prompttime/60 with the minute value.
	/// </summary>
	int prompttime = 0;
	int rowCnt = 0;
	/// <summary>
	/// Position of the row-by-row scan that Refresh restarts and Update advances while
	/// isRefreshData is true.
	/// </summary>
	int eventDataIndex = 0;
	bool isRefreshData = false;
	int index = 0;
	float nextTime = 0;
	int frame = 0;
	float tweenTime = 0;
	float delayTime = 1;
	float refreshTime = 0;
	void OnEnable()
	{
		PowerRefresh ();
		RefrushActivityName ();
	}
	void Awake()
	{
		prompttime =  int.Parse ( ExlField_GameConfig.GetArg1 (39).ToString());
		rowCnt = ExlDataMgr.Event.GetRowCount ();
	}

	void Start () {
		// Each handler added here is removed in OnDestroy; removing a newly built delegate of the
		// same method still matches, since delegate equality compares target and method.
		Game.Instance.UpdateActivity += new Game.OnUpdateActivity (Refresh);
		Game.Instance.ActivityServerTimes += OpenWindow;
		Game.Instance.OnS2CGameStartDaysEvt += Refresh;
		Singleton<Game>.Instance.RoleDataUpdateTo += new Game.OnRoleDataUpdate (PowerRefresh);
		Game.Instance.S2CUpdateWorldBossActivityEve += UpdateWorldBossInfo;
		Game.Instance.S2CAllWorldBossActivityEve += PowerRefresh;

		TimeLab = transform.parent.GetComponentInChildren<CityBuildingText>();

		for (int i = 0; i < ExlDataMgr.EventData.GetRowCount(); i++) {
			ExlRow line = ExlDataMgr.EventData.GetRowByIndex (i);
			int eventtype = (int)line.GetRowField (ExlField_EventData.EventType);
			if (eventDatas.ContainsKey (eventtype)) {
				List<ExlRow> list = eventDatas [eventtype];
				list.Add (line);
			} else {
				List<ExlRow> list = new List<ExlRow>();
				list.Add(line);
				eventDatas.Add(eventtype,list);
			}

		}
		// The buttons stay hidden until Refresh passes the role data check.
		if (CityActivity != null) {
			CityActivity.gameObject.SetActive(false);
		}
		if (WorldActivity != null) {
			WorldActivity.gameObject.SetActive(false);
		}
		Refresh();
	}
	void OnDestroy()
	{
		Game.Instance.UpdateActivity -= new Game.OnUpdateActivity(Refresh);
		Game.Instance.ActivityServerTimes -= OpenWindow;
		Game.Instance.OnS2CGameStartDaysEvt -= Refresh;
		Singleton<Game>.Instance.RoleDataUpdateTo -= new Game.OnRoleDataUpdate (PowerRefresh);
		Game.Instance.S2CUpdateWorldBossActivityEve -= UpdateWorldBossInfo;
		Game.Instance.S2CAllWorldBossActivityEve -= PowerRefresh;
	}
	void RefrushActivityName()
	{
		if (activitys != null && activitys.Count > 0) {
			foreach(var p in activitys)
			{
				p.Value.activityname = ExlDataMgr.GetText(p.Value.textID);
			}
		}
		
	}
	void PowerRefresh()
	{
		if (!gameObject.activeInHierarchy) {
			return;
		}
		Refresh ();
	}
	void UpdateWorldBossInfo(net_pb.PBWorldBoss info)
	{
		if (!gameObject.activeInHierarchy) {
			return;
		}
		Refresh ();
	}
	void Refresh()
	{
		// Inactive objects skip the rebuild; OnEnable calls PowerRefresh, so a rebuild happens
		// when the object is shown again.
		if (!gameObject.activeInHierarchy) {
			return;
		}
		long  branchId = 0;
		if (Game.Instance.RoleData.ContainsKey (32)){
			branchId =  Game.Instance.RoleData [32];
		}
		// Below 5000 nothing is shown or rebuilt, and the buttons keep their previous state.
		if (branchId < 5000)
		{
			return;
		}
		if (CityActivity != null) {
			CityActivity.gameObject.SetActive(true);
			CityActivity.Reposition();
		}
		if (WorldActivity != null) {
			WorldActivity.gameObject.SetActive(true);
		}
		if (typeList.Count > 0) {
			typeList.Clear();
		}


		// A fresh dictionary drops stale entries; refreshTime stamps this moment so boss and
		// cross-server countdowns can later subtract the real time elapsed since the refresh.
		activitys = new Dictionary<int, ActivityEffectData>();
		refreshTime = Time.realtimeSinceStartup;
		int bosstime = Game.WorldBossMgr.HaveStartWorldBoss ();
		if (bosstime > 0) {
			int bbosstype = 100;
			typeList.Add(bbosstype);
			ActivityEffectData temp = new ActivityEffectData();
			temp.activityname = ExlDataMgr.GetText(2000361);
			temp.time = bosstime;
			temp.textID = 2000361;
			temp.eventType = bbosstype;
			activitys.Add(bbosstype, temp);
		}
		//先添加跨服活动的
		if (Game.CrossServerMgr.CrossState == MeleeActivityEnum.Start)
		{
			int id = (int)ActivityEnum.CrossServerIcon;
			typeList.Add(id);
			ActivityEffectData temp = new ActivityEffectData();
			temp.activityname = ExlDataMgr.GetText(2703);
			temp.time = Game.CrossServerMgr.CountDowm;
			temp.textID =2703;
			temp.eventType = id;
			activitys.Add(id, temp);
		}
		// Restarts the spread-out scan: Update passes one row every second frame, so 40 Event rows
		// take about 80 frames.
		eventDataIndex = 0;
		isRefreshData = true;
	}
	void refreshData(ExlRow line)
	{
		if (Game.ActivityMgr == null) {
			return;
		}
		// GetTime(1) is compared with StartHour and OverHour, and GetTime(2) with the prompt
		// threshold.
		int day = Game.ActivityMgr.GetTime (1);
		int minute = Game.ActivityMgr.GetTime (2);
		if (line != null) {
				
				int objectType = (int)line.GetRowField(ExlField_Event.Object);
				// The first entry for an object type wins, so later Event rows with the same
				// Object, or the boss and cross-server keys, are skipped.
				if (activitys.ContainsKey(objectType))
				{
					return;
				}
				int eventType =(int)line.GetRowField(ExlField_Event.EventType);
				int startHour =(int)line.GetRowField(ExlField_Event.StartHour);
				int overHour =(int)line.GetRowField(ExlField_Event.OverHour);
				// The window includes StartHour and excludes OverHour.
				if (day >= startHour && day < overHour && eventDatas.ContainsKey(eventType)) {
					typeList.Add(objectType);
					List<ExlRow> rowList = eventDatas[eventType];
					for (int i =0; i<rowList.Count;i++)
					{
						string[] gamedaysStr = rowList[i].GetRowField(ExlField_EventData.AreaStart).ToString().Split (',');
						string[] powerStr = rowList[i].GetRowField(ExlField_EventData.PowerRange).ToString().Split (',');
						string[] serverInfoStr = rowList[i].GetRowField(ExlField_EventData.ServerID).ToString().Split (',');
						// Only rows whose three fields are each a "low,high" pair are checked; the
						// others are skipped.
						if (gamedaysStr.Length == 2 && powerStr.Length ==2 && serverInfoStr.Length ==2) {
							
							//部落战力
							if(objectType == 3 || objectType == 13)
							{
							   
								power = Game.AlliancesMgr.AllianceInfo.power;
							}
							else
							{
								//个人战力
								power = Game.Instance.GetTotalPower();
						     }	
							// There are four ways to match, with -1 as an open upper bound: both
							// ranges bounded, power open, days open, or both open. For AreaStart
							// "5,-1", PowerRange "1000,-1", 7 start days and power 2000, the last
							// clause holds.
							if ((Game.Instance.GameStartDays >= int.Parse (gamedaysStr [0]) && Game.Instance.GameStartDays <= int.Parse (gamedaysStr [1]) && power >= long.Parse (powerStr [0]) && power <= long.Parse (powerStr [1])) 
							    || (long.Parse (powerStr [1]) == -1 && power >= long.Parse (powerStr [0]) && Game.Instance.GameStartDays >= int.Parse (gamedaysStr [0]) && Game.Instance.GameStartDays <= int.Parse (gamedaysStr [1]))
							    || (int.Parse (gamedaysStr [1]) == -1 && power >= long.Parse (powerStr [0]) && Game.Instance.GameStartDays >= int.Parse (gamedaysStr [0]) && power <= long.Parse (powerStr [1]))
							    || (long.Parse (powerStr [1]) == -1 && int.Parse (gamedaysStr [1]) == -1 && power >= long.Parse (powerStr [0]) && Game.Instance.GameStartDays >= int.Parse (gamedaysStr [0]))) 
							{
								// The current server id must lie in the inclusive ServerID range.
								if (Game.Instance.CurrentServerId >= int.Parse (serverInfoStr [0]) && Game.Instance.CurrentServerId <= int.Parse (serverInfoStr [1])) {
									
									//至少要提前prompttime 这么久 才显示活动提醒
									if (minute < (prompttime/60) && day == startHour)
									{
										continue;
									}
									int textID = 0;
									string activityname = string.Empty;
									// Object types outside these three pairs keep textID 0 and an
									// empty name.
									if(objectType == 1|| objectType == 11)
									{
										activityname =ExlDataMgr.GetText(2704, 1);//"采集活动";
										textID = 2704;
									}
									else if(objectType ==2 || objectType == 12)
									{
										activityname =ExlDataMgr.GetText(2701, 1);//"改名活动";
										textID = 2701;
									}
									else if(objectType ==3 || objectType == 13)
									{
										activityname =ExlDataMgr.GetText(2702, 1);//"攻击活动";
										textID = 2702;
									}

										if (!activitys.ContainsKey(objectType))
										{
											if(objectType ==3 || objectType == 13)
											{
												// The EventData row's own Object must equal the
												// Event row's; otherwise the next row of the group
												// is tried.
												int type = (int)rowList[i].GetRowField(ExlField_EventData.Object);
												if( type != objectType)
													continue;
												
												// Alliance activities are added only while
												// AllianceState is true.
												if(Game.AlliancesMgr.AllianceState)
												{
													ActivityEffectData temp = new ActivityEffectData();
													temp.activityname = activityname;
													// Stored as the end hour in seconds, so OverHour 20
													// gives 72000; Update subtracts GetTime(0) to get
													// what remains.
													temp.time = overHour*60*60;
													temp.textID = textID;
													temp.eventType = eventType;
													activitys.Add(objectType, temp);
												}
											}else
											{
												int type = (int)rowList[i].GetRowField(ExlField_EventData.Object);
												if( type != objectType)
													continue;

												ActivityEffectData temp = new ActivityEffectData();
												temp.activityname = activityname;
												temp.time = overHour*60*60;
												temp.textID = textID;
												temp.eventType = eventType;
												activitys.Add(objectType, temp);
											}
											

											
										}
									
								}
							}
							
						}
					}
					
				}
			
			
		}
	}
	void Update () {
		if (isRefreshData) {

			// Only even frames advance the scan, halving its per-frame cost; once every row has
			// been passed, the flag drops.
			++frame;
			if(frame%2==0)
			{
				if (eventDataIndex < rowCnt)
				{
					refreshData(ExlDataMgr.Event.GetRowByIndex(eventDataIndex));	
					eventDataIndex++;
				}else
				{
					isRefreshData =false;
				}	
			}
			 
		}
		//联盟联赛
		if (Game.LeagueMatchMgr != null && Game.LeagueMatchMgr.GetJoinState()) {
			if (WorldActivity != null && WorldActivity.gameObject.activeSelf)
			{
				WorldActivity.gameObject.SetActive(false);
			}
			return;
		}

		// Runs once per delayTime seconds, lowering myTime and pushing it to the label and to the
		// icon setter that matches eventObjType.
		if (Time.realtimeSinceStartup > nextTime) {
			nextTime = Time.realtimeSinceStartup + delayTime;
			if (myTime >0) {
				myTime--;
				if (myTime <= 0) {
					myTime = 0;
				}
				if (TimeLab != null) {
					TimeLab.InitActivityTime(13 ,activityName, DateTimeExtend.ToSmartTimeFormatString((int)myTime));
				}
				if ((int)ActivityEnum.Boss == eventObjType) {
					if (CityActivity != null) {
						CityActivity.SetBossIcon ();
					}
					if (WorldActivity != null) {
						WorldActivity.SetBossIcon ();
					}
				} else if ((int)ActivityEnum.CrossServerIcon == eventObjType) {
					if (CityActivity != null) {
						CityActivity.SetCrossServerIcon ();
					}
					if (WorldActivity != null) {
						WorldActivity.SetCrossServerIcon ();
					}
				}else {
					if (CityActivity != null) {
						CityActivity.SetActivityIcon (eventObjType, eventType, (int)myTime);
					}
					if (WorldActivity != null) {
						WorldActivity.SetActivityIcon (eventObjType, eventType, (int)myTime);
					}
				}
					
			}
		}
	
		// With no entries, the world button hides and TimeLab's name container shows only if its
		// name text is not empty.
		if (activitys != null && activitys.Count == 0)
		{
			if (TimeLab != null && TimeLab.gameObject.activeSelf)
			{
				TimeLab.NameText.transform.parent.gameObject.SetActive(TimeLab.NameText.text !=string.Empty);
			}
			if (WorldActivity != null && WorldActivity.gameObject.activeSelf)
			{
				WorldActivity.gameObject.SetActive(false);
			}
		}
		else if(activitys != null && activitys.Count == 1)
		{
			foreach(var p in activitys)
			{
				eventObjType = p.Key;
				if ((int)ActivityEnum.Boss == eventObjType || (int)ActivityEnum.CrossServerIcon == eventObjType) {
					// Boss and cross-server times were the remaining seconds at refresh, so the
					// real time elapsed is subtracted: 600 with 30 s passed gives 570. Other
					// entries subtract GetTime(0) from the stored end.
					myTime = p.Value.time - (Time.realtimeSinceStartup - refreshTime);
					eventType = p.Value.eventType;
					activityName = p.Value.activityname;

				}else if (Game.ActivityMgr != null) {
					myTime = p.Value.time-Game.ActivityMgr.GetTime(0);
					eventType = p.Value.eventType;
					activityName = p.Value.activityname;
				}
				break;
			}
			// The label is filled here only while TimeLab is inactive.
			if (TimeLab != null && !TimeLab.gameObject.activeSelf && activityName != string.Empty)
			{
				TimeLab.InitActivityTime(13, activityName, DateTimeExtend.ToSmartTimeFormatString((int)myTime));
			}
		}

		else if(activitys != null && activitys.Count >= 2)
		{
			if (TimeLab != null && !TimeLab.gameObject.activeSelf && activityName != string.Empty)
			{
				TimeLab.InitActivityTime(13, activityName, DateTimeExtend.ToSmartTimeFormatString((int)myTime));
			}
			
			// Every DelayChangeTime seconds the shown entry moves to the next typeList key, and
			// index wraps back to 0 after the last one.
			if (Time.realtimeSinceStartup > nextChangeTime) {
				nextChangeTime = Time.realtimeSinceStartup + DelayChangeTime;
				if (typeList != null && typeList.Count > 0) {
				
					if (index < typeList.Count ) 
					{
						if (activitys.ContainsKey(typeList[index]))
						{
							eventObjType = typeList[index];
							if ((int)ActivityEnum.Boss == eventObjType || (int)ActivityEnum.CrossServerIcon == eventObjType) {
								myTime = activitys[typeList[index]].time - (Time.realtimeSinceStartup - refreshTime);
								eventType = activitys[typeList[index]].eventType;
								activityName = activitys[typeList[index]].activityname;
									
							}else {
								myTime = activitys[typeList[index]].time-Game.ActivityMgr.GetTime(0);
								eventType = activitys[typeList[index]].eventType;
								activityName = activitys[typeList[index]].activityname;
							}
						}
						index ++;
					}else
					{
						index = 0;
						if (activitys.ContainsKey(typeList[index]))
						{
							eventObjType = typeList[index];
							if ((int)ActivityEnum.Boss == eventObjType || (int)ActivityEnum.CrossServerIcon == eventObjType) {
								myTime = activitys[typeList[index]].time - (Time.realtimeSinceStartup - refreshTime);
								eventType = activitys[typeList[index]].eventType;
								activityName = activitys[typeList[index]].activityname;
									
							}else {
								myTime = activitys[typeList[index]].time-Game.ActivityMgr.GetTime(0);
								eventType = activitys[typeList[index]].eventType;
								activityName = activitys[typeList[index]].activityname;
							}
						}
					}
				}
			}
		}

	}
	/// <summary>
	/// Asks for activity server time and shows the loading overlay; the reply arrives through
	/// ActivityServerTimes, which calls OpenWindow.
	/// </summary>
	public void EnterEvent()
	{
		Singleton<Game>.Instance.GetActivityServerTime_bw ();
		LittleLoading.Open (5);
	}
	private void OpenWindow( long times)
	{
		if (!gameObject.activeInHierarchy) {
			return;
		}
		// With IfSendGetTime set, closes the loading overlay opened in EnterEvent and requests
		// cross-server time.
		if (IfSendGetTime) {
			LittleLoading.Close();
			Game.CrossServerMgr.SendGetCorssServerTime();
		}
		
		Game.LeagueMatchMgr.GetNeedRedPoint();
		
		var unittest = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Activity/ActivityNewUI");
		if (unittest == null) {
			return;
		}
		((ActivityNewUI)unittest).InitEvent ();
	}
}
