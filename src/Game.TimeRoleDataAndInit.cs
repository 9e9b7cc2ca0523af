/*
 * Collects game-wide helpers on the Game singleton: static shortcuts to managers, time
 * conversions, NGUI radio-button styling, and loaders that fill role data, power and bag state
 * from server protobuf lists. It also handles client start-up. InitGame_bw builds the manager set
 * once, guarded by _IsInitGame. Start-up is driven by the stored _OnBeginInitGame callback, and
 * every path that fires it clears it straight away. It fires either right after the client IP
 * step, or after HTTPDNS exploration, where a chain of callbacks rewrites the charge, log and
 * server-list URLs by swapping their host for the resolved IP. Most time helpers add an offset to
 * 1970-01-01 with no time-zone conversion.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public partial class Game : Singleton<Game>
{
	/// <summary>
	/// Static shortcuts that read a manager field off the singleton instance; InitGame_bw assigns
	/// most of the fields read here.
	/// </summary>
	public static RewardMgr RewardMgr { get { return Singleton<Game>.Instance._RewardMgr; } }
	public static TaskMgr TaskMgr { get { return Singleton<Game>.instance._TaskMgr; } }
	public static PowerAreaMgr PowerAreaMgr { get { return Singleton<Game>.instance._PowerAreaMgr; } }
	public static MarqueeMgr MarqueeMgr { get { return Singleton<Game>.instance._MarqueeMgr; } }
	public static PirateFirstBloodMgr PirateFirstBloodMgr { get { return Singleton<Game>.instance._PirateFirstBloodMgr; } }
	public static HeadImageDownAndLoadMgr HeadImageDownAndLoadMgr { get { return Singleton<Game>.instance._HeadImageDownAndLoadMgr; } }
	public static CityMgr CityMgr { get { return Singleton<Game>.Instance._CityMgr; } }
	public static QuestMgr QuestMgr { get { return Singleton<Game>.Instance._questMgr; } }
	public static PayCvMgr PayCvMgr { get { return Singleton<Game>.instance._PayCvMgr; } }

	public static LeagueMatchMgr LeagueMatchMgr { get { return Singleton<Game>.instance._LeagueMatchMgr; } }
	/// <summary>
	/// Server clock in milliseconds as kept by CInfo.ServerTime; UpdateLocalServerTime advances the
	/// same object by a frame delta.
	/// </summary>
	public static long GetServerTimeMilliseconds ()
	{
		return Singleton<Game>.Instance.CInfo.ServerTime.GetServerMilliseconds ();
	}

	public static ResupplyMgr ResupplyMgr { get { return Singleton<Game>.instance._ResupplyMgr; } }
	public static AllBuffMgr AllBuffMgr { get { return Singleton<Game>.instance._AllBuffMgr; } }
	public static SubmarineMgr SubmarineMgr { get { return Singleton<Game>.instance._SubmarineMgr; } }
	public static BoxGaChaMgr BoxGaChaMgr { get { return Singleton<Game>.instance._BoxGaChaMgr; } }
	public static PveMgr PveMgr { get { return Singleton<Game>.instance._PveMgr; } }

	public static long GetLocaleUTCTimeMilliseconds ()
	{
		// Milliseconds since 1970-01-01 UTC.
		System.TimeSpan span = System.DateTime.UtcNow.ToUniversalTime () - new System.DateTime (1970, 1, 1);
		return (long)span.TotalMilliseconds;
	}

	/// <summary>
	/// Treats the given fields as an epoch-relative wall-clock time with no time-zone shift, so
	/// (1970, 1, 2) returns 86,400,000. Invalid fields, such as month 13, make the DateTime
	/// constructor throw ArgumentOutOfRangeException.
	/// </summary>
	public static long GetLongTimeSpan (int year, int mounth, int day, int hour = 0, int minite = 0, int second = 0)
	{
		System.TimeSpan span = new System.DateTime (year, mounth, day, hour, minite, second) - new System.DateTime (1970, 1, 1);
		return (long)span.TotalMilliseconds;
	}

	public static void UpdateLocalServerTime (float deltaTime)
	{
		Singleton<Game>.Instance.CInfo.ServerTime.UpdateLocalTime (deltaTime);
	}

	/// <summary>
	/// Adds the millisecond offset to the epoch and formats the result without converting to local
	/// time, so 3,600,000 with "HH:mm" gives "01:00". Negative offsets land before the epoch.
	/// </summary>
	public static string FormatTime (long milliSeconds, string format)
	{
		System.DateTime date = new System.DateTime (1970, 1, 1);
		date = date.AddMilliseconds (milliSeconds);
		return date.ToString (format);
	}

	/// <summary>
	/// Keeps only the time-of-day part of an epoch offset, as milliseconds since that day's
	/// midnight: 90,061,001 is one day plus 1 h 1 min 1 s 1 ms and yields 3,661,001.
	/// </summary>
	public static long GetMinutesAndSecondsTimestamps (long milliSeconds)
	{
		System.DateTime date = new System.DateTime (1970, 1, 1);
		date = date.AddMilliseconds (milliSeconds);
		long timestamp = date.Hour * 3600000L + date.Minute * 60000L + date.Second * 1000L + date.Millisecond;
		return timestamp;
	}

	/// <summary>
	/// Same as FormatTime, but the offset is whole seconds held in an int, so it cannot reach past
	/// about 68 years after the epoch.
	/// </summary>
	public static string GetPayTime (int seconds, string format)
	{
		System.DateTime date = new System.DateTime (1970, 1, 1);
		date = date.AddSeconds (seconds);
		return date.ToString (format);
	}

	/// <summary>
	/// Returns System.DayOfWeek as an int, 0 for Sunday through 6 for Saturday; an offset of 0
	/// gives 4 because the epoch day is a Thursday.
	/// </summary>
	public static int FormatTimeWeek (long milliSeconds)
	{
		System.DateTime date = new System.DateTime (1970, 1, 1);
		date = date.AddMilliseconds (milliSeconds);
		return (int)date.DayOfWeek;
	}

	/// <summary>
	/// Same numbering as FormatTimeWeek, but for a calendar date; an invalid date throws.
	/// </summary>
	public static int GetDayOfWeek (int year, int mounth, int day)
	{
		return (int)new System.DateTime (year, mounth, day).DayOfWeek;
	}

	/// <summary>
	/// Day of the year, 1 to 366, for the epoch offset; an offset of 0 gives 1.
	/// </summary>
	public static int FormationDayOfYear (long milliSeconds)
	{
		System.DateTime date = new System.DateTime (1970, 1, 1);
		date = date.AddMilliseconds (milliSeconds);
		return date.DayOfYear;
	}

	/// <summary>
	/// Finds the weekday of January 1 in the year of the given offset and renumbers it so Monday is
	/// 1 and Sunday is 7 instead of 0. The year comes from formatting with "yyyy" and parsing it
	/// back.
	/// </summary>
	public static int GetFirstDayOfWeek (long milliSeconds)
	{
		int year = int.Parse (FormatTime (milliSeconds, "yyyy"));
		System.DateTime firstDay = new System.DateTime (year, 1, 1);
		int dayOfWeek = (int)firstDay.DayOfWeek;
		if (dayOfWeek == 0) {
			dayOfWeek = 7;
		}
		return dayOfWeek;
	}

	/// <summary>
	/// Returns the Monday of someDate's week, treating Monday as the first day: Sunday (0) steps
	/// back 6 days and Wednesday (3) steps back 2. Formatting to "yyyy-MM-dd" and parsing back
	/// drops the time of day, so the result is at midnight.
	/// </summary>
	public static System.DateTime GetMondayDate (System.DateTime someDate)
	{
		int dayOfWeek = System.Convert.ToInt32 (someDate.DayOfWeek);
		dayOfWeek = dayOfWeek == 0 ? 6 : dayOfWeek - 1;
		int offset = -1 * dayOfWeek;
		string monday = someDate.AddDays (offset).ToString ("yyyy-MM-dd");
		return System.Convert.ToDateTime (monday);
	}

	/// <summary>
	/// Rebuilds inventory from the server bag list. The item list is cleared first, then each bag
	/// is routed by its type. Types 4 and 8 go to both a specialised manager and ItemsMgr, and
	/// types absent from the switch, such as 7, are ignored. InitItemGroup runs once, after every
	/// InitItem call.
	/// </summary>
	public void BackPackStaple (List<PBAllBags> bags)
	{
		ItemsMgr.ClearItemAllList ();  
		foreach (PBAllBags data in bags) {
			switch (data.type) {
			case 1: //材料
				ItemsMgr.InitItem (data);
				break;
			case 2://装备
				EquipmentMgr.InitEquipment (data);
				break;
			case 3://宝石
				EquipmentMgr.EquipMentGem (data);
				break;
			case 4://飞机制造
				AirPlaneMgr.InitAirMaterialBags (data);
				ItemsMgr.InitItem (data);
				break;
			case 5:
				AirPlaneMgr.InitAirPlane (data);
				break;
			case 6:
				AirPlaneMgr.InitAirChipBags (data);
				break;
			case 8:
				BarrackMgr.WeaponPatchListInit (data);
				ItemsMgr.InitItem (data);
				break;
			}
		}
		
		ItemsMgr.InitItemGroup ();
	}
	
	public void ChangeRaidoBtnState (int index, GameObject obj, UILabel lab)
	{
		// Only recolours the label: index 0 gets the lighter tint and any other index the darker
		// one. obj is checked for null and otherwise unused.
		if (obj == null || lab == null)
			return;
		if (index == 0) {
			lab.color = new Color (0.3529412f, 0.654902f, 0.8235294f);
		} else {
			lab.color = new Color (0.1803922f, 0.3647059f, 0.4784314f);
		}
	}
	/// <summary>
	/// 更改单选按钮样式，参数 ：索引，该按钮
	/// </summary>
	public void ChangeRadioButton (int index, GameObject obj, int depPth = 120)
	{
		// Index 0 is the selected state. The UIPanel is looked up on obj first and then among its
		// children; the GetComponentInChildren lookups also search obj itself.
		if (obj == null)
			return;
		UIPanel panle = obj.GetComponent<UIPanel> ();
		UILabel lab = obj.GetComponentInChildren<UILabel> ();
		UISprite sprBg = obj.GetComponentInChildren<UISprite> ();
		if (index == 0) {
			//改变层级，使其显示在最上层
			if (panle == null)
				panle = obj.GetComponentInChildren<UIPanel> ();
			if (panle != null)
			{
				// 120 is the parameter's default, so a caller that leaves it out gets depth 149
				// when selected and 120 when deselected. Passing 120 explicitly behaves the same
				// way, while any other value is used for both states.
				if (depPth == 120)
				{
					panle.depth = 149;
				}
				else
				{
					panle.depth = depPth;
				}
			}
			//改变名字的颜色
			if (lab != null)
				lab.color = new Color (1, 1, 1);
			//改变背景
			if (sprBg != null) 
			{
				sprBg.spriteName = "TY_anniu_caidan1";
			}
		}
		else
		{
			//恢复正常层级
			if (panle == null) 
				panle = obj.GetComponentInChildren<UIPanel> ();
			if (panle != null)
				panle.depth = depPth;
			//改变名字的颜色
			if (lab != null)
				lab.color = new Color (140.0f / 255.0f, 166.0f / 255.0f, 181.0f / 255.0f);
			//改变背景
			if (sprBg != null) 
			{
				sprBg.spriteName = "TY_anniu_caidan2";
			}
		}
	}

	public void ChangeRadioButton2 (int index, GameObject obj, int depPth = 120)
	{
		// Same state logic and depth rule as ChangeRadioButton; only the two background sprite
		// names differ.
		if (obj == null)
			return;
		UIPanel panle = obj.GetComponent<UIPanel> ();
		UILabel lab = obj.GetComponentInChildren<UILabel> ();
		UISprite sprBg = obj.GetComponentInChildren<UISprite> ();
		if (index == 0) {
			//改变层级，使其显示在最上层
			if (panle == null)
				panle = obj.GetComponentInChildren<UIPanel> ();
			if (panle != null)
			{
				if (depPth == 120)
				{
					panle.depth = 149;
				}
				else
				{
					panle.depth = depPth;
				}
			}
			//改变名字的颜色
			if (lab != null)
				lab.color = new Color (1, 1, 1);
			//改变背景
			if (sprBg != null) 
			{
				sprBg.spriteName = "TY_anniu2_zi";
			}
		}
		else
		{
			//恢复正常层级
			if (panle == null) 
				panle = obj.GetComponentInChildren<UIPanel> ();
			if (panle != null)
				panle.depth = depPth;
			//改变名字的颜色
			if (lab != null)
				lab.color = new Color (140.0f / 255.0f, 166.0f / 255.0f, 181.0f / 255.0f);
			//改变背景
			if (sprBg != null) 
			{
				sprBg.spriteName = "TY_anniu2_zi2";
			}
		}
	}
    public void ChangResItemRadioButton(int index, GameObject obj,UISprite spBg=null,UISprite res = null)
	{
		// Unlike the two methods above, obj is not null-checked. It must be non-null and have a
		// UILabel on itself or a child, or the first line of either branch throws. spBg and res
		// are optional and left untouched when null.
		if(index ==0)
		{	
			obj.GetComponentInChildren<UILabel>().color = Color.white;
            if (spBg != null)
            {
                spBg.color = Color.white;
            }
            
            if (res != null)
            {
                res.color = Color.white;
            }             
			
		}else{
			// The deselected state dims the label, tints spBg and makes res half transparent
			// through alpha 0.5.
			obj.GetComponentInChildren<UILabel>().color = new Color(0.4f,0.50980395f,0.56862745f);
            if (spBg != null)
            {
                spBg.color = new Color(0.9254902f,0.50980395f,0.6509804f,1.0f);
            }
            
            if (res != null)
            {
                res.color = new Color(0.27450982f, 0.44313726f, 0.49019608f,0.5f);
            }
		}
	}
		
	public bool CheckServerId(string serverIds)
	{
		// Treats serverIds as an inclusive "low,high" range of numeric ids: "10,20" with
		// RoleInfo.serverId 15 returns true, and 21 returns false. A single id with no comma
		// always returns false, entries past the second are ignored, and non-numeric parts make
		// int.Parse throw FormatException.
		string[] ids = serverIds.Split(new char[]{','});
		if(ids.Length > 1 && RoleInfo.serverId >= int.Parse(ids[0]) && RoleInfo.serverId <= int.Parse(ids[1]))
		{
		    return true;
		}
		return false;
    }
    public void RoleDataDictionary(List<PBRoleData> rData)
    {
        // Replaces RoleData from the full server list. RoleData must be non-null before this call,
        // since the loop adds to it directly, and Add throws ArgumentException if two entries
        // share a type.
        if (RoleData != null)
        {
            RoleData.Clear();
        }
        foreach (PBRoleData data in rData)
        {
            RoleData.Add(data.type, data.data);
        }
		// Entry 208 drives _isShowBattleTip: 0 turns it off and any other value turns it on. When
		// the list has no 208, the flag keeps its previous value.
		if(RoleData.ContainsKey(208))
		{
			int openState = (int)Singleton<Game>.Instance.RoleData[208];
			if(openState == 0)
			{
				Singleton<Game>.instance._isShowBattleTip = false;
			}
			else
			{
				Singleton<Game>.instance._isShowBattleTip = true;
			}
		}
    }

	public void BuildingQueueItem(List<PBRoleData> rData)
	{
		// Only type 123 is read from the list and copied to QueTimeMgr.ItemTime. With several such
		// entries the last one wins, and with none the value is left unchanged.
		foreach (PBRoleData data in rData)
		{
			if (data.type == 123)
				QueTimeMgr.ItemTime = data.data;
		}
	}
    public void RoleDataUpdate(PBRoleData data)
    {
        // Updates only types already loaded by RoleDataDictionary; an unknown type is dropped, not
        // added.
        if (RoleData.ContainsKey(data.type))
        {
            RoleData[data.type] = data.data;
        }
    }
    public void RoleInfoGagUpdate(int endTime)
    {
        // Copies endTime into RoleInfo.next_talking_time; nothing happens when RoleInfo is null.
        if (RoleInfo != null)
        {
            RoleInfo.next_talking_time = endTime;
        }
    }
    public void RolePowerUpdate(PBIntKeyValue KeyValue)
    {
        // Snapshots the current total into _oldTotaPower before changing anything, so code
        // comparing OldTotaPower with a later GetTotalPower sees the change. The snapshot is taken
        // even when the key is unknown. In that case the value is not stored, and neither
        // PowerUpdate nor UpdateActivityOK runs. GetTotalPower reads RoleData, not RolePower.
        Singleton<Game>.instance._oldTotaPower = Singleton<Game>.instance.GetTotalPower();
        if (RolePower.ContainsKey(KeyValue.key))
        {
            RolePower[KeyValue.key] = KeyValue.value;
            PowerUpdate();
            UpdateActivityOK();
        }
    }
    public void RolePowerDictionary(List<PBDataCount> power)
    {
        // Rebuilds RolePower from scratch; like RoleDataDictionary, it needs RolePower to exist
        // already and throws on a duplicate type.
        if (RolePower != null)
        {
            RolePower.Clear();
        }
        foreach (PBDataCount data in power)
        {
            RolePower.Add(data.type, data.data);
        }
    }

	public long OldTotaPower { get { return _oldTotaPower; } set { _oldTotaPower = value; } }

	public long GetTotalPower()
	{
        // Sums RoleData entries 35 to 39, counting a missing entry as 0, then applies the
        // PowerCountDown boost, read as ten-thousandths. For example, parts summing to 100,000
        // with a boost of 2,500 give 100,000 × (1 − 0.25) = 75,000. The product is computed in
        // float and truncated toward zero when cast back to long.
        long totalPower = 0;
        /* 计算舰船战力 */
        if (Singleton<Game>.Instance.RoleData.ContainsKey(35))
        {
            totalPower += Singleton<Game>.Instance.RoleData[35];
        }
        /* 计算伙伴战力 */
        if (Singleton<Game>.Instance.RoleData.ContainsKey(36))
        {
            totalPower += Singleton<Game>.Instance.RoleData[36];
        }
        /* 计算科技战力 */
        if (Singleton<Game>.Instance.RoleData.ContainsKey(37))
        {
            totalPower += Singleton<Game>.Instance.RoleData[37];
        }
        /* 计算舰载机战力 */
        if (Singleton<Game>.Instance.RoleData.ContainsKey(38))
        {
            totalPower += Singleton<Game>.Instance.RoleData[38];
        }
        /* 计算装备战力 */
        if (Singleton<Game>.Instance.RoleData.ContainsKey(39))
        {
            totalPower += Singleton<Game>.Instance.RoleData[39];
        }

        int boostsValue = 0;
        if (RoleBoostsBufferMgr != null)
        {
            boostsValue = RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.PowerCountDown);
        }

		// A zero boost, or no RoleBoostsBufferMgr, returns the raw sum without the float step.
		if (boostsValue == 0)
		{
			return totalPower;
		}
		else
		{
			return (long)(totalPower * (1 - (boostsValue / 10000f)));
		}
	}

	public void HavaRoleSave(List<PBIntLongKeyValue> roles)
	{
		// Merges rather than replaces: existing keys are overwritten, new keys are added, and keys
		// absent from roles stay in _havaRoleId.
		foreach (PBIntLongKeyValue PBkv in roles)
		{
            if (_havaRoleId.ContainsKey(PBkv.key))
            {
                _havaRoleId[PBkv.key] = PBkv.value;
            }
            else
            {
                _havaRoleId.Add(PBkv.key, PBkv.value);
            }
		}
	}

	/// <summary>
	/// 跑马灯功能，将设置了优先级的文字发送至跑马灯系统
	/// </summary>
	public static string ShowSystemText(ExlTextsEnum txtID, params object[] args)
	{
		// Looks up the text row by its enum value; a missing row or a null text returns
		// string.Empty and sends nothing.
		ExlRow exlRow = ExlDataMgr.Text.GetRowById((int)txtID);
		if (exlRow != null)
		{
			string textFormat = (string)exlRow.GetRowField(ExlField_Text.mText);
			if (textFormat != null)
			{
				int priority = (int)exlRow.GetRowField(ExlField_Text.mPriority);
				int color = (int)exlRow.GetRowField(ExlField_Text.mColor);
				// string.Format throws FormatException if the text has more placeholders than args
				// supplies.
				string finText = string.Format(textFormat, args);
				// The row's priority is tested against the mask from GameMathUtil.BitMoveLeft(1).
				// Only when the test is nonzero is the text also pushed to MonitorPromptCenter_bw
				// with the row's colour; the formatted text is returned either way.
				if ((GameMathUtil.CheckBit((GameMathUtil.BitMoveLeft(1)), priority) != 0))
				{
					MonitorPromptCenter_bw((int)txtID, finText, color);
				}
				return finText;
			}
		}

		string result = string.Empty;
		return result;
	}
	public void GetActivityServerTime_bw ()
	{
		// This and GetServerTimes only forward to CInfo.ServerTime and hold no state of their own.
		Singleton<Game>.Instance.CInfo.ServerTime.GetActivityServerTime_bw();
	}
	public void GetServerTimes ()
	{
		Singleton<Game>.Instance.CInfo.ServerTime.GetServerTime_bw();
	}

	/// <summary>
	///  初始化游戏
	/// </summary>
	public void InitGame_bw ()
	{
		// _IsInitGame makes repeat calls no-ops. It is set only after every manager is built and
		// both payment checkers have read their state. An exception partway through leaves it
		// false, so a later call rebuilds all of them. Screen size is captured once here.
		if (_IsInitGame)
			return;
		_screenheight = Screen.height;
		_screenwidth = Screen.width;
		_DockMgr = new DockMgr ();
		_PayMsg = new PayMgr ();
		_RewardMgr = new RewardMgr ();
		_BarrackMgr = new ShipFactoryMgr ();
		_VIPMgr = new VIPMgr ();
		_PirateMgr = new PirateMgr ();
		_FreshmanGuideMgr = new FreshmanGuideMgr ();
		_ActivityMgr = new ActivityMgr ();
		_WorldBossMgr = new WorldBossMgr ();
		_ZeroGoldBuyMgr = new ZeroGoldBuyMgr ();
		_QueueTimeMgr = new QueueTimeMgr ();
		_ItemMgr = new ItemMgr ();
		_StoreMgr = new StoreMgr ();
		_AllianceMgr = new AllianceMgr ();
		_AlliancesBossMgr = new AllianceBossMgr ();
		_AllianceChargeActivityMgr = new AllianceChargeActivityMgr ();
		_AccumulativeLoginMgr = new AccumulativeLoginMgr ();
		_RoleBoostsMgr = new RoleBoostsMgr ();
		_CVMgr = new CVMgr ();
		_CrossServerMgr = new CrossServerMgr ();
		_ClientControlMgr = new ClientControlMgr ();
		_AcademyMgr = new AcademyMgr ();
		_ActiveDailyMgr = new ActiveDailyMgr ();	
		_WarshipAcademyMgr = new WarshipAcademyMgr ();
		_ChatMgr = new ChatMgr ();
		_FriendMgr = new FriendMgr ();
		_HospitalMgr = new HospitalMgr ();
		_MailMgr = new MailMgr ();
		_DayCountMgr = new DayCountMgr ();
		_MyMarchListMgr = new MyMarchListMgr ();
		_LocalResMgr = new LocalResMgr ();
		_BookMarkMgr = new BookMarkMgr ();
        _BufferMgr = new BufferMgr ();
		_RoleBoostsBufferMgr = new RoleBoostsBufferMgr ();
		_EquipmentMgr = new EquipmentMgr ();
		_AirPlaneMgr = new AirPlaneMgr ();
		_UpgradeGiftMgr = new UpgradeGiftMgr ();
		_ACEvolutionMgr = new ACEvolutionMgr ();
		_EvolutionMgr = new EvolutionMgr ();
		_DockArtiMgr = new DockArtiMgr ();
		_LotteryMgr = new LotteryMgr ();
		_HideOrShowMgr = new HideOrShowMgr ();
		_AndroidBackBtnMgr = new AndroidBackBtnMgr ();
		_LoginRewardMgr = new LoginRewardMgr ();
		_RankingMgr = new RankingMgr ();
		_FleetCardMgr = new FleetCardMgr ();
		_MiracleMgr = new MiracleMgr (); 
		_PopupControlMgr = new PopupControlMgr ();
		_LevelUpRewardMgr = new LevelUpRewardMgr ();
		_ArmTowerMgr = new ArmTowerMgr ();
		_ExpressionMgr = new ExpressionMgr ();
		_TaskMgr = new TaskMgr ();
		_PowerAreaMgr = new PowerAreaMgr ();
		_MarqueeMgr = new MarqueeMgr ();
		_PirateFirstBloodMgr = new PirateFirstBloodMgr ();
		_HeadImageDownAndLoadMgr = new HeadImageDownAndLoadMgr ();
		_CityMgr = new CityMgr ();
		_questMgr = new QuestMgr ();
		_MunitionStoreMgr = new MunitionStoreMgr ();
		_DefenceCityMgr = new DefenceCityMgr ();
		_FunctionMgr = new FunctionSwitchMgr ();
		_PayRewardGiftMgr = new PayRewardGiftMgr ();
        _TwentyFourHourRewardMgr = new TwentyFourHourRewardMgr();
        _MiracleLeagueMgr = new MiracleLeagueMgr();
		_LeagueMatchMgr = new LeagueMatchMgr ();
		_ResupplyMgr = new ResupplyMgr ();
		_AllBuffMgr = new AllBuffMgr ();
		_BoxGaChaMgr = new BoxGaChaMgr ();
		_SubmarineMgr = new SubmarineMgr ();
		_PveMgr = new PveMgr ();
		_ConvenientItemBoxMgr = new ConvenientItemBoxMgr();

		//初始化游戏读取内容
		Pay.PayCheckGoogleMgr.ReadStateFromFile ();
		Pay.PayCheckIOSMgr.ReadStateFromFile ();

		_IsInitGame = true;
		// A full collection is forced once, after the many allocations above.
		System.GC.Collect ();
	}
	
	public void InitBaseGame_bw ()
	{
		// Has no init guard, so each call replaces both version managers with new instances.
		_CheckVersionMgr = new CheckVersionMgr ();
		_CheckCanUpdateVersionMgr = new CheckCanUpdateVersionMgr ();
	}
	
	//初始化客户端
	public void InitGameClient (Global.OnBeginInitGame initGameCallback)
	{
		// The callback is stored before GetClientIP, which always ends in GetClientIpOver. That
		// fires and clears it synchronously, before this method returns.
		_OnBeginInitGame = initGameCallback;
		BattleWarShip.SDK.SDKManager.InitChargeEnvironment ();
		SdkforWin.InitBaseInfo ();
		GetClientIP ();
	}

	//初始化httpdns的地址 
	public void InitHttpdnsAllUrls (Global.OnBeginInitGame initGameCallback, bool isNextIp)
	{
		GameDebug.Log ("========================InitHttpdnsAllUrlsInitHttpdnsAllUrlsInitHttpdnsAllUrls");
		_OnBeginInitGame = initGameCallback;
		BattleWarShip.SDK.SDKManager.InitChargeEnvironment ();
		SdkforWin.InitBaseInfo ();
		// If Global is missing or JudgeGetHttpDns returns false, start-up continues at once
		// without HTTPDNS. Otherwise _IsNextIp is kept for the URL-rewrite chain, exploration
		// starts, and ExplorHttpDnsUrlCallBack decides whether the init callback fires.
		if (Global.Instance == null || !Global.Instance.JudgeGetHttpDns ()) {
			if (_OnBeginInitGame != null) {
				_OnBeginInitGame ();
				_OnBeginInitGame = null;
			}
			return;
		}
		_IsNextIp = isNextIp;
		GameDebug.Log ("BattleWarShip.SDK.SDKManager.URL : " + BattleWarShip.SDK.SDKManager.InitURL);
		GameDebug.Log ("SdkforWin.URL_ : " + SdkforWin.URL_);
		GameDebug.Log ("SdkforWin.logPlayerUrl : " + SdkforWin.logPlayerUrl);
		GameDebug.Log ("SdkforWin.downloadServerStateXmlUrl : " + SdkforWin.downloadServerStateXmlUrl);
		ExploreHttpdnsUrl (GameHttpUrlConfig.ExploreUrl, ExplorHttpDnsUrlCallBack);
	}

	//获取用户的所有ip信息
	public PBIpInfo GetIpInfo ()
	{
		PBIpInfo ipInfo = new PBIpInfo ();
		ipInfo.clientIp = _ClientIp;
		// The CDN IP is looked up whenever _CdnIp equals string.Empty and is cached in _CdnIp for
		// later calls, unless the lookup itself returns an empty string. Client IP and local DNS
		// are copied from their fields as they are.
		if (_CdnIp == string.Empty) {
			_CdnIp = ClientNetWork.GetCDNIP (GameIpConfig.LocalServerIp);   
			GameDebug.Log ("_CdnIp " + _CdnIp);
			if (GameFps.GetInstance () != null) {
				GameFps.GetInstance ().logPost ("_CdnIp " + _CdnIp);
			}
		}
		ipInfo.cdnIp = _CdnIp;
		ipInfo.localDns = _LocalDns;
		return ipInfo;
	}
	//==== 获取客户端IP ====//
	//获取客户端IP
	private void GetClientIP ()
	{
		if (Global.Instance != null) {
			Global.Instance.GetClientIP ();
		}
		// The init callback fires after the Global step whether or not Global exists.
		GetClientIpOver ();
	}
	//获取客户端IP
	private void GetClientIpOver ()
	{
		GameDebug.Log ("GetClientIpOver ");
		if (GameFps.GetInstance () != null) {
			GameFps.GetInstance ().logPost ("Get Client Ip Over");
		}
		if (_OnBeginInitGame != null) {
			_OnBeginInitGame ();
			_OnBeginInitGame = null;
		}
	}

	//==== 探测 ====//
	//通过httpdns获取ip ，探测urladress
	private void ExploreHttpdnsUrl (string url, Global.OnExploreHttpDnsCallBack callback)
	{
		if (Global.Instance != null) {
			// Clearing the current IP first makes GetTransUrl return URLs unchanged until a new
			// exploration succeeds. A null or empty url, or a host that cannot be parsed or is
			// IPv6, reports "error" through the callback instead of exploring.
			Global.Instance.SetCurrentIp (null);    
		}
		if (string.IsNullOrEmpty (url)) {
			callback ("error", null, 0);
			return;
		}
		GameDebug.Log ("探测HttpdnsUrl " + url);
		string yummingUrl = ParseUrlYuMing (url);
		
		if (string.IsNullOrEmpty (yummingUrl) || ClientNetWork.JudgeIsIpv6 (yummingUrl)) {
			callback ("error", null, 0);
			return;
		}
		Global.Instance.ExploreGetHttpDns (yummingUrl, 0, callback);  
	}

	private void ExplorHttpDnsUrlCallBack (string result, List<string> ip, ushort port)
	{
		GameDebug.Log (" 获得IPS完回调   " + result);
		if (GameFps.GetInstance () != null) {
			GameFps.GetInstance ().logPost (" 获得IPS完回调 ExplorHttpDnsUrlCallBack   " + result);
		}
		// Only a "success" result stores the IP list and starts exploration, and the pending init
		// callback is left in place. Any other result, or a missing Global, fires it now so
		// start-up does not wait.
		if (result == "success" && Global.Instance != null) {
			Global.Instance.SetCurrentIp (ip); // adress
			Global.Instance.StartExpore ();
		} else if (_OnBeginInitGame != null) {
			_OnBeginInitGame ();
			_OnBeginInitGame = null;
		}
	}
	//通过httpdns获取ip ,得到url
	public string GetTransUrl (string url)
	{  
		// Swaps the host part of url for the current HTTPDNS IP. With no Global, no current IP, or
		// an unparseable host, url comes back unchanged. string.Replace swaps every occurrence of
		// the host text, not just the first.
		if (Global.Instance != null) {
			string ip = Global.Instance.GetCurrentIp ();
			if (string.IsNullOrEmpty (ip)) {
				return url;
			}
			string yuming = ParseUrlYuMing (url);
			if (string.IsNullOrEmpty (yuming)) {
				return url;
			}
			url = url.Replace (yuming, ip);
		}
		return url;
	}
	//解析域名
	public string ParseUrlYuMing (string url)
	{
		// Returns the text between "://" and the last colon, so the url must carry an explicit
		// port. For the scheme "http", IndexOf gives 4, startIndex is 6, and the host starts at
		// index 7. Without "://", startIndex is 1 and null is returned; a scheme shorter than four
		// letters also gives null. With no port, the last colon is the scheme's own at 4, the
		// difference is -2, and null is returned. Hosts shorter than four characters are rejected
		// too.
		if (string.IsNullOrEmpty (url)) {
			return null;
		}
		int startIndex = url.IndexOf ("://") + 2;
		if (startIndex < 6) {
			return null;
		}
		int endIndex = url.LastIndexOf (":");
		if (endIndex - startIndex < 5) {
			return null;   
		}
		return url.Substring (startIndex + 1, endIndex - startIndex - 1);
	}

	//处理httpdns返回的调用 ,得到ip后根据URL处理,出来一个,回掉一个
	public void ProcessUrlHttpdns (string url, Global.OnGetHttpDnsCallback callback, bool isNextIp)
	{
		// Resolves nothing per URL: success hands back Global's current IP whatever url is, and
		// isNextIp is only logged. A null current IP differs from string.Empty and is passed on as
		// success, but the handlers below skip rewriting whenever ip is null or empty. The
		// callback runs synchronously, so the chain below runs as nested calls.
		GameDebug.Log ("================================ProcessUrlHttpdns  : " + isNextIp + "   url : " + url);
		if (string.IsNullOrEmpty (url)) {
			callback ("error", url, 0);
			return;
		}
		GameDebug.Log (" url ======= " + url);
		GameDebug.Log (" url " + url + "---------------------- GetCurrentIp" + Global.Instance.GetCurrentIp ());
		if (Global.Instance != null && Global.Instance.GetCurrentIp () != string.Empty) {            
			callback ("success", Global.Instance.GetCurrentIp (), 0);
		} else {
			callback ("error", url, 0);
		}
	}
	//处理旧的充值URL
	private void ProcessHttpdnsCallbackCharge (string result, string ip, ushort port)
	{
		// First link of the rewrite chain: charge, client log, log home, player log, then
		// server-list XML. Each link rewrites one URL when ip is non-empty and then asks
		// ProcessUrlHttpdns for the next, ignoring result. Here SDKManager.URL is rebuilt from
		// InitURL, which stays unchanged for later rebuilds.
		if (!string.IsNullOrEmpty (ip)) {
			string yuming = ParseUrlYuMing (BattleWarShip.SDK.SDKManager.InitURL);
			if (!string.IsNullOrEmpty (yuming)) {
				BattleWarShip.SDK.SDKManager.URL = BattleWarShip.SDK.SDKManager.InitURL.Replace (yuming, ip);
			}
		}
		GameDebug.Log ("================================ProcessHttpdnsCallbackCharge  : " + BattleWarShip.SDK.SDKManager.URL);
		ProcessUrlHttpdns (SdkforWin.URL_, ProcessHttpdnsCallbackClientLog, _IsNextIp);
	}
	//处理log上传URL
	private void ProcessHttpdnsCallbackClientLog (string result, string ip, ushort port)
	{
		// InitPostURL runs only after URL_ has been rewritten, so it runs with the new URL_ in
		// place; with no ip, neither step happens.
		if (!string.IsNullOrEmpty (ip)) {
			string yuming = ParseUrlYuMing (SdkforWin.URL_);
			if (!string.IsNullOrEmpty (yuming)) {
				SdkforWin.URL_ = SdkforWin.URL_.Replace (yuming, ip);
			}
			SdkforWin.InitPostURL ();
		}
		GameDebug.Log ("================================ProcessHttpdnsCallbackClientLog  : " + SdkforWin.URL_);
		ProcessUrlHttpdns (SdkforWin.logPlayerUrl, ProcessHttpdnsCallbackClientLogHome, _IsNextIp);
	}
	//处理log上传玩家进入游戏URL
	private void ProcessHttpdnsCallbackClientLogHome (string result, string ip, ushort port)
	{
		// The host is parsed from homePostURL itself. The URL passed to ProcessUrlHttpdns matters
		// only for its null check, since the IP it returns does not depend on it.
		if (!string.IsNullOrEmpty (ip)) {
			string yuming = ParseUrlYuMing (SdkforWin.homePostURL);
			if (!string.IsNullOrEmpty (yuming)) {
				SdkforWin.homePostURL = SdkforWin.homePostURL.Replace (yuming, ip);
			}
		}
		GameDebug.Log ("================================ProcessHttpdnsCallbackClientLogHome  : " + SdkforWin.homePostURL);
		ProcessUrlHttpdns (SdkforWin.logPlayerUrl, ProcessHttpdnsCallbackLogPlayerUrl, _IsNextIp);
	}
	//处理玩家 log URL
	private void ProcessHttpdnsCallbackLogPlayerUrl (string result, string ip, ushort port)
	{
		if (!string.IsNullOrEmpty (ip)) {
			string yuming = ParseUrlYuMing (SdkforWin.logPlayerUrl);
			if (!string.IsNullOrEmpty (yuming)) {
				SdkforWin.logPlayerUrl = SdkforWin.logPlayerUrl.Replace (yuming, ip);
			}
		}
		GameDebug.Log ("================================ProcessHttpdnsCallbackLogPlayerUrl  : " + SdkforWin.logPlayerUrl);
		ProcessUrlHttpdns (SdkforWin.downloadServerStateXmlUrl, ProcessHttpdnsCallbackXmlUrl, _IsNextIp);
	}
	//处理服务器列表 xml URl
	private void ProcessHttpdnsCallbackXmlUrl (string result, string ip, ushort port)
	{
		// Last link: it clears _IsNextIp, rewrites the server-list URL, logs the final URLs, and
		// only then fires and clears the pending init callback.
		_IsNextIp = false;
		if (!string.IsNullOrEmpty (ip)) {
			string yuming = ParseUrlYuMing (SdkforWin.downloadServerStateXmlUrl);
			if (!string.IsNullOrEmpty (yuming)) {
				SdkforWin.downloadServerStateXmlUrl = SdkforWin.downloadServerStateXmlUrl.Replace (yuming, ip);
			}
		}
		GameDebug.Log ("=****************BattleWarShip.SDK.SDKManager.URL : " + BattleWarShip.SDK.SDKManager.URL);
		GameDebug.Log ("=****************SdkforWin.URL_ : " + SdkforWin.URL_);
		GameDebug.Log ("=****************SdkforWin.logPlayerUrl : " + SdkforWin.logPlayerUrl);
		GameDebug.Log ("=****************SdkforWin.downloadServerStateXmlUrl : " + SdkforWin.downloadServerStateXmlUrl);

		if (_OnBeginInitGame != null) {
			_OnBeginInitGame ();
			_OnBeginInitGame = null;
		}
	}



	//检测charge URL 是否成功，如果成功不做处理，如果不成功，充值时取一个 
	public void ProcessHttpdnsChargeNext ()
	{
		// Retries the charge host only when it parses and JudgeHttpDnsIsEndIp returns false for
		// it. It reuses ProcessUrlHttpdns with isNextIp true, and its handler never touches the
		// init callback.
		string url = ParseUrlYuMing (BattleWarShip.SDK.SDKManager.InitURL);
		if (string.IsNullOrEmpty (url) || Global.Instance.JudgeHttpDnsIsEndIp (url)) {
			return;
		}
		GameDebug.Log ("====================ProcessHttpdnsChargeNext : " + BattleWarShip.SDK.SDKManager.InitURL);
		ProcessUrlHttpdns (BattleWarShip.SDK.SDKManager.InitURL, ProcessHttpdnsChargeCallbackOne, true);
	}

	private void ProcessHttpdnsChargeCallbackOne (string result, string ip, ushort port)
	{
		// InitURL is kept intact and only SDKManager.URL is overwritten, so repeated calls rebuild
		// from the same host.
		if (!string.IsNullOrEmpty (ip)) {
			string yuming = ParseUrlYuMing (BattleWarShip.SDK.SDKManager.InitURL);
			if (!string.IsNullOrEmpty (yuming)) {
				BattleWarShip.SDK.SDKManager.URL = BattleWarShip.SDK.SDKManager.InitURL.Replace (yuming, ip);
			}
			GameDebug.Log ("====================ProcessHttpdnsChargeCallbackOne : " + BattleWarShip.SDK.SDKManager.URL);
		}
	}
}
