using UnityEngine;
using net_pb;

/// <summary>
/// Parameterless callback. A handler gets no data about what was clicked, so any context must be
/// captured when the delegate is created.
/// </summary>
public delegate void OnClickEffectCallback();

/// <summary>
/// 用于显示资源大 图小图的 Object 结构.
/// </summary>
public struct SResourceDetail
{
    /// <summary>
    /// Because this is a struct, assigning or passing it copies Id and ResourceType, so changing a
    /// copy leaves the original untouched.
    /// </summary>
    public int Id;
    public EResourceType ResourceType;
}

public enum WatchEnum
{   
    ATTACK = 1,//攻击
    RESOURCE = 2,//采集
    SPYON = 3,//侦查
    TROOP = 4,//部队
    TRACE = 5,//追踪
}
public enum RoleAttrbuteYtpe
{
    Stats = 1,//基础属性
    Boosts = 2,//增益属性
    HeroBoosts = 3,//英雄增益属性
}

public enum RoleBoostsType
{
    HERO = 1,
    SEXY_GIRL = 2,
    EQUIP = 3,//装备属性
    COMMON = 4,
    ALLIANCE = 5,
}

public enum MState
{
    UnRead = 0,
    HaveRead = 1,
}

public enum MailEnum
{
    InboxMail = 1,
    ReportsMail = 2,
}

public enum MailSendType
{
    MailPlayerSend = 1,
    MailAllianceSend = 2
}

public enum PopupControlShowType
{
    Normal =0,
    InWorld = 1,
    InCity = 2,
}

public enum TaskTypeEnum
{
    UpdataLevel = 4002,
    UpdataAirLevel = 4014,
    BuildBBShip = 6003,
    BuildCCShip = 6004,
    BuildDDShip = 6005,
    /// <summary>
    /// UsePlayer and UesTimeItem both equal 3017. They compare equal, cannot both be case labels in
    /// one switch, and ToString on 3017 may return either name.
    /// </summary>
    UsePlayer = 3017,
    PlayPirate = 4026,
    UesTimeItem = 3017,
    BlackMarke = 3032,
}

public enum SubsectionState
{
    Pass = 0,
    UnPass = 1,
    Lock=2,
}

public enum SeasonRewardType
{
    /// <summary>
    /// Declaration order is not numeric order: Point (100) sits between Stage (1) and Season (101).
    /// Sort by value when order matters.
    /// </summary>
    Stage = 1,   //赛段奖励
    Season = 101, //赛季奖励
    Point = 100,  //点数奖励
}
public enum PveChapterState
{
    /// <summary>
    /// Lock is 1 here but 2 in SubsectionState, while Pass is 0 in both. Casting one of these
    /// states to the other mislabels locked and unlocked entries.
    /// </summary>
    Pass=0,
    Lock=1,
    UnLock=2,
}
public enum MLDataType
{
    StageShow = 1, //阶段展示
    SeasonShow = 2,
    Stage = 3, //阶段
    Season = 4,
}

public enum MiracleLeagueType
{
    Stage = 1,//阶段
    Season = 2,//赛季
}

public enum MiracleBtnType
{
    Btn_FightInfo = 0,
    Btn_Reward =1,
    Btn_Honhor = 2,
    Btn_Attack = 3,
    Btn_Defense =4,
    Btn_Explanation=5,
}

public enum RoleEventType
{
    ImportGD = 0,
    ImprotData=1,
    ImportResources=2,
    BuingProject=3,
}

public enum RoleDataEnum
{
    /// <summary>
    /// Ids are sparse: 1 to 39, then 101 onward with gaps, and 115 is declared ahead of 101. Check
    /// existing values before adding an id, because the compiler accepts two names with the same
    /// value.
    /// </summary>
    COMBAT_BATTLES_WON = 1,//总胜利数  --
    COMBAT_BATTLES_LOST = 2,//总失败数  --
    COMBAT_ATTACKS_WON = 3,//攻打-胜利次数  --
    COMBAT_ATTACKS_LOST = 4,//攻打-失败次数  --
    COMBAT_DEFENSES_WON = 5,//防守-胜利  --
    COMBAT_DEFENSES_LOST = 6,//防守-失败  --
    COMBAT_BATTLES_WIN_RATIO = 7,//胜率  --
    COMBAT_SCOUNTED = 8,//侦查次数  --
    COMBAT_TROOPS_KILLED = 9,//击杀战士数  --
    COMBAT_TRAPS_DESTROY = 10,//摧毁陷阱数  --
    COMBAT_TROOPS_LOST = 11,//死亡兵士数  --
    COMBAT_TRAPS_LOST = 12,//损失陷阱数  --
    COMBAT_TROOP_KDR = 13,//杀戮率  --
    COMBAT_TROOP_HOSPITALIZED = 14,//士兵住院数  --
    COMBAT_ENMIES_HOSPITALIZED = 15,//杀敌住院数  --
    COMBAT_CITIES_DESTROYED = 16,//摧毁城市数  --
    COMBAT_MY_CITIES_DESTROYED = 17,//被摧毁城市数  --
    COMBAT_MONSTERS_KILLED = 18,//击杀野怪数  --
    RESOURCE_FOOD_SENT = 19,//送出粮食量  --
    RESOURCE_SLIVER_SENT = 20,//送出银
    RESOURCE_WOOD_SENT = 21,//送出木材量  --
    RESOURCE_STONE_SENT = 22,//送出石头量  --
    RESOURCE_ORE_SENT = 23,//送出矿石量  --
    MISC_GOLD_GIFTED = 24,//送出金币数  --
    MISC_ALLIANCE_HELPS = 25,//联盟帮助数  --
    MISC_EVENT_PARTICIPATED = 26,//参加活动次数  --
    MISC_MESSAGE_CORRECTED = 27,//消息校正数  --
    MISC_RESOURCES_COLLECTED = 28,//采集资源(总量)
    MISC_BOUNTIES_CLAIMED = 29,//悬赏领取次数  --
    MISC_GIFTS_OPENED = 30,//打开礼包数  --
    WONDER_OWNED_TIME = 31,//神迹占领时间  --
    POWER_TOTAL = 32,//总战力  --
    COMBAT_WARS_WON=33,//战争胜利数  --
    COMBAT_WARS_LOST=34,//战争失败数  --
    POWER_BUILDING=35,//建筑
    POWER_TECHNOLOGY=36,//科技
    POWER_SHIP=37,//战斗力舰队
    POWER_CARRIER=38,//战斗力航母
    POWER_PLANE=39,//战斗力飞机
    LOGIN_CONSECUTIVE_DAY=115,//连续登录天数  --
    LOGIC_FIRST_ENTER_ALLIANCE=101,//入盟
    LOGIN_LAST_DAY=102,//上次登录天数 时间格式 年月日--

