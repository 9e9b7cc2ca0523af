/*
 * Holds one slot of the activity list and shows one of three child views (a world boss item, an
 * activity item or a cross-server item), or none of them for a league match. Each Init method
 * switches the children, renames the GameObject and records the kind in Blockstate, which
 * GetActivityTitle uses to read the matching title. InitRankActivity works out from an event row,
 * a start date and the current hour and minute whether a ranking activity is upcoming, running or
 * over, then passes that to InitActivity and InitCanClick. InitCanClick shares the static
 * PayActivityRankActivity.haveOpenActivity flag with other blocks, so once any block has been made
 * clickable, later upcoming ones are not.
 */
using UnityEngine;


public class ActivityBlock : MonoBehaviour {

    /// <summary>
    /// Every Init method except InitActivity's default call sets this from its itemindex argument.
    /// </summary>
    [HideInInspector]
    public int ItemIndex = 0; //用来标记 里面的 子按钮

	public WorldBossItem BossItem;

	public ActivityItem ActivityItem;

    public CrossServerItem CrossItem;
	/// <summary>
	/// The value 3 is also used, by InitCrossItem and InitLeagueMatch.
	/// </summary>
	private int Blockstate; //0 没东西  1 boss   2 活动
	
	public void InitBossItem(ExlRow line, BossState state, int starttime, int endtime, float addtime, float thistime, int index, int itemindex)
	{
		SetActive(BossItem.gameObject, true);
		SetActive(ActivityItem.gameObject, false);
		SetActive(CrossItem.gameObject, false);
		// The name encodes the kind and a two-digit index: index 5 gives 333305.
		gameObject.name = "3333" + index.ToString("00");
		Blockstate = 1;
		BossItem.InitWorldBossItem(line, state, starttime, endtime, addtime, thistime);
		ItemIndex = itemindex;
	}
	
	
	public void InitActivity(int type, ExlRow line, bool started, int endtime,int eventType, int itemindex = 0)
	{
		SetActive(BossItem.gameObject, false);
		SetActive(ActivityItem.gameObject, true);
        SetActive(CrossItem.gameObject, false);
		gameObject.name = "2222" + type.ToString("00");
		Blockstate = 2;
		ActivityItem.InitActivityItem(line, type, started, endtime, eventType);
		ItemIndex = itemindex;
	}

    /// <summary>
    /// Making a block clickable also sets the shared flag; passing false never clears it.
    /// </summary>
    public void InitCanClick(bool CanClick = true){
        if (CanClick) {
            PayActivityRankActivity.haveOpenActivity = true;
        }
        ActivityItem.InitRankActivity(CanClick);
       
    }

    public void InitCrossItem(int itemindex) {
        gameObject.name = "1111";
        Blockstate = 3;
        SetActive(BossItem.gameObject, false);
        SetActive(ActivityItem.gameObject, false);
        SetActive(CrossItem.gameObject, true);
        CrossItem.InitCrossServerItem();
        ItemIndex = itemindex;
    }
	/// <summary>
	/// All three child views are hidden here, yet Blockstate 3 makes GetActivityTitle read the
	/// hidden cross-server title.
	/// </summary>
	public void InitLeagueMatch(int itemindex) {
		gameObject.name = "1110";
		Blockstate = 3;
		SetActive(BossItem.gameObject, false);
		SetActive(ActivityItem.gameObject, false);
		SetActive(CrossItem.gameObject, false);
		ItemIndex = itemindex;
	}
    
