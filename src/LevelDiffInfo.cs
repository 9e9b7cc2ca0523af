/*
 * Fills one of six mutually exclusive sections of a watch detail window, using either a server
 * watch message or pirate animation data. Callers pass the data to one SetDataStrctLevelDiffInfo
 * overload, then call levelDiffInfoInit to build the title, colour, player name and coordinate
 * text. They then call one Show method, which hides the other five sections and copies those
 * cached strings into its own labels. Above radar level 5 it also picks the slider and label that
 * Update refreshes each frame, and the INFO window group closes once that countdown reaches zero.
 * Two button handlers add tracking time or jump to the target's map position.
 */
using UnityEngine;
using System;
using net_pb;

public class LevelDiffInfo:MonoBehaviour
{
	/// <summary>
	/// Each GameObject root in this list (fiveInfo, elevenInfo, fifteenAttackInfo, elevenTroopInfo,
	/// elevenResourceSupppInfo, addTraceTimeInfo) is one section, and the labels after it are that
	/// section's own; only the matching Show method writes them.
	/// </summary>
	public GameObject fiveInfo;
	public UILabel	fiveTitleInfo;
	public UILabel	fiveAimInfo;
	public UILabel	fiveAimName;
	public UILabel	fiveAimNameInfo;

	public GameObject elevenInfo;
	public UILabel	elevenTitleInfo;
	public UILabel	elevenAimInfo;
	public UILabel	elevenAimName;
	public UILabel	elevenAimNameInfo;
	public UILabel	elevenAllianceName;
	public UILabel	elevenAllianceNameInfo;
	public UILabel	elevenPlayerTitle;
	public UILabel	elevenPlayerName;
	
	public UILabel	elevenBasePos;
	public UILabel	elevenBasePosInfo;
	public UISlider	elevenTimeSlider;
	public UILabel 	elevenTimeInfo;

	public GameObject fifteenAttackInfo;
	public UILabel fifteenAttackTitleInfo;
	public UILabel	fifteenAttackAimInfo;
	public UILabel	fifteenAttackAimName;
	public UILabel	fifteenAttackAimNameInfo;
	public UILabel	fifteenAttackAllianceName;
	public UILabel	fifteenAttackAllianceNameInfo;
	public UILabel	fifteenAttackPlayerTitle;
	public UILabel	fifteenAttackPlayerName;

	public UILabel	fifteenAttackBasePos;
	public UILabel	fifteenAttackBasePosInfo;
	public UISlider	fifteenAttackTimeSlider;
	public UILabel 	fifteenAttackTimeInfo;
	public UILabel 	fifteenAttackCvNameInfo;
	public UISlider	fifteenAttackCvHpSlider;

	public GameObject elevenTroopInfo;
	public UILabel elevenTroopTitleInfo;
	public UILabel	elevenTroopAimInfo;
	public UILabel	elevenTroopAimName;
	public UILabel	elevenTroopAimNameInfo;
	public UILabel	elevenTroopAllianceName;
	public UILabel	elevenTroopAllianceNameInfo;
	public UILabel	elevenTroopPlayerTitle;
	public UILabel	elevenTroopPlayerName;

	public UILabel	elevenTroopBasePos;
	public UILabel	elevenTroopBasePosInfo;
	public UISlider	elevenTroopTimeSlider;
	public UILabel 	elevenTroopTimeInfo;

	public GameObject elevenResourceSupppInfo;
	public UILabel elevenResourceSupppTitleInfo;
	public UILabel	elevenResourceSupppAimInfo;
	public UILabel	elevenResourceSupppAimName;
	public UILabel	elevenResourceSupppAimNameInfo;
	public UILabel	elevenResourceSupppAllianceName;
	public UILabel	elevenResourceSupppAllianceNameInfo;
	public UILabel	elevenResourceSupppPlayerTitle;
	public UILabel	elevenResourceSupppPlayerName;

	public UILabel	elevenResourceSupppBasePos;
	public UILabel	elevenResourceSupppBasePosInfo;
	public UILabel	elevenResourceSupppOilNameInfo;
	public UILabel	elevenResourceSupppElecNameInfo;
	public UILabel	elevenResourceSupppUranNameInfo;
	public UISlider	elevenResourceSupppTimeSlider;
	public UILabel 	elevenResourceSupppTimeInfo;

