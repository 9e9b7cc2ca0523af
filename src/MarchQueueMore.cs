/*
 * Drives one row of the march queue: given a march record, it fills a coordinate and target label,
 * chooses which of three buttons (speed-up, back, item) to show, and sets what each click does,
 * then refreshes the time text and the progress slider every frame. InitQueueTimeMarchInfo is the
 * entry point; it stores the record and runs SetTargetLabel, then QTimeMarchInfo. While the
 * component is enabled it listens for march change events from the Game singleton, and a change
 * for the same marchId reruns both setup methods. QTimeMarchInfo stores mode strings that the
 * click handlers later compare against, so it must run before any button is clicked.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using net_pb;

public class MarchQueueMore : MonoBehaviour {
	public UISlider queueSlider;
	public UILabel labName;
	public UILabel timeLab;
    public UISprite SpeedUpBtn;
	public UILabel TargetPoint;
	public UILabel TargetLab;
	private bool _block = true;
	public UIButton ItemSpr;
	public UIButton BackBtn;
	public UIButton SpeedItemBtn;
	/// <summary>
	/// Mode strings written by QTimeMarchInfo and matched exactly by ItemDeploy, BackBtnClick and
	/// SpeedUPBtn; a value no handler lists makes its click do nothing.
	/// </summary>
	private string _ItemSprType = string.Empty;
	private string _BackBtnClickType;
	private string _SpeedType = string.Empty;
	/// <summary>
	/// Record read by the button logic and by Update. QTimeMarchInfo assigns it from its argument,
	/// so after init it is the same object as info.
	/// </summary>
	private PBMarchInfo MarchInfo;
    public string titleType;

	/// <summary>
	/// Written only by ShowButtonState; QTimeMarchInfo reads it at its end to set bol and bol1, so
	/// without a ShowButtonState call it stays QUEUE_NULL.
	/// </summary>
	private QueueTimeType QTimeType = QueueTimeType.QUEUE_NULL;
	/// <summary>
	/// Seconds between switches of Update's rotating text, measured on Time.realtimeSinceStartup.
	/// </summary>
	private float TICKT_TIME = 3f;
	/// <summary>
	/// Both flags start true on every QTimeMarchInfo call, and states where the march is stationary
	/// clear them; PosAndTimeIcon branches on IsIconMove and the timer label hides when either flag
	/// is false.
	/// </summary>
	private bool IsIconMove = true;
	private bool IsInfoMove = true;
	/// <summary>
	/// When true, a rally cancel from the back button asks for confirmation first; only march types
	/// 6 and 21 write it.
	/// </summary>
	private bool _IsCancelReal = false;

	List<PBMarchInfo> RallyMarchesList=new List<PBMarchInfo>();
	bool bol;
	bool bol1;
	/// <summary>
	/// Set by PosAndTimeIcon just before it requests rally data, so the alliance marches handler
	/// acts only on a reply the player asked for.
	/// </summary>
	bool isBtnClick;
    WorldLandData data;
    bool ifShowData;
    /// <summary>
    /// Optional formation from init, read only when the Normal item button is clicked.
    /// </summary>
    S2CWarShipFormation shipFormation;
	PBMarchInfo info;
    private int commandPower;
	/// <summary>
	/// Starts the slider empty so no stale value shows before the first Update.
	/// </summary>
	void Awake()
	{
		queueSlider.value = 0;
	}
	void Start () {
	}

    /// <summary>
    /// Subscriptions are paired with OnDisable so a disabled or destroyed row stops getting march
    /// events.
    /// </summary>
    void OnEnable()
    {
		Singleton<Game>.Instance.HallWarAllianceMarches += Instance_HallWarAllianceMarches;
		Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += Instance_S2CPlayerMarchChangeEvt;
    }

    void OnDisable()
    {
		Singleton<Game>.Instance.HallWarAllianceMarches -= Instance_HallWarAllianceMarches;
		Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= Instance_S2CPlayerMarchChangeEvt;
    }

	/// <summary>
	/// Updates are ignored until init has stored this.info, and they are ignored for any other
	/// marchId. For a match, the new record replaces both this.info and, through QTimeMarchInfo,
	/// MarchInfo.
	/// </summary>
	void Instance_S2CPlayerMarchChangeEvt(PBMarchInfo info)
	{
		if (this.info != null)
		{
			if (info != null && this.info.marchId == info.marchId)
			{
				this.info = info;
				// At state 100 with a nonzero formationId, an open battle panel is closed and the
				// row is not refreshed. With no battle panel open, it falls through to the refresh
				// below.
				if (info.state == 100)
				{
					if (info.formationId != 0)
					{
						if (BattlePanelUI.Instance != null)
						{
							BattlePanelUI.Instance.ClickBack();
							return;
						}
					}
					else
					{
						// The special-march reset runs 0.05 s later; the row is still refreshed
						// right away below.
						Invoke("ResetQueue", 0.05f);
					}
				}
				QTimeMarchInfo(info);
				SetTargetLabel(info);
			}
		}
	}
	/// <summary>
	/// Called by name through Invoke, so renaming it breaks the string in the change handler.
	/// </summary>
	void ResetQueue()
	{
		if (QueueTimeBattleUI.Instance != null)
			QueueTimeBattleUI.Instance.ResetClickSpecialMarchBtn();
	}
	public void MarchReturn()
	{
	}

	public void MarchRunning()
	{
	}

	public void MarchSupport() 
	{
	}
	void Instance_HallWarAllianceMarches(S2CAllianceMarches Marches)
	{
		// Replies that arrive without a pending click are ignored entirely, including the loading
		// overlay.
		if (isBtnClick)
		{
			LittleLoading.Close();
			RallyMarchesList = new List<PBMarchInfo>();
			// The freshly made list is replaced at once by the reply's own list, so
			// RallyMarchesList points at the server data.
			RallyMarchesList = Marches.rally_marches;
			foreach (PBMarchInfo info in RallyMarchesList)
			{
				if (info != null)
				{
					// Matches the reply entry to this row by rallyId; the null check above skips
					// empty entries.
					if (info.rallyId.Equals(MarchInfo.rallyId))
					{
						GameObject rallyNewObj = null;
			
						if (rallyNewObj == null)
						{
							return;
						}
						
						HallOfWarRally rally = rallyNewObj.GetComponent<HallOfWarRally>();
						rally.InitRallyInfo(info, 0, info.targetTime - info.curTime, Marches.rally_troops);
						isBtnClick = false;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Closes open world panels, switches the scene, then converts the target's land coordinates to
	/// unit coordinates before centering the camera there.
	/// </summary>
	void GotoWorld()
	{
		WorldUIMain.Instance.CloseAllUIPanel ();
		WorldUIMain.Instance.OnSceneChange(null, true);

		// 进入世界地图
		WorldUnit unit = World.TransformLandToUnit (MarchInfo.target.x, MarchInfo.target.y);
		WorldUIMain.Instance.GotoPositionByUnit (unit.x, unit.y);
	}

	/// <summary>
	/// The order of calls matters: info must be set before either setup method, because
	/// QTimeMarchInfo copies it into MarchInfo for the handlers and Update.
	/// </summary>
	public void InitQueueTimeMarchInfo(PBMarchInfo info, S2CWarShipFormation shipFormation = null)
	{
		this.info = info;
        this.shipFormation = shipFormation;
        // Stored from the record's rally troop capacity; nothing shown reads it.
        commandPower = info.rallyTroopCapacity;
		
		SetTargetLabel(info);
		QTimeMarchInfo(info);
	}

	/// <summary>
	/// Builds the coordinate text by converting land coordinates to unit coordinates and then to
	/// view coordinates, then picks the target name by marchType. For any marchType the switch does
	/// not list, TargetLab keeps its previous text.
	/// </summary>
	void SetTargetLabel(PBMarchInfo info)
	{
		WorldUnit unit = World.TransformLandToUnit(info.target.x, info.target.y);
		WorldUnit unit1 = World.TransformUnitToViewUnit(unit.x, unit.y);
		TargetPoint.text = "X:" + unit1.x + " Y:" + unit1.y;
		// The early returns in cases 1 and 4 leave TargetLab unchanged but keep the coordinate
		// text already written above.
		switch (info.marchType)
		{
			case 1:
				// 地块
				WorldUnit unit01 = World.TransformLandToUnit(info.target.x, info.target.y);
				// No land data at the target leaves the name unchanged.
				WorldLandData data01 = World.Instance.GetWorldLandData(unit01.x, unit01.y);
				if (data01 == null)
				{
					return;
				}
				// Land with no Data falls back to land type 1. The loop has no break, so if
				// several rows share the type, the last row's name wins.
				int landType = 1;
				if (data01.Data != null)
				{
					landType = data01.Data.landType;
				}
				
				for (int i = 0; i < ExlDataMgr.WorldLand.GetRowCount(); i++)
				{
					ExlRow row = ExlDataMgr.WorldLand.GetRowByIndex(i);
					if ((int)row.GetRowField(ExlField_WorldLand.LandType) == landType)
					{
						TargetLab.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_WorldLand.LandName).ToString());
					}
				}
				break;
			case 2:
				// 资源点
				TargetLab.text = ExlField_WorldBuilding.GetBuildingNameByType(info.targetRssType) + " " + ExlDataMgr.GetText(2000051) + info.targetRssLevel;
				break;
			// A player target shows its alliance tag in parentheses before the role name, for
			// example tag "ABC" and role name "Rover" give "(ABC)Rover"; a null or empty tag shows
			// only the name. Cases 4, 6, 7, 10, 11, 12, 15 and 22 repeat this rule.
			case 3:
				// 玩家
				if (info.targetAllianceTag == null || info.targetAllianceTag == string.Empty)
				{
					TargetLab.text = info.targetRoleName;
				}
				else
				{
					TargetLab.text = "(" + info.targetAllianceTag + ")" + info.targetRoleName;
				}
				break;
			// State 4 shows the land name; other states show the player. Unlike case 1 there is no
			// fallback land type, so land without Data matches no row and the name stays
			// unchanged.
			case 4:
				// 禁魔地块
				if (info.state == 4)
				{
					// 地块
					unit01 = World.TransformLandToUnit(info.target.x, info.target.y);
					// unit01 and data01 are declared in case 1's section; a switch block is one
					// scope in C#, so they are reused here and assigned before use.
					data01 = World.Instance.GetWorldLandData(unit01.x, unit01.y);
					if (data01 == null)
					{
						return;
					}
					
					for (int i = 0; i < ExlDataMgr.WorldLand.GetRowCount(); i++)
					{
						ExlRow row = ExlDataMgr.WorldLand.GetRowByIndex(i);
						if (data01.Data != null && (int)row.GetRowField(ExlField_WorldLand.LandType) == data01.Data.landType)
						{
							TargetLab.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_WorldLand.LandName).ToString());
						}
					}
				}
				else
				{
					if (info.targetAllianceTag == null || info.targetAllianceTag == string.Empty)
					{
						TargetLab.text = info.targetRoleName;
					}
					else
					{
						TargetLab.text = "(" + info.targetAllianceTag + ")" + info.targetRoleName;
					}
				}
				break;
			case 5:
				// 返回资源
				TargetLab.text = ExlField_WorldBuilding.GetBuildingNameByType(info.targetRssType) + " " + ExlDataMgr.GetText(2000051) + info.targetRssLevel;
				break;
			case 6:
				// 集结
				if (info.targetAllianceTag == null || info.targetAllianceTag == string.Empty)
				{
					TargetLab.text = info.targetRoleName;
				}
				else
				{
					TargetLab.text = "(" + info.targetAllianceTag + ")" + info.targetRoleName;
				}
				break;
			case 7:
				// 增援
				if (info.targetAllianceTag == null || info.targetAllianceTag == string.Empty)
				{
					TargetLab.text = info.targetRoleName;
				}
				else
				{
					TargetLab.text = "(" + info.targetAllianceTag + ")" + info.targetRoleName;
				}
				break;
			case 8:
				// 撤离
				TargetLab.text = ExlDataMgr.GetText(7002);
				break;
			case 9:
				// 支援资源
				TargetLab.text = ExlField_WorldBuilding.GetBuildingNameByType(100);
				break;
			case 10:
                // 参与联盟战争
				if (info.targetAllianceTag == null || info.targetAllianceTag == string.Empty)
				{
					TargetLab.text = info.targetRoleName;
				}
				else
				{
					TargetLab.text = "(" + info.targetAllianceTag + ")" + info.targetRoleName;
				}
				break;
			case 11:
				if (info.targetAllianceTag == null || info.targetAllianceTag == string.Empty)
				{
					TargetLab.text = info.targetRoleName;
				}
				else
				{
					TargetLab.text = "(" + info.targetAllianceTag + ")" + info.targetRoleName;
				}
				break;
			case 12:
				// 联盟战争
				if (info.targetAllianceTag == null || info.targetAllianceTag == string.Empty)
				{
					TargetLab.text = info.targetRoleName;
				}
				else
				{
					TargetLab.text = "(" + info.targetAllianceTag + ")" + info.targetRoleName;
				}
				break;
			case 15:
				// 联盟战争援助
				if (info.targetAllianceTag == null || info.targetAllianceTag == string.Empty)
				{
					TargetLab.text = info.targetRoleName;
				}
				else
				{
					TargetLab.text = "(" + info.targetAllianceTag + ")" + info.targetRoleName;
				}
				break;
			// Cases 21 and 20 show the pirate faction only when pirateId is positive; otherwise
			// the name stays unchanged.
			case 21:
				// 攻击海盗
				if (info.pirateId > 0)
				{
					TargetLab.text = ExlDataMgr.GetTranslation(ExlField_PirateData.GetPirateFactionByID(info.pirateId));
				}
				break;
			case 20:
				//  pvp撤离攻击 
				if (info.pirateId > 0)
				{
					TargetLab.text = ExlDataMgr.GetTranslation(ExlField_PirateData.GetPirateFactionByID(info.pirateId));
				}
				break;
			// State 1 shows the player; any other state with a positive pirateId shows the pirate
			// faction.
			case 22:
				// 增援海盗
				if (info.state == 1)
				{
					// 出发
					if (info.targetAllianceTag == null || info.targetAllianceTag == string.Empty)
					{
						TargetLab.text = info.targetRoleName;
					}
					else
					{
						TargetLab.text = "(" + info.targetAllianceTag + ")" + info.targetRoleName;
					}
				}
				else if (info.pirateId > 0)
				{
					// 返回
					TargetLab.text = ExlDataMgr.GetTranslation(ExlField_PirateData.GetPirateFactionByID(info.pirateId));
				}
				break;
			case 23:
				// 支援海盗返回
				TargetLab.text = ExlField_WorldBuilding.GetBuildingNameByType(100);
				break;
                
			// GetMinMiracleName returns null when no miracle id is found at the target point, and
			// that null is assigned as the text.
			case 25:
				// 神迹
				TargetLab.text = GetMinMiracleName(info.target.x, info.target.y);
				break;
                
			case 27:
                //忠魂
				TargetLab.text = ExlDataMgr.GetText(2000361);
				break;
			// While state is 6, the building is looked up at the march origin instead of its
			// target.
			case 28:
                //建筑
				if (info.state == 6)
				{
					TargetLab.text = GetLeaguePointName(info.targetRssType, info.origin);
				}
				else
				{
					TargetLab.text = GetLeaguePointName(info.targetRssType, info.target);
				}
				break;
			case 30:
                //军情局资源
				TargetLab.text = ExlDataMgr.GetText(2001223);
				break;
			// Takes the first building row of the record's targetRssType and shows its translated
			// name.
			case 29:
				//基地
				ExlRow rowObj = ExlField_BuildingDistribution.GetFirstBuildingForType(info.targetRssType); 
				TargetLab.text = ExlDataMgr.GetTranslation(rowObj.GetRowField(ExlField_BuildingDistribution.BuildingName).ToString());
				break;
		}
	}
    /// <summary>
    /// Returns an empty string when no building row matches the type and point.
    /// </summary>
    string GetLeaguePointName(int targetRssType, PBPoint target)
    {
        string name = string.Empty;
        ExlRow row = ExlField_BuildingDistribution.GetBuildingRow(targetRssType, target);
        if (row != null)
        {
            name = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_BuildingDistribution.BuildingName).ToString());
        }

        return name;
    }

    /// <summary>
    /// Returns null when PointGetMinId gives 0 for the point.
    /// </summary>
    string GetMinMiracleName(int x, int y)
    {
        string name = null;
        int id = Game.MiracleMgr.PointGetMinId(x, y);
        if (id != 0)
        {
            name = ExlField_WorldBuilding.GetBuildingNameById(id);
        }
        return name;
    }
	/// <summary>
	/// Maps state to a queue category: states 1 to 3 are marching, 5 is resource, 6 is returning,
	/// and 7 or 11 is war. Any other state leaves QTimeType as it was. bol is set for every
	/// category except resource, and bol1 only for resource.
	/// </summary>
	void ShowButtonState(PBMarchInfo MarchInfo)
	{
		if (MarchInfo.state == 1 ||
			MarchInfo.state == 2 ||
            MarchInfo.state == 3)
		{
			QTimeType = QueueTimeType.QUEUE_MARING;
		}
		else if (MarchInfo.state == 5)
		{
			QTimeType = QueueTimeType.QUEUE_RESOURCE;
		}
		else if (MarchInfo.state == 6)
		{
			QTimeType = QueueTimeType.QUEUE_RETURNING;
		}
		else if (MarchInfo.state == 7 || MarchInfo.state == 11)
		{
			QTimeType = QueueTimeType.QUEUE_WAR;
		}
		if (QTimeType != QueueTimeType.QUEUE_RESOURCE)
		{
			bol = true;
			bol1 = false;
		}
		else
		{
			bol = false;
			bol1 = true;
		}
	}
	
	/// <summary>
	/// Sends a rally cancel for this march with no confirmation.
	/// </summary>
	private void OnRallyCancel()
	{
		GameSendMsg.C2SRallyCancel(MarchInfo.marchId);
	}
	
	/// <summary>
	/// Opens the single-item window for a recall; if the window cannot be opened, nothing is sent.
	/// </summary>
	private void OnRecall()
	{
		ComponentBase obj = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle");
		
		if (obj == null)
		{
			return;
		}
		
		ItemSingle single = (ItemSingle)obj;
		
		single.InitItemSingleByRecall(108, null, MarchInfo, null, "Use Item");
	}
	
	/// <summary>
	/// Sends a go-home request for this march at once.
	/// </summary>
	private void OnGoHome()
	{
		GameSendMsg.C2SMarchGoHome(MarchInfo.marchId);
	}


	/// <summary>
	/// First clears the move flags back to true and hides all three buttons, so each call starts
	/// from a clean slate. Then one if block per marchType sets default click modes and, per state,
	/// shows buttons through the helpers and picks the status text. A state a type does not list
	/// leaves all buttons hidden and labName unchanged. Example: marchType 1 at state 1 shows speed
	/// and back, with back set to OnRecall and text 6039.
	/// </summary>
	void QTimeMarchInfo(PBMarchInfo info)
	{
        MarchInfo = info;
        IsIconMove = true;
        IsInfoMove = true;
		// Buttons are hidden here because the helpers below only ever switch buttons on.
		SpeedItemBtn.gameObject.SetActive(false);
		BackBtn.gameObject.SetActive(false);
		ItemSpr.gameObject.SetActive(false);
		if (MarchInfo.marchType == 1)
		{
			_ItemSprType = "Normal";
			_SpeedType = "OnSpeed";
			_BackBtnClickType = "OnGoHome";
			if (MarchInfo.state == 1)
			{
				SpeedAndRetrun();
				_BackBtnClickType = "OnRecall";
				labName.text = ExlDataMgr.GetText(6039);
			}
			else if (MarchInfo.state == 6)
			{
				labName.text = ExlDataMgr.GetText(6040);
				Speed();
			}
			else if (MarchInfo.state == 4)
			{
				InfoAndRetrun();
				labName.text = ExlDataMgr.GetText(6041);
                IsIconMove = false;
                IsInfoMove = false;
			}
		}
		if (MarchInfo.marchType == 2)
		{
			_ItemSprType = "Normal";
			_BackBtnClickType = "OnGoHome";
			_SpeedType = "OnSpeed";
			if (MarchInfo.state == 5)
			{
				labName.text = ExlDataMgr.GetText(6042);
				InfoAndRetrun();
                IsIconMove = false;
                IsInfoMove = false;
			}
			else if (MarchInfo.state == 1)
			{
				SpeedAndRetrun();
				_BackBtnClickType = "OnRecall";
				labName.text = ExlDataMgr.GetText(6039);
			}
			else if (MarchInfo.state == 6)
			{
				Speed();
				labName.text = ExlDataMgr.GetText(6040);
			}
			else if (MarchInfo.state == 9)
			{
				ItemSprs();
				labName.text = ExlDataMgr.GetText(6043);
                IsIconMove = false;
                IsInfoMove = false;
			}
		}
		if (MarchInfo.marchType == 3)
		{
			_ItemSprType = "Normal";
			_BackBtnClickType = "OnGoHome";
			_SpeedType = "OnSpeed";
			if (MarchInfo.state == 1)
			{
				SpeedAndRetrun();
				_BackBtnClickType = "OnRecall";
				labName.text = ExlDataMgr.GetText(6039);
			}
			else if (MarchInfo.state == 6)
			{
				Speed();
				labName.text = ExlDataMgr.GetText(6040);
			}
			else if (MarchInfo.state == 9)
			{
				ItemSprs();
				labName.text = ExlDataMgr.GetText(6043);
                IsIconMove = false;
                IsInfoMove = false;
			}
		} 
		if (MarchInfo.marchType == 4)
		{
			_ItemSprType = "Normal";
			_BackBtnClickType = "OnGoHome";
			_SpeedType = "OnSpeed";
			if (MarchInfo.state == 1)
			{
				SpeedAndRetrun();
				_BackBtnClickType = "OnRecall";
				labName.text = ExlDataMgr.GetText(6039);
			}
			else if (MarchInfo.state == 6)
			{
				Speed();
				BackBtn.gameObject.SetActive(false);
				labName.text = ExlDataMgr.GetText(6040);
			}
			else if (MarchInfo.state == 9)
			{
				ItemSprs();
				labName.text = ExlDataMgr.GetText(6043);
                IsIconMove = false;
                IsInfoMove = false;
			}
			else if (MarchInfo.state == 4)
			{
				InfoAndRetrun();
				labName.text = ExlDataMgr.GetText(6041);
                IsIconMove = false;
                IsInfoMove = false;
			}
		} 
		if (MarchInfo.marchType == 5)
		{
			_ItemSprType = "Normal";
			_BackBtnClickType = "OnGoHome";
			_SpeedType = "OnSpeed";
			if (MarchInfo.state == 1)
			{
				SpeedAndRetrun();
				_BackBtnClickType = "OnRecall";
				labName.text = ExlDataMgr.GetText(6039);
			}
			else if (MarchInfo.state == 6)
			{
				Speed();
				labName.text = ExlDataMgr.GetText(6040);
			}
			else if (MarchInfo.state == 9)
			{
				ItemSprs();
				labName.text = ExlDataMgr.GetText(6043);
                IsIconMove = false;
                IsInfoMove = false;
			}
			else if (MarchInfo.state == 5)
			{
				labName.text = ExlDataMgr.GetText(6042);
				InfoAndRetrun();
                IsIconMove = false;
                IsInfoMove = false;
			}
		} 
		if (MarchInfo.marchType == 9)
		{
			_ItemSprType = "Normal";
			_BackBtnClickType = "OnGoHome";
			_SpeedType = "OnSpeed";
			if (MarchInfo.state == 1)
			{
				SpeedAndRetrun();
				_BackBtnClickType = "OnRecall";
				labName.text = ExlDataMgr.GetText(1026);
			}
			else if (MarchInfo.state == 6)
			{
				Speed();
				labName.text = ExlDataMgr.GetText(6040);
			}
			else if (MarchInfo.state == 9)
			{
				ItemSprs();
				labName.text = ExlDataMgr.GetText(6043);
                IsIconMove = false;
                IsInfoMove = false;
			}
			else if (MarchInfo.state == 12)
			{
				labName.text = ExlDataMgr.GetText(2126);
				InfoAndRetrun();
                // InfoAndRetrun has just shown ItemSpr; state 12 hides it again so only the back
                // button stays.
                if (ItemSpr.gameObject.activeSelf)
                {
                    ItemSpr.gameObject.SetActive(false);
                }
                IsIconMove = false;
                IsInfoMove = false;
			}
		} 
		if (MarchInfo.marchType == 6)
		{
            // Reset for every type 6 record, so a confirmation flag from an earlier state does not
            // carry over to this one.
            _IsCancelReal = false;
			_ItemSprType = "Normal";
			_BackBtnClickType = "OnGoHome";
			_SpeedType = "OnSpeed";
			if (MarchInfo.state == 1)
			{
				SpeedAndRetrun();
				_BackBtnClickType = "OnRecall";
				labName.text = ExlDataMgr.GetText(6039);
			}
			else if (MarchInfo.state == 6)
			{
				Speed();
				labName.text = ExlDataMgr.GetText(6040);
			}
			else if (MarchInfo.state == 9)
			{
				ItemSprs();
				labName.text = ExlDataMgr.GetText(6043);
			}
			else if (MarchInfo.state == 7)
			{
                InfoAndRetrun();
                _IsCancelReal = true;
                _BackBtnClickType = "OnRallyCancel";
				labName.text = ExlDataMgr.GetText(6044);
                IsIconMove = false;
                IsInfoMove = false;
			}
		} 
		// Types 7, 22 and 999 default to the error modes, so clicks push a message instead of
		// acting; only states 1 and 6 switch the speed button to OnSpeed.
		if (MarchInfo.marchType == 7)
		{
			_ItemSprType = "Support";
			_BackBtnClickType = "OnRallyErr";
			_SpeedType = "OnSpeedErr";

			// Unlike most types, state 1 here shows only the speed button, with no back button.
			if (MarchInfo.state == 1)
			{
				Speed();
				_SpeedType = "OnSpeed";
				labName.text = ExlDataMgr.GetText(6039);
			}
			else if (MarchInfo.state == 6)
			{
				_SpeedType = "OnSpeed";
				Speed();
				labName.text = ExlDataMgr.GetText(6040);
			}
			else if (MarchInfo.state == 9)
			{
				InfoAndRetrun();
				labName.text = ExlDataMgr.GetText(6043);
			}
			else if (MarchInfo.state == 7)
			{
				ItemSprs();
				labName.text = ExlDataMgr.GetText(6044);
                IsIconMove = false;
                IsInfoMove = false;
			}
			else if (MarchInfo.state == 11)
			{
				// State 11 keeps both move flags true, so tapping the row follows the moving
				// march.
				ItemSprs();
				labName.text = ExlDataMgr.GetText(6039);
                IsIconMove = true;
                IsInfoMove = true;
			}
		}
		if (MarchInfo.marchType == 8)
		{
			_BackBtnClickType = "OnGoHome";
			_ItemSprType = "Normal";
			_SpeedType = "OnSpeed";
			if (MarchInfo.state == 1)
			{
				SpeedAndRetrun();
				_BackBtnClickType = "OnRecall";
				labName.text = ExlDataMgr.GetText(6039);
			}
			else if (MarchInfo.state == 6)
			{
				Speed();
				labName.text = ExlDataMgr.GetText(6040);
			}
			else if (MarchInfo.state == 9)
			{
				InfoAndRetrun();
				_BackBtnClickType = "OnGoHome";
				labName.text = ExlDataMgr.GetText(6043);
                IsIconMove = false;
                IsInfoMove = false;
			}
			else if (MarchInfo.state == 7)
			{
				ItemSprs();
				labName.text = ExlDataMgr.GetText(6044);
                IsIconMove = false;
                IsInfoMove = false;
			}
			else if (MarchInfo.state == 10)
			{
				InfoAndRetrun();
				labName.text = ExlDataMgr.GetText(6045);
                IsIconMove = false;
                IsInfoMove = false;
			}
		} 
	
		if (MarchInfo.marchType == 999)
		{
			_BackBtnClickType = "OnRallyErr";
			_ItemSprType = "Support";
			_SpeedType = "OnSpeedErr";
			if (MarchInfo.state == 1)
			{
				SpeedAndRetrun();
				_SpeedType = "OnSpeed";
				labName.text = ExlDataMgr.GetText(6039);
			}
			else if (MarchInfo.state == 6)
			{
				Speed();
				_SpeedType = "OnSpeed";
				labName.text = ExlDataMgr.GetText(6040);
			}
			else if (MarchInfo.state == 9)
			{
				ItemSprs();
				labName.text = ExlDataMgr.GetText(6043);
			}
			else if (MarchInfo.state == 7)
			{
				ItemSprs();
				labName.text = ExlDataMgr.GetText(6044);
                IsIconMove = false;
                IsInfoMove = false;
			}
			else if (MarchInfo.state == 10)
			{
				InfoAndRetrun();
				labName.text = ExlDataMgr.GetText(6045);
			}
		}
		if (MarchInfo.marchType == 10)
		{
			_BackBtnClickType = "OnRecall";
			_SpeedType = "OnSpeed";
			_ItemSprType = "Reinforcing";
			if (MarchInfo.state == 1)
			{
				SpeedAndRetrun();
				_BackBtnClickType = "OnRecall";
				labName.text = ExlDataMgr.GetText(1028);
			}
			else if (MarchInfo.state == 6)
			{
				Speed();
				labName.text = ExlDataMgr.GetText(6040);
			}
		}
		// _ItemSprType is not set for this type, so it keeps the value from the previous call; the
		// item button stays hidden in both listed states.
		if (MarchInfo.marchType == 11)
		{
			_BackBtnClickType = "OnRecall";
			_SpeedType = "OnSpeed";
			// This type uses state 2 for moving out, not state 1.
			if (MarchInfo.state == 2)
			{
				SpeedAndRetrun();
				labName.text = ExlDataMgr.GetText(1027);
			}
			else if (MarchInfo.state == 6)
			{
				Speed();
				labName.text = ExlDataMgr.GetText(6040);
			}
		}
		if (MarchInfo.marchType == 12)
		{
			//联盟战争
			_BackBtnClickType = "OnRecall";
			_ItemSprType = "Support";
			_SpeedType = "OnSpeed";
			if (MarchInfo.state == 1)
			{
				SpeedAndRetrun();
				_BackBtnClickType = "OnRecall";
				labName.text = ExlDataMgr.GetText(6039);
			}
			else if (MarchInfo.state == 6)
			{
				Speed();
				labName.text = ExlDataMgr.GetText(6040);
			}
			else if (MarchInfo.state == 8)
			{
				_BackBtnClickType = "OnGoHome";
				InfoAndRetrun();
				labName.text = ExlDataMgr.GetText(120);
                IsIconMove = false;
                IsInfoMove = false;
			}
		}

		if (MarchInfo.marchType == 15)
		{
			//联盟战争援助
			_BackBtnClickType = "OnRecall";
			_ItemSprType = "Support";
			_SpeedType = "OnSpeed";
			if (MarchInfo.state == 1)
			{
				SpeedAndRetrun();
				labName.text = ExlDataMgr.GetText(6039);
			}
			else if (MarchInfo.state == 6)
			{
				Speed();
				labName.text = ExlDataMgr.GetText(6040);
			}
			else if (MarchInfo.state == 8)
			{
				InfoAndRetrun();
				_BackBtnClickType = "OnGoHome";
				labName.text = ExlDataMgr.GetText(120);
                IsIconMove = false;
                IsInfoMove = false;
			}
		}
		if (MarchInfo.marchType == 20)
		{
			//PVP撤退攻击
			_ItemSprType = "Normal";
			_BackBtnClickType = "OnGoHome";
			_SpeedType = "OnSpeed";
			if (MarchInfo.state == 1)
			{
				SpeedAndRetrun();
				_BackBtnClickType = "OnRecall";
				labName.text = ExlDataMgr.GetText(6039);
			}
			else if (MarchInfo.state == 6)
			{
				Speed();
				labName.text = ExlDataMgr.GetText(6040);
			}
			else if (MarchInfo.state == 9)
			{
				ItemSprs();
				labName.text = ExlDataMgr.GetText(6043);
                IsIconMove = false;
                IsInfoMove = false;
			}
		}
		if (MarchInfo.marchType == 21)
		{
            _IsCancelReal = false;
			//攻击海盗
			_ItemSprType = "Normal";
			_BackBtnClickType = "OnGoHome";
			_SpeedType = "OnSpeed";
			if (MarchInfo.state == 1)
			{
				SpeedAndRetrun();
				_BackBtnClickType = "OnRecall";
				labName.text = ExlDataMgr.GetText(6039);
			}
			else if (MarchInfo.state == 6)
			{
				Speed();
				labName.text = ExlDataMgr.GetText(6040);
			}
			else if (MarchInfo.state == 9)
			{
				ItemSprs();
				labName.text = ExlDataMgr.GetText(6043);
			}
			else if (MarchInfo.state == 7)
			{
                InfoAndRetrun();
                _IsCancelReal = true;
                _BackBtnClickType = "OnRallyCancel";
				labName.text = ExlDataMgr.GetText(6044);
                IsIconMove = false;
                IsInfoMove = false;
			}
		}
		if (MarchInfo.marchType == 22)
		{
			//增援海盗
			_ItemSprType = "Support";
			_BackBtnClickType = "OnRallyErr";
			_SpeedType = "OnSpeedErr";
			
			if (MarchInfo.state == 1)
			{
				Speed();
				_SpeedType = "OnSpeed";
				labName.text = ExlDataMgr.GetText(6039);
			}
			else if (MarchInfo.state == 6)
			{
				_SpeedType = "OnSpeed";
				Speed();
				labName.text = ExlDataMgr.GetText(6040);
			}
			else if (MarchInfo.state == 9)
			{
				ItemSprs();
				labName.text = ExlDataMgr.GetText(6043);
                IsIconMove = false;
                IsInfoMove = false;
			}
			else if (MarchInfo.state == 7)
			{
				ItemSprs();
				labName.text = ExlDataMgr.GetText(6044);
                IsIconMove = false;
                IsInfoMove = false;
			}
			else if (MarchInfo.state == 11)
			{
				ItemSprs();
				labName.text = ExlDataMgr.GetText(6039);
                IsIconMove = true;
                IsInfoMove = true;
			}
		}
		if (MarchInfo.marchType == 23)
		{
			//支援海盗返回
			_BackBtnClickType = "OnRecall";
			_ItemSprType = "Support";
			_SpeedType = "OnSpeed";
			if (MarchInfo.state == 1)
			{
				SpeedAndRetrun();
				labName.text = ExlDataMgr.GetText(1026);
			}
			else if (MarchInfo.state == 6)
			{
				Speed();
				labName.text = ExlDataMgr.GetText(6040);
			}
			else if (MarchInfo.state == 13)
			{
				// State 13 only changes the text; all buttons stay hidden.
				labName.text = ExlDataMgr.GetText(1028);
			}
		}
		if (MarchInfo.marchType == 25)
		{
			//神迹
			_BackBtnClickType = "OnGoHome";
			_ItemSprType = "Normal";
			_SpeedType = "OnSpeed";
			if (MarchInfo.state == 1)
			{
				SpeedAndRetrun();
				_BackBtnClickType = "OnRecall";
				labName.text = ExlDataMgr.GetText(6039);
			}
			else if (MarchInfo.state == 6)
			{
				Speed();
				labName.text = ExlDataMgr.GetText(6040);
			}
			else if (MarchInfo.state == 9)
			{
				InfoAndRetrun();
				_BackBtnClickType = "OnGoHome";
				labName.text = ExlDataMgr.GetText(6043);
                IsIconMove = false;
                IsInfoMove = false;
			}
			else if (MarchInfo.state == 7)
			{
				ItemSprs();
				labName.text = ExlDataMgr.GetText(6044);
                IsIconMove = false;
                IsInfoMove = false;
			}
			else if (MarchInfo.state == 10)
			{
				InfoAndRetrun();
				labName.text = ExlDataMgr.GetText(6045);
                IsIconMove = false;
                IsInfoMove = false;
			}
		}
		if (MarchInfo.marchType == 27)
		{
            //忠魂墓地
			_ItemSprType = "Normal";
			_SpeedType = "OnSpeed";
			_BackBtnClickType = "OnGoHome";
			if (MarchInfo.state == 1)
			{
				SpeedAndRetrun();
				_BackBtnClickType = "OnRecall";
				labName.text = ExlDataMgr.GetText(6039);
			}
			else if (MarchInfo.state == 6)
			{
				labName.text = ExlDataMgr.GetText(6040);
				Speed();
			}
			else if (MarchInfo.state == 9)
			{
				InfoAndRetrun();
				_BackBtnClickType = "OnGoHome";
				labName.text = ExlDataMgr.GetText(6043);
                IsIconMove = false;
                IsInfoMove = false;
			}
		} 
		if (MarchInfo.marchType == 30)
		{
            //军情局资源
			_ItemSprType = "Normal";
			_SpeedType = "OnSpeed";
			_BackBtnClickType = "OnGoHome";
			if (MarchInfo.state == 1)
			{
				SpeedAndRetrun();
				_BackBtnClickType = "OnRecall";
				labName.text = ExlDataMgr.GetText(6039);
			}
			else if (MarchInfo.state == 6)
			{
				labName.text = ExlDataMgr.GetText(6040);
				Speed();
			}
			else if (MarchInfo.state == 9)
			{
				InfoAndRetrun();
				_BackBtnClickType = "OnGoHome";
				labName.text = ExlDataMgr.GetText(6043);
                IsIconMove = false;
                IsInfoMove = false;
			}
		} 
		if (MarchInfo.marchType == 29)
		{
			//基地
			_ItemSprType = "Normal";
			_BackBtnClickType = "OnGoHome";
			_SpeedType = "OnSpeed";
			if (MarchInfo.state == 5)
			{
				labName.text = ExlDataMgr.GetText(6042);
				InfoAndRetrun();
                IsIconMove = false;
                IsInfoMove = false;
			}
			else if (MarchInfo.state == 1)
			{
				SpeedAndRetrun();
				_BackBtnClickType = "OnRecall";
				labName.text = ExlDataMgr.GetText(6039);
			}
			else if (MarchInfo.state == 6)
			{
				Speed();
				labName.text = ExlDataMgr.GetText(6040);
			}
			else if (MarchInfo.state == 9)
			{
				ItemSprs();
				labName.text = ExlDataMgr.GetText(6043);
                IsIconMove = false;
                IsInfoMove = false;
			}
			// Defaults used when row 300 is missing: 2 personal points a minute and an alliance
			// ratio of 1.5. This scoring setup runs for every state of type 29, not just state 5.
			allianceRoleBiLi = 1.5f;
			oneIntergal = 2;
			ExlRow BaseBattlingPointRow = ExlDataMgr.BattleBuilding.GetRowById(300);
			if (BaseBattlingPointRow != null)
			{
				oneIntergal = int.Parse(BaseBattlingPointRow.GetRowField(ExlField_BattleBuilding.PerMinPersonalPoint).ToString());
				// The alliance ratio is alliance points per minute over personal points per
				// minute; for example, 10 over 4 gives 2.5.
				allianceRoleBiLi = int.Parse(BaseBattlingPointRow.GetRowField(ExlField_BattleBuilding.PerMinAlliancePoint).ToString()) / (float)oneIntergal;
			}
			showType = 0;
			gatheringTime = MarchInfo.scoutType * 1000L;
			// gatheringTime is scoutType read as seconds and scaled to milliseconds, and the
			// subtraction treats GetServerTimeMilliseconds as milliseconds too; integer division gives
			// whole minutes. Example: 125000 ms elapsed gives 125 s, then 2 minutes.
			int elapsedMinutes = Mathf.FloorToInt((int)((Game.GetServerTimeMilliseconds() - gatheringTime) / 1000) / 60);
			// Total points expected so far: the record's count plus points earned since gathering
			// began. Example: getCount 10, 2 elapsed minutes and 4 points a minute give 18.
			tempMaxCount = (int)MarchInfo.getCount + elapsedMinutes * oneIntergal;
			// Integer division drops partial minutes: 18 points at 4 a minute gives 4 minutes, so
			// the target is gatheringTime plus 240000 ms.
			gatheringTargetTime = gatheringTime + (tempMaxCount / oneIntergal) * 60 * 1000;
		}
		if (MarchInfo.marchType == 28)
		{
            //联盟建筑
			_BackBtnClickType = "OnGoHome";
			_ItemSprType = "Normal";
			_SpeedType = "OnSpeed";
			if (MarchInfo.state == 1)
			{
				SpeedAndRetrun();
				_BackBtnClickType = "OnRecall";
				labName.text = ExlDataMgr.GetText(6039);
			}
			else if (MarchInfo.state == 6)
			{
				Speed();
				labName.text = ExlDataMgr.GetText(6040);
			}
			else if (MarchInfo.state == 9)
			{
				InfoAndRetrun();
				_BackBtnClickType = "OnGoHome";
				labName.text = ExlDataMgr.GetText(6043);
                IsIconMove = false;
                IsInfoMove = false;
			}
			else if (MarchInfo.state == 7)
			{
				ItemSprs();
				labName.text = ExlDataMgr.GetText(6044);
                IsIconMove = false;
                IsInfoMove = false;
			}
			else if (MarchInfo.state == 10)
			{
				InfoAndRetrun();
				labName.text = ExlDataMgr.GetText(6045);
                IsIconMove = false;
                IsInfoMove = false;
			}
		}

		// The timer label hides when either move flag is false, except in states 5, 7 and 12,
		// which keep it visible. Example: type 1 at state 4 clears the flags, so it hides; type 2
		// at state 5 clears them too, but stays visible.
		if ((!IsIconMove || !IsInfoMove) && MarchInfo.state != 5 && MarchInfo.state != 7 && MarchInfo.state != 12)
		{
		    if (timeLab.gameObject.activeSelf)
		    {
		        timeLab.gameObject.SetActive(false);
		    }
		}
		else
		{
			if (!timeLab.gameObject.activeSelf)
			{
				timeLab.gameObject.SetActive(true);
			}
		}

		// State 9 of types 28 and 29 hides the timer whatever the flags say.
		if (MarchInfo.marchType == 28 || MarchInfo.marchType == 29)
		{
			//联盟建筑，基地
			if (MarchInfo.state == 9)
		    {
				if (timeLab.gameObject.activeSelf)
		        {
		            timeLab.gameObject.SetActive(false);
		        }
		    }
		}

		// QTimeType is not written in this method, so these flags follow the last ShowButtonState
		// result, or QUEUE_NULL if there is none.
		if (QTimeType != QueueTimeType.QUEUE_RESOURCE)
		{
			bol = true;
			bol1 = false;
		}
		else
		{
			bol = false;
			bol1 = true;
		}
	}

    /// <summary>
    /// Points still to come before gatheringTargetTime, recomputed each frame on the league path of
    /// Update.
    /// </summary>
    int tempCurrentCount;
    /// <summary>
    /// Total points the current type 29 gathering will yield, set in QTimeMarchInfo.
    /// </summary>
    int tempMaxCount;
    /// <summary>
    /// Personal points per minute from row 300, also the step size for tempCurrentCount.
    /// </summary>
    int oneIntergal = 2;

    /// <summary>
    /// Realtime after which Update advances its rotating text; it is shared by both paths.
    /// </summary>
    float startNextFrame;
    /// <summary>
    /// Picks, on the non-league path, whether state 5 shows remaining time (true) or the collected
    /// count (false); it flips every TICKT_TIME seconds.
    /// </summary>
    bool changebol;

	/// <summary>
	/// Multiplier from personal to alliance points, used for showType 0.
	/// </summary>
	float allianceRoleBiLi;
	/// <summary>
	/// Server time in milliseconds when the league gathering ends.
	/// </summary>
	long gatheringTargetTime;
	long gatheringTime;
	/// <summary>
	/// Which league text shows: 0 is alliance points, 1 is personal points and 2 is the countdown;
	/// it cycles 0, 1, 2 and back to 0.
	/// </summary>
	int showType = 0;
    string leagueRssProgressStr;
    /// <summary>
    /// Counted down by frame time and reset to 1 once it reaches zero, so it cycles about once a
    /// second.
    /// </summary>
    double refreshCountTime;

    int leagueRssCd = 0;
	/// <summary>
	/// Two paths. A type 29 march at state 5 while the league join state is true uses the league
	/// scoring display. Every other record shows the remaining time, or for state 5 an alternating
	/// time and count, with a slider of curTime over targetTime.
	/// </summary>
	void Update () 
	{
		if (MarchInfo != null && MarchInfo.marchType == 29 && Game.LeagueMatchMgr != null && Game.LeagueMatchMgr.GetJoinState()
			&& MarchInfo.state == 5)
		{
			if (MarchInfo.state == 5)
			{
				// Every TICKT_TIME seconds showType steps through 0, 1, 2 and wraps to 0.
				if (Time.realtimeSinceStartup > startNextFrame)
				{
					startNextFrame = Time.realtimeSinceStartup + TICKT_TIME;
					showType++;
					showType = showType % 3;
				}
			    // Whole seconds left until gatheringTargetTime; it goes negative once that time
			    // has passed.
			    leagueRssCd = (int)((gatheringTargetTime - Game.GetServerTimeMilliseconds()) / 1000);
			    int val = 0;
			    // Rounds the remaining time up to whole minutes, then converts to points still
			    // ahead. Example: 150 s gives 3 minutes, which at 2 points a minute is 6.
			    tempCurrentCount = Mathf.CeilToInt(leagueRssCd / 60f) * oneIntergal;
		        // Points earned so far, clamped at 0 below; with a total of 18 and 6 still ahead,
		        // it is 12.
		        val = tempMaxCount - tempCurrentCount;
			    val = val < 0 ? 0 : val;
			    // With a ratio of 2.5, case 0 would show 30/45 for 12 of 18, and case 1 would show
			    // 12/18.
			    switch (showType)
			    {
			        case 0:
			            leagueRssProgressStr = string.Format("{0}{1}/{2}", ExlDataMgr.GetText(2000919),
			                (val * allianceRoleBiLi), (tempMaxCount * allianceRoleBiLi));
			            break;
			        case 1:
			            leagueRssProgressStr = string.Format("{0}{1}/{2}", ExlDataMgr.GetText(2000920), val,
			                tempMaxCount);
			            break;
			        case 2:
			            leagueRssProgressStr = string.Format("{0}{1}", ExlDataMgr.GetText(2000961),
			                DateTimeExtend.ToHourMinuteSecondString(leagueRssCd));
			            break;
			    }
			}
			timeLab.text = leagueRssProgressStr;
			// Fraction already earned; for 18 total and 6 ahead, it is 12/18, about 0.67.
			queueSlider.value = (tempMaxCount - tempCurrentCount) / (float)tempMaxCount;
		}
		else
		{
            // This path reads MarchInfo without a null check, so it relies on
            // InitQueueTimeMarchInfo having run.
            if (MarchInfo.state == 5)
            {
                    // Count gathered so far, scaled by elapsed time over total time. Example:
                    // getCount 1000, targetTime 200 and curTime 50 give 250.
                    float tempCount = MarchInfo.getCount / MarchInfo.targetTime * MarchInfo.curTime;
                    // Flips changebol each TICKT_TIME seconds, so the label alternates between
                    // remaining time and a count like 250 of 1000 built from slot format 604.
                    if (Time.realtimeSinceStartup > startNextFrame)
                    {
                        startNextFrame = Time.realtimeSinceStartup + TICKT_TIME;

                        if (!changebol)
                        {
							changebol = true;
                        }
                        else
                        {
							changebol = false;
                        }
                    }
                    if (changebol)
                    {
                        timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)(MarchInfo.targetTime - MarchInfo.curTime));
                    }
                    else
                    {
                       timeLab.text = string.Format(ExlField_SlotsType.GetSlotsShowInfo(604),(int)tempCount, MarchInfo.getCount);
                    }
                    
            }
            else
            {
                // Remaining time is targetTime minus curTime, cast to int before formatting.
                timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)(MarchInfo.targetTime - MarchInfo.curTime));
            }
			queueSlider.value = MarchInfo.curTime / MarchInfo.targetTime;

			// bol is cleared once the elapsed time reaches the target.
			if (MarchInfo.curTime >= MarchInfo.targetTime) {
				bol = false;
			}
	        if (refreshCountTime > 0)
	        {
	            refreshCountTime -= RealTime.deltaTime;
	        }
	        else
	        {
	            refreshCountTime = 1;
	        }
		}
	}

	/// <summary>
	/// Sends a rally cancel only while the march is at state 7, and unlike BackBtnClick it never
	/// asks for confirmation.
	/// </summary>
	public void BtnClose()
	{
		if (MarchInfo.state == 7)
		{
			GameSendMsg.C2SRallyCancel(MarchInfo.marchId);
		}
	}
	/// <summary>
	/// Moves the world camera to the target unit, blinks the land object there if it is loaded,
	/// then repositions the water from the new camera position.
	/// </summary>
	public void GOTOTagetPoint()
	{
		WorldUnit unit = World.TransformLandToUnit(MarchInfo.target.x, MarchInfo.target.y);
        World.Instance.GotoPositionByUnit(unit.x, unit.y, false, false, 0.3f);
        WorldLandData worldLandData = World.Instance.GetWorldLandData(unit.x, unit.y);
        if (worldLandData != null)
        {
            if (worldLandData.worldLandObj != null)
            {
                worldLandData.worldLandObj.SetBlinkEffect(unit.x, unit.y);
            }
        }
        WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();
	}
	/// <summary>
	/// The four helpers below only switch buttons on; hiding them is left to the start of
	/// QTimeMarchInfo.
	/// </summary>
	void SpeedAndRetrun()
	{
		if (!SpeedItemBtn.gameObject.activeSelf)
		{
			SpeedItemBtn.gameObject.SetActive(true);
		}
		if (!BackBtn.gameObject.activeSelf)
		{
			BackBtn.gameObject.SetActive(true);
		}
	}
	void InfoAndRetrun()
	{
		if (!BackBtn.gameObject.activeSelf)
		{
			BackBtn.gameObject.SetActive(true);
		}
		if (!ItemSpr.gameObject.activeSelf)
		{
			ItemSpr.gameObject.SetActive(true);
		}
	}
	void Speed()
	{
		if (!SpeedItemBtn.gameObject.activeSelf)
		{
			SpeedItemBtn.gameObject.SetActive(true);
		}
	}
	void ItemSprs()
	{
		if (!ItemSpr.gameObject.activeSelf)
		{
			ItemSpr.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// A moving march plays its world animation, and a stationary one focuses the camera or fetches
	/// rally data. Either way, the water position is refreshed 0.1 s later through SetPos, which is
	/// called by name.
	/// </summary>
	public void PosAndTimeIcon()
	{
		if (IsIconMove)
		{
			//动画图标
			WorldMarchMgr worldMarchMgr = World.Instance.GetWorldMarchMgr(MarchInfo.marchId);
			if (worldMarchMgr != null)
			{
				if (worldMarchMgr.HaveAnimation())
				{
					worldMarchMgr.ClickAnimation();
				}
				else
				{
					// The rally's march object is used only when this march's own object exists
					// but has no animation; if the march has no object at all, nothing plays.
					WorldMarchMgr worldMarchMgrRally = World.Instance.GetWorldMarchMgrByRallyID(MarchInfo.rallyId);
                    if (worldMarchMgrRally != null)
                    {
                        worldMarchMgrRally.ClickAnimation();
                    }
				}
			}
		}
		else
		{
			// For types 22 and 7 at state 7, it asks the server for rally data, marks isBtnClick
			// for the reply handler, and shows a loading overlay with the value 3f.
			if ((MarchInfo.marchType == 22 || MarchInfo.marchType == 7) && (MarchInfo.state == 7))
			{
				isBtnClick = true;
				GameSendMsg.SendGetRallyPoint(MarchInfo.rallyId);
				LittleLoading.Open(3f);
			}
			else if (MarchInfo.state == 5 || MarchInfo.state == 4 || MarchInfo.state == 12 || MarchInfo.state == 9 || MarchInfo.state == 8)
			{
				// States 5, 4, 12, 9 and 8 focus the target; any other stationary state returns
				// the camera to the player's own position.
				TroopAndPosInfo();
			}
			else
			{
				GoToHome();
			}
		}
		Invoke("SetPos", 0.1f);
	}

	/// <summary>
	/// Invoked by name from PosAndTimeIcon after the camera move.
	/// </summary>
	void SetPos()
	{
		WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();
	}

	/// <summary>
	/// Closes the land info circle and the miracle UI before moving the camera to the target.
	/// </summary>
	public void TroopAndPosInfo()
	{
		World.Instance.CloseLandInfoCircle();
		World.Instance.NullMiracleUISetFlaset();
		GOTOTagetPoint();
	}
	
	public void GoToHome()
	{
		World.Instance.GotoMyPosition();
	}
	
	/// <summary>
	/// Closes the battle panel first, then dispatches on the mode string QTimeMarchInfo stored. A
	/// null or unlisted mode does nothing beyond closing the panel.
	/// </summary>
	public void BackBtnClick()
	{
		if (BattlePanelUI.Instance != null)
			BattlePanelUI.Instance.ClickBack();
		if (_BackBtnClickType == "OnRecall")
		{
			OnRecall();
		}
		else if(_BackBtnClickType == "OnGoHome")
		{
			OnGoHome();
		}
		else if (_BackBtnClickType == "OnRallyCancel")
		{
            // Asks for confirmation only when _IsCancelReal is set; the dialog's OK callback leads
            // to OnRallyCancel.
            if (_IsCancelReal)
            {
                MessageCase message = new MessageCase();
                message.Show(ExlDataMgr.GetText(6051),
                        WorldUIMain.Instance.CenterCityUI,
                        new MessageCase.OnOK(ClickCancelRecall),
                        null,
                        null,
                        null, string.Empty, 0);
            }
            else
            {
                OnRallyCancel();
            }
		}
		else if (_BackBtnClickType == "OnRallyErr")
		{
			// The error modes push message -19405; SpeedUPBtn pushes -19406 in the same way.
			Singleton<MessageTotalMgr>.Instance.PushMessage(-19405);
		}
	}
    /// <summary>
    /// The argument is ignored; the method exists to match the MessageCase.OnOK signature.
    /// </summary>
    void ClickCancelRecall(object objs)
    {
        OnRallyCancel();
    }
	/// <summary>
	/// OnSpeed opens the item window with the value 7, the world speed-up callback and this march's
	/// id; OnSpeedErr pushes an error; any other mode only closes the battle panel.
	/// </summary>
	public void SpeedUPBtn()
	{
		if (BattlePanelUI.Instance != null)
			BattlePanelUI.Instance.ClickBack();
		// Uses info rather than MarchInfo; both refer to the same record after init and after
		// every change event.
		if (_SpeedType == "OnSpeed")
		{
			ComponentBase obj = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon");
			
			if (obj == null)
			{
				return;
			}
			
			((ItemCommon)obj).InitItemCommon(7, WorldUIMain.Instance.MarchSpeenUpProcess, info.marchId);

		}
		else if (_SpeedType == "OnSpeedErr")
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-19406);
		}
	}
	/// <summary>
	/// Reinforcing opens the support resource window and Support opens the support army window,
	/// each given MarchInfo; if either window cannot be opened, it returns. Any other mode does
	/// nothing beyond closing the battle panel.
	/// </summary>
	public void ItemDeploy()
	{
		if (BattlePanelUI.Instance != null)
			BattlePanelUI.Instance.ClickBack();
		if (_ItemSprType == "Reinforcing")
		{
			ComponentBase single = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/WorldUI/WorldSupportRes");
			
			if (single == null)
			{
				return;
			}
			
			((WorldSupportRes)single).InitSupportRes(MarchInfo);
			return;
		}
		
		if (_ItemSprType == "Support")
		{
			ComponentBase obj = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/WorldUI/WorldSupportArmy");
			
			if (obj == null)
			{
				return;
			}
			
			((WorldSupportArmy)obj).InitSupportArmy(MarchInfo);
        }
        else if (_ItemSprType == "Normal")
        {
            // The Normal mode opens the formation info for the stored shipFormation, hides that
            // window's buttons, and passes in the march speed.
            ComponentBase panel = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Dock/DockFormationInfo");
            DockFormationInfo formationinfo = (DockFormationInfo)panel;
            formationinfo.InitFormationInfo(shipFormation,shipFormation.formationId);
            formationinfo.SetBtnsFalse();
            formationinfo.setSpeedNum(info.speed);
        }
	}
}