    HERO_SKILL_UPDATE=104,  //英雄技能升级
    ROLE_EQUIP_ID = 105,   //装备ID 1
    ROLE_EQUIP_GRID_OPEN = 106,//装备开口数量  2
    WISH_FAERIE_MODE = 107, //许愿描述
    WISH_COUNT = 108,  //抽数
    WISH_FAERIE_COUNT = 109,  //许愿抽数
    WISH_FREE_COUNT = 110,   //免费  抽数
    WISH_FAERIE_FREE_COUNT = 111,   //仙女免费  抽数
    IS_SHOW_STRATEGY = 112,   // 是否显示攻略
    ISFRISTPEACETIME=114,
    BUILDING_TIME_QUEUE_CAN_USE_ENDTIME=123,// 建造队列时间
    PVE_TOWER_MODE=124,//pve 塔模式 循环 异步
    FACEBOOK_FIRST_BIND = 125,//fackbook首次绑定
    STROEBUILD_LOCKED = 126,//融合建筑锁定状态
    RESEARCH_TIME_QUEUE_CAN_USE_ENDTIME = 128,//科研队列时间

    TIMER_PUSH_CONTROLER = 201,    //时间推送开关
    WORLD_MAP_PUSH_CONTROLER = 202,   //世界地图推送
    ALLIANCE_PUSH_CONTROLER = 203,    //联盟推送
    GIFT_PUSH_CONTROLER = 204,        //礼物推送
    BUFF_PUSH_CONTROLER = 205,        //增益推送
    SOCIAL_CONTACT_PUSH_CONTROLER = 206,//社交推送
    ACTIVITY_PUSH_CONTROLER = 207,      //活动推送
    FIGHT_SCRIPT_PUSH_CONTROLER = 208,   //战报提示推送
    RECONFIRM = 209,//储存用户首次进入游戏时的服务器ID
    BattleLoseForWeakGuide = 212,//战斗失败弱引导

    UnlockPowerArea=216,
    RefreshCapsuleToysBox = 219,    //刷新扭蛋机箱子开启状态

    RANDOM_TELEPORT = 221, //是否开启过随机迁城

    ALLIANCE_JOIN_CVP_POPUP = 228,    //联盟弹窗
    PVE_STAGE_SKIP_ANIMATION = 229,    //跳过动画    

}

public enum REWARD_CND_TYPE
{
    LEVEL = 2,
    CREATETIME = 6,
    QUEESTID = 7,
}

public enum RewardEnum
{
    /// <summary>
    /// This shares 1 and 6 to 8 with ResourceS2CType but differs at 2 to 5 and at 9 (URANIUM
    /// against SILVER, HONOURPOINT against LOYALTY). Casting between the two mislabels those
    /// entries.
    /// </summary>
    GOLD = 1,
    URANIUM = 2,
    ELECTRIC = 3,
    OIL = 4,
    ORE = 5,
    GRAIN = 6,
    ITEM = 7,
    HEROEXP = 8,
    HONOURPOINT = 9,
}
public enum VIPEnum
{
    NEED_PT = 1,//vip升级需要的充值点nee_pt
    FREE_TIME = 2, // 免费刷新时间
    FREE_ACTIVE = 3,//每日免费用户活跃度
    DAILY_QUEST_NUM=4,//挑战次数
    ALLIANCE_QUEST_NUM=5,//联盟挑战次数
    VIP_QUEST_NUM=6,//VIP挑战次数
    DAILY_QUEST_NO_TIME=7,//挑战次数准备cd
    ALLIANCE_QUEST_NO_TIME=8,//联盟挑战准备cd
	/// <summary>
	/// Values jump from 9 to 15. An int from 10 to 14 or 16 still casts to this type without
	/// matching any member.
	/// </summary>
	DrawLotteryCost = 9,
    AttackPirateAndBoss=15,//VIP免费打海盗和野怪并加速
    GetPirateRes=17,//VIP免费领取海盗资源
    RepairResCost=18,//VIP护盾维修飞机舰队基础消耗
}