	public GameObject addTraceTimeInfo;
	public UILabel addTraceTimeTitleInfo;
	public UILabel	addTraceTimeAimInfo;
	public UILabel	addTraceTimeAimName;
	public UILabel	addTraceTimeAimNameInfo;
	public UILabel	addTraceTimePlayerTitle;
	public UILabel	addTraceTimePlayerName;
	
	public UILabel	addTraceTimeBasePos;
	public UILabel	addTraceTimeBasePosInfo;
	public UISlider	addTraceTimeTimeSlider;
	public UILabel 	addTraceTimeTimeInfo;
	/// <summary>
	/// World unit coordinates of the target, set by levelDiffInfoInit and later read by GoToPos to
	/// centre the map.
	/// </summary>
	private WorldUnit _unit;

	/// <summary>
	/// Display strings built once in levelDiffInfoInit and then reused by whichever Show method
	/// runs.
	/// </summary>
	private string _titleInfo;
	private string _aimInfo;
	private string _playeName;
	private string _aimNameInfo;
	private string _basePosInfo;
	private string _AllianceNameInfo;
	private string _cvNameInfo;

	/// <summary>
	/// When _Piratewatch is non-null it takes precedence over _Normwatch in both levelDiffInfoInit
	/// and SetTrackProgressBar.
	/// </summary>
	PirateAnimationData _Piratewatch;
	S2CWatchInfo _Normwatch;
	/// <summary>
	/// Stays white when levelDiffInfoInit gets a type outside 1 to 5, because the switch then has
	/// no matching case.
	/// </summary>
	private Color fontColor = Color.white;

	private int _cityType;
	private int _RaderLevel;

	/// <summary>
	/// View-space coordinates converted from _unit; they appear to the player as the underlined "X:
	/// Y:" text.
	/// </summary>
	private WorldUnit viewUnit;

	/// <summary>
	/// Must run before levelDiffInfoInit, which reads _Normwatch whenever no pirate data is set.
	/// </summary>
	public void SetDataStrctLevelDiffInfo(S2CWatchInfo watch)
	{
		isNormal = true;
		_Normwatch = watch;
	}

	/// <summary>
	/// Sets isNormal to false, so levelDiffInfoInit skips the alliance-name lookup that reads
	/// _Normwatch.
	/// </summary>
	public void SetDataStrctLevelDiffInfo(PirateAnimationData watch)
	{
		isNormal = false;
		_Piratewatch = watch;
	}
	