    /// <summary>
    /// startdate must split on '-' into exactly three numeric parts (year, month, day). If it does
    /// not, or the event row is missing, the block is left unchanged.
    /// </summary>
    public void InitRankActivity(int id,int thishour,int thisMinute,int prompttime,int ActivityStarthour,int ActivityOverhour,string startdate,int keeptday,int overshow) {
        ExlRow line = ExlDataMgr.Event.GetRowById(id);
        if (line == null) return;
        string[] startdatearrar = startdate.Split(new char[] { '-' });
        if (startdatearrar.Length != 3) {
            return;
        }

        int hour = (int)line.GetRowField(ExlField_Event.StartHour); //0点 - 24点

        int OverHour = (int)line.GetRowField(ExlField_Event.OverHour);

        int Eventobj = (int)line.GetRowField(ExlField_Event.Object);  //对象
        int EventType = (int)line.GetRowField(ExlField_Event.EventType);  //事件类型

        int year = int.Parse(startdatearrar[0]);
        int mon = int.Parse(startdatearrar[1]);
        int day = int.Parse(startdatearrar[2]);

        long timespart = Game.GetServerTimeMilliseconds();
        long startTimespart = Game.GetLongTimeSpan(year, mon, day, 0, 0, 0);
        // keeptday whole days are added in milliseconds: 3 days add 259200000.
        long overtimespart = startTimespart + keeptday * 24L * 3600L * 1000L;
        long showovertimepart = overtimespart + overshow * 1000L; 

        // Before the start date, and after the last day, the block shows as started with end time
        // 0 and is not clickable.
        if (timespart < startTimespart) {  //活动还没开始
            InitActivity(Eventobj, line, true, 0, EventType);
            InitCanClick(false);
        } else if (timespart >= startTimespart && timespart < overtimespart) {

            // Same-day window: the block stays upcoming until prompttime/60 minutes into the
            // event's start hour. For example, hour 20 with prompttime 600 stays upcoming until
            // 20:10 with end time 72600. From then until OverHour it runs with end time
            // OverHour*3600, and after that it is over.
            if (ActivityStarthour < ActivityOverhour) {//当天开服开活动
                if ((thisMinute < prompttime / 60 && thishour == hour) || thishour < hour) {//提前开始
                    InitActivity(Eventobj, line, false, hour * 3600 + prompttime, EventType);
                    if (!PayActivityRankActivity.haveOpenActivity) {
                        InitCanClick();
                    } else {
                        InitCanClick(false);
                    }

                } else if (thishour >= hour && thishour < OverHour) {
                    InitActivity(Eventobj, line, true, OverHour * 3600, EventType);
                    InitCanClick();
                } else {
                    InitActivity(Eventobj, line, true, 0, EventType);
                    InitCanClick(false);
                }
            } else if ((ActivityStarthour == ActivityOverhour) || (ActivityStarthour > ActivityOverhour)) {
                if (thishour >= ActivityStarthour) {
                    if (hour < ActivityOverhour) {
                        InitActivity(Eventobj, line, false, hour * 3600 + prompttime + 604800, EventType);
                        if (!PayActivityRankActivity.haveOpenActivity) {
                            InitCanClick();
                        } else {
                            InitCanClick(false);
                        }
                    } else if ((thisMinute < prompttime / 60 && thishour == hour) || thishour < hour) {//提前开始
                        InitActivity(Eventobj, line, false, hour * 3600 + prompttime, EventType);
                        if (!PayActivityRankActivity.haveOpenActivity) {
                            InitCanClick();
                        } else {
                            InitCanClick(false);
                        }

                    } else if (thishour >= hour && thishour < OverHour) {
                        InitActivity(Eventobj, line, true, OverHour * 3600, EventType);
                        InitCanClick();
                    } else {
                        InitActivity(Eventobj, line, true, 0, EventType);
                        InitCanClick(false);
                    }
                }

                // Before ActivityOverhour, an event hour at or after ActivityStarthour shows as
                // over. An upcoming event whose hour is before ActivityOverhour returns early, and
                // the rest use the running or over checks. Current hours from ActivityOverhour up
                // to ActivityStarthour match neither branch and leave the block unchanged.
                if (thishour < ActivityOverhour) {
                    if (hour >= ActivityStarthour) {
                        InitActivity(Eventobj, line, true, 0, EventType);
                        InitCanClick(false);
                    } else {
                        if ((thisMinute < prompttime / 60 && thishour == hour) || thishour < hour) {
                            if (hour < ActivityOverhour) {
                                InitActivity(Eventobj, line, false, hour * 3600 + prompttime, EventType);
                                if (!PayActivityRankActivity.haveOpenActivity) {
                                    InitCanClick();
                                } else {
                                    InitCanClick(false);
                                }
                                return;
                            }
                        }
                        if (thishour >= hour && thishour < OverHour) {
                            InitActivity(Eventobj, line, true, OverHour * 3600, EventType);
                            InitCanClick();
                        } else {
                            InitActivity(Eventobj, line, true, 0, EventType);
                            InitCanClick(false);
                        }

                    }

                }
            }



        } else if(timespart >= overtimespart) {//超出活动天数之后
            InitActivity(Eventobj, line, true, 0, EventType);
            InitCanClick(false);
        }

    }

	/// <param name="obj"></param>
	/// <param name="visable"></param>
    private void SetActive(GameObject obj, bool visable) {
        // Null objects are skipped, and SetActive is called only when the state actually changes.
        if (obj != null && obj.activeSelf != visable) obj.SetActive(visable);
	}
	
	
	public string GetActivityTitle()
	{
		// A Blockstate of 0 (no Init yet) falls through to an empty string.
		switch (Blockstate)
		{
			case 1:
				return BossItem.WorldBossTitle.text;
			case 2:
				return ActivityItem.ActivityType.text;
			 
            case 3:
                return CrossItem.title.text;
		}
		return string.Empty;
	}

}