public enum WarningState
{
	/// <summary>
	/// There are no explicit values: Normal is 0 and each state after it is one more, up to 5.
	/// Inserting or reordering a member renumbers every later state and changes any stored int.
	/// </summary>
	Normal,					//正常状态
	Unbind,                     //显示绑定提示
    SwitchAccount,				//显示游客账号
	BeginNewGame_Nobind,		//游客账号开始新游戏
	BeginNewGame_Bind,			//已绑定账号开始新游戏
	Account_BeginNewGame_Bind,		//进入绑定账号开始新游戏确认界面
}

/// <summary>
///  技能类别
/// </summary>
public enum SkillCategoryType
{
    SkillCategory_hide = 1, //"潜行"
    SkillCategory_return = 2, //"自动返回"
    SkillCategory_addSpeed = 3, //"加速" 
    SkillCategory_strike = 4, //"击溃军心"
    SkillCategory_lastChance = 5,  //"垂死反击"
    SkillCategory_concentration = 6,// "集中优势"
    SkillCategory_precisionAttack = 7,//"精准打击"
    SkillCategory_fleet = 8,//"舰队编队" 
    SkillCategory_guard = 9,//"舰队护盾"
    SkillCategory_collect_one = 10,//"搜集1级"
    SkillCategory_collect_two = 11,//"搜集2级"
}

public enum SKILLSTATE
{
    UNLOCK_MAX = 0,
    UNLOCK_UNMAX = 1,
    LOCK = 2,
}

/// <summary>
/// 队列枚举
/// </summary>
public enum QueueTimeType
{
    /// <summary>
    /// QUEUE_NULL is -1, so an unset QueueTimeType field holds 0, which is neither QUEUE_NULL nor
    /// any queue. Assign QUEUE_NULL explicitly when no queue applies.
    /// </summary>
    QUEUE_NULL = -1,    //!< Null
    QUEUE_BUILDING = 1,//升级
    QUEUE_SCIENCE = 2,//科技升级（科研）
    QUEUE_QUESTDAILY = 3,//日常任务队列
    QUEUE_ALLIANCE = 4,//联盟队列
    QUEUE_VIP = 5,//vip队列
    QUEUE_MARCH = 6,//行军队列
    QUEUE_BBSHIP = 7,//大船队列
    QUEUE_CITYDEFENSE = 8,//防御队列
    QUEUE_FORGING = 9,  //锻造队列
    QUEUE_HEALING = 10, //治疗队列
    QUEUE_CCSHIP = 11,  //中船队列
    QUEUE_DDSHIP = 12,  //小船队列
    /// <summary>
    /// 601 to 605 are separate members from QUEUE_MARCH (6), and 601 never equals 6. A check for
    /// march queues must name each value it accepts.
    /// </summary>
    QUEUE_MARING = 601,//行军队列
    QUEUE_RETURNING = 602,//返回队列
    QUEUE_WAR = 603, //战争队列（搭乘队列等，也在此处）
    QUEUE_RESOURCE = 604, //资源运送队列
    QUEUE_ALLIANCEREPAIR = 605, //联盟军需维修队列
    /// <summary>
    /// Other names the code uses: CQT_BUILDING_OPT is the building queue and QUEUE_STUDY the
    /// science queue; QUEUE_FLY_FACTORY and QUEUE_AIRPLANE name the aircraft factory's queue, which
    /// is type 9 as AirPlaneUI (rows of type 9 given to QueueTimeBuildList) and CommQueueTime read it:
    /// the number of QUEUE_FORGING, whose queue the forge's screens read as type 9 too.
    /// </summary>
    CQT_BUILDING_OPT = QUEUE_BUILDING,
    QUEUE_STUDY = QUEUE_SCIENCE,
    QUEUE_TRAINING = 13,
    QUEUE_AIRPLANE = QUEUE_FORGING,
    QUEUE_FLY_FACTORY = QUEUE_AIRPLANE,
};

/// <summary>
/// 队列细分枚举
/// </summary>
public enum QueueTimeSubType
{
    QUEUE_SUB_CRIMES = 1,//侦查
    QUEUE_SUB_ATTACK = 2,//出击
    QUEUE_SUB_RALLY = 3,//集结
    QUEUE_SUB_ACQUISITION = 4,//采集
    QUEUE_SUB_TRANSACTION = 5,//交易
};

/// <summary>
/// 队列状态枚举
/// </summary>
public enum QueueTimeState
{
    QUEUE_STATE_NORMAL = 1,//表示空闲
    QUEUE_STATE_SPEED = 2,//表示被加速
    QUEUE_STATE_HELP = 3,//表示被帮助
    QUEUE_STATE_GetFly = 4,
};

public enum ResourceType
{
	/// <summary>
	/// ENull is -1 and ESilver is 0, so an unset ResourceType field reads as ESilver, not ENull.
	/// Value 4 is unnamed; E_alone (1) is the ResourcesType of a ResourcesDetail icon that has an
	/// atlas of its own.
	/// </summary>
	ENull = -1,
	ESilver = 0,
	E_alone = 1,
	EWood = 2,
	EStone = 3,
	RallyBook=5,
	ItmePowerArea=6,
};

public enum ResourceS2CType
{
    GOLD = 1,
    SILVER = 2,
    WOOD = 3,
    STONE = 4,
    ORE = 5,
    GRAIN = 6,
    ITEM = 7,
    HEROEXP = 8,
    LOYALTY = 9,
}

public enum PhotoTypeEnum
{
    TAKE_CAMERA = 0,    //拍照请求值
    TAKE_PICK = 1,      //选取图片请求值
}
/// <summary>
/// port is a ushort, so it only covers 0 to 65535. state is a plain int with no enum tied to it.
/// </summary>
public delegate void SocketStateHandler_bw(int state, string ip, ushort port);