	/// <summary>
	/// type chooses both the data branch and the title and colour; level is the radar level, which
	/// gates the alliance name (above 15) and the progress bar (above 5) in later calls.
	/// </summary>
	public void levelDiffInfoInit(int type,int level,string aimInfo)
	{
		_aimInfo = aimInfo;
		_cityType = type;
		_RaderLevel = level;
		if (_Piratewatch != null)
		{
			// Converts land coordinates to a world unit and then to a view unit; the [u] and [/u]
			// tags are NGUI underline markup.
			_unit = World.TransformLandToUnit(_Piratewatch.PVEInfo.origin.x, _Piratewatch.PVEInfo.origin.y);
			viewUnit = World.TransformUnitToViewUnit(_unit.x,_unit.y);
			_basePosInfo = "[u]" + "X:" + viewUnit.x + " Y:" + viewUnit.y + "[/u]";
			// The pirate ID is looked up from the data's num and level, and the pirate's name
			// comes from that ID.
			int pirateID = ExlField_PirateData.GetPirateID(_Piratewatch.PVEInfo.num,_Piratewatch.PVEInfo.level);
			_playeName = ExlField_PirateData.GetPirateNameByID(pirateID);
		}
		else if (type == 5)
		{
			// Type 5 reads the track part of the watch message; the else branch below reads
			// hint.troop and hint.march instead.
			if (_Normwatch.track.allianceTag.Length == 0)
			{
				_playeName = _Normwatch.track.name;
			}
			else
			{
				_playeName = "(" + _Normwatch.track.allianceTag + ")" + _Normwatch.track.name;
			}
			_unit = World.TransformLandToUnit(_Normwatch.track.point.x, _Normwatch.track.point.y);
			viewUnit = World.TransformUnitToViewUnit(_unit.x,_unit.y);
			_basePosInfo = "[u]" + "X:" + viewUnit.x + " Y:" + viewUnit.y + "[/u]";
			_playeName = _Normwatch.track.name;
		}
		else
		{
			if (_Normwatch.hint.troop.alliance_name == null && _RaderLevel > 5)
			{
				_playeName = _Normwatch.track.name;
			}
			else
			{
				_playeName = "(" + _Normwatch.hint.troop.alliance_name + ")" + _Normwatch.hint.march.owner;
			}
			// The coordinates come from the march point, not the track point used for type 5.
			_unit = World.TransformLandToUnit(_Normwatch.hint.march.point.x, _Normwatch.hint.march.point.y);
			viewUnit = World.TransformUnitToViewUnit(_unit.x,_unit.y);
			_basePosInfo = "[u]" + "X:" + viewUnit.x + " Y:" + viewUnit.y + "[/u]";
			_playeName = _Normwatch.hint.march.owner;
		}
		// Types 1, 3 and 5 get a red-tinted colour and types 2 and 4 a green-tinted one, and each
		// type has its own text-table title; other types keep the previous title and colour.
		switch (type)
		{
			case 1:
				fontColor = new Color(1f, 0.3254902f, 0.3254902f, 1f);
				_titleInfo = ExlDataMgr.GetText(1000);
				// Only type 1 with normal data and radar level 16 or more stores the alliance
				// name, so at level 15 _AllianceNameInfo keeps its earlier value. The isNormal
				// check keeps this branch from reading _Normwatch when pirate data is in use.
				if (_RaderLevel > 15 && isNormal)
				{
					_AllianceNameInfo = _Normwatch.hint.troop.alliance_name;
				}
			break;
			case 2:
				fontColor = new Color(0.60784316f, 1f, 0.4862745f, 1f);
				_titleInfo = ExlDataMgr.GetText(1004);
			break;
			case 3:
				fontColor = new Color(1f, 0.3254902f, 0.3254902f, 1f);
				_titleInfo = ExlDataMgr.GetText(1002);
			break;
			case 4:
				fontColor = new Color(0.60784316f, 1f, 0.4862745f, 1f);
				_titleInfo = ExlDataMgr.GetText(1006);
			break;
			case 5:
				fontColor = new Color(1f, 0.3254902f, 0.3254902f, 1f);
				_titleInfo = ExlDataMgr.GetText(1008);
			break;
		}
	}

	
	/// <summary>
	/// This method never assigns go or timeLable, so Update keeps driving whatever slider an
	/// earlier Show call bound, or nothing if none did.
	/// </summary>
	public void ShowFiveInfo()
	{
		CloseelevenInfo();
		ColseFifteenAttackInfo();
		ColoseElevenTroopSuppInfo();
		ColseelevenResourceSupppInfo();
		CloseAddTraceTime();
		
		// Checking activeSelf first avoids a redundant SetActive call when the section is already
		// visible.
		if (!fiveInfo.gameObject.activeSelf)
		{
			fiveInfo.gameObject.SetActive(true);
		}
		
		this.fiveTitleInfo.text = _titleInfo;
		this.fiveAimInfo.text = _aimInfo;
		fiveAimInfo.color = fontColor;
		// The aim-name label is given the title text, not a separate name.
		this.fiveAimNameInfo.text = _titleInfo;
		fiveAimNameInfo.color = fontColor;
	}
	
	private void CloseFiveInfo()
	{
		if (fiveInfo.gameObject.activeSelf)
		{
			fiveInfo.gameObject.SetActive(false);
		}
	}
	
	public void ShowelevenInfo()
	{
		CloseFiveInfo();
		ColseFifteenAttackInfo();
		ColoseElevenTroopSuppInfo();
		ColseelevenResourceSupppInfo();
		CloseAddTraceTime();
		
		if (!elevenInfo.gameObject.activeSelf)
		{
			elevenInfo.gameObject.SetActive(true);
		}
		
		this.elevenTitleInfo.text = _titleInfo;
		this.elevenTitleInfo.text = _titleInfo;
		fiveTitleInfo.color = fontColor;
		this.elevenAimInfo.text = _aimInfo;
		elevenAimInfo.color = fontColor;
		this.elevenAimNameInfo.text = _titleInfo;
		elevenAimNameInfo.color = fontColor;
		this.elevenPlayerName.text = _playeName;
		elevenPlayerName.color = fontColor;
		this.elevenBasePosInfo.text = _basePosInfo;
		// At radar level 5 or below no slider is bound here, so SetTrackProgressBar returns at
		// once unless an earlier Show call set go.
		if (_RaderLevel > 5)
		{
			go = elevenTimeSlider;
			timeLable = elevenTimeInfo;
		}
	}
	
