/*
 * Drives timed activity notices from server time. CountDown counts the seconds to the next whole
 * minute. It is reset whenever Game raises ServerTimes and is decreased by each Update interval.
 * When it runs out at the top of a minute, the Event table is checked by hour of the week and
 * minute, and begin, pre-end and end messages are pushed. InitActivityMgr must be paired with
 * Reset, which removes the handler. The S2C methods pass server messages straight on to Game.
 */
using System;
using UnityEngine;
using net_pb;

using Message = net_pb.Message;

public class ActivityMgr {
	/// <summary>
	/// Seconds left until the next minute boundary, seeded as 60 minus the current second.
	/// </summary>
	double CountDown;

	public ActivityMgr() {

	}

	public void InitActivityMgr() {
		Singleton<Game>.Instance.ServerTimes += SetCountDownTime;
		// Seeds the countdown at once rather than waiting for the first ServerTimes event.
		SetCountDownTime (0);
	}

	public void Reset() {
		Singleton<Game>.Instance.ServerTimes -= SetCountDownTime;
	}

	private void SetCountDownTime(long times) {
		CountDown = 60 - GetTime (3);
	}

	public void Update(float interval) {
		CountDown -= interval;
		if (CountDown <= 0) {
			CountDown = 60 - GetTime (3);
			// A value of 60 or 59 means the second is 0 or 1. If a late frame lands on second 2 or
			// later, that minute's messages are skipped.
			if (CountDown == 60 || CountDown == 59) {
				showActivityMessage ();
			}
		}
	}

	private void showActivityMessage() {
		Game.OnActivityRefresh ();
		// The config arg is divided by 60 and compared with the minute. For example, 300 matches
		// minute 5 of the start hour.
		int MsgContinue = int.Parse (ExlField_GameConfig.GetArg1 (39).ToString());
		int MsgPrew = int.Parse(ExlField_GameConfig.GetArg2(39).ToString());
		int hour = GetTime (1);
		int minutes = GetTime (2);
		for (int i = 0; i <= ExlDataMgr.Event.GetRowCount (); i++) {
			ExlRow line =  ExlDataMgr.Event.GetRowByIndex (i);
			if (line != null) {
				int id = (int)line.GetRowField (ExlField_Event.Object);
				int type = (int)line.GetRowField (ExlField_Event.EventType);
				ExlRow infoLine = ExlField_EventInfo.GetEventInfoLine(id, type);
				string name = string.Empty;
				if (infoLine != null) {
					name = ExlDataMgr.GetTranslation (infoLine.GetRowField (ExlField_EventInfo.Name).ToString ());
				}
				int startHour = (int)line.GetRowField (ExlField_Event.StartHour);
				int OverHour = (int)line.GetRowField (ExlField_Event.OverHour);
				// Start and end hours are compared with the hour of the week from GetTime(1), not
				// with the hour of the day.
				if (hour >= startHour && hour < OverHour) {
					if (minutes == MsgContinue / 60 && hour == startHour) {
						Singleton<MessageTotalMgr>.Instance.PushMessage (QdMessage.BeginActivityShow, false, name);
						Game.UpdateActivityOK();
					}
					if (minutes == 0 && hour == startHour) {
						Singleton<MessageTotalMgr>.Instance.PushMessage (QdMessage.BeginActivity, false, name);
					}
					// MsgPrew 600 gives minute 50 of the last hour. Values under 60 give minute
					// 60, which never matches.
					if (minutes == 60 - MsgPrew / 60 && hour == OverHour - 1) {
						Singleton<MessageTotalMgr>.Instance.PushMessage (QdMessage.BeforeOverActivity, false, name);
					}
				} else {
					if (hour == OverHour && minutes == 0) {
						Singleton<MessageTotalMgr>.Instance.PushMessage (QdMessage.OverActivity, false, name);
					}
				}
			}
		}
	}

	/// <summary>
	/// Formats the time, defaulting to server time when time is 0, then splits out hour, minute and
	/// second. Type -1 gives the weekday, 0 the second of the week, 1 the hour of the week, 2 the
	/// minute and 3 the second. Any other type gives 0.
	/// </summary>
	public int GetTime(int type = 0, long time = 0)
	{
		long modeTime = 0;
		if (time == 0) {
			modeTime = Game.GetServerTimeMilliseconds();
		} else {
			modeTime = time;
		}
		string date = Game.FormatTime(modeTime, "yy/MM/dd HH:mm:ss");
		string[] strtemp = date.Split(('/'));
		string[] _strtemp = strtemp[2].Split(' ');
		string[] _strtemp1 = _strtemp[1].Split(':');
		int week = Game.FormatTimeWeek(modeTime);
		if(week == 0)
		{
			// A weekday of 0 is moved to 7, so that day counts last in the week.
			week = 7;
		}
		int hour = int.Parse(_strtemp1[0]);
		int Minute = int.Parse(_strtemp1[1]);
		int Second = int.Parse(_strtemp1[2]);
		if (type == -1) {
			return week;
		}
		if (type == 0) {
			// Weekday 2 at 01:02:03 gives 86400 + 3600 + 120 + 3 = 90123.
			return (week - 1) * 86400 + hour * 3600 + Minute * 60 + Second;
		}
		if (type == 1) {
			return (week - 1) * 24 + hour;
		}
		if (type == 2) {
			return Minute;
		}
		if (type == 3) {
			return Second;
		}
		return 0;
	}

	public float GetThisTime(long time) {
		// Fractional hour of the week. Hour 38, minute 30 and second 0 give 38.5.
		return GetTime (1, time) + GetTime (2, time) / 60f + GetTime (3, time) / 3600f;
	}

	/// <summary>
	/// Arg1 must read "Y-M-D H:M:S", with exactly one space and three parts on each side, or the
	/// result is false. Non-numeric parts make int.Parse throw.
	/// </summary>
	public bool IfUseNewRewards() {
		string str = ExlField_GameConfig.GetArg1 (221);
		string[] strArr = str.Split (' ');
		if (strArr.Length != 2) {
			return false;
		}
		string[] part1 = strArr [0].Split ('-');
		string[] part2 = strArr [1].Split (':');
		if (part1.Length != 3 || part2.Length != 3) {
			return false;
		}
		long now = Game.GetServerTimeMilliseconds ();
		long t = Game.GetLongTimeSpan (int.Parse(part1[0]), int.Parse(part1[1]), int.Parse(part1[2]), int.Parse(part2[0]),  int.Parse(part2[1]),  int.Parse(part2[2]));
		bool rs = now >= t;
		GameDebug.Log ("-------------------------usenewreward----------------- " + rs);
		return rs;
	}


	public void EventInfo (S2CEventInfo info) {
		Game.S2CEventInfo (info);
	}

	public void EventMemberPoint (PBLongIntMap info) {
		Game.S2CEventMemberPoint(info);
	}

	public void EventRecord(S2CEventRecords info) {
		Game.S2CEventRecord (info);
	}

	public void S2CEventRank(S2CEventRanking info) {
		Game.S2CEventRank (info);
	}

	public void S2CEventRewards(S2CEventRewards info) {
		Game.S2CEventRewards (info);
	}
}