public enum QuestQualityEnum
{
	BasicQuest = 1,
	CommonQuest = 2,
	UncommonQuest = 3,
	RareQuest = 4,
	EpicQuest = 5,
	LegendaryQuest = 6
};

/// <summary>
/// 飘字类型
/// </summary>
public enum MarqueeEnum
{
    GetMiracle = 1, //获得奇迹
    GetCV = 2,  //获得战列航母
    GetItemForBox = 3, //在盲盒中获得道具
    GetGenius = 4,  //获得天赋
    GetItemDirect = 5,//直接获得道具
    GetAirDirect=6,//直接获得飞机
    SendGift=7,//赠送礼物
    GetEgg=8,//获得蛋
    GetWeekAllianceGift=9,//抢到联盟周卡
    BermudaEnd=10,//百慕大倒计时结束
    SeasonEnd=11,//赛季倒计时结束
    BermudaXuanShi=12,//百慕大奖励
    BermudaFirstOccupy=13,//百慕大首次抢占
    BermudaAttack=14,//百慕大攻击
    BermudaCapture=15,//百慕大占领
    GetEggNewGood=16,//扭蛋新获取好的
    GetEggNew=17,    //扭蛋获取
    GetBoxGaChaGood =18,  //抽盒获取好的
    GetBoxGaCha =19,    //抽盒获取
};


public enum PayRewardEnum
{
	Nomal=0,
	Special=1,
  	AcEvolution = 2,
    MonthReward = 3,
    AirEvolution = 4,
    WeekReward = 5,
    PermanentReward = 6,
    // 7 is a carrier offer that PayActivity shows like StarKing_HuangJiao
    StarKing_JiGun = 8,
    StarKing_RongYao = 9,
    StarKing_HuangJiao = 10,
    StarKing_LanYao = 11,
    StarKing_HongYao = 12,
    StarKing_ZiYao = 13,
    SpecialGoods_Diamond = 14,
    SpecialGoods_MonthCard = MonthReward,
    SpecialGoods_MonthCard_FREE = 15,
}

public enum MailGroupType
{
    SYSTEM_GROUP = 1,     //!组 1 - 系统消息
    ACTIVITY_GROUP = 2,     //!组 2 - 活动消息
    GATH_GROUP = 3,     //!组 3 - 采集报告
    MARCH_GROUP = 4,     //!组 4 - 行军报告
    TRADIN_GROUP = 5,     //!组 5 - 交易报告
    HELP_GROUP = 6,     //!组 6 - 援助报告
    CRAFT_GROUP = 7,     //!组 7 - 制造报告
    ALLIANCE_NOTICE_GROUP = 8,
    CHARGE_GROUP = 9,
    WONDER_GROUP = 10,     //神迹组
    PLAYER_GROUP = 11,     //玩家消息
    PLAYER_ALLIANCE_GROUP = 12,     //玩家联盟消息
};

public enum MailTypeEnum
{
    /// <summary>
    /// Members are grouped by topic, not by value. Numbers jump from 25 to 60, 94, 34 and up to
    /// 9999, so search for a value before adding one.
    /// </summary>
    INBOX_PLAYER_MAIL = 1,    //!< 玩家邮件
    INBOX_ALLIANCE_MAIL = 2,    //!< 联盟公告
    INBOX_SYSTEMINFO_MAIL = 3,    //!< 基本信息
    INBOX_ACTIVITYREWARD_MIAL = 4,     //!< 活动邮件

    REPORT_RES_GATH_MAIL = 5,    //!< 采集资源
    REPORT_RES_OCCUPY_MAIL = 6,    //!< 占领资源成功
    REPORT_RES_OCCUPY_FAIL_MAIL = 7,    //!< 占领资源失败
    REPORT_TRANSPORT_MAIL = 8,    //!< 运送资源成功
    REPORT_TRANSPORT_FAIL_MAIL = 9,    //!< 运送资源失败
    REPORT_BE_DONATE_MAIL = 10,    //!< 城市被援军
    REPORT_FIGHT_MAIL = 11,   //!< 攻打城市,或者城外（1.国家城市，2.NPC城市）
    REPORT_FIGHT_FAIL_MAIL = 12,    //!< 攻打城市失败,攻打城外(1.国家城市，2.NPC城市) （（我方损失））
    REPORT_FIGHT_CANCEL_CANOT_MAIL = 13,    //!< 攻打城市、城外撤回（不能撤退）(自己联盟迁移)
    REPORT_FIGHT_CANCEL_NO_TARGET_MAIL = 14,    //!< 攻打城市、城外撤回（目标无效）
    REPORT_BE_WATCH_MAIL = 15,    //!< 被侦查
    REPORT_BE_WATCH_BY_BUFF_MAIL = 16,    //!< 被侦查(有反侦察技能)
    REPORT_WATCH_FAIL_NOCITY_MAIL = 17,    //!< 侦察失败（目标已离开）
    REPORT_WATCH_FAIL_EMPTY_TILE_MAIL = 18,    //!< 侦察失败(目标为空地)
    REPORT_WATCH_FAIL_BY_BUFF_MAIL = 19,    //!< 侦察失败(目标有反侦察技能)
    REPORT_WATCH_MAIL = 20,   //!< 侦察报告
    REPORT_EQUIP_MAIL = 21,	  //!< 装备战报
	REPORT_CANCEL_REALLY_MAIL	= 22,
    REPORT_MARCH_HELPER_ARRIVE_MAIL	= 23,  //军事协助 - 部队抵达
    REPORT_MARCH_HELPER_RECEIVE_MAIL = 24,   //军事协助 - 接受部队报告
    REPORT_MARCH_HELPER_FAIL_MAIL = 25,//驻防失败 - 结算
    /// <summary>
    /// 60 is declared among 23 to 25 by topic; 26 to 59 appear further down.
    /// </summary>
    REPORT_MARCH_HELPER_FAIL_NUM_OUT = 60,//军事协助 - 协助数量已到达