	private void CloseelevenInfo()
	{
		if (elevenInfo.gameObject.activeSelf)
		{
			elevenInfo.gameObject.SetActive(false);
		}
	}
	
	public void ShowFifteenAttackInfo()
	{
		CloseFiveInfo();
		CloseelevenInfo();
		ColoseElevenTroopSuppInfo();
		ColseelevenResourceSupppInfo();
		CloseAddTraceTime();
		
		if (!fifteenAttackInfo.gameObject.activeSelf)
		{
			fifteenAttackInfo.gameObject.SetActive(true);
		}
		
		this.fifteenAttackTitleInfo.text = _titleInfo;
		this.fifteenAttackTitleInfo.text = _titleInfo;
		this.fifteenAttackAimInfo.text = _aimInfo;
		fifteenAttackAimInfo.color = fontColor;
		this.fifteenAttackAimNameInfo.text = _titleInfo;
		fifteenAttackAimNameInfo.color = fontColor;
		this.fifteenAttackPlayerName.text = _playeName;
		fifteenAttackPlayerName.color = fontColor;
		this.fifteenAttackBasePosInfo.text = _basePosInfo;
		fifteenAttackBasePosInfo.color = fontColor;
		// This label is null unless levelDiffInfoInit ran with type 1, normal data and radar level
		// above 15.
		this.fifteenAttackAllianceNameInfo.text = _AllianceNameInfo;
		if (_RaderLevel > 5)
		{
			go = fifteenAttackTimeSlider;
			timeLable = fifteenAttackTimeInfo;
		}
	}
	
	private void ColseFifteenAttackInfo()
	{
		if (fifteenAttackInfo.gameObject.activeSelf)
		{
			fifteenAttackInfo.gameObject.SetActive(false);
		}
	}
	
	public void ShowElevenTroopSuppInfo()
	{
		CloseFiveInfo();
		CloseelevenInfo();
		ColseFifteenAttackInfo();
		ColseelevenResourceSupppInfo();
		CloseAddTraceTime();
		
		if (!elevenTroopInfo.gameObject.activeSelf)
		{
			elevenTroopInfo.gameObject.SetActive(true);
		}
		
		this.elevenTroopTitleInfo.text = _titleInfo;

		this.elevenTroopAimInfo.text = _aimInfo;
		elevenTroopAimInfo.color = fontColor;
		this.elevenTroopAimNameInfo.text = _titleInfo;
		elevenTroopAimNameInfo.color = fontColor;
		this.elevenTroopPlayerName.text = _playeName;
		elevenTroopPlayerName.color = fontColor;
		this.elevenTroopBasePosInfo.text = _basePosInfo;
		elevenTroopBasePosInfo.color = fontColor;
		if (_RaderLevel > 5)
		{
			go = elevenTroopTimeSlider;
			timeLable = elevenTroopTimeInfo;
		}
	}
	
	public void ColoseElevenTroopSuppInfo()
	{
		if (elevenTroopInfo.gameObject.activeSelf)
		{
			elevenTroopInfo.gameObject.SetActive(false);
		}
	}
	
	public void ShowelevenResourceSupppInfo()
	{
		CloseFiveInfo();
		CloseelevenInfo();
		ColseFifteenAttackInfo();
		ColoseElevenTroopSuppInfo();
		CloseAddTraceTime();
		
		if (!elevenResourceSupppInfo.gameObject.activeSelf)
		{
			elevenResourceSupppInfo.gameObject.SetActive(true);
		}
		
		this.elevenResourceSupppTitleInfo.text = _titleInfo;
		this.elevenResourceSupppTitleInfo.text = _titleInfo;
		elevenResourceSupppTitleInfo.color = fontColor;
		this.elevenResourceSupppAimInfo.text = _aimInfo;
		elevenResourceSupppAimInfo.color = fontColor;
		this.elevenResourceSupppAimNameInfo.text = _titleInfo;
		elevenResourceSupppAimNameInfo.color = fontColor;
		this.elevenResourceSupppPlayerName.text = _playeName;
		elevenResourceSupppPlayerName.color = fontColor;
		this.elevenResourceSupppBasePosInfo.text = _basePosInfo;
		elevenResourceSupppBasePosInfo.color = fontColor;
		// All three resource labels are reset to "0" first, so any resource missing from the list
		// shows zero.
		this.elevenResourceSupppOilNameInfo.text = 0.ToString();
		this.elevenResourceSupppElecNameInfo.text = 0.ToString();
		this.elevenResourceSupppUranNameInfo.text = 0.ToString();

		// Key 4 fills the Oil label, 3 the Elec label and 2 the Uran label, each as "+" followed
		// by GameCoinUtil.ToQianFenHaoString of the value; other keys are ignored, and a later
		// entry with the same key overwrites an earlier one.
		if (_Normwatch.hint.march.rss.Count > 0)
		{
			for (int i = 0; i < _Normwatch.hint.march.rss.Count; ++i)
			{
				if (_Normwatch.hint.march.rss[i].key == 4)
				{
					this.elevenResourceSupppOilNameInfo.text = "+" + GameCoinUtil.ToQianFenHaoString(_Normwatch.hint.march.rss[i].value);
				}
				else if (_Normwatch.hint.march.rss[i].key == 3)
				{
					this.elevenResourceSupppElecNameInfo.text = "+" + GameCoinUtil.ToQianFenHaoString(_Normwatch.hint.march.rss[i].value);
				}
				else if (_Normwatch.hint.march.rss[i].key == 2)
				{
					this.elevenResourceSupppUranNameInfo.text = "+" + GameCoinUtil.ToQianFenHaoString(_Normwatch.hint.march.rss[i].value);
				}
			}
		}
		
		if (_RaderLevel > 5)
		{
			go = elevenResourceSupppTimeSlider;
			timeLable = elevenResourceSupppTimeInfo;
		}
	}
	
