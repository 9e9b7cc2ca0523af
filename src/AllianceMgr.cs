/*
 * Keeps the client-side copy of the player's alliance and applies server pushes to it. Most
 * handlers update the cached PBAlliance, member list, help requests, gifts, tower resource helps,
 * science tree or donation cooldown, then call a matching Game notification so the UI can refresh.
 * Many lookups scan _AllianceInfo.members by role_id, and total power, kills, SelfRank and join
 * time are derived from that list, so member changes should go through these methods.
 * AllianceJoinOrCreate sets AllianceState and the CVP limits that ifINCVP and MaxRepairCount read.
 * AllianceKickMember and AllianceLeaver reset that state and null the science and mark-state
 * fields, so callers of those getters must handle null.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;
using System;
public class AllianceMgr
{
	//==玩家已发送邀请数缓存==
	public int MySentInviteCount = 0;
	//==是否加入联盟==
    public bool AllianceState = false;
	//==是否打开联盟界面==
	public bool AllianceOpenState = false;
	/// <summary>
	/// 当前打开的联盟界面
	/// </summary>
	public EAllianceOpenPanelType CurrAllianceOpenPanel = EAllianceOpenPanelType.ENone;
    //==联盟事件数量==
    private int _eventMsgNoReadCount = 0;
    //==是否打开联盟事件界面==
    private bool _isOpenEventPanel = false;
	//当前联盟列表数据
	private List<PBAlliance> _AllianceList = new List<PBAlliance>();
    /// <summary>
    /// Reset to 0 only by AllianceLeaver, the path where the client itself leaves.
    /// </summary>
    public int EventMsgCount = 0;
    //==当前等级的最大人数==
    public int Rank5MaxNum;
    /// <summary>
    /// Rank1MaxNum through Rank5MaxNum are filled by the constructor from config and read by
    /// CheckRankMaxCount. If the config split fails, all five stay 0.
    /// </summary>
    public int Rank4MaxNum;
    public int Rank3MaxNum;
    public int Rank2MaxNum;
    public int Rank1MaxNum;

	//=====================联盟信息数据=========
	private PBAlliance _AllianceInfo = new PBAlliance();
    /// <summary>
    /// 是否已请求PVE集结列表
    /// </summary>
    private bool SendToGetPVERally = false;

    private string lastAllianceName;
    /// <summary>
    /// Scratch list rebuilt on every AllianceTimeHelpAll call. Removals are collected here first
    /// because removing from helps while enumerating it would throw.
    /// </summary>
    private List<PBAllianceHelpInfo> DeleteHelpInfo;
    public int CommentOnceCount = 10;
    /// <summary>
    /// Scratch flag for AllianceApplyResp. It is set back to true at the start of each call, so no
    /// value carries over between calls.
    /// </summary>
    private bool isAdd = true;

	//联盟礼包数据

	private List<PBInts> _AGiftList = new List<PBInts>();
	//联盟邀请数据
	private List<PBPlayerInfo> _SendInvites = new List<PBPlayerInfo>();
    /// <summary>
    /// Other players this member has invited. AllianceNoticeMember drops entries whose role_id
    /// matches a member who has just joined.
    /// </summary>
    private List<PBPlayerInfo> _SentInvites = new List<PBPlayerInfo>();
    /// <summary>
    /// Pending applicants. AllianceApplyResp keeps this free of duplicate role_id values.
    /// </summary>
    private List<PBPlayerInfo> _ApplicantsInvites = new List<PBPlayerInfo>();
	//联盟成员统计数据
    private Dictionary<int, long> _AllianceSummaryStats = new Dictionary<int, long>();

    /// <summary>
    /// Rebuilt from scratch by AllianceStatInfo, mapping each ranking key to its value.
    /// </summary>
    public Dictionary<int, int> AllianceRanking = new Dictionary<int, int>();
    //延时扣血列表===============================
    public List<C2SCureTroop> TroopToHeal = new List<C2SCureTroop>();

    /// <summary>
    /// Set by InitGiftsList from the server gift payload and returned as-is by GetCurrentGiftCount.
    /// </summary>
    public int validWeekCardCnt;
    #region Tower famine
    private int curHelpCount = 0;    // 己方的帮助数
    private int maxResHelpCount = 0; // tower限制
    private int joinTime = 0;        // 己方进入联盟时间
    /// <summary>
    /// Resource-help stores of the other members, matched by marchId. The player's own store is
    /// kept apart in selfTowerResOptInfo.
    /// </summary>
    private List<PBTowerStore> _allianceResOptInfoList = new List<PBTowerStore>();
    private PBTowerStore selfTowerResOptInfo = new PBTowerStore();
    #endregion

    /// <summary>
    /// Total wounded troop count, recomputed by InitRepair from the hospital manager.
    /// </summary>
    public int WoundNum;

    private int maxMemberCount = 0;   //VP成员上限
	private int maxCVPRadius = 0;     //VP范围
	private int maxRepairCount = 0;   //VP修理队列
	private int maxStorageNum = 0;    //VP修理队列-历史遗留的  这里使用的是命名是storage 表达的是空间

    #region 联盟礼包
    /// <summary>
    /// Lazily cached config value. 0 means "not loaded yet", so GetMaxGiftCount reparses the config
    /// whenever the cached value is 0.
    /// </summary>
    private int maxGiftCount = 0;
    private List<int> weekCardIdList = new List<int>();
    /// <summary>
    /// Signature for OnTroopHealChangeEvt. It carries no arguments, so listeners read TroopToHeal
    /// themselves.
    /// </summary>
    public delegate void OnTroopHealChangeDelegate();
    #endregion

    #region 联盟卡片
    /// <summary>
    /// Same lazy-cache rule as maxGiftCount, filled from the Arg3 column of the same config row.
    /// </summary>
    private int maxCardCount = 0;
    #endregion

    #region 圣迹
	private PBAllianceSciencePanleInfo techInfo = new PBAllianceSciencePanleInfo();     // 玩家自己联盟科技的信息
    private List<PBIntKeyValue> techTreeList = new List<PBIntKeyValue>();              // 联盟科技等级列表
    private PBAllianceScienceDonate selfDonate = new PBAllianceScienceDonate();         // 玩家自己的捐献信息
	private List<PBAllianceScienceRecord> donateRecordList = new List<PBAllianceScienceRecord>(); // 联盟所有捐献信息
    /// <summary>
    /// Replaced wholesale by DonateRankInit with the list the server sent.
    /// </summary>
    private List<PBRanker> donateRankList = new List<PBRanker>();
    private int donateFinishTime = 0;   // 可以捐献完成时间
    private int CanDonateNum = 0;       // 联盟圣迹今天剩余可捐献次数
    #endregion

    #region 阿拉伯飓风入侵系统
    /// <summary>
    /// Set to null when the player is kicked or leaves. A later MarkMinMiraclState call assigns a
    /// new object.
    /// </summary>
    private S2CAllianceMinWonderState _markState = new S2CAllianceMinWonderState();

    /// <summary>
    /// 标记状态数据接口
    /// </summary>
    public S2CAllianceMinWonderState MarkState
    {
        get
        {
            return _markState; 
        }
    }

    #endregion

    /// <summary>
    /// Rank caps come from config entry 85, read as five '|'-separated integers. The first goes to
    /// rank 1 and the fifth to rank 5. A different part count leaves every cap at 0, and a
    /// non-numeric part makes int.Parse throw here.
    /// </summary>
    public AllianceMgr()
    {
        string[] val1 = ExlField_GameConfig.GetArg2(85).Split('|');
        if (val1.Length == 5)
        {
            Rank1MaxNum = int.Parse(val1[0]);
            Rank2MaxNum = int.Parse(val1[1]);
            Rank3MaxNum = int.Parse(val1[2]);
            Rank4MaxNum = int.Parse(val1[3]);
            Rank5MaxNum = int.Parse(val1[4]);
        }
    }

    #region 联盟系统 事件消息
    /// <summary>
    /// 联盟事件未读数量
    /// </summary>
    public int EventMsgNoReadCount
    {
        get
        {
            return _eventMsgNoReadCount;
        }
        set
        {
            _eventMsgNoReadCount = value;
        }
    }
    /// <summary>
    /// 是否打开了联盟事件界面
    /// </summary>
    public bool IsOpenEventPanel
    {
        get
        {
            return _isOpenEventPanel;
        }
        set
        {
            _isOpenEventPanel = value;
        }
    }
    #endregion

    /// <summary>
    /// 联盟列表数据
    /// </summary>
    public List<PBAlliance> AllianceList
    {
        get
        {
            return _AllianceList;
        }
        set
        {
            _AllianceList = value;
        }
    }
    /// <summary>
    /// 联盟信息数据列表
    /// </summary>
    public PBAlliance AllianceInfo
    {
        get
        {
            return _AllianceInfo;
        }
        set
        {
            _AllianceInfo = value;
        }
    }
    /// <summary>
    /// 联盟礼品数据接口
    /// </summary>
    public List<PBInts> AGiftList
    {
        get
        {
            return _AGiftList;
        }
        set
        {
            _AGiftList = value;
        }
    }
    /// <summary>
    /// 成员发送过的邀请
    /// </summary>
    public List<PBPlayerInfo> SendInvites
    {
        get
        {
            return _SendInvites;
        }
        set
        {
            _SendInvites = value;
        }
    }
    public List<PBPlayerInfo> SentInvites
    {
        get
        {
            return _SentInvites;
        }
        set
        {
            _SentInvites = value;
        }
    }
    public List<PBPlayerInfo> ApplicantsInvites
    {
        get
        {
            return _ApplicantsInvites;
        }
        set
        {
            _ApplicantsInvites = value;
        }
    }

    /// <summary>
    /// 成员数据统计的值
    /// </summary>
    public Dictionary<int, long> AllianceSummaryStats
    {
        get
        {
            return _AllianceSummaryStats;
        }
        set
        {
            _AllianceSummaryStats = value;
        }
    }

    /// <summary>
    /// Raised by MonitorTroopHealChange. Subscribers are attached outside this class.
    /// </summary>
    public event OnTroopHealChangeDelegate OnTroopHealChangeEvt;
    /// <summary>
    /// Troop相关事件操作
    /// </summary>
    public void MonitorTroopHealChange()
    {
        // The null check keeps the call from throwing when nothing has subscribed.
        if (OnTroopHealChangeEvt != null)
            OnTroopHealChangeEvt();
    }

    public List<PBTowerStore> AllianceResOptInfoList
    {
        get
        {
            return _allianceResOptInfoList;
        }
        set
        {
            _allianceResOptInfoList = value;
        }
    }

    public PBTowerStore SelfTowerResOptInfo
    {
        get
        {
            return selfTowerResOptInfo;
        }
        set
        {
            selfTowerResOptInfo = value;
        }
    }

    /// <summary>
    /// 当前Tower 帮助数
    /// </summary>
    public int MyCurHelpCount
    {
        get
        {
            return curHelpCount;
        }
        set
        {
            curHelpCount = value;
        }
    }

    /// <summary>
    /// 限定tower帮助数
    /// </summary>
    public int MaxResHelpCount
    {
        get
        {
            return maxResHelpCount;
        }
        set
        {
            maxResHelpCount = value;
        }
    }

    public int SelfJoinTime
    {
        get
        {
            return joinTime;
        }
        set
        {
            joinTime = value;
        }
    }

    /// <summary>
    /// Resets the pending heal list and caches the wounded total, so WoundNum reflects the hospital
    /// data as it stands at this call.
    /// </summary>
    public void InitRepair()
    {
        TroopToHeal.Clear();
        WoundNum = GetNum();
    }
    /// <summary>
    /// Returns the hospital manager's own wounded list after sorting it in place by descending id.
    /// The assignment copies the reference, not the list, so the hospital list's order changes for
    /// every other reader too.
    /// </summary>
    public List<S2CTroopInfo> SortHospitalRepairShip()
    {
        List<S2CTroopInfo> tempRepairList = new List<S2CTroopInfo>();
        tempRepairList = Game.HospitalMgr.WoundTroopInfo;
        tempRepairList.Sort(SortRepairShip);
        return tempRepairList;
    }
    /// <summary>
    /// Comparison for List.Sort that puts higher ids first. For example, ids 3, 7 and 5 come out as
    /// 7, 5, 3.
    /// </summary>
    private int SortRepairShip(S2CTroopInfo a, S2CTroopInfo b)
    {
        if (a.id > b.id)
        {
            return -1;
        }
        else if (a.id < b.id)
        {
            return +1;
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// Sums count over every wounded troop entry. An empty hospital list gives 0.
    /// </summary>
    private int GetNum()
    {
        int woundedCount = 0;
        for (int i = 0; i < Game.HospitalMgr.WoundTroopInfo.Count; i++)
        {
            woundedCount += Game.HospitalMgr.WoundTroopInfo[i].count;
        }
        return woundedCount;
    }
    /// <summary>
    /// Returns the count of the first wounded entry with this id, or 0 when none matches.
    /// </summary>
    public int GetCountByShipId(int id)
    {
        for (int i = 0; i < Game.HospitalMgr.WoundTroopInfo.Count; i++)
        {
            if (Game.HospitalMgr.WoundTroopInfo[i].id == id)
            {
                return Game.HospitalMgr.WoundTroopInfo[i].count;
            }
        }
        return 0;
    }

    /// <summary>
    /// 检查rank等级是否已经满了
    /// </summary>
    /// <param name="rank"></param>
    /// <param name="num">当前等级的数量</param>
    /// <returns></returns>
    public bool CheckRankMaxCount(int rank, int num)
    {
        // Returns true while num is below the cap of the given rank (1 to 5). For example, with
        // Rank3MaxNum 5, num 4 gives true and num 5 gives false. Any other rank leaves maxNum at
        // 0, so the result is false for any num of 0 or more.
        bool isCan = false;
        int maxNum = 0;
        switch (rank)
        {
            case 1:
                maxNum = Rank1MaxNum;
                break;
            case 2:
                maxNum = Rank2MaxNum;
                break;
            case 3:
                maxNum = Rank3MaxNum;
                break;
            case 4:
                maxNum = Rank4MaxNum;
                break;
            case 5:
                maxNum = Rank5MaxNum;
                break;
            default:
                break;
        }
        if (num >= maxNum)
        {
            isCan = false;
        }
        else
        {
            isCan = true;
        }
        return isCan;
    }

    /// <summary>
    /// 联盟统计信息返回
    /// </summary>
    /// <param name="data"></param>
    public void AllianceStatInfo(S2CAllianceStat data)
    {
        //成员数据统计的值放入池中
        if (AllianceSummaryStats != null) { AllianceSummaryStats.Clear(); }
        // Dictionary.Add throws if the payload repeats a stat type. Clearing first keeps the same
        // keys from a previous response from colliding.
        foreach (PBRoleData item in data.stats)
        {
            AllianceSummaryStats.Add(item.type, item.data);
        }

        // Rankings are rebuilt the same way, so a duplicate key in data.rankings also throws.
        if (AllianceRanking != null) { AllianceRanking.Clear(); }
        foreach (PBIntKeyValue item in data.rankings)
        {
            AllianceRanking.Add(item.key, item.value);
        }

        // Called after both dictionaries are rebuilt, so listeners see the complete new
        // statistics.
        Game.S2CAllianceStatInfo();
    }

    /// <summary>
    /// 联盟申请
    /// </summary>
    /// <param name="data"></param>
    public void AllianceApplyResp(PBPlayerInfo player)
    {
        // Applicants are deduplicated by role_id. A repeat push for a player already listed only
        // triggers the notification.
        isAdd = true;
        //信息池
        foreach (var item in _ApplicantsInvites)
        {
            if (item.role_id == player.role_id)
            {
                isAdd = false;
            }
        }
        if (isAdd)
        {
            _ApplicantsInvites.Add(player);
        }
        Game.S2CAllianceApplyResp();

    }

    /// <summary>
    /// 刷新唯一缓存
    /// </summary>
    /// <param name="ays"></param>
    public void AllianceMYSentInviteCount(PBIntKeyValue ays)
    {
        // Only the key of the pair is used as the count.
        MySentInviteCount = ays.key;
        Game.S2CAllianceMyInviteSendCount();
    }

    /// <summary>
    /// 联盟VP设置
    /// </summary>
    /// <param name="point"></param>
    public void TowerChangePoint(PBPoint point)
    {
        // Changes the stored tower point. That point is what ifINCVP measures the player's
        // distance from.
        AllianceInfo.towerPoint = point;
    }

    /// <summary>
    /// Member cap from the MEMBERMAX CVP attribute, 0 until AllianceCVPAttrsUpdate sees that key.
    /// </summary>
    public int MaxMemberCount
    {
        get
        {
            return maxMemberCount;
        }
    }

    /// <summary>
    /// VP范围属性
    /// </summary>
    public int MaxCVPRadius
    {
        get
        {
            return maxCVPRadius;
        }
    }

    /// <summary>
    /// VP修理队列数量属性
    /// </summary>
    public int MaxRepairCount
    {
        get
        {
            // Base repair queue size from the PREPARE_LINE attribute plus the player's current
            // boost of that type. It is recomputed on every read, so boost changes show up at
            // once.
            return maxRepairCount + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostType.KiefAnimalsTrainNoTimeConsumeCount);
            
        }
    }

    /// <summary>
    /// VP修理队列 仓库(历史遗留的命名原因)
    /// </summary>
    public int MaxStorageNum
    {
        get
        {
            // Value of the CAPACITY CVP attribute, 0 until it is received or after a kick or
            // leave.
            return maxStorageNum;
        }
    }

    #region 加入联盟/创建联盟
    /// <summary>
    /// 联盟加入或创建
    /// </summary>
    /// <param name="allianceInfo"></param>
    public void AllianceJoinOrCreate(PBAlliance allianceInfo)
    {
		// The order here matters. AllianceState and the CVP attributes must be set before ifINCVP
		// runs at the end, because it returns false when not in an alliance and compares against
		// MaxCVPRadius.
		AllianceInfo = allianceInfo;
        AllianceState = true;
        // The PVE rally list is requested at most once per manager instance. No path shown here
        // sets this flag back to false, so a later rejoin does not request it again.
        if (!SendToGetPVERally)
        {
            SendToGetPVERally = true;
            GameSendMsg.C2SGetPVERallyList();
        }
        //判断CVP属性是否有。
		AllianceCVPAttrsUpdate(allianceInfo.cvp_attrs);
        // Help cap for tower resource stores, read from config entry 97.
        // AllianceTowerResHelpUpdate uses it as the base limit.
        maxResHelpCount = int.Parse(ExlField_GameConfig.GetArg3(97));
        Game.UpdateActivityOK();
        Game.UpDateTimeQueue();
        // Members are re-sorted by RankCompare before the UI is notified, so listeners get the
        // sorted order.
        MemberRankSort();
        Game.S2CAllianceJoinOrCreate();
        Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.JOINED_ALLIANCE, 0);

        // Stays 0 when the role data has no DATA_GUIDE_2 entry, which blocks the queued popup
        // branch below.
        int isClosed = 0;
        if (Singleton<Game>.Instance.RoleData.ContainsKey((int)RoleDataType.DATA_GUIDE_2))
        {
            isClosed = (int)Singleton<Game>.Instance.RoleData[(int)RoleDataType.DATA_GUIDE_2];
        }
        // Reached only when the player is outside the alliance tower radius and the alliance has a
        // tower point.
        if (!ifINCVP() && AllianceState && AllianceInfo != null && AllianceInfo.towerPoint != null)
        {
            // In game, the first-move window opens unless a UI guide is running. Before entering
            // the game, the message box is queued through the popup manager instead, and only when
            // the guide flag equals 1.
            if (Singleton<Game>.Instance.EnterGameState)
            {
                if (UIGuideMgr.Instance != null && !UIGuideMgr.gettype())
                {
                    ComponentBase compBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceCSPFirstMove", 0);
                    AllianceCSPFirstMove compLua = (AllianceCSPFirstMove)compBase;
                }
            }
            else if (isClosed == 1)
            { 
                Game.PopupControlMgr.SetPopInfo(new object[]{
                    (int)PopupControlManager.EPI_code_base.EPIcb_showAllianceMsgBox,
                });
            }

        }
    }
    /// <summary>
    /// 联盟CVP属性
    /// </summary>
    /// <param name="attr"></param>
    public void AllianceCVPAttrsUpdate(List<PBIntKeyValue> attr)
    {
        // Only keys present in attr are overwritten. A missing attribute keeps its previous value,
        // and null entries are skipped.
        for (int i = 0; i < attr.Count; i++)
        {
            if (attr[i] == null)
            { continue; }
            if (attr[i].key == (int)CVPAttrType.CVPRADIUS)
            {
                //VP范围
                maxCVPRadius = attr[i].value;
            }
            if (attr[i].key == (int)CVPAttrType.MEMBERMAX)
            {
                //成员上限
                maxMemberCount = attr[i].value;
            }
            if (attr[i].key == (int)CVPAttrType.CAPACITY)
            {
                //VP仓库
                maxStorageNum = attr[i].value;
            }
            if (attr[i].key == (int)CVPAttrType.PREPARE_LINE)
            {
                //VP修理队列
                maxRepairCount = attr[i].value;
            }
        }
    }
	#endregion

    /// <summary>
    /// Notify联盟解散
    /// </summary>
    public void AllianceDisMiss()
    {
        // Unlike the kick and leave paths, this reset leaves SelfRank, the science data,
        // _markState and the CVP limits as they were.
        AllianceInfo = new PBAlliance();
        selfTowerResOptInfo = new PBTowerStore();
        curHelpCount = 0;
        joinTime = 0;
		_eventMsgNoReadCount = 0;
        if (_allianceResOptInfoList.Count > 0)
        {
            _allianceResOptInfoList.Clear();
        }
        AllianceState = false;
        Game.UpdateActivityOK();
        Game.UpDateTimeQueue();
        Game.S2CAllianceDisMiss();
        Game.ChatMgr.ClearAllianceMessage();
        // Panels are closed only if the alliance UI is open. The kick and leave paths close them
        // unconditionally.
        if (Game.AlliancesMgr.AllianceOpenState)
            WorldUIMain.Instance.CloseAllUIPanel();
    }

    #region 联盟请求HELP
    /// <summary>
    /// 联盟帮助列表 初始化
    /// </summary>
    /// <param name="helps"></param>
    public void HelpsListInit(List<PBAllianceHelpInfo> helps)
    {
        // Replaces the help list in place, keeping the same list object. If there is no alliance
        // info or helps list, nothing is stored, but the notification below still fires.
        if (_AllianceInfo != null && _AllianceInfo.helps != null)
        {
			if (_AllianceInfo.helps.Count > 0)
			{
				_AllianceInfo.helps.Clear();
			}
			_AllianceInfo.helps.AddRange(helps);
        }
        Game.S2CGetHelpsLater();
    }
    /// <summary>
    /// Notify 联盟帮助列表 新增
    /// </summary>
    /// <param name="helpInfo"></param>
    public void AllianceAddNewHelpList(PBAllianceHelpInfo helpInfo)
    {
        // Appends without checking for an existing entry with the same queue, so a repeated push
        // gives two entries.
        _AllianceInfo.helps.Add(helpInfo);
        Game.S2CAllianceHelpTimeNew(helpInfo);
    }
    /// <summary>
    /// Notify 联盟帮助列表 更新
    /// </summary>
    /// <param name="helps"></param>
    public void AllianceTimeHelpAll()
    {
        // Keeps only the client's own help requests and drops every other member's, then sends one
        // refresh notification.
        DeleteHelpInfo = new List<PBAllianceHelpInfo>();
        foreach (PBAllianceHelpInfo item in _AllianceInfo.helps)
        {
            if (item.role_id != Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                DeleteHelpInfo.Add(item);
            }
        }
        foreach (PBAllianceHelpInfo item in DeleteHelpInfo)
        {
            _AllianceInfo.helps.Remove(item);
        }
        Game.S2CAllianceHelpTimeDeleteInfo();
    }
    /// <summary>
    /// Notify 联盟帮助列表 加速 
    /// </summary>
    /// <param name="helpInfo"></param>
    public void AllianceHelpTimeOtherAdd(S2CAllianceHelpTime helpInfo)
    {
        // Matches on queue type, queue index and owner. Only the first match gets cur_help raised
        // by one, and the refresh fires only when a match is found.
        foreach (PBAllianceHelpInfo item in _AllianceInfo.helps)
        {
            if (item.queue_type == helpInfo.queue_type && item.queue_index == helpInfo.index && item.role_id == helpInfo.role_id)
            {
                item.cur_help += 1;
                Game.S2CAllianceHelpTimeDeleteInfo();
                return;
            }
        }
    }
    /// <summary>
    /// A push with queue_type 0 and index 0 removes the first help owned by that role. Otherwise
    /// all three keys must match. Each branch returns straight after Remove, so the foreach never
    /// advances over the changed list.
    /// </summary>
    public void AllianceDeleteHelpInfo(S2CAllianceHelpTime helpInfo)
    {
        if (helpInfo.queue_type == 0 && helpInfo.index == 0)
        {
            foreach (PBAllianceHelpInfo item in _AllianceInfo.helps)
            {
                if (item.role_id == helpInfo.role_id)
                {
                    _AllianceInfo.helps.Remove(item);
                    Game.S2CAllianceHelpTimeDeleteInfo();
                    return;
                }
            }
        }
        else
        {
            foreach (PBAllianceHelpInfo item in _AllianceInfo.helps)
            {
                if (item.queue_type == helpInfo.queue_type && item.queue_index == helpInfo.index && item.role_id == helpInfo.role_id)
                {
                    _AllianceInfo.helps.Remove(item);
                    Game.S2CAllianceHelpTimeDeleteInfo();
                    return;
                }
            }
        }
        
    }
    #endregion

    #region 联盟礼包
    /// <summary>
    /// 联盟周卡IDList
    /// </summary>
    public List<int> WeekCardIdList
    {
        get
        {
            // Reference set by InitGiftsList from the server payload, so it can be the server's
            // own list object.
            return weekCardIdList;
        }
    }
    /// <summary>
    /// 获取当前礼包领取数量
    /// </summary>
    /// <returns></returns>
    public int GetCurrentGiftCount()
    {
        // Returns the count cached by InitGiftsList, with no further computation.
        return validWeekCardCnt;
    }

    /// <summary>
    /// 获取最大礼包领取数量
    /// </summary>
    /// <returns></returns>
    public int GetMaxGiftCount(int giftId)
    {
        // Reads Arg1 of config row 198 once and caches it. A config value of 0 looks the same as
        // "not loaded", so it is reparsed on every call.
        if (maxGiftCount == 0)
        {
            maxGiftCount = int.Parse(ExlDataMgr.GameConfig.GetRowById(198)
                    .GetRowField(ExlField_GameConfig.Arg1).ToString());
        }
        return maxGiftCount;
    }
    /// <summary>
    /// 刷新礼包领取状态
    /// </summary>
    /// <param name="giftInfo"></param>
    public void RefreshGiftState(PBAllianceGift giftInfo)
    {
        // Every gift with a matching index gets the new expiry and is set to CAN_GET, whatever
        // state the server sent.
        for (int i = 0; i < _AllianceInfo.gifts.Count; i++)
        {
            if (_AllianceInfo.gifts[i].index == giftInfo.index)
            {
                _AllianceInfo.gifts[i].expire_time = giftInfo.expire_time;
                _AllianceInfo.gifts[i].state = (int)GiftState.CAN_GET;
            }
        }
    }
    /// <summary>
    /// 获取每日卡片领取最大数量
    /// </summary>
    /// <param name="giftIndex"></param>
    /// <returns></returns>
    public int GetMaxCardCount(int giftIndex)
    {
        // Same caching pattern as GetMaxGiftCount, but reads Arg3 of row 198.
        if (maxCardCount == 0)
        {
            maxCardCount = int.Parse(ExlDataMgr.GameConfig.GetRowById(198)
                    .GetRowField(ExlField_GameConfig.Arg3).ToString());
        }
        return maxCardCount;
    }

    /// <summary>
    /// 添加一个Gift 礼包
    /// </summary>
    /// <param name="newGift"></param>
    public void AddGift(PBAllianceGift newGift)
    {
        // When gifts is null the gift is dropped, but the notification still fires.
        if (_AllianceInfo.gifts != null)
        {
            _AllianceInfo.gifts.Add(newGift);
        }

        Game.S2CGetGiftsLater();
    }

    /// <summary>
    /// 刷新礼包List
    /// </summary>
    /// <param name="messages"></param>
    public void InitGiftsList(PBAllianceGifts pbGiftInfo)
    {
        // Replaces the gift list in place and then filters it, so listeners notified below never
        // see expired gifts.
        if (_AllianceInfo != null && _AllianceInfo.gifts != null)
        {
			if (_AllianceInfo.gifts.Count > 0)
			{
				_AllianceInfo.gifts.Clear();
			}
			_AllianceInfo.gifts.AddRange(pbGiftInfo.gifts);
        }
        //剔除状态为过期的礼包
        if (_AllianceInfo.gifts.Count > 0)
        {
            // The loop runs backwards so RemoveAt does not shift the indices still to be visited.
            // For example, removing index 3 of 5 leaves indices 0 to 2 unchanged.
            for (int i = _AllianceInfo.gifts.Count-1; i > -1; i--)
            {
                if (_AllianceInfo.gifts[i].state == (int)GiftState.EXPIRED)
                {
                    _AllianceInfo.gifts.RemoveAt(i);
                }
            }
        }
        
		// Week card ids and the valid card count come from the same payload, even when the gift
		// list itself was not replaced.
		weekCardIdList = pbGiftInfo.weekCardPayRewardIds;
        validWeekCardCnt = pbGiftInfo.validWeekCardCnt;
        Game.S2CGetGiftsLater();
    }
    #endregion


    /// <summary>
    /// 联盟成员数据
    /// </summary>
    /// <param name="members"></param>
    public void MemberListInit(List<PBAllianceMember> members)
    {
        // Replaces the member list in place, so other holders of the list see the new members.
        if (_AllianceInfo != null && _AllianceInfo.members != null)
        {
			if (_AllianceInfo.members.Count > 0)
			{
				_AllianceInfo.members.Clear();
			}
			_AllianceInfo.members.AddRange(members);
        }

        // Refreshes SelfRank and joinTime from the client's own entry. If the client is not in the
        // list, both keep their old values.
        foreach (PBAllianceMember item in _AllianceInfo.members)
        {
            if (item.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                SelfRank = item.rank;
                joinTime = item.join_time;
            }
        }
        // Alliance power and kills are recomputed from the fresh list before the UI and the tower
        // energy refresh run.
        AlliancePowerOrKillsUpdate();

        Game.S2CGetMemebersLater();
        Game.ArmTowerMgr.RefreshTowerEnergyByRankChange();//刷新炮台里面的联盟威望
    }

    /// <summary>
    /// 成员数据变更后续通知
    /// </summary>
    /// <param name="member"></param>
    public void AllianceNoticeMember(PBAllianceMember member)
    {
        // Adds the member and raises the total power by that member's power, instead of
        // recomputing the sum from the whole list.
        _AllianceInfo.members.Add(member);
        AllianceInfo.power += member.power;
        //遍历发送的邀请记录，干掉已经加入联盟的成员，确保已发送列表的准确性
        for (int i = 0; i < _SentInvites.Count; i++)
        {
            if (member.role_id == _SentInvites[i].role_id)
            {
                _SentInvites.Remove(_SentInvites[i]);
            }
        }
        Game.S2CAllianceChangeMember();
    }
    /// <summary>
    /// Notify 联盟boss变化后
    /// </summary>
    /// <param name="ays"></param>
    public void UpdateAllianceActivePoint(S2CAllianceActivePoint ays)
    {
        // Stores the value after the change and passes the same value on to the notification.
        AllianceInfo.activePoint = ays.afterValue;
        Game.S2CAllianceBossChange(ays.afterValue);
    }
    /// <summary>
    /// 成员所在的区域发生变化
    /// </summary>
    /// <param name="member"></param>
    public void ChangAllianceZone(PBAllianceMember member)
    {
        // An existing member is replaced by the new object and moved to the end of the list, and
        // total power is left unchanged. An unknown member is appended and their power added to
        // the total. No notification is sent from here.
        for (int i = 0; i < _AllianceInfo.members.Count; i++)
        {
            if (_AllianceInfo.members[i].role_id == member.role_id)
            {
                _AllianceInfo.members.Remove(_AllianceInfo.members[i]);
                _AllianceInfo.members.Add(member);
                return;
            }
        }
        _AllianceInfo.members.Add(member);
        AllianceInfo.power += member.power;
    }
    /// <summary>
    /// Notify 个人被踢出联盟
    /// </summary>
    /// <param name="roldId"></param>
    public void AllianceKickMember(long roldId)
    {
        // If the kicked role is the client, all alliance state is reset: science, donation records
        // and mark state become null and the CVP limits go back to 0. Otherwise only that member
        // is removed and their power subtracted.
        if (roldId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            AllianceInfo = new PBAlliance();
            selfTowerResOptInfo = new PBTowerStore();
            curHelpCount = 0;
            joinTime = 0;
            if (_allianceResOptInfoList.Count > 0)
            {
                _allianceResOptInfoList.Clear();
            }
            Game.AlliancesMgr.AllianceState = false;
            _eventMsgNoReadCount = 0;
            Game.ChatMgr.ClearAllianceMessage();
            WorldUIMain.Instance.CloseAllUIPanel();
            SelfRank = 0;
            techInfo = null;
            techTreeList = null;
            selfDonate = null;
            donateRecordList = null;
            _markState = null;
            maxCVPRadius = 0;
            maxRepairCount = 0;
            maxStorageNum = 0;
            maxMemberCount = 0;
            Game.UpdateActivityOK();
            Game.UpDateTimeQueue();
            Game.S2CAllianceLeave();
            Game.MiracleLeagueMgr.ClearRankInfo();
        }
        else
        {
            // The break after Remove ends the foreach before it can advance over the changed list.
            foreach (var item in _AllianceInfo.members)
            {
                if (item.role_id == roldId)
                {
                    _AllianceInfo.members.Remove(item);
                    AllianceInfo.power -= item.power;
                    break;
                }
            }
            Game.S2CAllianceChangeMember();
        }
    }
    /// <summary>
    /// Notify成员退出
    /// </summary>
    /// <param name="roldId"></param>
    public void AllianceLeaver(long roldId)
    {
        // Same split as AllianceKickMember. When the client leaves, EventMsgCount is also reset.
        // When another member leaves, message 149 is shown with their name before they are
        // removed.
        if (roldId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            AllianceInfo = new PBAlliance();
            selfTowerResOptInfo = new PBTowerStore();
            curHelpCount = 0;
            joinTime = 0;
            if (_allianceResOptInfoList.Count > 0)
            {
                _allianceResOptInfoList.Clear();
            }
            Game.AlliancesMgr.AllianceState = false;
            _eventMsgNoReadCount = 0;
            Game.ChatMgr.ClearAllianceMessage();
            EventMsgCount = 0;
            SelfRank = 0;
            techInfo = null;
            techTreeList = null;
            selfDonate = null;
            donateRecordList = null;
            _markState = null;
            maxCVPRadius = 0;
            maxRepairCount = 0;
            maxStorageNum = 0;
            maxMemberCount = 0;
            WorldUIMain.Instance.CloseAllUIPanel();
            Game.UpdateActivityOK();
            Game.UpDateTimeQueue();
            Game.S2CAllianceLeave();
        }
        else
        {
            foreach (var item in _AllianceInfo.members)
            {
                if (item.role_id == roldId)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(149, false, 
                        new object[] { item.role_name });
                    _AllianceInfo.members.Remove(item);
                    AllianceInfo.power -= item.power;
                    break;
                }
            }
            Game.S2CAllianceChangeMember();
        }
    }

    #region 刷新联盟成员统计数据
    /// <summary>
    /// 刷新联盟成员统计数据
    /// </summary>
    /// <param name="data"></param>
    public void AllianceStatisticsUpdate(S2CAllianceStatistics data)
    {
        // Updates power and kills of every entry with this role_id, then recomputes the alliance
        // totals from all members.
        foreach (PBAllianceMember item in _AllianceInfo.members)
        {
            if (item.role_id == data.role_id)
            {
                item.power = data.power;
                item.kills = data.kills;
            }
        }
        AlliancePowerOrKillsUpdate();
    }
    #endregion

    #region 联盟成员上下线
    /// <summary>
    /// 联盟成员上线
    /// </summary>
    /// <param name="roleId"></param>
    public void MemberOnline(PBLong roleId)
    {
        // A logout_time of 0 marks the member as online. MemberOutline stores the logout time the
        // server sends.
        foreach (PBAllianceMember item in _AllianceInfo.members)
        {
            if (item.role_id == roleId.value)
            {
                item.logout_time = 0;
            }
        }
        Game.S2CAllianceMemberOnlineEvent(roleId);
    }
    /// <summary>
    /// 联盟成员下线
    /// </summary>
    /// <param name="roleTime"></param>
    public void MemberOutline(PBLongIntKeyValue roleTime)
    {
        // The pair's key is the role id and its value is the logout time written to the member.
        foreach (PBAllianceMember item in _AllianceInfo.members)
        {
            if (item.role_id == roleTime.key)
            {
                item.logout_time = roleTime.value;
            }
        }
        Game.S2CAllianceMemberOutlineEvent(roleTime);
    }
    #endregion
    #region 成员信息刷新
    /// <summary>
    /// 成员头像发生变化
    /// </summary>
    /// <param name="ays"></param>
    public void AllianceMemberChangeHeadIcon(PBLongStringKeyValue ays)
    {
        // A value containing a '.' is stored as a custom avatar. Any other value becomes the
        // built-in avatar and clears the custom one. For example, "a.png" sets avatarCustom, while
        // "12" sets role_avatar.
        foreach (PBAllianceMember item in _AllianceInfo.members)
        {
            if (item.role_id == ays.key)
            {
                string[] arr = ays.value.Split('.');
                if (arr.Length > 1)
                {
                    item.avatarCustom = ays.value;
                }
                else
                {
                    item.role_avatar = ays.value;
                    item.avatarCustom = string.Empty;
                }
            }
        }
    }
    /// <summary>
    /// 成员名称发生变化
    /// </summary>
    /// <param name="ays"></param>
    public void AllianceMemberChangeName(PBLongStringKeyValue ays)
    {
        // Renames every entry with this role_id. No notification is sent from here.
        foreach (PBAllianceMember item in _AllianceInfo.members)
        {
            if (item.role_id == ays.key)
            {
                item.role_name = ays.value;
            }
        }
    }
    #endregion

    /// <summary>
    /// 联盟成员等级排序
    /// </summary>
    public void MemberRankSort()
    {
        // Sorts the cached members in place with RankCompare.
        AllianceSummaryStatsSort aaa = new AllianceSummaryStatsSort();
        _AllianceInfo.members.Sort(aaa.RankCompare);
    }

    #region 盟员职位变化
    /// <summary>
    /// 盟员职位变化
    /// </summary>
    /// <param name="info"></param>
    public void ChangeMemberPosition(S2CAllianceMemberPoint info)
    {
        // Only the first member with this roleId gets the new point. No notification is sent.
        foreach (PBAllianceMember item in _AllianceInfo.members)
        {
            if (item.role_id == info.roleId)
            {
                item.point = info.point;
                break;
            }
        }
    }
    #endregion

    /// <summary>
    /// 根据roleid获取联盟名字
    /// </summary>
    /// <param name="roleId"></param>
    /// <returns></returns>
    public string GetAllianceMemberName(long roleId)
    {
        // Returns the literal text "null", not a null reference, when no member matches.
        foreach (PBAllianceMember item in _AllianceInfo.members)
        {
            if (item.role_id == roleId)
            {
                return item.role_name;
            }
        }
        return "null";
    }

    /// <summary>
    /// Like GetAllianceMemberName but compares user_id rather than role_id, and it also returns
    /// "null" when nothing matches.
    /// </summary>
    public string GetMemberName(long roleId)
    {
        foreach (PBAllianceMember item in _AllianceInfo.members)
        {
            if (item.user_id == roleId)
            {
                return item.role_name;
            }
        }
        return "null";
    }
    /// <summary>
    /// 判断成员是否在这个联盟
    /// </summary>
    /// <param name="role_id"></param>
    /// <returns></returns>
    public bool GetIfInOneZone(long role_id)
    {
        // True only if the member is found and their zone equals the current world server. An
        // unknown role or another zone gives false.
        if (_AllianceInfo != null && _AllianceInfo.members.Count > 0)
        {
            foreach (var item in _AllianceInfo.members)
            {
                if (item.role_id == role_id)
                {
                    if (item.zone == Game.CrossServerMgr.CurrentWorldServer)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }
        return false;
    }

    #region Tower famine 
    /// <summary>
    /// 初始化tower资源帮助数据
    /// </summary>
    /// <param name="info"></param>
    public void GetTowerResOptInit(List<PBTowerStore> stores)
    {
        // Splits the stores and then notifies, so listeners see the own store and the others' list
        // already filled.
        initMyResOptInfo(stores);
        Game.S2CGetTowerResLater();
    }
    /// <summary>
    /// The client's store goes to selfTowerResOptInfo and the rest are appended to the others'
    /// list. The help count then comes from the own store, which keeps its previous value if no
    /// entry belongs to the client.
    /// </summary>
    private void initMyResOptInfo(List<PBTowerStore> infos)
    {
        for (int i = 0; i < infos.Count; i++)
        {
            if (infos[i].roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                selfTowerResOptInfo = infos[i];
            }
            else
            {
                _allianceResOptInfoList.Add(infos[i]);
            }
        }
        curHelpCount = selfTowerResOptInfo.helpedRoles.Count;
    }
    /// <summary>
    /// Notify 联盟资源帮助添加一个行军
    /// </summary>
    /// <param name="march"></param>
    public void AllianceTowerResUpdate(PBTowerStore info)
    {
        // This local isAdd shadows the field of the same name. It ends true if the store is the
        // client's own or if a store with the same marchId already exists, and only otherwise is
        // the store appended.
        bool isAdd = false;
        if (info.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            selfTowerResOptInfo = info;
            curHelpCount = info.helpedRoles.Count;
            isAdd = true;
        }
        for (int i = 0; i < _allianceResOptInfoList.Count; i++)
        {
            if (_allianceResOptInfoList[i].marchId == info.marchId)
            {
                isAdd = true;
                _allianceResOptInfoList[i] = info;
            }
        }
        if (!isAdd)
        {
            _allianceResOptInfoList.Add(info);
        }
        Game.S2CAllianceTowerResOptInfo(info);
        Game.S2CAllianceTowerResOptInfUpdate();
    }
    /// <summary>
    /// Notify 联盟资源帮助移除一个行军
    /// </summary>
    /// <param name="marchId"></param>
    public void AllianceTowerResDel(int delMarchId)
    {
        // The marchId != 0 check keeps an empty own store from being cleared by a delete for march
        // id 0.
        if (selfTowerResOptInfo != null && selfTowerResOptInfo.marchId != 0 && selfTowerResOptInfo.marchId == delMarchId)
        {
            selfTowerResOptInfo = new PBTowerStore();
            curHelpCount = 0;
        }
        for (int i = 0; i < _allianceResOptInfoList.Count; i++)
        {
            if (_allianceResOptInfoList[i].marchId == delMarchId)
            {
                _allianceResOptInfoList.Remove(_allianceResOptInfoList[i]);
            }
        }
        Game.S2CAllianceTowerResOptInfoRemove(delMarchId);
        Game.S2CAllianceTowerResOptInfUpdate();
    }
    /// <summary>
    /// Notify 成员帮助 资源点击帮助一次
    /// </summary>
    /// <param name="helps"></param>
    public void AllianceTowerResHelpUpdate(List<PBIntLongKeyValue> helps)
    {
        // Each pair is key = march id and value = the helper's role id. The client's own help
        // count rises only for help on its own march from someone else.
        for (int i = 0; i < helps.Count; i++)
        {
            //如果帮助的 队列id 是自身的队列id 并且帮助的人不是自身 才 curResHelpCount++;
            if (helps[i].key == selfTowerResOptInfo.marchId && helps[i].value != selfTowerResOptInfo.roleId)
            {
                curHelpCount++;
            }
            // Another member's store records a helper only if that helper is not already listed
            // and is not the owner, and while the store is under maxResHelpCount plus its
            // helpLimit4Boosts. For example, with a cap of 5, a boost of 2 and 6 helpers, one more
            // is added and later ones are ignored.
            for (int j = 0; j < _allianceResOptInfoList.Count; j++)
            {
                //如果，列表中的队列id 是帮助的队列id 并且 帮助的角色没在里面 且 不是自身的 且 数量小于max 才能帮助
                if (_allianceResOptInfoList[j].marchId == helps[i].key && !_allianceResOptInfoList[j].helpedRoles.Contains(helps[i].value)
                    && _allianceResOptInfoList[j].roleId != helps[i].value && _allianceResOptInfoList[j].helpedRoles.Count < maxResHelpCount + _allianceResOptInfoList[j].helpLimit4Boosts)
                {
                    _allianceResOptInfoList[j].helpedRoles.Add(helps[i].value);
                }
            }
        }
        Game.S2CAllianceTowerResHelp(helps);
    }

    #endregion

    #region 科技系统
    /// <summary>
    /// Null after a kick or leave until S2CAllianceTechInit runs again.
    /// </summary>
    public PBAllianceSciencePanleInfo TechInfo
    {
        get
        {
            return techInfo;
        }
    }
    public List<PBIntKeyValue> TechTreeList
    {
        get
        {
            return techTreeList;
        }
    }
    public PBAllianceScienceDonate SelfDonate
    {
        get
        {
            return selfDonate;
        }
    }
    public List<PBAllianceScienceRecord> DonateRecordList
    {
        get
        {
            return donateRecordList;
        }
    }
    public List<PBRanker> DonateRankList
    {
        get
        {
            return donateRankList;
        }
    }
    /// <summary>
    /// Seconds from the server's current time to getOneDonateFinishTime. The result is negative
    /// once that time has passed.
    /// </summary>
    public int OneDonateFinishTime
    {
        get
        {
            return (int)(getOneDonateFinishTime() - Game.GetServerTimeMilliseconds() / 1000);
        }
    }
    /// <summary>
    /// techInfo must be set before setTechTree, because GetTechLv reads techInfo.scienceTree. The
    /// own donation is read from the cached members, so it is null if the client is not among them.
    /// </summary>
    public void S2CAllianceTechInit(PBAllianceSciencePanleInfo info)
    {
        techInfo = info;
        selfDonate = getMySelfDonateRecord();
        setTechTree();
        donateRecordList = info.record.record;
        Game.S2CAllianceTechResp();
    }
    /// <summary>
    /// 设置科技树
    /// </summary>
    private void setTechTree()
    {
        // Builds one entry per SkillTypeCVP config row, in config order. Skills missing from the
        // server tree get level 0.
        techTreeList = new List<PBIntKeyValue>();
        for (int i = 0; i < ExlDataMgr.SkillTypeCVP.GetRowCount(); ++i)
        {
            ExlRow row = ExlDataMgr.SkillTypeCVP.GetRowByIndex(i);
            if (row == null) continue;
            PBIntKeyValue temp = new PBIntKeyValue();
            int skillid = (int)row.GetRowField(ExlField_SkillTypeCVP.SkillCVPID);
            temp.key = skillid;
            temp.value = GetTechLv(skillid);
            techTreeList.Add(temp);
        }
    }
    /// <summary>
    /// Returns the level of the first tree entry with this id, or 0 if there is none.
    /// </summary>
    private int GetTechLv(int id)
    {
        for (int i = 0; i < techInfo.scienceTree.Count; ++i)
        {
            if (id == techInfo.scienceTree[i].key)
            {
                return techInfo.scienceTree[i].value;
            }
        }
        return 0;
    }

	/// <summary>
    ///  判断是否在同一个联盟
    /// </summary>
    /// <param name="allianceId"></param>
    /// <returns></returns>
    public bool IsSameAlliance(long allianceId)
    {
        // Returns false whenever the player is not in an alliance, even if allianceId equals the
        // id left in AllianceInfo.
        if (!AllianceState)
            return false;
        return AllianceInfo.id == allianceId;
    }
    /// <summary>
    /// 根据技能id获取技能等级，当获取不到的时候返回的值为0
    /// </summary>
    /// <param name="techId">技能id</param>
    /// <returns>技能等级，默认0</returns>
    public int GetTechLvById(int techId)
    {
        // techTreeList is null after a kick or leave, and that case returns 0 like an unknown id.
        if (techTreeList == null)
            return 0;
        for (int i = 0; i < techTreeList.Count; ++i )
        {
            if (techTreeList[i] == null)
                continue;
            if (techTreeList[i].key == techId)
            {

                return techTreeList[i].value;
            }
        }
        return 0;         
    }
    /// <summary>
    /// The notification fires even when techInfo is null and nothing was stored.
    /// </summary>
    public void S2CAllianceTechUpdate(PBAllianceScienceInfo info)
    {
        if (techInfo != null)
        {
            techInfo.scienceInfo = info;
        }
        Game.S2CAllianceTechUpdate(info);
    }

    /// <summary>
    /// 获得玩家自己的捐献信息
    /// </summary>
    private PBAllianceScienceDonate getMySelfDonateRecord()
    {
        // Returns the lastDonate of the client's own member entry, or null when the client is not
        // in the list.
        for (int i = 0; i < _AllianceInfo.members.Count; ++i)
        {
            if (Singleton<Game>.Instance.ClientRoleInfo.role_id == _AllianceInfo.members[i].role_id)
            {
                return _AllianceInfo.members[i].lastDonate;
            }
        }
        return null;
    }
    public void SelfDonateUpdate(PBAllianceScienceDonate selfInfo)
    {
        // The cached own donation is replaced only when one already exists, so after a kick or
        // leave it stays null. The member entry below is updated in either case.
        if (selfDonate != null)
        {
            selfDonate = selfInfo;
        }
        for (int i = 0; i < AllianceInfo.members.Count; ++i)
        {
            if (Singleton<Game>.Instance.ClientRoleInfo.role_id == _AllianceInfo.members[i].role_id)
            {
                _AllianceInfo.members[i].lastDonate = selfInfo;
            }
        }
        Game.S2CAllianceSelfDonateUpdate(selfInfo);
    }
    public void AllDonateUpdate(S2CAllianceScienceNoticDonate info)
    {
        if (techInfo != null)
        {
            techInfo.scienceInfo = info.scienceInfo;
        }
        // The tree is skipped while techTreeList is null after a leave, like the two fields
        // around it.
        if (techTreeList != null)
        {
            techTreeUpdate(info.scienceInfo);
        }
        if (donateRecordList != null)
        {
            donateRecordList.Add(info.record);
        }
        Game.S2CAllianceAllDonateUpdate(info);
    }
    /// <summary>
    /// Raises the stored level only when the new level is above the old one. Because that test is
    /// the same on every pass, a lower or equal level leaves the whole tree unchanged.
    /// </summary>
    private void techTreeUpdate(PBAllianceScienceInfo scienceInfo)
    {
        for (int i = 0; i < techTreeList.Count; ++i)
        {
            if (scienceInfo.scienceLv <= scienceInfo.scienceOldLv)
            {
                continue;
            }
            if (techTreeList[i].key == scienceInfo.scienceId)
            {
                techTreeList[i].value = scienceInfo.scienceLv;
            }
        }
    }
	/// <summary>
	/// 你在圈子点 （你是一个真正的队员）
	/// </summary>
	/// <returns></returns>
    public bool ifINCVP()
    {
        // True when the player's tile is within MaxCVPRadius of the alliance tower. It returns
        // false outside an alliance or without a tower point.
        if (!AllianceState)
        {
            return false;
        }
        if (AllianceInfo.towerPoint == null)
        {
            return false;
        }
        // Both points are converted to world units first, so the distance below is measured in
        // units and not in land coordinates.
        WorldUnit playerPoint = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
        WorldUnit towerPoint = World.TransformLandToUnit(AllianceInfo.towerPoint.x, AllianceInfo.towerPoint.y);

        // Sqrt of a square is the absolute difference, so the sum of the two is a Manhattan
        // distance. For example, player (10,12) and tower (8,9) give 2 + 3 = 5.
        int distenceX = (int)Mathf.Sqrt(Mathf.Pow(playerPoint.x - towerPoint.x, 2));
		int distenceY = (int)Mathf.Sqrt(Mathf.Pow(playerPoint.y - towerPoint.y, 2));


		int length = distenceX + distenceY;
		// When the player's y is above the tower's, 2 is taken off. In the example above, 5
		// becomes 3.
		if (playerPoint.y > towerPoint.y)
		{
			length -= 2;
		}
        // The edge is inclusive. A distance of 3 counts as inside a radius of 3.
        if (length <= MaxCVPRadius)
        {
            return true;
        }
        return false;
    }
    #region 圣迹捐献
    /// <summary>
    /// 捐献排行
    /// </summary>
    /// <param name="rankList"></param>
    public void DonateRankInit(List<PBRanker> rankList)
    {
        // Stores the server list reference as-is, then notifies.
        donateRankList = rankList;
        Game.S2CAllianceDonateRank();
    }
    /// <summary>
    /// Stores the cooldown end time in seconds and the remaining count, which
    /// getOneDonateFinishTime and GetCanDonateNum use.
    /// </summary>
    public void InitDonateInfo(S2CAllianceDonate info)
    {
        donateFinishTime = info.cd;
        CanDonateNum = info.leftTimes;
        Game.S2CCVPCdRightNow();
    }
    /// <summary>
    /// The default of -99 means "keep the current count", so a call with only a finish time changes
    /// only the cooldown.
    /// </summary>
    public void DonateCDFinish(int finisTime, int leftCount = -99)
    {
        donateFinishTime = finisTime;
        if (leftCount != -99)
        {
            CanDonateNum = leftCount;
        }
        Game.S2CCVPCdRightNow();
    }
    /// <summary>
    /// Returns when the next single donation comes back, in seconds. It works back from the end of
    /// the cooldown by whole recovery periods.
    /// </summary>
    private int getOneDonateFinishTime() // 获得一个捐献结束的时间
    {
        int cdTime = 0;
        // recoverNum is computed here but does not affect the returned time.
        int recoverNum = int.Parse(ExlField_GameConfig.GetArg1(138));
        recoverNum += Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostType.TOWER_DONATE_MORE);
        // The per-donation recovery time is shortened by the TOWER_DONATE_FAST boost, read in
        // ten-thousandths. For example, 3600 with a boost of 2000 becomes 3600 / 1.2 = 3000.
        int peerRecoverTime = int.Parse(ExlField_GameConfig.GetArg2(138));
        peerRecoverTime = (int)(peerRecoverTime / (1 + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostType.TOWER_DONATE_FAST) / 10000.0f));
        // GetServerTimeMilliseconds is divided by 1000 here, as donateFinishTime is compared in
        // seconds.
        int shengyuCDtime = (int)(donateFinishTime - Game.GetServerTimeMilliseconds() / 1000);
        // Number of donations still recovering, rounded up. With 7000 seconds left and 3000 per
        // donation, ceil(2.33) gives 3.
        int recoverd = (int)Mathf.Ceil((shengyuCDtime * 1.0f) / (peerRecoverTime * 1.0f));
        // End time minus those periods plus one period. In the example this is finish − 9000 +
        // 3000, which is 1000 seconds from now.
        cdTime = donateFinishTime - (peerRecoverTime * recoverd) + peerRecoverTime;
        return cdTime;
    }

    /// <summary>
    /// 获得捐献数量系统
    /// </summary>
    /// <returns></returns>
    public int GetCanDonateNum()
    {
        // The cap is the config count from entry 138 plus the TOWER_DONATE_MORE boost.
        int maxRecoverNum = int.Parse(ExlField_GameConfig.GetArg1(138));
        maxRecoverNum += Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostType.TOWER_DONATE_MORE);
        // A stored count above the cap is returned unchanged, without looking at the cooldown.
        if (CanDonateNum > maxRecoverNum)
        {
            return CanDonateNum;
        }
        else
        {
            // The cooldown time left gives how many donations are still recovering. That number is
            // taken off the cap.
            int shengyuCDtime = (int)(donateFinishTime - Game.GetServerTimeMilliseconds() / 1000);
            int peerRecoverTime = int.Parse(ExlField_GameConfig.GetArg2(138));
            peerRecoverTime = (int)(peerRecoverTime / (1 + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostType.TOWER_DONATE_FAST) / 10000.0f));
            int recoverd = (int)Mathf.Ceil((shengyuCDtime * 1.0f) / (peerRecoverTime * 1.0f));
            // For example, a cap of 5 with 7000 seconds left at 3000 each leaves 5 − 3 = 2.
            int candonate = maxRecoverNum - recoverd;
            // Results outside 0 to the cap fall back to the cap. For example, with the cooldown
            // 4000 seconds past, ceil(−1.33) = −1 gives 6, which becomes 5.
            if (candonate > maxRecoverNum || candonate < 0)
            {
                candonate = maxRecoverNum;
            }
            return candonate;
        }
    }
    /// <summary>
    /// Applies every rank change to the cached members before the single notification, so listeners
    /// see all of them at once.
    /// </summary>
    public void AllianceChangeRank(List<S2CAllianceRankChange> changeRank)
    {
        foreach (S2CAllianceRankChange item in changeRank)
        {
            AllianceInfoMemberUpdate(item);
        }
        Game.S2CAllianceChangeRank(changeRank);
    }

    /// <summary>
    /// 更新联盟成员信息
    /// </summary>
    /// <param name="newMemeber"></param>
    private void AllianceInfoMemberUpdate(S2CAllianceRankChange newMemeber)
    {
        // Copies the rank and its up and down times to the first matching member.
        foreach (PBAllianceMember item in _AllianceInfo.members)
        {
            if (item.role_id == newMemeber.role_id)
            {
                item.rank = newMemeber.rank;
                item.last_down_time = newMemeber.last_down_time;
                item.last_up_time = newMemeber.last_up_time;
                break;
            }
        }
        // SelfRank follows the change whenever the role is the client's, even if no member entry
        // was found.
        if (newMemeber.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            SelfRank = newMemeber.rank;
        }
    }

    #endregion
    /// <summary>
    /// Scans the cached members by role_id. The result is false when the list is empty.
    /// </summary>
    public bool isInMyAlliance(long roleId)
    {
        foreach (var item in _AllianceInfo.members)
        {
            if (item.role_id == roleId)
            {
                return true;
            }
        }
        return false;
    }
    #region 联盟权限
    /// <summary>
    /// 自身权限状态缓存
    /// </summary>
    public int SelfRank = -1;

    /// <summary>
    /// 改变盟主的权限
    /// </summary>
    /// <param name="ays"></param>
    public void AllianceChangeLeader(S2CAllianceRankChangeList ays)
    {
        // All rank changes are applied first, so ChangeLeaderId finds the new leader rank and not
        // the old one.
        foreach (S2CAllianceRankChange info in ays.rank_change_list)
        {
            AllianceInfoMemberUpdate(info);
        }
        // The leader id stays as it was if no member holds the LEADER rank after the update.
        ChangeLeaderId();
        Game.S2CAllianceChangeLeaderSuccess();
    }
    /// <summary>
    /// 改变盟会的盟主
    /// </summary>
    private void ChangeLeaderId()
    {
        // The first member with the LEADER rank becomes the alliance's role_id, and the search
        // stops there.
        foreach (PBAllianceMember info in _AllianceInfo.members)
        {
            if (info.rank == (int)MemberShipType.LEADER)
            {
                AllianceInfo.role_id = info.role_id;
                return;
            }
        }
    }
    #endregion
    #region 战力
    /// <summary>
    /// 根据id到这个联盟里面拿到的好，
    /// </summary>
    /// <param name="roleid"></param>
    /// <returns></returns>
    public int GetRankByRoleID(long roleid)
    {
        // Logs the member count on every call, then returns the matching member's rank, or NONE
        // when no member matches.
        GameDebug.Log(" 联盟成员中 联盟的数量 " + _AllianceInfo.members.Count);
        foreach (var item in _AllianceInfo.members)
        {
            if (item.role_id == roleid)
            {
                return item.rank;
            }
        }
        return (int)MemberShipType.NONE;
    }
    /// <summary>
    /// Returns 0 for a role not among the members.
    /// </summary>
    public long GetPowerByRoleId(long roleid)
    {
        foreach (var item in _AllianceInfo.members)
        {
            if (item.role_id == roleid)
            {
                return item.power;
            }
        }
        return 0;
    }
    /// <summary>
    /// Returns 0 for an unknown role, the same value MemberOnline stores for an online member, so
    /// the two cases cannot be told apart.
    /// </summary>
    public long GetlogoutTimeByRoleId(long roleid)
    {
        foreach (var item in _AllianceInfo.members)
        {
            if (item.role_id == roleid)
            {
                return item.logout_time;
            }
        }
        return 0;
    }
    /// <summary>
    /// 根据成员更版联盟总战力
    /// </summary>
    public void AlliancePowerOrKillsUpdate()
    {
        // Recomputes both totals from scratch over every cached member. An empty list gives 0 and
        // 0.
        long power = 0; // 联盟总战力
        int kills = 0;  // 联盟总杀敌数
        foreach (PBAllianceMember item in _AllianceInfo.members)
        {
            power += item.power;
            kills += item.kills;
        }
        AllianceInfo.power = power;
        AllianceInfo.kills = kills;
    }
    #endregion
    #region 申请人数
    
    /// <summary>
    /// 改变联盟信息的申请数量
    /// </summary>
    /// <param name="count"></param>
    public void ApplianceCountUpdate(int count)
    {
        // Stores the pending applicant count on the alliance info before notifying.
        AllianceInfo.apply_list_count = count;
        Game.S2CAllianceApplianceCountUpdate();
    }
    #endregion
    #region 宣战界面
    /// <summary>
    /// 联盟宣战次数(被宣人，发宣人 )
    /// </summary>
    public PBIntKeyValue AllianceWarCount = new PBIntKeyValue();

    /// <summary>
    /// Both update methods store the same pair. They differ only in which Game notification they
    /// raise.
    /// </summary>
    public void AllianceWarCountUpdate(PBIntKeyValue count)
    {
        AllianceWarCount = count;
        Game.S2CAllianceWarCountUpdate();
    }
    public void AllianceWarCountUpdate2(PBIntKeyValue count)
    {
        AllianceWarCount = count;
        Game.S2CAllianceWarCountUpdate2();
    }
    /// <summary>
    /// 获取宣战总次数
    /// </summary>
    /// <returns></returns>
    public int GetWarCount()
    {
        // The total is the sum of the pair's key and value, read through Game.AlliancesMgr instead
        // of this instance's field.
        int count = 0;
        count += Game.AlliancesMgr.AllianceWarCount.key;
        count += Game.AlliancesMgr.AllianceWarCount.value;
        return count;
    }
    #endregion
    #region 联盟事件未读数量
    /// <summary>
    /// 刷新联盟未读事件数量
    /// </summary> 
    /// <param name="ays"></param>
    public void AllianceEventNoReadCountUpdate(PBIntKeyValue ays)
    {
        // Key 1 adds the given value to the unread count. Key 2 adds one, but only while the event
        // panel is closed. Any other key changes nothing and still notifies.
        if (ays.key == 1)
        {
            _eventMsgNoReadCount += ays.value;
        }
        else if (ays.key == 2)
        {
            if (!_isOpenEventPanel)
                _eventMsgNoReadCount++;
        }
        Game.S2CAllianceEventNoreadUpdate();
    }
    #endregion
    /// <summary>
    /// 改变联盟的颜色
    /// </summary>
    /// <param name="ays"></param>
    public void AllianceChangeColor(string ays)
    {
        // The color arrives as text and int.Parse throws if it is not a whole number.
        int color = int.Parse(ays);
        AllianceInfo.color = color;
        Game.S2CAllianceChangeColor();
    }
    /// <summary>
    /// 更改联盟宣言描述
    /// </summary>
    /// <param name="ays"></param>
    public void AllianceChangeDesc(string strDesc)
    {
        AllianceInfo.introduction = strDesc;
        Game.S2CAllianceChangeDesc();
    }
    /// <summary>
    /// 获取数据列表
    /// </summary>
    /// <param name="ays"></param>
    public void GetAllianceList(List<PBAlliance> Alist)
    {
        // The old list is cleared before the reference is replaced, so any code still holding the
        // old list sees it empty.
        if (AllianceList.Count > 0)
        {
            AllianceList.Clear();
        }
        AllianceList = Alist;
        Game.S2CGetAllicesList();
    }
    /// <summary>
    /// 更改联盟旗帜
    /// </summary>
    /// <param name="ays"></param>
    public void ChangeAllianceSymbol(string symbolStr)
    {
        AllianceInfo.symbol = symbolStr;
        Game.S2CAllianceChangeSymbolSuccess();
    }

    public void ChangeAllianceName(string aNewName, string aNewTag)
    {
        AllianceInfo.name = aNewName;
        AllianceInfo.tag = aNewTag;
        Game.S2CAllianceChangeNameSuccess();
    }

    /// <summary>
    /// Only shows message 2005 with the language's display name. The stored recommend_lang is not
    /// changed here.
    /// </summary>
    public void ChangAllianceLanguageSelf(S2CAllianceUpRecommendLang ays)
    {
        if (AllianceState)
        {
            if (!string.IsNullOrEmpty(ays.language))//增加联盟语言设置通知
            {
                string name = ExlField_Language.GetLanguageName(ays.language);
                Singleton<MessageTotalMgr>.Instance.PushMessage(2005, false, new object[] { name });
            }
        }
    }

    /// <summary>
    /// Closes the loading indicator and stores a non-empty language only while in an alliance.
    /// Game.ChangAllianceLanguage is called in every case, even with an empty language.
    /// </summary>
    public void ChangAllianceLanguage(S2CAllianceChangeRecLang ays)
    {
        LittleLoading.Close();
        if (AllianceState)
        {
            if (!string.IsNullOrEmpty(ays.language))
            {
                AllianceInfo.recommend_lang = ays.language;
            }            
        }
        Game.ChangAllianceLanguage(ays.language);
    }

    /// <summary>
    /// Replaces the whole mark state, then notifies. This is the only shown method that restores it
    /// after a leave set it to null.
    /// </summary>
    public void MarkMinMiraclState(S2CAllianceMinWonderState state)
    {
        _markState = state;
        Game.S2CMarkStateInit();
    }

    /// <summary>
    /// Notifies with code 1 for a selection. MarkMinMiraclStateAttack uses code 2.
    /// </summary>
    public void MarkMinMiraclStateSelect(int selectState)
    {
        LittleLoading.Close();
        _markState.selectId = selectState;
        Game.S2CMarkState(1, selectState);
    }

    public void MarkMinMiraclStateAttack(int attackState)
    {
        _markState.attackId = attackState;
        Game.S2CMarkState(2, attackState);
    }

    /// <summary>
    /// 打开科技相关界面
    /// </summary>
    /// <param name="isForceRefresh"></param>
    public void OpenCVPTree(bool isForceRefresh)
    {
        // Asks the server for the science data only while in an alliance, and only if it is not
        // loaded yet or isForceRefresh is set.
        if (!AllianceState)
        {
            return;
        }
        if (IsGetAllianceCVPTree() && !isForceRefresh)
        {
            return;
        }
        GameSendMsg.C2SGetAllianceCVPTech();
    }
    /// <summary>
    /// True only when the panel info, its scienceInfo and the built tree are all present, which is
    /// the state S2CAllianceTechInit leaves behind.
    /// </summary>
    public bool IsGetAllianceCVPTree() // 是否请求过科技树信息
    {
        return techInfo != null && techInfo.scienceInfo != null && techTreeList != null;
    }

    /// <summary>
    /// 相同服务器的联盟成员
    /// </summary>
    /// <param name="serverId"></param>
    /// <returns></returns>
    public List<PBAllianceMember> GetSameZoneMembers(int serverId)
    {
        // Returns null when not in an alliance or when there are no members. Otherwise it returns
        // a new list, which may be empty.
        if (AllianceState && AllianceInfo != null && AllianceInfo.members != null && AllianceInfo.members.Count > 0)
        {
            List<PBAllianceMember> SameZoneMembers = new List<PBAllianceMember>();
            for (int i = 0; i < AllianceInfo.members.Count; i++)
            {
                if (AllianceInfo.members[i].zone == serverId)
                {
                    SameZoneMembers.Add(AllianceInfo.members[i]);
                }
            }
            return SameZoneMembers;
        }
        return null;
    }

    /// <summary>
    /// 清除联盟搜索列表
    /// </summary>
    public void ClearAllianceList()
    {
        // Empties the cached search results in place.
        _AllianceList.Clear();
    }
    /// <summary>
    /// 是否开启联盟开放因子
    /// </summary>
    /// <returns></returns>
    public static bool IsOpenNewJoin()
    {
        return Game.FunctionMgr.IsOpenModule(FunctionSwitchType.AllianceJoinNew);
    }

    /// <summary>
    /// The result of the cast is used without a null check, so the opened panel must carry an
    /// AllianceJoinUI component.
    /// </summary>
    public static void OpenAllianceJoinUI()
    {
        ComponentBase compBase = WorldUIMain.Instance.OpenMainFuncUIPanelBase("Prefabs/Alliance/AllianceJoinUI");
        AllianceJoinUI aaluCom = compBase as AllianceJoinUI;
        aaluCom.Initial();

    }

    /// <summary>
    /// When the new join flow is on and isMain is false, message -15024 is shown if
    /// CheckIsFirstJoinAlliance is false, then the join UI opens. The tips panel is created under
    /// the center city UI in every case.
    /// </summary>
    public static void OpenAllianceJoinTipsUI(bool isMain)
    {
        if (IsOpenNewJoin())
        {
            bool ret = CheckIsFirstJoinAlliance();

            if (!isMain)
            {
                if (!ret)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-15024, false);
                }
                OpenAllianceJoinUI();
            }
        }

        GameObject reso = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinTipUI", false, true);
        GameObject tipsUI = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, reso);

        tipsUI.GetComponent<AllianceJoinTipUI>().InitAllianceTipUI(isMain);

    }
    /// <summary>
    /// Opens the same first-move window as AllianceJoinOrCreate, but without the range and guide
    /// checks.
    /// </summary>
    public void OpenAllianceCSPFirstMoveUI()
    {
        if (WorldUIMain.Instance != null)
        {
            ComponentBase compBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceCSPFirstMove", 0);
            AllianceCSPFirstMove compLua = (AllianceCSPFirstMove)compBase;
        }
    }
    /// <summary>
    /// True only when the role data has a DATA_SHOW_ALLIANCE_TIPS entry whose value is not 1.
    /// Missing role data or a missing entry gives false.
    /// </summary>
    private static bool CheckIsFirstJoinAlliance()
    {
        if (Singleton<Game>.Instance.RoleData == null
            || !Singleton<Game>.Instance.RoleData.ContainsKey((int)net_pb.RoleDataType.DATA_SHOW_ALLIANCE_TIPS))
        {
            return false;
        }

        if ((int)Singleton<Game>.Instance.RoleData[(int)net_pb.RoleDataType.DATA_SHOW_ALLIANCE_TIPS] == 1)
        {
            return false;
        }

        return true;
    }
    #endregion
}
