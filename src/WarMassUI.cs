/*
 * Shows one gathering in a window, with the owner, target, coordinates, countdown, ship counts
 * against capacity, and a HallRallyItemList row per joining march. RallyType 0 is an attack rally
 * and RallyType 1 is a stronghold reinforcement. InitRallyInfo fills the fixed fields and asks the
 * server for the joining marches. The reply comes through Game's EmbassyReinforcesSuccess event
 * into PlayerReinforcesSuccess, which rebuilds the rows and the count label. March change events
 * for related alliances trigger the request again. Update counts the timer down and closes the
 * window at zero. ReinforceBtn is enabled once per init, and each later check can only disable it.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using net_pb;

public class WarMassUI : ComponentBase
{
    /// <summary>
    /// The march this window describes; InitRallyInfo replaces it, and so does a change event
    /// carrying the same marchId.
    /// </summary>
    private PBMarchInfo MInfo = new PBMarchInfo();
    public UILabel TitleTypeLabel;
    /// <summary>
    /// NGUI color tags; each colored part is closed with "[-]" in SetAllNumLabel.
    /// </summary>
    private string Blue = "[0F87DA]";
    private string Green = "[45F72E]";
    public UIPanel SVPanel;
    public UILabel OrigPoint;
	public UILabel TargetPoint;

    public UILabel TimeLab;
    public UnityEngine.GameObject AllianceWarListParent;
    public UnityEngine.GameObject PVERallyObj;
    public UILabel TimeUnitlMarchLabel;
    public UISlider TimeSlider;
    public UILabel RallyOwnerLab;
    public UITexture TargetRankTex;
    public UILabel TargetLab;
    public UIButton ReinforceBtn;
    public UILabel ReinforceBtnLab;
    public UILabel RallyCountLab;

    public UnityEngine.GameObject JoinPlayers;//参加人标签
    public UILabel JoinPlayersLabel;//参加人数统计

    /// <summary>
    /// True only for a RallyType 0 rally with pirateId &gt; 0; it switches the count formula, the
    /// joined-player label and the scroll panel offset.
    /// </summary>
    private bool isPveRally = false;

    private GameObject EmbassyListPerfab;
    private int RallyType;
    private int RallyId;
    /// <summary>
    /// Gates the countdown in Update. It is set true at the end of InitRallyInfo and set false by
    /// InitAwake or when time runs out.
    /// </summary>
    private bool bol = false;
    
    private float TimeSecond;
    private float AllTimeSecond;

    private List<PBMarchInfo> allRainForceMarch = new List<PBMarchInfo>();
    /// <summary>
    /// Pool of row components; ClearTransform hides them all, GetFreeList reuses hidden ones, and
    /// CreatPlayerReinforces appends new ones when none are free.
    /// </summary>
    private List<HallRallyItemList> rallylist = new List<HallRallyItemList>();
    /// <summary>
    /// Last change seen for each marchId, used by SendRallyMArches to skip repeated requests; it is
    /// cleared on disable.
    /// </summary>
    private Dictionary<int, PBMarchInfo> CachChangeMarches = new Dictionary<int, PBMarchInfo>();

    private S2CDefendWarshipFormation Defencer;
    private GameObject DefenderObj;
    private GameObject DefenderPrePareObj;

    private int currentCount = 0;
    /// <summary>
    /// Base capacity: command * 6 for a rally, or the defending carrier's command for a stronghold.
    /// </summary>
    private int AllArmy = 0;
    /// <summary>
    /// Extra capacity for joiners; once JoinRallyCount reaches it, the button is disabled.
    /// </summary>
    private int AllCanAdd = 0;
    private int JoinRallyCount = 0;
    private S2CAllianceMarches marches = new S2CAllianceMarches();

	/// <summary>
	/// Keyed by rallyId; the value of the last matching entry becomes RallyCount or DefenCount.
	/// </summary>
	private List<PBIntKeyValue> mCount = new List<PBIntKeyValue>();
    /// <summary>
    /// Keyed by marchId.
    /// </summary>
    private List<PBIntKeyValue> warount = new List<PBIntKeyValue>();
    /// <summary>
    /// The four Game subscriptions are removed in OnDestroy with new delegates of the same method,
    /// which match by delegate equality.
    /// </summary>
    void Awake()
    {
        PVERallyObj.SetActive(isPveRally);
        EmbassyListPerfab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/DockArti/HallRallyItemList");
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += new Game.OnS2CPlayerMarchChange(Instance_S2CPlayerMarchChangeEvt);
        Singleton<Game>.Instance.EmbassyReinforcesSuccess += new Game.OnEmbassyReinforcesSuccess(PlayerReinforcesSuccess);
        Singleton<Game>.Instance.AllianceWarCountUpdate += new Game.OnAllianceWarCountUpdate(AllianceWarChangeUpdate);
        Singleton<Game>.Instance.HallWarAllianceMarches += new Game.OnHallWarAllianceMarches(S2CAllianceMarches);
	}

	/// <summary>
	/// Runs on every enable, so a reused window starts with zeroed counters, row names numbered
	/// from 0, and the countdown stopped until InitRallyInfo runs.
	/// </summary>
	private void InitAwake ()
    {
        RallyType = 0;
        RallyId = 0;
        bol = false;
		TimeSecond = 0;
		AllTimeSecond = 0;
		currentCount = 0;
		AllArmy = 0;
		AllCanAdd = 0;
		JoinRallyCount = 0;
		index = 0;
		ReinforceBtn.isEnabled = true;
		JoinPlayers.gameObject.SetActive (false);
	}

	void OnEnable()
    {
		InitAwake ();
	}

	void OnDisable()
    {
		CachChangeMarches.Clear ();
	}

	/// <summary>
	/// Ignored while the object is inactive or the client has no alliance. An event counts as
	/// related when either side's origin or target alliance id matches this march's alliances, in
	/// any of the four listed pairings.
	/// </summary>
	void Instance_S2CPlayerMarchChangeEvt (PBMarchInfo info)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        if (!Game.AlliancesMgr.AllianceState || Game.AlliancesMgr.AllianceInfo == null)
        {
            return;
        }
        long AllianceId = Game.AlliancesMgr.AllianceInfo.id;
        if (MInfo != null)
        {
           
            //判断联盟ID
            if (MInfo.originAllianceId == info.originAllianceId ||
                MInfo.originAllianceId == info.targetAllianceId ||
                info.originAllianceId == MInfo.targetAllianceId ||
                info.targetAllianceId == MInfo.targetAllianceId)
            {                
                SendRallyMArches(info);
                if (MInfo != null &&
                    MInfo.marchId == info.marchId)
                {
                    MInfo = info;
                    // AllTimeSecond is targetTime itself. With targetTime 300 and curTime 120,
                    // TimeSecond becomes 180 and Update shows the slider at 1 - 180/300 = 0.4.
                    AllTimeSecond = (float)info.targetTime;
                    TimeSecond = (float)info.targetTime - (float)info.curTime;
                }
            }
        }
    }

    void SendRallyMArches(PBMarchInfo info)
    {

        // Events in state 11 never trigger a request.
        if (info.state == 11)
        {
            return;
        }

        // Only a cached entry with both the same state and the same targetTime suppresses the
        // request. A marchId not seen before is cached and always triggers one.
        if (CachChangeMarches.ContainsKey(info.marchId))
        {
            if (CachChangeMarches[info.marchId].state == info.state &&
                CachChangeMarches[info.marchId].targetTime == info.targetTime)
            {
                CachChangeMarches[info.marchId] = info;
                return;
            }
        }
        else
        {
            CachChangeMarches.Add(info.marchId, info);
        }

        //进攻集结
        if (RallyType == 0)
        {
            // Re-requests the list that matches the window type; the reply arrives through the
            // subscribed Game events.
            GameSendMsg.HallOfWarRallyMarches(this.RallyId);
        }
        //据点 
        else
        {
            GameSendMsg.EmbassyPlayerReinforces(MInfo.target.x, MInfo.target.y);
        }
    }
       

    void OnDestroy()
    {
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= new Game.OnS2CPlayerMarchChange(Instance_S2CPlayerMarchChangeEvt);
        Singleton<Game>.Instance.EmbassyReinforcesSuccess -= new Game.OnEmbassyReinforcesSuccess(PlayerReinforcesSuccess);
        Singleton<Game>.Instance.AllianceWarCountUpdate -= new Game.OnAllianceWarCountUpdate(AllianceWarChangeUpdate);
        Singleton<Game>.Instance.HallWarAllianceMarches -= new Game.OnHallWarAllianceMarches(S2CAllianceMarches);
    }

	/// <summary>
	/// 剩余的时间
	/// </summary>

	void Update ()
    {
		// The label shows the value before this frame's RealTime.deltaTime is subtracted. Once the
		// value reaches 0 or less, the countdown stops and window 0 is closed.
		if (bol == true)
        {
			if (TimeSecond <= 0)
            {
                bol = false;
				WorldUIMain.Instance.CloseUIWindow(0);
                GameDebug.Log("时间不足了  TimeSecond ：" + TimeSecond);
				return;
			}
			TimeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)TimeSecond);
			TimeSecond -= RealTime.deltaTime;
			TimeSlider.value = 1 - (TimeSecond/AllTimeSecond);
		}
	}
    /// <summary>
    /// 联盟军情信息发生变化时
    /// </summary>
    void AllianceWarChangeUpdate()
    {
        // Shows the loading indicator until S2CAllianceMarches closes it.
        LittleLoading.Open(10);
        GameSendMsg.HallOfWarAllianceMarches(Game.AlliancesMgr.GetWarCount());
    }

    void S2CAllianceMarches(S2CAllianceMarches Marches)
    {
        // Closes the loading opened by AllianceWarChangeUpdate before the null and RallyId checks,
        // so it closes even when the reply is ignored. RallyId 0 means InitRallyInfo has not run.
        LittleLoading.Close();
        if (Marches == null)
        {
            return;
        }
        if( RallyId == 0)
        {
            return;
        }
        bool bFind = false;
        if( Marches.defend_marches != null )
        {
            foreach( PBMarchInfo tempMarch in Marches.defend_marches){
                if (tempMarch == null)
                {
                    continue;
                }
                if (RallyId == tempMarch.rallyId)
                {
                    bFind = true;
                    break;
                }
            }
        }
        if( !bFind && Marches.rally_marches != null )
        {
            foreach( PBMarchInfo tempMarch in Marches.rally_marches){
                if( tempMarch == null )
                {
                    continue;
                }
                if (RallyId == tempMarch.rallyId)
                {
                    bFind = true;
                    break;
                }
            }
        }
    }
    /// <summary>
    /// 大使馆支援成功
    /// </summary>
    void PlayerReinforcesSuccess(List<PBMarchInfo> MarchInfo)
    {
        // The list is kept for ClickReinforceBtn, which passes it to RallyDefendInfo.
        allRainForceMarch.Clear();
        allRainForceMarch = (List<PBMarchInfo>)MarchInfo;
        CreatPlayerReinforces(MarchInfo);
    }

    /// <summary>
    /// Hides the defender rows and every pooled row. Zeroing AllShipsNum matters because
    /// SetAllNumLabel sums all pooled rows, hidden ones included.
    /// </summary>
    void ClearTransform()
    { 
        if( DefenderObj != null )
        {
            DefenderObj.SetActive(false);
        }
        if( DefenderPrePareObj != null )
        {
            DefenderPrePareObj.SetActive(false);
        }
        foreach (HallRallyItemList item in rallylist)
        {
            item.AllShipsNum = 0;
            item.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 创建大使馆盟友增援部队
    /// </summary>
    /// <param name="MarchInfo"></param>
    void CreatPlayerReinforces(List<PBMarchInfo> MarchInfo)
    {
        // Rows are rebuilt from scratch each time: everything is hidden first, then the defender
        // and prepare rows are shown if Defencer is set, then one pooled row per march.
        ClearTransform();
        if (Defencer != null)
        {
            if (DefenderObj == null)
            {
                DefenderObj = NGUITools.AddChild(AllianceWarListParent, EmbassyListPerfab);
            }
            else
            {
                DefenderObj.SetActive(true);
            }
            ResetItemName(DefenderObj);
            HallRallyItemList temp = DefenderObj.GetComponent<HallRallyItemList>();
            temp.InitDefender(Defencer);

            if (DefenderPrePareObj == null)
            {
                DefenderPrePareObj = NGUITools.AddChild(AllianceWarListParent, EmbassyListPerfab);
            }
            else
            {
                DefenderPrePareObj.SetActive(true);
            }
            ResetItemName(DefenderPrePareObj);
            HallRallyItemList tempPrepare = DefenderPrePareObj.GetComponent<HallRallyItemList>();
            tempPrepare.InitPrepare(Defencer);
        }
        foreach (PBMarchInfo mr in MarchInfo)
        {
            HallRallyItemList list = GetFreeList();
            if (list == null)
            {
                GameObject temp = NGUITools.AddChild(AllianceWarListParent, EmbassyListPerfab);
                ResetItemName(temp);
                list = temp.GetComponent<HallRallyItemList>();
                rallylist.Add(list);
            }
            else
            {
                ResetItemName(list.gameObject);
            }

            // Each row is given the rally count list, the mode value 1 and the alliance marches
            // stored by InitRallyInfo.
            list.InitEmbassyList(mr, mCount, 1, this.marches);
            //玩家禁止自己加入集结
            if (RallyType == 0 && mr.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                if (MInfo.marchType != (int)EnumMarchType.ArtifactTreasureBox &&
                    MInfo.marchType != (int)EnumMarchType.FirecrackerTreasureBox &&
                    MInfo.marchType != (int)EnumMarchType.LeagueTreasureBox)
                {
                    SetBtnFalse(false);

                } 
            }
        }
        if (isPveRally)
        {
            // PvE label of joined marches over the allowed count; for example, 3 marches and a
            // rally count of 5 show "3/5".
            JoinPlayersLabel.text = (MarchInfo.Count).ToString() + "/" + ExlField_PirateData.GetRallyCountByID(MInfo.pirateId).ToString();
        }
	    SetAllNumLabel ();

	    AllianceWarListParent.GetComponent<UITable> ().RepositionLate ();
    }

	/// <summary>
	/// Ships from the defender row and from rows with ContainAC count as DefenderNum, and all other
	/// rows count as JoinRallyCount. For example, 1200 and 600 against AllArmy 1800 and AllCanAdd
	/// 3000 read "1200+600/1800+3000", with the joiner parts colored by Blue.
	/// </summary>
	void SetAllNumLabel ()
    {
        int DefenderNum = 0;
        JoinRallyCount = 0;
        if ( DefenderObj != null && DefenderObj.activeSelf)
        {
            //自己的军队人数
            DefenderNum = DefenderObj.GetComponent<HallRallyItemList>().AllShipsNum;
        }
        foreach(HallRallyItemList temp in rallylist)
        {
            if(temp.ContainAC)
            {
                DefenderNum += temp.AllShipsNum;
            }
            else
            {
                JoinRallyCount += temp.AllShipsNum;
            }
        }

        GameDebug.Log("总共参加集结的人数有  " + JoinRallyCount);
        if (isPveRally)
        { 
            // PvE capacity grows with the allowed rally count; for example, AllArmy 1800 with a
            // rally count of 4 gives 1800 * 3 = 5400.
            AllCanAdd = AllArmy * (ExlField_PirateData.GetRallyCountByID(MInfo.pirateId) - 1);
            RallyCountLab.text = DefenderNum.ToString() + Blue + "+" + JoinRallyCount.ToString() + "[-]" + "/" + AllArmy.ToString() + Blue + "+" + AllCanAdd.ToString();
        }
        else
        {
            RallyCountLab.text = DefenderNum.ToString() + Blue + "+" + JoinRallyCount.ToString() + "[-]" + "/" + AllArmy.ToString() + Blue + "+" + AllCanAdd.ToString();
        }

        if (DefenderPrePareObj != null && DefenderPrePareObj.activeSelf && Defencer != null)
        {
            // When the prepare row is shown, its PrepareNum and prepareCapacity * 6 are inserted
            // in Green on each side, and the plain label set above is replaced.
            RallyCountLab.text = DefenderNum.ToString() + Green +"+" + DefenderPrePareObj.GetComponent<HallRallyItemList>().PrepareNum + "[-]" + Blue + "+" +JoinRallyCount.ToString() + "[-]" + "/" + AllArmy.ToString() + Green +"+"+ Defencer.prepareCapacity*6 + "[-]" + Blue + "+" + AllCanAdd.ToString();
        }

        // With AllCanAdd 0, this always disables the button.
        if ( JoinRallyCount >= AllCanAdd )
        {
            SetBtnFalse(false);
        }

    }


    /// <summary>
    /// Returns the first hidden pooled row after reactivating it, or null when every row is in use.
    /// </summary>
    HallRallyItemList GetFreeList()
    {
        foreach (HallRallyItemList temp in rallylist)
        {
            if (temp.gameObject.activeSelf == false)
            {
                temp.gameObject.SetActive(true);
                return temp;
            }
        }
        return null;
    }



    /// <summary>
    /// 初始化集结信息
    /// </summary>
    /// <param name="MarchInfo"></param>
    /// <param name="Type"></param>
    public void InitRallyInfo(PBMarchInfo MarchInfo, int Type, List<PBIntKeyValue> mCount, List<PBIntKeyValue> warcount, S2CAllianceMarches marches = null, S2CDefendWarshipFormation Defencer = null)
    {
        this.Defencer = Defencer;
        this.mCount = mCount;
        warount = warcount;
        this.marches = marches;
        MInfo = MarchInfo;
        // Overwritten again further down with the same value, just before the countdown starts.
        TimeSecond = MInfo.targetTime - MInfo.curTime;
        RallyType = Type;

        // The button is enabled first, and every later check can only disable it. SetTimeLabel
        // then disables it for a rally unless state is 7.
        SetBtnFalse(true);
        SetTimeLabel();
        // Both counters are cleared here, and only the one matching the window type is set again
        // later.
        Singleton<Game>.Instance.RallyCount = Singleton<Game>.Instance.DefenCount = 0;
        // With no alliance tag, only the hero name is shown, without brackets.
        if (MarchInfo.originAllianceTag == string.Empty)
        {
            RallyOwnerLab.text = MarchInfo.heroName;
        }
        else
        {
            RallyOwnerLab.text = "(" + MarchInfo.originAllianceTag + ")" + MarchInfo.heroName;
        }
        // The button is disabled if the client already has a march in this rally, or a garrison
        // march at the stronghold.
        if (Type == 0)
        {
            if (Game.MyMarchListMgr.GetByRallyID(MInfo.rallyId) != null)
            {
                SetBtnFalse(false);
            }
        }
        else
        {
            if (Game.MyMarchListMgr.GetBattleMarchByMarchType(MInfo.target.x, MInfo.target.y, 
                (int)EnumMarchType.GarrisonTroops) != null)
            {
                SetBtnFalse(false);
            }
        }
       
        //目标据点
        if (MarchInfo.marchType == (int)EnumMarchType.Pirate)
        {
            // A pirate target shows the faction name and head icon from the pirate data instead of
            // a player name.
            TargetLab.text = ExlField_PirateData.GetPirateFactionByID(MarchInfo.pirateId);
            TargetRankTex.mainTexture = GameAssetCache.LoadTexture(ExlField_PirateData.GetPirateHeadIconByID(MarchInfo.pirateId));
        }
        else if (MarchInfo.targetAllianceTag == string.Empty)
        {
            TargetLab.text = MarchInfo.targetRoleName;
        }
        else
        {
            TargetLab.text = "(" + MarchInfo.targetAllianceTag + ")" + MarchInfo.targetRoleName;
        }

        //坐标
        WorldUnit wTarget = World.TransformLandToUnit(MarchInfo.target.x, MarchInfo.target.y); 
        WorldUnit vTarget = World.TransformUnitToViewUnit(wTarget.x, wTarget.y);
        WorldUnit Worig = World.TransformLandToUnit(MarchInfo.origin.x, MarchInfo.origin.y); 
        WorldUnit vOrig = World.TransformUnitToViewUnit(Worig.x, Worig.y);
        OrigPoint.text = "[u]X:" + vOrig.x + " " + "Y:" + vOrig.y + "[/u]";
        TargetPoint.text = "[u]X:" + vTarget.x + " " + "Y:" + vTarget.y + "[/u]";
        //计数
        int count = 0;
        foreach (PBIntKeyValue KeyV in mCount)
        {
            if (MarchInfo.rallyId == KeyV.key)
            {
                // If several entries share the rallyId, the last one wins.
                count = KeyV.value;
            }
        }

        foreach (PBIntKeyValue KeyV in MarchInfo.troop)
        {
            currentCount += KeyV.value;
        }

        //最大部队数量(随便算因为不知道防守方是谁)
        int mMaxTroop = 0;
        int AllanceNum = 0;

        if (Type == 0 || Defencer == null)
        {
            foreach (PBIntKeyValue KeyV in MarchInfo.troop)
            {
                mMaxTroop += KeyV.value;
            }
        }
        else
        {
            if (Defencer.defendWarShipFormation.ship != null)
            {
                foreach (S2CGridWarShip warShip in Defencer.defendWarShipFormation.ship)
                {
                    mMaxTroop += warShip.num;
                }
            }
        }
        //可出兵的数量
        AllArmy = MarchInfo.command*6;
        //可增兵数量
        AllCanAdd = MarchInfo.rallyTroopCapacity * 6;
        //可以集结总数量
        foreach (PBIntKeyValue pbInfo in warount)
        {
            if (pbInfo.key == MarchInfo.marchId)
            {
                AllanceNum += pbInfo.value;
            }
        }
        if (Type == 1)
        {
            // The carrier's command plus buffer 119 is scaled by (10000 + buffer 54) / 10000 and
            // then by 6. For example, 250 + 50 = 300, and with buffer 54 at 2000 it becomes 300 *
            // 12000 / 10000 = 360, then 2160. Integer division truncates the result.
            AllCanAdd = MarchInfo.targetReinforceTroopCapacity*6;
            if (Defencer != null)
            {
                AllArmy = ((ExlField_CVData.GetCommandRealValue(Defencer.aircraftCarrier.infoId, Defencer.aircraftCarrier.level) + ExlField_CVData.GetAddBuffer(Defencer.aircraftCarrier.infoId, 119))
                    * (10000 + ExlField_CVData.GetAddBuffer(Defencer.aircraftCarrier.infoId, 54)) / 10000) * 6;
            }
        }
        // Counts here cover only rows already shown; the request sent below rebuilds them when the
        // reply arrives.
        SetAllNumLabel();
        AllTimeSecond = MInfo.targetTime;
        TimeSecond = MInfo.targetTime - MInfo.curTime; 
        bol = true;
        // A nonzero RallyId lets S2CAllianceMarches process replies.
        RallyId = MarchInfo.rallyId;

	    isPveRally = false;
        if (RallyType == 0)
        {
            // Owners cannot join their own rally.
            if (MarchInfo.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                SetBtnFalse(false);
            }
            if (MarchInfo.pirateId > 0)
            {
                TitleTypeLabel.text = ExlDataMgr.GetText(2000279);
                isPveRally = true;
            }
            else
            {
                TitleTypeLabel.text = ExlDataMgr.GetText(2806);	
            }
            Singleton<Game>.Instance.RallyCount = count;
            ReinforceBtnLab.text = ExlDataMgr.GetText(2814);
            GameSendMsg.HallOfWarRallyMarches(this.RallyId);
        }
        else
        {
            // The stronghold's owner cannot reinforce their own stronghold.
            if (MarchInfo.targetRoleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                SetBtnFalse(false);
            }
            TitleTypeLabel.text = ExlDataMgr.GetText(2807);	
            Singleton<Game>.Instance.DefenCount = count;
            ReinforceBtnLab.text = ExlDataMgr.GetText(2841);
            GameSendMsg.EmbassyPlayerReinforces(MarchInfo.target.x, MarchInfo.target.y);          
        }

        PVERallyObj.SetActive(isPveRally);
        // Only acts when visibility changes: with the joined-player bar shown, the scroll panel's
        // top anchor is 70, otherwise 128.
        if (isPveRally != JoinPlayers.gameObject.activeSelf)
        {
            JoinPlayers.gameObject.SetActive(isPveRally);
            if (isPveRally)
            {
                SVPanel.topAnchor.absolute = 70;
            }
            else
            {
                SVPanel.topAnchor.absolute = 128; 
            }
        }

        // Shows the defender and prepare rows right away, before the reinforcement reply arrives,
        // in the same way as CreatPlayerReinforces.
        if (Defencer != null)
        {
            if (DefenderObj == null)
            {
                DefenderObj = NGUITools.AddChild(AllianceWarListParent, EmbassyListPerfab);
            }
            else
            {
                DefenderObj.SetActive(true);
            }

            ResetItemName(DefenderObj);
            HallRallyItemList temp = DefenderObj.GetComponent<HallRallyItemList>();
            temp.InitDefender(Defencer);

            if (DefenderPrePareObj == null)
            {
                DefenderPrePareObj = NGUITools.AddChild(AllianceWarListParent, EmbassyListPerfab);
            }
            else
            {
                DefenderPrePareObj.SetActive(true);
            }
            ResetItemName(DefenderPrePareObj);
            HallRallyItemList tempPrepare = DefenderPrePareObj.GetComponent<HallRallyItemList>();
            tempPrepare.InitPrepare(Defencer);
        }
        //据点 
        if (Type == 1)
        {
            // For a stronghold, the displayed target becomes the target member's own point when
            // that member is found in the alliance; otherwise the march target is kept.
            foreach (PBAllianceMember mb in Game.AlliancesMgr.AllianceInfo.members)
            {
                if (mb.role_id == MInfo.targetRoleId)
                {
                    wTarget = World.TransformLandToUnit(mb.point.x, mb.point.y);
                    break;
                }
            }
        }
        vTarget = World.TransformUnitToViewUnit(wTarget.x, wTarget.y);
		TargetPoint.text = "[u]X:" + vTarget.x + " " + "Y:" + vTarget.y + "[/u]";
    }

	public void InitTime(float timesecond)
    {
		// Overrides the remaining time only; AllTimeSecond and the slider scale stay as
		// InitRallyInfo set them.
		TimeSecond = timesecond;
	}

    void SetBtnFalse(bool isActive)
    {
		// false disables the button and grays its label; true enables it with a white label.
		if (!isActive)
        {
			ReinforceBtn.isEnabled = false;
			ReinforceBtnLab.color = Color.gray;
        }
		else
        {
            ReinforceBtn.isEnabled = true;
			ReinforceBtnLab.color = Color.white;
		}
	}

    /// <summary>
    /// 设置剩余时间标签的显示
    /// </summary>
    void SetTimeLabel()
    {
        // State 7 is the only state that keeps joining a rally allowed. Any other state colors the
        // timer red and, for a rally, disables the button.
        if (MInfo.state == 7)
        {
            TimeUnitlMarchLabel.text = ExlDataMgr.GetText(2837);
            TimeLab.color = Color.white;
        }
        else
        {
            TimeUnitlMarchLabel.text = ExlDataMgr.GetText(2838);
            TimeLab.color = new Color(194f / 255f, 14f / 255, 16f / 255, 1f);
            if (RallyType == 0)
            {
                SetBtnFalse(false);
            }
        }
    }

    // 请求部队数据
	void ClickReinforceBtn ()
    {
        // For pirate targets, the checks run in this order: cross-server, league match, an
        // existing scout or pirate march at the target that is not returning, then another
        // player's joined rally at the same target. Each failure shows a message and stops.
        if (MInfo.marchType == (int)EnumMarchType.Pirate)
        {
            if (Game.CrossServerMgr.IsCrossServer)
            {
                Game.CrossServerMgr.PushMessage();
                return;
            }
            if (Game.LeagueMatchMgr.GetJoinState())
            {
                Game.LeagueMatchMgr.ErrorTip(1);
                return;
            }

            //玩家是否已经加入去往本目标或者正在侦察本目标的部队
            PBMarchInfo march = Game.MyMarchListMgr.GetBattleMarchByMarchType(MInfo.target.x, MInfo.target.y,
	            (int) EnumMarchType.ScoutPirateLand, true);
            PBMarchInfo march2 = Game.MyMarchListMgr.GetBattleMarchByMarchType(MInfo.target.x, MInfo.target.y,
	            (int) EnumMarchType.Pirate, true);
	        if (march != null && march.state != (int)March_State.MARCH_STATE_RETURN)
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-120024);

				return;
			}
			else if (march2 != null && march2.state != (int)March_State.MARCH_STATE_RETURN)
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-120025);
				return;
			}
            else
            {
	            if (IfJoinPVEByTarget(MInfo.target.x, MInfo.target.y, MInfo.marchId))
	            {
	                Singleton<MessageTotalMgr>.Instance.PushMessage(-120025);
	                return;
	            }
                WorldUnit world = World.TransformLandToUnit(MInfo.target.x,MInfo.target.y);
            }
		}


        // An unlocked ArtiDock is required, with a different error text for each window type.
        if (!Game.CityMgr.IfUnlock(BuildingType.ArtiDock))
        {
            if (RallyType == 0)
                ErrorBox.InitErrorBox(ExlDataMgr.GetText(1204));
            else
                ErrorBox.InitErrorBox(ExlDataMgr.GetText(3937));
            return;			
        }

        ComponentBase ui = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/DockArti/RallyDefendInfo");
        if (ui == null)
        {
            return;
        }
        RallyDefendInfo RallyDefendInfoUI = (RallyDefendInfo)ui;

        // Passes the current join count, the last reinforcement reply and the remaining time to
        // the detail window.
        RallyDefendInfoUI.Init(MInfo, Defencer, mCount,RallyType, JoinRallyCount, allRainForceMarch);
        RallyDefendInfoUI.SetCountDown(this.TimeSecond);
    }

    /// <summary>
    /// 查看当前坐标其他人是否有加入，如有返回true
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    public bool IfJoinPVEByTarget(int x, int y, int marchId = 0)
    {
        // Returns true when any rally march at (x, y), other than marchId, shares its rallyId with
        // one of the client's battle marches. Null marches gives false.
        if (marches == null)
        {
            return false;
        }
        foreach (PBMarchInfo mInfo in marches.rally_marches)
        {
            if (mInfo.target.x == x && mInfo.target.y == y && mInfo.marchId != marchId)
            {
                foreach (var item in Game.MyMarchListMgr.MyBattleMarchInfoList)
                {
                    if (item.Value.rallyId == mInfo.rallyId)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    int index = 0;
    void ResetItemName(GameObject obj)
    {
        // Rows are named with an increasing suffix that InitAwake resets on each enable.
        obj.name = "HallRallyItemList" + index;
        index++;
    }
	/// <summary>
	/// 关闭
	/// </summary>
	public void CloseUIWindow ()
    { 
        WorldUIMain.Instance.CloseUIWindow(0);
	}

    
    /// <summary>
	/// 到达集结出发地
	/// </summary>
	public void GoToOriginPoint ()
    {
		// Pirate marches are blocked across servers and during a league match. Otherwise all
		// panels are closed, the world scene is entered if needed, the camera moves to the origin,
		// and that land blinks.
		if( MInfo != null && MInfo.marchType == (int)EnumMarchType.Pirate)
		{
			if (Game.CrossServerMgr.IsCrossServer)
			{
				Game.CrossServerMgr.PushMessage();
				return;
			}
		}
        if (MInfo != null && MInfo.marchType == (int)EnumMarchType.Pirate)
        {
            if (Game.LeagueMatchMgr.GetJoinState())
            {
                Game.LeagueMatchMgr.ErrorTip(1);
                return;
            }
        }
        WorldUIMain.Instance.CloseAllUIPanel();
        if (!WorldUIMain.Instance.isInWorld)
        {
            WorldUIMain.Instance.OnSceneChange(null, true);
        }
		World.Instance.GotoPositionByLand(MInfo.origin.x, MInfo.origin.y);

		WorldUnit world = World.TransformLandToUnit(MInfo.origin.x, MInfo.origin.y);
        WorldLandData data = World.Instance.GetWorldLandData(world.x, world.y, false);
        if ((data != null) && (data.worldLandObj != null))
        {
            data.worldLandObj.SetBlinkEffect(world.x, world.y);
        }
    }
	/// <summary>
	/// 到达集结目标点
	/// </summary>
	public void GoToTargetPoint ()
    {
		if( MInfo != null && MInfo.marchType == (int)EnumMarchType.Pirate)
		{
			if (Game.CrossServerMgr.IsCrossServer)
			{
				Game.CrossServerMgr.PushMessage();
				return;
			}
		}
        if (MInfo != null && MInfo.marchType == (int)EnumMarchType.Pirate)
        {
            if (Game.LeagueMatchMgr.GetJoinState())
            {
                Game.LeagueMatchMgr.ErrorTip(1);
                return;
            }
        }
        WorldUIMain.Instance.CloseAllUIPanel();
        if (!WorldUIMain.Instance.isInWorld)
        {
            WorldUIMain.Instance.OnSceneChange(null, true);
        }
        WorldUnit world;
        world = World.TransformLandToUnit(MInfo.target.x, MInfo.target.y);
        //据点 
        if (RallyType == 1)
        {
            foreach (PBAllianceMember mb in Game.AlliancesMgr.AllianceInfo.members)
            {
                if (mb.role_id == MInfo.targetRoleId)
                {
                    world = World.TransformLandToUnit(mb.point.x, mb.point.y);
                    break;
                }
            }
        }
		World.Instance.GotoPositionByUnit(world.x, world.y, false, false, 0.3f);
        WorldLandData data = World.Instance.GetWorldLandData(world.x, world.y, false);
        if ((data != null) && (data.worldLandObj != null))
        {
            data.worldLandObj.SetBlinkEffect(world.x, world.y);
        }
    }
}