    INBOX_REPAIRSHIP = 94, // 船只自动修理完毕

    INBOX_ACTIVITY_REWARD_MAIL1 = 34, // 活动奖励
    INBOX_ACTIVITY_REWARD_MAIL2 = 73, // 活动奖励2

    INBOX_ACTIVITY_REWARD_MAIL3 = 74, // 活动奖励3

    INBOX_ACTIVITY_INDIVIDUAL_RABK_MAIL = 35, // 个人排行版
    INBOX_ACTIVITY_INDIVIDUAL_SCORE2_MAIL = 36, // 个人积分2
    INBOX_ACTIVITY_INDIVIDUAL_SCORE2_MAIL2	= 75,
    INBOX_ACTIVITY_INDIVIDUAL_SCORE2_MAIL3	= 76,
    INBOX_ACTIVITY_INDIVIDUAL_RABK2_MAIL = 37, // 个人排行版2
    INBOX_ACTIVITY_ALLIANCE_SCORE_MAIL = 38,  //!< 联盟积分
    INBOX_ACTIVITY_ALLIANCE_SCORE_MAIL2 = 77,  //!< 联盟积分2
    INBOX_ACTIVITY_ALLIANCE_SCORE_MAIL3 = 78,  //!< 联盟积分3
    INBOX_ACTIVITY_ALLIANCE_RANK_MAIL = 39,  //!< 联盟排行版
    INBOX_ACTIVITY_KVK_INDIVIDUAL_SCORE_MAIL = 40, // 个人力量排行榜活动奖励
    INBOX_ACTIVITY_KVK_ALLIANCE_SCORE_MAIL = 41, // 联盟力量排行榜活动奖励
    INBOX_ACTIVITY_KVK_INDIVIDUAL_RANK_MAIL = 42, // 个人排行
    INBOX_ACTIVITY_KVK_ALLIANCE_RANK_MAIL = 43, // 联盟排行
    INBOX_ACTIVITY_PK_WINER_MAIL = 44, // PK活动，冠军得主邮件
    INBOX_ACTIVITY_CHARGE_MAIL = 45, // 充值活动邮件
    INBOX_BATTLE_PIRATE_REWARD = 63, // 剿灭海盗
    INBOX_BATTLE_REWARD = 64,	//战斗奖励
    INBOX_UNLOCKFORMATION = 65, //解锁阵型
    REPORT_ALLIANCE_VICTORY = 66, //攻打基地胜利
    REPORT_ALLIANCE_DEFTEATED = 67, //攻打基地失败
    REPORT_PVE_VICTORY = 68, //攻打剧情基地胜利
    REPORT_PVE_DEFTEATED = 69, //攻打剧情基地失败
    REPORT_PVE_ALLIANCE_VICTORY = 71, //联盟入侵胜利
    REPORT_PVE_ALLIANCE_DEFTEATED = 72, //联盟入侵失败

    INBOX_PAY_SUCCESS_GET_MAIL = 86,//真实充值礼包，购买成功，附赠物品邮件！
    INBOX_PAY_MONTHREWARD = 87,//积分月卡奖励邮件领取邮件
    INBOX_WONDER_FIGHT_OVER_MAIL = 46, // 神迹战斗结束
    REPORT_WATCH_FAIL_MIRACLE_ALLY_OWN = 47,//侦查失败目标已被自己人占领
    INBOX_WONDER_REWARD = 88, // 神迹战斗 奖励邮件  

    REPORT_WATCH_FAIL_MIRACLE_FIGHT_OVER = 48,//侦察失败目标战斗已结束
    REPORT_RALLY_FAIL_MIRACLE_ALLY_OWN = 49,//集结失败目标已被自己人占领
    REPORT_RALLY_FAIL_MIRACLE_FIGHT_OVER = 50,//集结失败目标战斗已结束

