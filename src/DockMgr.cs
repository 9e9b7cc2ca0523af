/*
 * Keeps the client's copy of the player's warship formations, reinforcing marches, rally helpers
 * and alert-preparation counts, and answers count and state queries over them. Server messages
 * come in through AllFormations, FormationUpdate, EmbassyReinforcesSuccess, the rally-helper
 * methods and the Init methods. These replace or patch the private lists and then call a Game
 * notifier so the UI can refresh. AllFormations, FormationUpdate and SortByNUM keep the formation
 * list in ascending formationId order, and the position-based queries rely on that order. The rest
 * of the class maps quality and state codes to icon names, textures, colours and label text.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;
public class DockMgr 
{
	public int  AlertFormationID;
	/// <summary>
	/// Sum of every value in _PrepareList, recomputed by InitAlertPrepare and returned as-is by
	/// GetAllPrepare(0).
	/// </summary>
	public int   AllPrepare;
    public bool SomeoneAttackMe = false;
	/// <summary>
	/// Raw id from the server, compared against eGoAllOutBtn.GoAllOut in GetGoAllOut.
	/// </summary>
	private int GoAllOut = 0;
	/// <summary>
	/// Raw id from the server, compared against eAutoDefenceBtn.AutoDefence in GetAutoDrfence.
	/// </summary>
	private int AutoDefence = 0;
	private List<S2CWarShipFormation> _WarShipFormation = new List<S2CWarShipFormation> ();
	private List<PBArg3> _SupportArmy = new List<PBArg3> ();
	private List<PBMarchInfo> _TroopsList = new List<PBMarchInfo> ();
	private List<PBIntKeyValue> _PrepareList = new List<PBIntKeyValue> ();
	public List<S2CWarShipFormation> WarShipFormation {
		get {
			return _WarShipFormation;
		}
		set {
			_WarShipFormation = value;
		}
	}
	public List<PBArg3> SupportArmy {
		get {
			return _SupportArmy;
		}
		set {
			_SupportArmy = value;
		}
	}

	public List<PBMarchInfo> TroopsListList {
		get {
			return _TroopsList;
		}
		set {
			_TroopsList = value;
		}
	}
	public List<PBIntKeyValue> PrepareList {
		get {
			return _PrepareList;
		}
		set {
			_PrepareList = value;
		}
	}

	public int CurrNum ()
	{
		// Counts formations rather than holding an id, despite its name.
		int warShipId = 0;
		for (int i = 0; i < _WarShipFormation.Count; i++) {
			// 分兵的军队编组
			if(_WarShipFormation[i].state == 4 || _WarShipFormation[i].state == 5) {
					warShipId = warShipId + 1; // 计数
			}
		}
		return warShipId;
	}

	/// <summary>
	/// Shipid 0 sums every ship type, and a non-zero Shipid sums only that warShipId. With
	/// ExceptOut set, formations in the OUT state are skipped, and formations with a null ship list
	/// never add anything.
	/// </summary>
	public int GetAllWarShipFormationByID(int Shipid=0,bool ExceptOut = false)
	{
		int shipTotal = 0;
		foreach(S2CWarShipFormation item in _WarShipFormation)
		{
			if(item.ship != null)
			{
				if(!ExceptOut || (ExceptOut && item.state != (int)eFormationState.JUNYING_STATE_OUT))
				{
					foreach(S2CGridWarShip shipi in item.ship)
					{
						if(Shipid == 0)
						{
							shipTotal = shipTotal+shipi.num;
						}else if(shipi.warShipId == Shipid)
						{
							shipTotal = shipTotal+shipi.num;
						}
					}
				}

			}
		}
		return shipTotal;
	}

	/// <summary>
	/// 进军队列
	/// </summary>
	/// <param name="MarchInfo">March info.</param>
	public void EmbassyReinforcesSuccess(List<PBMarchInfo> MarchInfo)
	{
		// The list is replaced rather than merged, so marches missing from MarchInfo are dropped
		// before the UI is notified.
		if(_TroopsList.Count != 0)
			_TroopsList.Clear();
		_TroopsList.AddRange(MarchInfo);
		Game.GetAllReinforcesArmy();
	}
	/// <summary>
	/// 增援队列遣返
	/// </summary>
	/// <param name="MarchID">March I.</param>
	public void SendOneHome(int MarchID)
	{
		// Only the first march with this id is removed. Returning right after Remove stops the
		// foreach before it steps over the changed list, which would throw. An unknown id changes
		// nothing and sends no notification.
		foreach(var item in _TroopsList)
		{
			if(item.marchId == MarchID)
			{
				_TroopsList.Remove(item);
				Game.GetAllReinforcesArmy();
				return ;
			}
		}
	}

	public  void GetOneHome(PBMarchInfo ships)
	{
		// The player's own marches are ignored, so only other players' marches are tracked here.
		if(ships.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id ) 
		{
			return ;
		}
		// A garrison-reinforcement march that has reached the player's own point replaces the
		// stored entry with the same marchId, or is appended if there is none.
		if(ships.marchType == (int)MarchActionName.ACTION_ReinfoceGarrisonMarch 
			&& ships.target.x == Singleton<Game>.Instance.ClientRoleInfo.point.x 
				&& ships.target.y == Singleton<Game>.Instance.ClientRoleInfo.point.y && ships.state == (int)MarchState.MARCH_GARRISON)
		{
			foreach (var item in _TroopsList) {
				if(item.marchId == ships.marchId)
				{
					_TroopsList.Remove(item);
					_TroopsList.Add(ships);
					Game.GetAllReinforcesArmy();
					return ;
				}
			}
			_TroopsList.Add(ships);
			Game.GetAllReinforcesArmy();
		}

		// A tracked march that reports the go-back state is removed through SendOneHome, which
		// also sends the refresh.
		foreach (var item in Game.DockMgr.TroopsListList) {
			if(item.marchId == ships.marchId && ships.state == (int)MarchState.MARCH_GO_BACK)
			{
				SendOneHome(ships.marchId);
				return ;
			}
		}
	}

	/// <summary>
	/// Gridid 0 sums every troop value. Otherwise only entries keyed by that grid count. For
	/// example, troops {1:10, 2:5} and {1:3} give 18 for grid 0 and 13 for grid 1.
	/// </summary>
	public int GetAllReinforcesArmy(int Gridid = 0)
	{
		int troopTotal = 0;
		foreach(var i in _TroopsList)
		{
			foreach(PBIntKeyValue item in i.troop)
			{
				if(Gridid != 0)
				{
					if(item.key == Gridid)
					{
						troopTotal = troopTotal + item.value;
					}
				}else
				{
					troopTotal = troopTotal + item.value;
				}
			}
		}
		return troopTotal;
	}

	#region 船的编组
	public void AllFormations(S2CRoleWarShipFormation info)
	{
		_WarShipFormation.Clear ();
		_WarShipFormation.AddRange (info.formation);
		// Sorting by formationId keeps the order that IsFristFormationAthome,
		// IsSecondFormationAthome and GetIndexByFormationID index into.
		_WarShipFormation.Sort (new System.Comparison<S2CWarShipFormation>(SortByNUM));
		Game.S2CAllFormation (info);
	}

	public void FormationUpdate(S2CWarShipFormation info)
	{
		foreach(var item in _WarShipFormation)
		{
			if(item.formationId == info.formationId )
			{
				// With ChangeOnly, the first six ship slots are compared pairwise, so both
				// formations need at least six entries. A message is pushed for each slot whose
				// count dropped.
				if(info.mark == (int)eFormationChange.ChangeOnly)
				{
					for (int i = 0; i < 6; i++)
					{
						if(item.ship[i].num > info.ship[i].num)
						{
							Singleton<MessageTotalMgr>.Instance.PushMessage(240, false, -1, info.formationId, info.ship[i].warShipId);
						}
					}

				}
				// Remove and Add happen inside the foreach, but the method returns before the next
				// iteration, so enumeration never resumes on the changed list.
				_WarShipFormation.Remove (item);
				_WarShipFormation.Add (info);
				_WarShipFormation.Sort (new System.Comparison<S2CWarShipFormation>(SortByNUM));
				Game.S2COneFormation(info);
				// Compares the old entry's airCraft with the new one. Gaining or switching a
				// carrier raises the shared counter, and the named message is pushed only once the
				// counter passes 2, so the first two such changes stay silent. Losing the carrier
				// pushes its message every time.
				if(item.airCraft <= 0 && info.airCraft > 0)
				{
					DecomposeTips.SendChangeCVMessageCount++;
					if(DecomposeTips.SendChangeCVMessageCount > 2 )
					{
                        int cv = GetACInfoid(info.airCraft);
                        Singleton<MessageTotalMgr>.Instance.PushMessage(207, false, ExlField_CVData.GetName(cv));
					}



				}else if(item.airCraft > 0 && info.airCraft <= 0)
				{
                    Singleton<MessageTotalMgr>.Instance.PushMessage(208);
				}else if(item.airCraft > 0 && info.airCraft > 0 && item.airCraft != info.airCraft)
				{
					DecomposeTips.SendChangeCVMessageCount++;
					if(DecomposeTips.SendChangeCVMessageCount > 2 )
					{
                        int cv = GetACInfoid(info.airCraft);
                        Singleton<MessageTotalMgr>.Instance.PushMessage(207, false, ExlField_CVData.GetName(cv));
					}
					


				}

				return ;
			}
		}
		// An unknown formationId is inserted as a new formation and then re-sorted.
		_WarShipFormation.Add (info);
		_WarShipFormation.Sort (new System.Comparison<S2CWarShipFormation>(SortByNUM));
		Game.CVMgr.SortCVList();
		Game.S2COneFormation(info);
	}


    /// <summary>
    /// Maps a carrier produceId to its infoId by a linear search of CVMgr.CVInfoList, returning 0
    /// when nothing matches.
    /// </summary>
    private int GetACInfoid(int ADProduceId)
    {
        foreach(S2CAirCraftCarrier item in Game.CVMgr.CVInfoList)
        {
            if(item.produceId == ADProduceId)
            {
                return item.infoId;
            }
        }
        return 0;
    }


	/// <summary>
	/// Only the first formation whose id equals info.key is updated. An unknown id is ignored and
	/// sends no notification.
	/// </summary>
	public void FormationState(PBIntKeyValue info)
	{
		foreach(var item in _WarShipFormation)
		{
			if(item.formationId == info.key )
			{
				item.state = info.value;
				Game.S2COneFormationState (info);
				return ;
			}
		}
	}
	
	/// <summary>
	/// Removes the first match without re-sorting, which removal never needs, and without notifying
	/// the UI.
	/// </summary>
	public void DeleteFormation(int formationId)
	{
		for (int i = 0; i < _WarShipFormation.Count; i++) {
				if(_WarShipFormation[i].formationId == formationId)
				{
					_WarShipFormation.Remove(_WarShipFormation[i]);
					return ;
				}
		}
	}

	/// <summary>
	/// Returns the airCraft value of the matching formation, or 0 when the id is not found.
	/// </summary>
	public int GetFormationCVId(int formationID)
	{
		for (int i = 0; i < _WarShipFormation.Count; i++) {
			if(_WarShipFormation[i].formationId == formationID)
			{
				return _WarShipFormation[i].airCraft;
			}
		}
		return 0;
	}

	#endregion

	#region 增援部队
	/// <summary>
	/// Sums arg3 over the helper entries whose arg1 equals the formation id. For example, entries
	/// (7,_,4) and (7,_,6) give 10 for formation 7.
	/// </summary>
	public int  AllSupportArmy(int formationid)
	{
		int supportTotal = 0;
		if(_SupportArmy.Count == 0)
			return supportTotal;

		foreach(PBArg3 item in _SupportArmy)
		{
			if(item.arg1 == formationid)
			{
				supportTotal = supportTotal + item.arg3;
			}
		}
		return supportTotal;
	}
	public void GetSupportArmy(S2CReinforcements info)
	{
			


	}
	/// <summary>
	/// The carrier argument is only null-checked. The result is the reinforcement-capacity boost
	/// times 6, so a boost of 2 gives 12.
	/// </summary>
	public int GetReinforceALlNum(S2CAirCraftCarrier thisAirCraftCarrier)
	{
		if(thisAirCraftCarrier == null)
		{
			return 0;
		}
		// 增援自己的编队数
		int InReinforceNum = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.OTHER_REINFORCEMENT_CAPACITY);
		return InReinforceNum * 6;
	}
	public int GetRallyCapacity(S2CAirCraftCarrier thisAirCraftCarrier,int commond)
	{
		if(thisAirCraftCarrier == null)
		{
			return 0;
		}

		// When the carrier's formation has a march whose pirate allows more than one rally,
		// capacity is (count - 1) × commond. For example, a count of 3 and commond 4 give 8.
		// Otherwise it falls back to the rally boost times 6.
		PBMarchInfo march = Game.MyMarchListMgr.GetMarchByID(thisAirCraftCarrier.formationId);
		if(march != null)
		{
			int pirateId = march.pirateId;
			int pirateCommandCapacity = ExlField_PirateData.GetRallyCountByID(pirateId);
			if(pirateCommandCapacity > 1)
			{
				return (pirateCommandCapacity - 1) * commond;
			}
		}

		int rallyAndReinforceNum = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.OTHER_RALLY_CAPACITY);
		return rallyAndReinforceNum * 6;
	}
	/// <summary>
	/// 撤兵清空
	/// </summary>
	/// <param name="info">Info.</param>
	public void JudgeIfClearSupportArmy(PBMarchInfo info)
	{
		if(info.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id )
		{
			// Only the player's own rally or pirate marches are considered. Support is cleared
			// once such a march leaves both the attack-monster and ready states.
			if(info.marchType == (int)MarchActionName.ACTION_RallyAttackMonsterMarch ||
			   info.marchType == (int)MarchActionName.ACTION_RallyAttackPlayerMarch ||info.marchType ==(int) MarchActionName.ACTION_PirateMarch)
			{
				if(info.state != (int)MarchState.MARCH_ATTACK_MONSTER && info.state !=(int)MarchState.MARCH_READY)
				{
					ClearSupportArmy();
				}
			}	
		}
	}

	public void ClearSupportArmy()
	{
		_SupportArmy.Clear ();
		Game.S2CGetSupportArmy ();
	}
	public void GetAllRallyHelpers(PBArg3List info)
	{
		// Replaces the whole helper list, whereas GetRallyHelpers appends with no de-duplication.
		_SupportArmy.Clear ();
		_SupportArmy.AddRange(info.args);
		Game.S2CGetSupportArmy ();
	}

	public void GetRallyHelpers(PBArg3List info)
	{
		_SupportArmy.AddRange(info.args);
		Game.S2CGetSupportArmy ();
	}
	#endregion
	#region 警戒行动
	public void InitAlertFormation(int id)
	{
		AlertFormationID = id;
		Game.CVMgr.SortCVList();
		Game.S2CGetAlertFormation ();
		LittleLoading.Close ();

	}
	public void InitGoAllOut(int id)
	{
		GoAllOut = id;
		Game.S2CGetGoAllOut ();
		LittleLoading.Close ();
	}
	public void InitSomeoneAttackMe(int id)
	{
        if (id == (int)SomeoneAttackMeNum.SomeoneAttackMeTrue)
        {
            SomeoneAttackMe = true;    
        }
        else
        {
            SomeoneAttackMe = false;
        }
	}
	public void InitAutoDefence(int id)
	{
		AutoDefence = id;
		Game.S2CGetAutoDefence ();
		LittleLoading.Close ();

	}
	public void InitAlertPrepare(PBIntMap info)
	{
		_PrepareList.Clear ();
		_PrepareList.AddRange (info.entry);
		// AllPrepare is rebuilt from the same entries, so {1:5, 3:2} gives 7.
		AllPrepare = 0;
		foreach(PBIntKeyValue item in info.entry)
		{
			AllPrepare = AllPrepare + item.value;
		}
		Game.S2CGetPrepareFormation ();
	}
	/// <summary>
	/// 获得警戒数量
	/// </summary>
	/// <param name="ShipId">Ship identifier.</param>
	/// <returns>The prepare and formation at home by I.</returns>
	public int GetPrepareAndFormationAtHomeByID(int ShipId)
	{
		// Adds the alert preparation for this ship type to the ships in every formation that is
		// not in the AID or OUT state. Formations with a null ship list are skipped.
		int shipCount  = GetAllPrepare (ShipId);
		foreach(var i in _WarShipFormation)
		{
			if(i.ship != null && i.state != (int)eFormationState.JUNYING_STATE_AID && i.state != (int)eFormationState.JUNYING_STATE_OUT)
			{
				foreach(S2CGridWarShip item in i.ship)
				{
					if(item.warShipId == ShipId)
					{
						shipCount = shipCount + item.num;
					}
				}
			}
		}
		return shipCount;
	}
	/// <summary>
	/// 看警戒编队是否在家
	/// </summary>
	/// <returns><c>true</c>, if alert formation at home was ifed, <c>false</c> otherwise.</returns>
	public bool IfAlertFormationAtHome(int state = 0)
	{
		// Returns true when the alert formation is missing from the list. With state 0, any of
		// HOME, SET, PREPARE or READY counts as at home. Any other state must match exactly.
		foreach(var i in _WarShipFormation)
		{
			if(i.formationId == AlertFormationID)
			{
				if(state ==0)
				{
					if(i.state == (int)eFormationState.JUNYING_STATE_HOME || i.state ==(int)eFormationState.JUNYING_STATE_SET || i.state ==(int)eFormationState.JUNYING_STATE_PREPARE || i.state ==(int)eFormationState.JUNYING_STATE_READY)
					{
						return true;
					}else
					{
						return false;
					}
				}else
				{
					if(i.state ==state)
					{
						return true;
					}else
					{
						return false;
					}
				}

			}
		}
		return true;
	}
	public bool IsSecondFormationAthome()
	{
        // Position ArmyDoubleShow - 1 in the sorted list is the formation with the second-lowest
        // id, assuming that enum value is 2. If the list is shorter, the result is false.
        if (_WarShipFormation.Count >= (int)eArmyShowCount.ArmyDoubleShow)
        {
            int state = _WarShipFormation[(int)eArmyShowCount.ArmyDoubleShow - 1].state;
            if (state == (int)eFormationState.JUNYING_STATE_HOME || state == (int)eFormationState.JUNYING_STATE_SET || state == (int)eFormationState.JUNYING_STATE_PREPARE || state == (int)eFormationState.JUNYING_STATE_READY)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsFristFormationAthome()
    {
        if(_WarShipFormation.Count >= (int)eArmyShowCount.ArmySingleShow)
        {
            int state = _WarShipFormation[(int)eArmyShowCount.ArmySingleShow-1].state;
            if (state == (int)eFormationState.JUNYING_STATE_HOME || state == (int)eFormationState.JUNYING_STATE_SET || state == (int)eFormationState.JUNYING_STATE_PREPARE || state == (int)eFormationState.JUNYING_STATE_READY)
    		{
    			return true;
    		}
    	}
    	return false;
    }
    /// <summary>
    /// Returns the 1-based position in the sorted list, or ArmySingleShow when the id is absent.
    /// </summary>
    public int GetIndexByFormationID(int formationid)
    {

        for (int i = 0; i < _WarShipFormation.Count; i++)
        {
            if(_WarShipFormation[i].formationId == formationid)
            {
                return i+1;
            }
        }

        return (int)eArmyShowCount.ArmySingleShow;
    }

	/// <summary>
	/// A non-zero ShipId looks up each grid of the alert formation holding that ship type in
	/// _PrepareList. For example, grids 1 and 3 with prepare {1:5, 3:2} give 7. If there is no
	/// alert formation, the result is 0.
	/// </summary>
	public int GetAllPrepare(int ShipId = 0)
	{
		if(ShipId == 0)
			return AllPrepare;
		int prepareTotal = 0;
		foreach(var item in _WarShipFormation)
		{
			
			if(item.formationId == AlertFormationID)
			{
				foreach(S2CGridWarShip warship in item.ship)
				{
					if(warship.warShipId == ShipId)
					{
						prepareTotal = prepareTotal + GetPrepareByGrid( warship.gridId);
					}
				}
				return prepareTotal;
			}
		}
		return 0;
	}

	/// <summary>
	/// Returns the first value keyed by the grid, or 0 when the grid has no entry.
	/// </summary>
	private int GetPrepareByGrid(int grid)
	{
		foreach(var item in _PrepareList)
		{
			if(item.key == grid)
				return item.value;
		}
		return 0;
	}
	public bool GetGoAllOut()
	{
		if(GoAllOut == (int)eGoAllOutBtn.GoAllOut)
		{
			return true;
		}
		return false;
	}

	public bool GetAutoDrfence()
	{
		if(AutoDefence == (int)eAutoDefenceBtn.AutoDefence)
		{
			return true;
		}
		return false;
	}
	#endregion


	/// <summary>
	/// Qualities 1 to 5 map to sprite names. Any other value returns an empty string.
	/// </summary>
	public string GetqualityIcon(int quality)
	{
		string str= string.Empty;
		switch(quality)
		{
		case 1: str = "TY-pinzhi_D";
			break;
		case 2: str = "TY-pinzhi_C";
			break;
		case 3: str = "TY-pinzhi_B";
			break;
		case 4: str = "TY-pinzhi_A";
			break;
		case 5: str = "TY-pinzhi_S";
			break;
		default:
			break;

		}
		return str;
	}

	/// <summary>
	/// Only qualities 2 to 5 load a texture. Quality 1 and out-of-range values return null, so
	/// callers must handle a missing background.
	/// </summary>
	public Texture GetqualityBg(int quality)
	{
		Texture bg = null;
		switch (quality)	
		{
		case 2:bg = GameAssetCache.LoadTexture(@"Textures/NewCommonIcons/TY-hangmupinzhidi_lv", true, true, true, true);
			break;
		case 3:bg = GameAssetCache.LoadTexture(@"Textures/NewCommonIcons/TY-hangmupinzhidi_lan", true, true, true, true);
			break;
		case 4:bg = GameAssetCache.LoadTexture(@"Textures/NewCommonIcons/TY-hangmupinzhidi_zi", true, true, true, true);
			break;
		case 5:bg = GameAssetCache.LoadTexture(@"Textures/NewCommonIcons/TY-hangmupinzhidi_jin", true, true, true, true);
			break;
		default:
			break;
		}
		return bg;
	}

    /// <summary>
    /// Fixed text colours for qualities 6 down to 1, with ColorNull returned for any other quality.
    /// </summary>
    private Color ColorSS = new Color(1.0f, 93.0f/255.0f, 93.0f/255.0f);
    private Color ColorS = new Color(1.0f, 231.0f / 255.0f, 69.0f / 255.0f);
    private Color ColorA = new Color(1.0f, 122.0f / 255.0f, 228.0f / 255.0f);
    private Color ColorB = new Color(123.0f / 255.0f, 207.0f / 255.0f, 1.0f);
    private Color ColorC = new Color(160.0f / 255.0f, 1.0f, 131.0f / 255.0f);
    private Color ColorD = new Color(1.0f, 1.0f, 1.0f);
    private Color ColorNull = new Color(0.5568628f, 0.9098039f, 0.60784316f, 1f);

    public Color GetQualityColor(int quality)
    {
        switch (quality)
        {
            case 1:
                return ColorD;
            case 2:
                return ColorC;
            case 3:
                return ColorB;
            case 4:
                return ColorA;
            case 5:
                return ColorS;
            case 6:
                return ColorSS;
            default:
                return ColorNull;
        }
    }

	public  void GetState(int state,int formationid,UILabel label)
	{

		// The alert formation in PREPARE or SET shows different text depending on
		// DockUI.IsFristPeaceTime and skips the general switch below.
		if(formationid == AlertFormationID)
		{
			if(state ==(int)eFormationState.JUNYING_STATE_PREPARE || state == (int)eFormationState.JUNYING_STATE_SET)
			{
				if(DockUI.IsFristPeaceTime)
				{
					label.text = ExlDataMgr.GetText(2123);
					label.color = new Color(160f/255f,1f, 131f/255f, 1f);
				}else
				{
				label.text = ExlDataMgr.GetText(2124);
				label.color = new Color(1f, 152f/255f, 83f/255f, 1f);
				}
				return ;
			}
		}
		switch(state)
		{
		case (int)eFormationState.JUNYING_STATE_HOME:
			label.text = ExlDataMgr.GetText(2125);
				label.color = Color.white;
				break;
		case (int)eFormationState.JUNYING_STATE_SET:
		case (int)eFormationState.JUNYING_STATE_PREPARE:
				label.text = ExlDataMgr.GetText(2123);
				label.color = new Color(160f/255f,1f, 131f/255f, 1f);
				break;
		case (int)eFormationState.JUNYING_STATE_READY:
				label.text = ExlDataMgr.GetText(2126);
				label.color = new Color(1f, 152f/255f, 83f/255f, 1f);
				break;
		case (int)eFormationState.JUNYING_STATE_OUT:
				label.text = ExlDataMgr.GetText(2127);
				label.color = new Color(132f/255f, 248f/255f, 1f, 1f);
				break;
		case (int)eFormationState.JUNYING_STATE_AID:
				label.text = ExlDataMgr.GetText(2128);
				label.color = new Color(1f, 239f/255f, 107f/255f, 1f);
				break;
		// An unlisted state leaves the label's text and colour unchanged.
		default:
			break;
		}
	}

	/// <summary>
	/// Orders formations by ascending formationId and returns 0 for equal ids, so the sort does not
	/// separate duplicates.
	/// </summary>
	public int SortByNUM(S2CWarShipFormation a, S2CWarShipFormation b)
	{
		if (a.formationId > b.formationId) 
		{
			return 1;
		} 
		else if (b.formationId > a.formationId) 
		{
			return -1;
		}
		else
		{
			return 0;
		}
	}
}