	private void ColseelevenResourceSupppInfo()
	{
		if (elevenResourceSupppInfo.gameObject.activeSelf)
		{
			elevenResourceSupppInfo.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Unlike the other Show methods, this one binds the slider without checking the radar level.
	/// </summary>
	public void ShowAddTraceTime()
	{
		CloseFiveInfo();
		CloseelevenInfo();
		ColseFifteenAttackInfo();
		ColoseElevenTroopSuppInfo();
		ColseelevenResourceSupppInfo();
		
		if (!addTraceTimeInfo.gameObject.activeSelf)
		{
			addTraceTimeInfo.gameObject.SetActive(true);
		}
		
		this.addTraceTimeTitleInfo.text = _titleInfo;
		this.addTraceTimeAimInfo.text = _aimInfo;
		addTraceTimeAimInfo.color = fontColor;
		this.addTraceTimeAimNameInfo.text = _titleInfo;
		addTraceTimeAimNameInfo.color = fontColor;
		this.addTraceTimePlayerName.text = _playeName;
		addTraceTimePlayerName.color = fontColor;
		this.addTraceTimeBasePosInfo.text = _basePosInfo;
		addTraceTimeBasePosInfo.color = fontColor;
		go = addTraceTimeTimeSlider;
		timeLable = addTraceTimeTimeInfo;
	}
	
	private void CloseAddTraceTime()
	{
		if (addTraceTimeInfo.gameObject.activeSelf)
		{
			addTraceTimeInfo.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// go is the slider the progress bar drives and timeLable its time text; while go is null,
	/// per-frame updates do nothing.
	/// </summary>
	private UISlider go;
	private UILabel timeLable;
	private void Update()
	{
		SetTrackProgressBar();
	}
	
	bool isNormal = true;
	float normTrackTime;
	float normHintTime;
	/// <summary>
	/// The timer source follows the same priority as levelDiffInfoInit: pirate data first, then
	/// track for type 5, then hint.march. Whichever source is used, a remaining time of zero or
	/// less closes the INFO group and stops further updates.
	/// </summary>
	private void SetTrackProgressBar()
	{
		if(go == null)
		{
			return;
		}
		if(_Piratewatch != null)
		{
			// Pirate case: the slider shows the elapsed fraction and the label the remaining
			// seconds. For example, with startTime 100, endTime 400 and a countdown of 120, the
			// span is 300, the slider is (300 - 120) / 300 = 0.6 and the label formats 120.
			double value = _Piratewatch.GetCountDown();
			if (value <= 0)
			{
				WorldUIMain.Instance.CloseUIWindow(UI_GROUP.INFO);
				return;
			}
			double piratetimer = _Piratewatch.PVEInfo.endTime - _Piratewatch.PVEInfo.startTime;
			float percent = (float)((piratetimer - value)/piratetimer);
			go.value = percent;
			float piratevalue = (float)(piratetimer - (piratetimer - value));
			timeLable.text = DateTimeExtend.ToSmartTimeFormatString((int)piratevalue);
			return;
		}
		if (_cityType == 5)
		{
			if (_Normwatch.track != null)
			{
				// The remaining time is totalTime minus time; for example, totalTime 600 and time
				// 150 leave 450 seconds, which is what the label shows.
				float progressValue = (float)(_Normwatch.track.totalTime - _Normwatch.track.time);
				if (progressValue <= 0)
				{
					WorldUIMain.Instance.CloseUIWindow(UI_GROUP.INFO);
					return;
				}
				float value = (float)(_Normwatch.track.time / _Normwatch.track.totalTime);
				go.value = value;
				timeLable.text = DateTimeExtend.ToSmartTimeFormatString((int)progressValue);
			}
		}
		else
		{
			if (_Normwatch.hint.march != null)
			{
				// Other types count down from the march's targetTime minus currTime instead.
				float progressValue = _Normwatch.hint.march.targetTime - _Normwatch.hint.march.currTime;
				if (progressValue <= 0)
				{
					WorldUIMain.Instance.CloseUIWindow(UI_GROUP.INFO);
					return;
				}
				float value = (float)(_Normwatch.hint.march.currTime / _Normwatch.hint.march.targetTime);
				go.value = value;
				timeLable.text = DateTimeExtend.ToSmartTimeFormatString((int)progressValue);
			}
		}
	}
	
	// 增加追踪
	public void OnAddTimeBtnClick()
	{
		// Adding tracking is refused in cross-server mode (a message is pushed instead) and while
		// LeagueMatchMgr reports a join state (an error tip is shown).
		if (Game.CrossServerMgr.IsCrossServer)
		{
			Game.CrossServerMgr.PushMessage();
			return;
		}

		if (Game.LeagueMatchMgr.GetJoinState())
		{
			Game.LeagueMatchMgr.ErrorTip(1, null);
			return;
		}

		// Opens an ItemSingle window in the INFO group whose confirm callback is OnAddTracking. A
		// null result means the window could not be opened, so nothing happens.
		ComponentBase go = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle", UI_GROUP.INFO, 0);
		if(go == null)
		{
			return;
		}
		ItemSingle itemSingle = (ItemSingle)go;
		if (_Normwatch.track.allianceTag == string.Empty || _Normwatch.track == null)
		{
			itemSingle.InitItemSingle(150, OnAddTracking, null, (ExlDataMgr.GetText(1082) + ":" + _Normwatch.track.name), 0, "Target");
		}
		else
		{
			itemSingle.InitItemSingle(150, OnAddTracking, null, (ExlDataMgr.GetText(1082) + ":" + "(" + _Normwatch.track.allianceTag + ")" + _Normwatch.track.name), 0, "Target");
		}
	}
	
	/// <summary>
	/// Sends C2SAddTracking using the track fields of _Normwatch, ignoring the data argument, and
	/// then closes the INFO group.
	/// </summary>
	private void OnAddTracking(System.Object data)
	{
		// 发请求
		GameSendMsg.C2SAddTracking(_Normwatch.track.trackRoleId, _Normwatch.track.point, _Normwatch.track.name, _Normwatch.track.countryId, _Normwatch.track.allianceName, _Normwatch.track.allianceTag);
		WorldUIMain.Instance.CloseUIWindow(UI_GROUP.INFO);
	}
	
	/// <summary>
	/// Closes every UI panel, not just the INFO group.
	/// </summary>
	public void OnColse()
	{
		WorldUIMain.Instance.CloseAllUIPanel();
	}
	
	/// <summary>
	/// Applies the same cross-server and league-match guards as OnAddTimeBtnClick. The jump only
	/// happens when the player is outside the world view: panels close, the scene switches, the map
	/// centres on _unit and BackPanel closes. Inside the world view it does nothing.
	/// </summary>
	public void GoToPos()
	{
		if (Game.CrossServerMgr.IsCrossServer)
		{
			Game.CrossServerMgr.PushMessage();
			return;
		}

		if (Game.LeagueMatchMgr.GetJoinState())
		{
			Game.LeagueMatchMgr.ErrorTip(1, null);
			return;
		}

		if (!WorldUIMain.Instance.isInWorld)
		{
			WorldUIMain.Instance.CloseAllUIPanel();
			WorldUIMain.Instance.OnSceneChange(null, true);
			WorldLandData landUnit = World.Instance.GetWorldLandData(_unit.x, _unit.y, false);
			WorldUIMain.Instance.GotoPositionByUnit(_unit.x, _unit.y);
			BackPanel.Close();
		}
	}
}