    REPORT_WONDER_HELP_REINFORCEMENTS_ARRIVED = 51, //神迹驻防部队抵达报告
    REPORT_WONDER_HELP_FAIL = 52, //神迹驻防失败 - 结算
    REPORT_WONDER_GUARDIAN_TROOP_BACK = 53, //神迹驻守部队回城报告
    REPORT_MIRACLE_OCCUPY = 54, //占领神迹
    REPORT_WONDER_GUARDIAN = 55, //神迹驻守
    REPORT_WONDER_GAIN_NAME = 56, //占领神迹战报
    INBOX_ALLIANCE_FAILEDJOIN = 26,   //!< 联盟申请失败
    INBOX_ALLIANCE_LEAVE = 27,  //!< 离开联盟信息
    INBOX_ALLIANCE_JOINSUCCESS = 28,    //!< 申请联盟成功
    INBOX_ALLIANCE_GIFTLEVELUP = 29,    //!< 联盟礼物等级提升 
    INBOX_ALLIANCE_RANKUP = 30,   //!< 职位提升
    INBOX_ALLIANCE_BELEADER = 31,   //!< 成为盟主
    INBOX_ALLIANCE_LEADERTRANS = 32,    //!< 权利转让
    INBOX_ALLIANCE_RANKDOWN = 33,    //!< 职位降级  
    INBOX_ALLIANCE_FIRSTJOINGOLD = 57,    //!< 首次加入联盟赠送金币 
    INBOX_ALLIANCE_CHANGE_ROLE_MAIL = 58,    //!< 联盟角色变更消息提示 
    INBOX_ALLIANCE_INVITE = 61, //!< 联盟邀请邮件
    INBOX_ALLIANCE_TOWERMOVE = 79, //超级战舰移动
    INBOX_ALLIANCE_TOWER_ADDBUFF = 80, //超级战舰增加buff
    INBOX_ALLIANCE_TOWERMOVE_LOSEBUFF = 81, //超级战舰移动失去buff
    INBOX_ALLIANCE_TECHUPDATE = 89, //联盟科技研发通知
    INBOX_ALLIANCE_CHOOSETECH = 90, //联盟选择科技
    INBOX_ALLIANCE_DONATERANK = 92,//个人联盟捐献排行榜
    INBOX_ALLIANCE_DONATERANKSELF = 93,//个人联盟捐献信息
    INBOX_ALLIANCE_BELEADER_REWARD = 95, //成为盟主奖励
    INBOX_MINMIRACLE_OPEN = 83, // 小神迹开启邮件   
    INBOX_MINMIRACLE_OCCUPY = 84, // 小神迹占领
    INBOX_MINMIRACLE_REWARD = 85, // 小神迹奖励邮件
    INBOX_NEWMINMIRACLE_OPEN	= 302,//新小神迹开启邮件
    REPORT_QUEST_ENTERGAEM = 1001, //入门向导
    REPORT_QUEST_BASE2 = 1002, //新建造队列解锁
    REPORT_QUEST_UNLOCKLAB = 1003, //解锁科技中心
    REPORT_QUEST_DOCK6 = 1004, //解锁战列船坞
    REPORT_QUEST_UNLOCKPLANE = 1005, //解锁航空中心
    REPORT_QUEST_DOCK5 = 1006, //解锁巡洋船坞
    REPORT_QUEST_PVP = 1007, //探索岛国
    REPORT_QUEST_SHIPLV2 = 1008, //二级铸造厂
    REPORT_QUEST_WORLDACTIVITY = 1009, //野蛮人侵
    REPORT_QUEST_SHIPLV3 = 1010, //三级铸造厂
    REPORT_QUEST_SHIPLV4 = 1011, //四级铸造厂
    REPORT_WANTED_PIRATE = 1012, //海盗悬赏
    INBOX_EXCHANGECODE_REWARD = 1013,   //!<  兑换
    INBOX_GAGMAIL = 1014,   //!<  禁言
    INBOX_DEVELOPER = 1015,
    INBOX_SYSTEM_SERVER_PERSON_MAIL = 9998,   //!< 个人通知的邮件，统一使用这个

    INBOX_SYSTEM_SERVER_MAIL = 9999,   //!< 通知的邮件，统一使用这个
    INBOX_LOTTERY_REWARD = 82, // 抽奖奖励
    INBOX_BOSS_ATTACK_REWARD = 103, //世界BOSS攻击奖励
    INBOX_BOSS_KILL_REWARD = 104, // 世界BOSS击杀奖励
    INBOX_BOSS_WARINFO = 105, // 世界BOSS战况

    INBOX_MINMIRACLE_POINTREWARD = 106, // 小神迹点数奖励

    INBOX_COMPENSATE_GETREWARD	= 107, // 补偿领取
    INBOX_COSTRANK_REWARD	= 108, // 充值额排行榜阶段物品
    INBOX_COSTRANK_FINALREWARD	= 109, // 充值额排行榜最终奖励
    
	REPORT_RESPVP_FIGHT_VICTORY = 110,//资源pvp攻击胜利 
	REPORT_RESPVP_FIGHT_FAIL = 111, //资源pvp攻击失败 
	REPORT_LOCATEDPVP_FIGHT_VICTORY = 112,//领地pvp攻击胜利 
	REPORT_LOCATEDPVP_FIGHT_FAIL = 113, //领地pvp攻击失败
	REPORT_MIRACLEPVP_FIGHT_VICTORY = 114,//神迹pvp攻击胜利 
	REPORT_MIRACLEPVP_FIGHT_FAIL = 115, //神迹pvp攻击失败 
	REPORT_MINMIRACLEPVP_FIGHT_VICTORY = 116,//小神迹pvp攻击胜利 
	REPORT_MINMIRACLEPVP_FIGHT_FAIL = 117, //小神迹pvp攻击失败 
	
    INBOX_MELEEFIGHT	= 118, //乱斗报名邮件
    INBOX_MELEEFIGHTTIPS	= 119, //乱斗提示邮件
    REPORT_MELEE_FIGHT_VICTORY 	 	= 120, //乱斗攻击胜利
    REPORT_MELEE_FIGHT_DEFTED   	= 121, //乱斗攻击失败
    REPORT_MELEE_FIGHT_CANCEL_CANOT_MAIL = 122,    //!< 攻打城市撤回（不能撤退）(自己联盟迁移)
    REPORT_MELEE_FIGHT_CANCEL_NO_TARGET_MAIL = 123,    //!< 攻打城市撤回（目标无效）
    REPORT_MELEE_WATCH_FAIL_NOCITY_MAIL = 124,    //!< 侦察失败（目标已离开）
    REPORT_MELEE_WATCH_FAIL_EMPTY_TILE_MAIL = 125,    //!< 侦察失败(目标为空地)
    REPORT_MELEE_WATCH_FAIL_BY_BUFF_MAIL = 126,    //!< 侦察失败(目标有反侦察技能)
    REPORT_MELEE_WATCH_MAIL = 127,   //!< 侦察报告
    REPORT_MELEE_ALLIANCE_FIGHT_VICTORY 	 	= 128, //乱斗联盟攻击胜利
    REPORT_MELEE_ALLIANCE_FIGHT_DEFTED   	= 129, //乱斗联盟攻击失败


    INBOX_UPGRADEREWARD = 131,	//升级领奖邮件
    INBOX_MELEE_OPEN	= 132, //乱斗开始邮件
    INBOX_RECEIVE_REWARD = 138,     //!< 领取赠送物品成功提示邮件
    INBOX_SEND_REWARD = 139,     //!< 赠送物品成功提示邮件
    INBOX_MELEE_ALLIANCE_REWARD 	 	= 140, //乱斗联盟活动奖励
    INBOX_POWERRANKEVENT_REWARD 	 	= 141, //战力比拼奖励
    INBOX_POWERRANKEVENT_TOTALREWARD 	 	= 142, //战力比拼总奖励

    INBOX_RECEIVE_AllianceWeekCardGift = 144,//获得周卡豪礼
    INBOX_ScoreActivityGift	= 145, //周卡
    INBOX_ScoreActivityBigGift	= 146, //至尊卡
    INBOX_ReturnToTheReward	= 147, //回归奖励
    INBOX_NewRoleAward	= 148, //新手奖励
    INBOX_PermantentGift	= 150, //永久礼包
    INBOX_WeekRewardGift	= 151, //周报奖励
    INBOX_VictoryBermuda	= 152, //百慕大防守成功
    INBOX_FailedBermuda	= 153, //百慕大防守失败
    INBOX_LeagueVictory	= 154,//阵营联赛防守成功
    INBOX_LeagueFailed	= 155,//阵营联赛防守失败
    INBOX_IntergalVictory	= 156,//宇宙联赛防守成功
    INBOX_IntergalFailed	= 157,//宇宙联赛防守失败
    INBOX_MatchFailed		= 158,//宇宙联赛赛段战损
    INBOX_ZeroGoldGift	= 160, //充0元奖励
    INBOX_TARGET_REWARD	= 161, //目标奖励
    INBOX_STAGE_REWARD = 162, //阶段奖励
    INBOX_SEASON_REWARD = 163, //赛季奖励
    INBOX_CONFIRM_SIGNUP	= 164, //确认报名
    INBOX_LEAGUE_SIGNUP_SUCCESS	= 165,//阵营联赛报名成功
    INBOX_PEOPLE_NOTENOUGH	= 166,  //报名人数不足
    INBOX_CANCEL_SIGNUP	= 167,	//取消报名
    INBOX_SIGNUP_MAX	= 168,	//不能报名
    ALLIANCE_BOSS_WIN	= 171,	//联盟BOSS击杀奖励
    ALLIANCE_BOSS_KILL_REWARD	= 172,	//联盟BOSS击杀个人奖励
    ALLIANCE_BOSS_KILL_NO_TARGET	= 173,	//联盟BOSS击杀失败个人奖励
	
	INBOX_PirateFirstBlood	= 300,//海盗首次击杀
	PVE_Pirate_WIN				= 185, //pve 海盗攻占 胜利
	PVE_Pirate_Loser				= 186, //pve 海盗攻占 失败
    MailTypeIngame = 0, // the whole in-game mailbox, as PveMissionUI opens it
};

public enum MatProperty
{
    /// <summary>
    /// Float is 0, so an unset MatProperty means Float.
    /// </summary>
    Float = 0,
    Color = 1,
    Int = 2,
    Vector4 = 3,
    Offset = 4,
}

public enum MatType
{
    /// <summary>
    /// Image is 0, so an unset MatType selects Image.
    /// </summary>
    Image = 0,
    RawImage = 1,
    MeshRenderer = 2,
}

#region UI界面之间的信息定义
internal enum ResBtnIndex {
    SpecialLimitBtn = 34,//限时特价
    CVEquipmentSkillBtn = 35, //装备技能
};        
#endregion
public enum ReturnGiftBag {
    Normal=1,
    ReturnToThePlayer =2,//回归玩家
    TheNovicePlayers=3  ,//新手玩家
}

public enum SlipState
{
    /// <summary>
    /// All (3) equals Up | Down (1 | 2), but the enum has no [Flags]. A test such as (s &amp;
    /// SlipState.Up) != 0 is true for both Up and All.
    /// </summary>
    Up = 1, Down = 2,All = 3
}

public enum TweenState {
    TWEENUP=1, TWEENDOWN=2
};

public enum PowerEnum{
    TROOP=1, TRAP=2, BUILDING=3, QUESTS=4, RESEARCH=5, HERO_LV_UP=6,EQUIP=7
}


/// <summary>
/// None is -1, so an unset ScreenEffectType holds 0 rather than None. The named effects use 25 to
/// 28.
/// </summary>
[ExecuteInEditMode]
public enum ScreenEffectType { None=-1,Login = 25, City = 26, World = 27, Battle = 28 };
public enum WorldAnimationEnum
{
    Xingjun = 1,//行军
    Yunshu = 2,//运输
    Zhencha = 3,//侦察
    Jijie = 4//集结
}

public enum WorldLightEffectSpeed {
    /// <summary>
    /// Numbers do not rise with speed: VERY_SLOW (2) lies between SLOW (1) and MIDDLE (3). Never
    /// rank speeds by comparing values.
    /// </summary>
    SLOW = 1, VERY_SLOW = 2, MIDDLE = 3, FAST = 4, BLINK = 5,
};

internal enum WorldResType {
/// <summary>
/// Uses the same numbers as WorldLandResType (0 none, 1 own, 2 alliance, 3 other); keep the two
/// aligned wherever one is cast to the other.
/// </summary>
NONE = 0,//
RES_MY = 1,//
RES_ALLIANCE = 2,//
RES_OTHER = 3,//
};
internal enum WorldResTypeNum {
ENGRY_TYPE = 7, OIL_TYPE = 8, URANIUM_TYPE = 9,
}

internal struct WorldScoutData {
    /// <summary>
    /// This is a struct, so x, y and level are copied on assignment. A default instance is (0, 0)
    /// with level 0.
    /// </summary>
    public int x;
    public int y;
    public int level;
}
internal struct WorldAttackData {
    public net_pb.PBRss rss;
    public int x;
    public int y;
    ///百慕大 入口队列部队 区别普通队列标志位
    public bool isenForcementAttack;

    /// <summary>
    /// In a default instance sweepId is 0 and isenForcementAttack is false, which marks an ordinary
    /// queue.
    /// </summary>
    public int sweepId;
}
public enum WorldMarchStateEnum
{
    Marching = 1,//行军
    Scouting = 2,//侦查
    Trading = 3,//交易
    Encamping = 4,//扎营
    EncampingRes = 5,//扎营资源
    Returning = 6,//返回
    Rally = 7,//集合集结
    Reinforcing = 8,//驻防

    Attack = 9,//攻击
    OccupyQiji = 10,//占领

    RallyMarchLeave = 11, //!< 集结离队

    AllianceRepairIng = 12, //联盟建筑维修中
    AllianceResOptSave = 13, //联盟科技捐献资源返回
    /// <summary>
    /// Over is 100, far past the 1 to 13 states. A range check such as state &lt;= RallyMarchLeave
    /// excludes it.
    /// </summary>
    Over = 100,//行军结束
}

public enum WorldMarchEnum
{
    OccupyLand = 1,//占领空地
    OccupyRes = 2,//占领资源 
    AttackCity = 3,//攻打城市
    AttackLand = 4,//攻打空地
    AttackRes = 5,//攻打资源
    CityRally = 6,//发起集合
    CityRallyJoin = 7,//参与集合
    QijiRally = 8,//发起集结占领/攻击奇迹
    /// <summary>
    /// QijiRallyJoin is 999, outside the 1 to 30 run, and 13, 14 and 16 to 19 are unused. A loop
    /// over 1 to 30 misses it.
    /// </summary>
    QijiRallyJoin = 999,//参与集结占领/攻击奇迹
    AllianceTowerRepair = 9,//发起联盟建筑维修
    ResourceHelp = 10,//资源援助
    Scout = 11,//侦查
    Reinforce = 12,//驻防 
    QijiReinforce = 15,//驻防别人的奇迹
    PVEAttack = 20,//pve 攻打野怪
    PVERally = 21,//pve 集结攻打野怪
    PVERallyJoin = 22,//pve 加入集结攻打野怪
    CVPResOptTo = 23,//资源运送
    CVPResOptReturn = 24,//资源运送返回
    LittleWonder = 25,	//小神迹
    Donate = 26, //联盟科技捐献
    WorldBoss = 27, //世界boss
    BattleBermuda = 28,//百慕大单对多行军
    BattleBermudaRss = 29,//百慕大采集行军
    AllianceBoss = 30,//联盟boss
}internal enum WorldLandResType {
    WRT_NONE = 0,//未知
    WRT_MY = 1,//自己
    WRT_ALLIANCE = 2,//联盟
    WRT_OTHER = 3,//其他
};

internal enum WorldLandCityType
{
    /// <summary>
    /// WLT_My is 0, so an unset WorldLandCityType reads as the player's own city, not as unknown.
    /// </summary>
    WLT_My = 0,//我自己
    WLT_Land_Occpyed = 1,//其他人占领的
    WLT_Land_Occpyed_My = 2,//被自己占领的空地
    WLT_Land_Occpyed_Alliance = 3,//被联盟占领的空地
    WLT_City = 4,//别人的城市
    WLT_City_Alliance = 5,//联盟的城市
}

public enum MeleeActivityEnum
{
    /// <summary>
    /// Unshow is 0, the value of any unset field.
    /// </summary>
    Unshow=0,
    show = 1,
    Start = 2,
    End = 3,
}

#region ----充值活动----
public enum PROMOTEPAYEVENT_TYPE
{
    PROMOTEPAY = 1,
    POWERRANKEVENT = 2,
}
public enum PROMOTEPAYEVENTPANEL_TYPE
{
    CONTINUOUSPANEL = 1,
    CONSUMEPANEL = 2,
    INVESTPLANPANEL = 3,
    TOTALPAYPANEL = 4,
    CONSUMEPANEL_2 = 5,
    /// <summary>
    /// POWERRANKEVENT is 6 here but 2 in PROMOTEPAYEVENT_TYPE. The shared name does not mean a
    /// shared value.
    /// </summary>
    POWERRANKEVENT = 6,
    GIFTGIVINGPANEL = 7,
    RANKACTIVITY = 8,
    AllianceCharge = 9,
}
#endregion
