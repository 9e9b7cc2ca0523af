// the close modes are WorldUIMain's (CloseLastUIPanel takes them); callers name them unqualified
global using ClosePanelEnum = WorldUIMain.ClosePanelEnum;
using UnityEngine;

/// <summary>
/// Values are explicit and sparse, with gaps such as 5 to 7, 10, 47, 51 and 64 to 73. Pick new
/// numbers from unused slots, not from the member count. Unit stats follow a block scheme: 101 to
/// 109 is every unit type, 11x aircraft, 12x BB, 13x CC, 14x DD and 15x BP. The 2xx range repeats
/// the same layout for the ECONOMICS bonuses.
/// </summary>
public enum BoostsEnum
{
    /// <summary>
    /// 基地建造速度加成
    /// </summary>
    ECONOMICS_BUILDING_SPEED = 1,

    /// <summary>
    /// 研究速度加成
    /// </summary>
    ECONOMICS_RESEARCH_SPEED = 2,

    /// <summary>
    /// 造兵速度加成
    /// </summary>
    ECONOMICS_FORGE_SPEED = 3,

    /// <summary>
    /// 训练速度加成
    /// </summary>
    ECONOMICS_TRAINING_SPEED = 4,

    /// <summary>
    /// 电能产量加成
    /// </summary>
    ECONOMICS_ENGRY_OUTPUT = 8,

    /// <summary>
    /// 石油产量加成
    /// </summary>
    ECONOMICS_OIL_OUTPUT = 9,

    /// <summary>
    /// 材料产量加成
    /// </summary>
    ECONOMICS_URANIUM_OUTPUT = 11,

    /// <summary>
    /// 采集速度加成
    /// </summary>
    ECONOMICS_COLLECT_SPEED = 12,

    /// <summary>
    /// 金币产量加成
    /// </summary>
    ECONOMICS_GOLD_COLLECT = 13,

    /// <summary>
    /// 体力恢复速度加成
    /// </summary>
    BODY_POWER_RECOVERY = 14,

    /// <summary>
    /// 原子充能速度加成
    /// </summary>
    ENERGY_RECOVERY = 15,

    /// <summary>
    /// 领袖回避率加成
    /// </summary>
    BOSS_AVOIDENCE = 16,

    /// <summary>
    /// 海盗金币获取加成
    /// </summary>
    GET_PIREATE_RES = 17,

    /// <summary>
    /// 修理效果+50%
    /// </summary>
    REPAIR_WITH_RES = 18,

    /// <summary>
    /// 攻击海盗速度+25%
    /// </summary>
    ATTACK_PIREATE_SPEED = 19,

    /// <summary>
    /// 航母行动力恢复
    /// </summary>
    AC_BLOOD_RECOVERY_SPEED = 20,

    /// <summary>
    /// 海盗逃跑率
    /// </summary>
    AVOIDENCE_OF_PIRATE = 21,

    /// <summary>
    /// 航母仓库上限
    /// </summary>
    CVP_STORAGE_LIMIT = 22,

    /// <summary>
    /// 一次帮助上限
    /// </summary>
    CVP_HELP_STORAGE_LIMIT = 23,

    /// <summary>
    /// 修理上限
    /// </summary>
    CVP_REPAIRE_LIMIT = 24,

    /// <summary>
    /// 捐献上限
    /// </summary>
    CVP_DONATE_LIMIT = 25,

    /// <summary>
    /// 捐献冷却
    /// </summary>
    CVP_DONATE_RECOVERY_SPEED = 26,

    /// <summary>
    /// 任务效率
    /// </summary>
    QUEST_EXPERT = 27,

    /// <summary>
    /// 电力倒计时
    /// </summary>
    PowerCountDown = 28,

    /// <summary>
    /// 赌场
    /// </summary>
    GAMBLE_EXPERT = 29,

    /// <summary>
    /// 黑市
    /// </summary>
    BLACKMARKET_EXPERT = 30,

    /// <summary>
    /// VIP等级
    /// </summary>
    VIP_EXPERT = 31,

    /// <summary>
    /// 材料生成/h
    /// </summary>
    OTHER_URANIUM_HOURLYINCOME = 32,

    /// <summary>
    /// 材料保护量大
    /// </summary>
    OTHER_URANIUM_CAPACITY = 33,

    /// <summary>
    /// 建筑物BUFF功效
    /// </summary>
    BUFFER_EXPERT = 34,

    /// <summary>
    /// 战列最大部队
    /// </summary>
    BB_TRAIN_CAPACITY = 35,

    /// <summary>
    /// 巡洋最大部队
    /// </summary>
    CC_TRAIN_CAPACITY = 36,

    /// <summary>
    /// 驱逐最大部队
    /// </summary>
    DD_TRAIN_CAPACITY = 37,

    /// <summary>
    /// 石油生成/h
    /// </summary>
    OTHER_OIL_HOURLYINCOME = 38,

    /// <summary>
    /// 石油保护量大
    /// </summary>
    OTHER_OIL_CAPACITY = 39,

    /// <summary>
    /// 电力生成/h
    /// </summary>
    OTHER_ENGRY_HOURLYINCOME = 40,

    /// <summary>
    /// 电力保护量大
    /// </summary>
    OTHER_ENGRY_CAPACITY = 41,

    /// <summary>
    /// 可出征兵力上限
    /// </summary>
    ECONOMICS_TRAIN_CAPACITY = 42,

    /// <summary>
    /// 增援部队上限
    /// </summary>
    OTHER_REINFORCEMENT_CAPACITY = 43,

    /// <summary>
    /// 城防](联盟参加)
    /// </summary>
    OTHER_RALLY_CAPACITY = 44,

    /// <summary>
    /// 反击士兵（目标街角）
    /// </summary>
    OTHER_UNABLEIN = 45,

    /// <summary>
    /// 使馆防御效果
    /// </summary>
    OTHER_EMBASSY_DEFENSE_BONUS = 46,

    /// <summary>
    /// 飞机经验
    /// </summary>
    OTHER_AIRCRAFT_XP_MODIFIER = 48,

    /// <summary>
    /// 医院容量
    /// </summary>
    OTHER_HOSPITAL_CAPACITY = 49,

    /// <summary>
    /// 联盟帮助石油上限
    /// </summary>
    OTHER_RESOURCES_HELP_CAPACITY = 50,

    /// <summary>
    /// 生成假部队的兵力
    /// </summary>
    OTHER_FAKE_ARMY = 52,

    /// <summary>
    /// 仓库容量
    /// </summary>
    OTHER_STORAGE = 53,

    /// <summary>
    /// 幻境的单人每天探索攻打上限
    /// </summary>
    OTHER_EXPEDITION_UP_LIMIT_PER = 54,

    /// <summary>
    /// 城内可行进部队
    /// </summary>
    OTHER_MARCH_SLOTS = 55,

    /// <summary>
    /// 可参与联盟帮助次数
    /// </summary>
    OTHER_ALLIANCE_HELP_MAX = 56,

    /// <summary>
    /// 航母维修速度
    /// </summary>
    CVP_REPAIR_SPEED = 57,

    /// <summary>
    /// 遭袭保护时间
    /// </summary>
    OTHER_PEACE_TIME = 58,

    /// <summary>
    /// 防侦查时间
    /// </summary>
    TROOP_TIME_ANTI_SCOUT = 59,

    /// <summary>
    /// 侦查基地追踪部队
    /// </summary>
    TROOP_TRACK_A_CASTLE = 60,

    /// <summary>
    /// 侦查数量
    /// </summary>
    ROOP_SCOUT_NUM = 61,

    /// <summary>
    /// 空驰数量
    /// </summary>
    TROOP_TRANSFER_NUM = 62,

    /// <summary>
    /// 出击数量
    /// </summary>
    WARSHIP_PROTECTED_NUM = 63,

    /// <summary>
    /// 金银号
    /// </summary>
    GetMoreGold = 74,

    /// <summary>
    /// 人才寻访Ａ
    /// </summary>
    FindGeniusCount = 75,

    /// <summary>
    /// 人才寻访Ｃ
    /// </summary>
    FindGeniusDiscount = 76,

    /// <summary>
    /// 领袖限时任务
    /// </summary>
    BossTimeCutDown = 77,

    /// <summary>
    /// 流行技能
    /// </summary>
    SkillTaleng = 78,

    /// <summary>
    /// 造船秘方
    /// </summary>
    GET_PIREATE_RES_2 = 79,

    /// <summary>
    /// 活动家
    /// </summary>
    Activist = 80,

    /// <summary>
    /// 技艺精湛
    /// </summary>
    Skillful_Craftsman = 81,

    /// <summary>
    /// 攻城略地
    /// </summary>
    Conquering_City = 82,

    /// <summary>
    /// 火上浇油
    /// </summary>
    Pour_Oil_On_The_Fire = 83,

    /// <summary>
    /// 主力维修I
    /// </summary>
    Capital_Repair_One = 84,

    /// <summary>
    /// 主力维修II
    /// </summary>
    Capital_Repair_Two = 85,

    /// <summary>
    /// 魔兽之心
    /// </summary>
    RepairSpeedOn = 86,

    /// <summary>
    /// 命运时分
    /// </summary>
    GetGeniusFuseOn = 87,

    /// <summary>
    /// 全兵种攻击增加
    /// </summary>
    ALL_ATTACK_ADD = 101,

    /// <summary>
    /// 全兵种防御增加
    /// </summary>
    ALL_DEFENSE_ADD = 102,

    /// <summary>
    /// 全兵种血量增加
    /// </summary>
    ALL_HP_ADD = 103,

    /// <summary>
    /// 全兵种速度增加
    /// </summary>
    ALL_SPEED_ADD = 104,

    /// <summary>
    /// 全兵种编制增加
    /// </summary>
    ALL_LOAD_ADD = 105,

    /// <summary>
    /// 全兵种暴击倍数
    /// </summary>
    ALL_CRITMULTIPLIE_ADD = 109,

    /// <summary>
    /// 飞机防御增加
    /// </summary>
    AIRCRAFT_DEFENSE_ADD = 112,

    /// <summary>
    /// 飞机血量增加
    /// </summary>
    AIRCRAFT_HP_ADD = 113,

    /// <summary>
    /// 飞机速度增加
    /// </summary>
    AIRCRAFT_SPEED_ADD = 114,

    /// <summary>
    /// 飞机编制增加
    /// </summary>
    AIRCRAFT_LOAD_ADD = 115,

    /// <summary>
    /// 飞机指挥
    /// </summary>
    AIRCRAFT_COMMAND_ADD = 119,

    /// <summary>
    /// 飞机采集
    /// </summary>
    AIRCRAFT_GATH_SPEED_ADD = 120,

    /// <summary>
    /// 战列攻击增加
    /// </summary>
    BB_ATTACK_ADD = 121,

    /// <summary>
    /// 战列防御增加
    /// </summary>
    BB_DEFENSE_ADD = 122,

    /// <summary>
    /// 战列血量增加
    /// </summary>
    BB_HP_ADD = 123,

    /// <summary>
    /// 战列速度增加
    /// </summary>
    BB_SPEED_ADD = 124,

    /// <summary>
    /// 战列编制增加
    /// </summary>
    BB_LOAD_ADD = 125,

    /// <summary>
    /// 战列暴击倍数
    /// </summary>
    BB_CRITMULTIPLIE_ADD = 129,

    /// <summary>
    /// 巡洋攻击增加
    /// </summary>
    CC_ATTACK_ADD = 131,

    /// <summary>
    /// 巡洋防御增加
    /// </summary>
    CC_DEFENSE_ADD = 132,

    /// <summary>
    /// 巡洋血量增加
    /// </summary>
    CC_HP_ADD = 133,

    /// <summary>
    /// 巡洋速度增加
    /// </summary>
    CC_SPEED_ADD = 134,

    /// <summary>
    /// 巡洋编制增加
    /// </summary>
    CC_LOAD_ADD = 135,

    /// <summary>
    /// 巡洋暴击倍数
    /// </summary>
    CC_CRITMULTIPLIE_ADD = 139,

    /// <summary>
    /// 驱逐攻击增加
    /// </summary>
    DD_ATTACK_ADD = 141,

    /// <summary>
    /// 驱逐防御增加
    /// </summary>
    DD_DEFENSE_ADD = 142,

    /// <summary>
    /// 驱逐血量增加
    /// </summary>
    DD_HP_ADD = 143,

    /// <summary>
    /// 驱逐速度增加
    /// </summary>
    DD_SPEED_ADD = 144,

    /// <summary>
    /// 驱逐编制增加
    /// </summary>
    DD_LOAD_ADD = 145,

    /// <summary>
    /// 驱逐暴击倍数
    /// </summary>
    DD_CRITMULTIPLIE_ADD = 149,

    /// <summary>
    /// 潜艇攻击增加
    /// </summary>
    BP_ATTACK_ADD = 151,

    /// <summary>
    /// 潜艇暴击倍数增加
    /// </summary>
    BP_CRITMULTIPLIE_ADD = 159,

    /// <summary>
    /// 经济所有基础攻击
    /// </summary>
    ALL_ATTACK_ECONOMICS = 201,

    /// <summary>
    /// 经济所有基础防御
    /// </summary>
    ALL_DEFENSE_ECONOMICS = 202,

    /// <summary>
    /// 经济所有基础血量
    /// </summary>
    ALL_HP_ECONOMICS = 203,

    /// <summary>
    /// 经济所有速度
    /// </summary>
    ALL_SPEED_ECONOMICS = 204,

    /// <summary>
    /// 经济所有编制
    /// </summary>
    ALL_LOAD_ECONOMICS = 205,

    /// <summary>
    /// 经济所有暴击率
    /// </summary>
    ALL_CRITRATE_ECONOMICS = 206,

    /// <summary>
    /// 经济所有命中
    /// </summary>
    ALL_HITRATE_ECONOMICS = 207,

    /// <summary>
    /// 经济所有闪避率
    /// </summary>
    ALL_DODGERATE_ECONOMICS = 208,

    /// <summary>
    /// 经济飞机基础防御
    /// </summary>
    AIRCRAFT_DEFENSE_ECONOMICS = 212,

    /// <summary>
    /// 经济飞机基础血量
    /// </summary>
    AIRCRAFT_HP_ECONOMICS = 213,

    /// <summary>
    /// 经济飞机速度
    /// </summary>
    AIRCRAFT_SPEED_ECONOMICS = 214,

    /// <summary>
    /// 经济飞机编制
    /// </summary>
    AIRCRAFT_LOAD_ECONOMICS = 215,

    /// <summary>
    /// 经济飞机闪避率
    /// </summary>
    AIRCRAFT_DODGERATE_ECONOMICS = 218,

    /// <summary>
    /// 经济战列基础攻击
    /// </summary>
    BB_ATTACK_ECONOMICS = 221,

    /// <summary>
    /// 经济战列基础防御
    /// </summary>
    BB_DEFENSE_ECONOMICS = 222,

    /// <summary>
    /// 经济战列基础血量
    /// </summary>
    BB_HP_ECONOMICS = 223,

    /// <summary>
    /// 经济战列速度
    /// </summary>
    BB_SPEED_ECONOMICS = 224,

    /// <summary>
    /// 经济战列编制
    /// </summary>
    BB_LOAD_ECONOMICS = 225,

    /// <summary>
    /// 经济战列暴击率
    /// </summary>
    BB_CRITRATE_ECONOMICS = 226,

    /// <summary>
    /// 经济战列命中率
    /// </summary>
    BB_HITRATE_ECONOMICS = 227,

    /// <summary>
    /// 经济战列闪避率
    /// </summary>
    BB_DODGERATE_ECONOMICS = 228,

    /// <summary>
    /// 经济巡洋基础攻击
    /// </summary>
    CC_ATTACK_ECONOMICS = 231,

    /// <summary>
    /// 经济巡洋基础防御
    /// </summary>
    CC_DEFENSE_ECONOMICS = 232,

    /// <summary>
    /// 经济巡洋基础血量
    /// </summary>
    CC_HP_ECONOMICS = 233,

    /// <summary>
    /// 经济巡洋速度
    /// </summary>
    CC_SPEED_ECONOMICS = 234,

    /// <summary>
    /// 经济巡洋编制
    /// </summary>
    CC_LOAD_ECONOMICS = 235,

    /// <summary>
    /// 经济巡洋暴击率
    /// </summary>
    CC_CRITRATE_ECONOMICS = 236,

    /// <summary>
    /// 经济巡洋命中率
    /// </summary>
    CC_HITRATE_ECONOMICS = 237,

    /// <summary>
    /// 经济巡洋闪避率
    /// </summary>
    CC_DODGERATE_ECONOMICS = 238,

    /// <summary>
    /// 经济驱逐基础攻击
    /// </summary>
    DD_ATTACK_ECONOMICS = 241,

    /// <summary>
    /// 经济驱逐基础防御
    /// </summary>
    DD_DEFENSE_ECONOMICS = 242,

    /// <summary>
    /// 经济驱逐基础血量
    /// </summary>
    DD_HP_ECONOMICS = 243,

    /// <summary>
    /// 经济驱逐速度
    /// </summary>
    DD_SPEED_ECONOMICS = 244,

    /// <summary>
    /// 经济驱逐编制
    /// </summary>
    DD_LOAD_ECONOMICS = 245,

    /// <summary>
    /// 经济驱逐暴击率
    /// </summary>
    DD_CRITRATE_ECONOMICS = 246,

    /// <summary>
    /// 经济驱逐命中率
    /// </summary>
    DD_HITRATE_ECONOMICS = 247,

    /// <summary>
    /// 经济驱逐闪避率
    /// </summary>
    DD_DODGERATE_ECONOMICS = 248,

    /// <summary>
    /// 经济潜艇基础攻击
    /// </summary>
    BP_ATTACK_ECONOMICS = 251,

    /// <summary>
    /// 经济潜艇暴击率
    /// </summary>
    BP_CRITRATE_ECONOMICS = 256,

    /// <summary>
    /// 经济潜艇命中率
    /// </summary>
    BP_HITRATE_ECONOMICS = 257,

    /// <summary>
    /// 经济基地速度
    /// </summary>
    Base_SPEED_ECONOMICS = 322,

    /// <summary>
    /// 经济海盗速度
    /// </summary>
    Pirate_SPEED_ECONOMICS = 323,

    /// <summary>
    /// 经济领袖速度
    /// </summary>
    Boss_SPEED_ECONOMICS = 324,

    /// <summary>
    /// 经济神话速度
    /// </summary>
    Bermuda_SPEED_ECONOMICS = 325,

    /// <summary>
    /// 经济陆战速度
    /// </summary>
    Land_SPEED_ECONOMICS = 326,

    /// <summary>
    /// 战机数量
    /// </summary>
    AirNums_ADD = 347,

    /// <summary>
    /// 战列攻击力
    /// </summary>
    BattleShipAttack_ADD = 348,

    /// <summary>
    /// 战列耐久
    /// </summary>
    BattleShipDefence_ADD = 349,

    /// <summary>
    /// 攻击部队无敌界
    /// </summary>
    CutDownOtherAirsAtack_ADD = 350,

    /// <summary>
    /// 驱逐防御
    /// </summary>
    CutDownOtherShipsDefence_ADD = 351,
}
/// <summary>
/// UnStart is -1 so that 0 can mean Start. As a result, a BossState field that is never assigned
/// reads as Start, not UnStart.
/// </summary>
public enum BossState
{
    UnStart = -1,

    Start = 0,

    // a started boss that is up (WorldBossItem, WorldBossUI)
    Alive = Start,

    Active = Start,

    Dead = 1,

    Escape = 2,
}
/// <summary>
/// No member is 0, so a field left at default(BufferEnums) matches no name.
/// </summary>
public enum BufferEnums
{
    ITEM_USE = 1,

    VIP = 2,

    TITLE = 3,
}
/// <summary>
/// ENormal and EUpgrade say what a building screen does (build or upgrade). DEFAULT (0) is the
/// unset value, and EUpgradeConstrucing is the state (S2CBuildingInfo.state) of a building under
/// construction, BuildingState.EBuilding.
/// </summary>
public enum BuildingCreateOrUpgradeState
{
    DEFAULT = 0,

    ENormal = 1,

    EUpgrade = 2,

    EUpgradeConstrucing = 2,
}
/// <summary>
/// This enum is internal while the others here are public. It cannot appear in the signature of a
/// public member outside this assembly.
/// </summary>
internal enum BuildingState
{
    // state of a wonder's site: 0 has no owner (MiracleActioningUI), 1 is held
    UNOCCUPIED = 0,

    ACTIVE = 1,

    ENormal = 1,

    EBuilding = 2,

    EUpgrading = 3,

    EDeconstruct = 4,
}
/// <summary>
/// Several names in this enum share a value: PowerArea_MilitaryAcademy and HallofWar are both 41,
/// and Mine and HelpShift are both 36. A switch cannot list both names of a pair, because that is a
/// duplicate case label. ToString() on such a value may print either name. Enum.Parse of either
/// name yields the same number. Values are not declared in numeric order, so check the whole list
/// before adding one. Empty is 0, so an unset BuildingType field reads as Empty.
/// </summary>
public enum BuildingType
{
    Empty = 0,

    CVBase = 1,

    Dock = 2,

    ArtiDock = 3,

    Radar = 4,

    WarshipLab = 5,

    ImprovedLab = 6,

    Storehouse = 7,

    shipyard = 8,

    AircraftFactory = 9,

    NuclearReactor = 10,

    OilRig = 11,

    PowerPlant = 12,

    ActivityCenter = 13,

    AllianceCenter = 14,

    LiveGiftBuilding = 15,

    TropDetailsBuild = 16,

    StroeBuild = 17,

    Wishingwell = 22,

    BattleshipFactory = 31,

    CruiserShipFactory = 32,

    DestoryShipFactory = 33,

    RaffleAction = 34,

    ArmTower = 35,

    PowerArea = 40,

    PowerArea_MilitaryAcademy = 41,

    PowerArea_TechnologyCenter = 42,

    PowerArea_CityBar = 43,

    PowerArea_PirateJail = 44,

    PowerArea_RepairWorkshop = 45,

    Stronghold = 23,

    Villa = 24,

    Storehouse1 = 28,

    Barracks = 29,

    Marketplace = 30,

    HallofWar = 41,

    Mine = 36,

    Quarry = 37,

    Loggingcamp = 38,

    Farm = 39,

    HelpShift = 36,

    InnerCityInfo = 46,

    /// <summary>
    /// Other names the city code uses for the buildings above: the cruiser shipyard, the improved
    /// lab, the aircraft factory, the help desk (FAQ), the live gift building, the radar (watch
    /// tower), the carrier base and the alliance center.
    /// </summary>
    ShipFactory = CruiserShipFactory,

    Lab = ImprovedLab,

    Factory = AircraftFactory,

    Guild = HelpShift,

    LiveGiftReward = LiveGiftBuilding,

    RadarStation = Radar,

    BUILDING_TYPE_WATCH_TOWER = Radar,

    AirBase = CVBase,

    BUILDING_GUILDHALL = AllianceCenter,

    /// <summary>
    /// Buildings the city code names that have no other name here, numbered on from 47.
    /// </summary>
    LotteryTower = 47,

    LaborUnion = 48,

    PowerArea_Academy = 49,

    PowerArea_MilitaryIndustry = 50,

    PowerArea_SkillAcademy = 51,

    PowerArea_TechAcademy = 52,

    PowerArea_CommandCenter = 53,

    BUILDING_AIRPORT = 54,

    BUILDING_AIRMILITARY = 55,

    BUILDING_AIRTANK = 56,

    /// <summary>
    /// Max is one above the highest value in the enum, BUILDING_AIRTANK at 56. A new value at or
    /// above 57 would fall outside any loop or array bounded by Max, so move Max up with it.
    /// </summary>
    Max = 57,
}
/// <summary>
/// Obtain is 0 and is the default state.
/// </summary>
public enum ButtonMakeState
{
    Obtain,
    Upgrade,
    Equip
}
public enum CVEquipmentSkillEffectType
{
    /// <summary>
    /// Values run 1 to 7 without gaps. 0 is unnamed.
    /// </summary>
    EffectType_attr = 1,
    EffectType_HideMarch = 2,
    EffectType_Recall = 3,
    EffectType_Ignore = 4,
    EffectType_Consume = 5,
    EffectType_GetReward = 6,
    EffectType_Speed = 7
}
/// <summary>
/// Both 0 and 1 are marked as discarded states. Only 2 to 5 describe a formation in use. An unset
/// field holds 0.
/// </summary>
public enum CVSTATE
{
    /// <summary>
    /// 废弃状态
    /// </summary>
    FORMATION_TYPE_NO_USE = 0,

    /// <summary>
    /// 废弃状态
    /// </summary>
    FORMATION_STATE_NO_USE = 1,

    /// <summary>
    /// 战斗防御中
    /// </summary>
    FORMATION_STATE_DEFEND = 2,

    /// <summary>
    /// 修理中
    /// </summary>
    FORMATION_STATE_CURING = 3,

    /// <summary>
    /// 出征中
    /// </summary>
    FORMATION_STATE_OUT = 4,

    /// <summary>
    /// 集结中
    /// </summary>
    FORMATION_STATE_RALLY = 5
}
/// <summary>
/// Values start at 1. The inline comments pair each colour with long or short. Only Chengse is
/// marked short.
/// </summary>
public enum ChangeSpriteName
{
    //灰色 长
    Huise = 1,

    //绿色 长
    Lvse = 2,

    //蓝色 长
    Lanse = 3,

    //紫色 长
    Zise = 4,

    //橙色 短
    Chengse = 5
}

/// <summary>
/// No values are given, so AliPay is 0, WechatPay 1 and OPPOPay 2. A default field reads as AliPay.
/// Reordering the members changes what each stored number means.
/// </summary>
public enum ChannelPayType
{
    AliPay,
    WechatPay,
    OPPOPay

}

/// <summary>
/// 数据库官网渠道ID
/// </summary>
public enum ChannelType
{

    /// <summary>
    /// Any value stored or sent as a number must keep its assigned value.
    /// </summary>
    Main_IOS = 1,

    Main_Anroid = 2,

    MMO_Anroid = 3,

    CN_Anroid = 4,

    OPPO_Anroid = 6,

}
public enum ChapterBtnState
{
    RECEIVE_NOT,      //没有奖励可领
    RECEIVE_GOT,      //奖励可领
    UnLock,           //未开启
    Lock,             //已开启
}
/// <summary>
/// ClickBtn is called with an item id.
/// </summary>
public delegate void ClickBtn(int itemid);

public delegate void ClickEnemyAllValue(int profileID);


public delegate void ClickMyAllValue(int profileID);

/// <summary>
/// 关闭界面的类型 
/// </summary>
public enum CloseType
{
    WINDOW = 1,

    GAMEOBJECT = 2,

    CloseTip = 3
}
/// <summary>
/// ConnectedHandler_bw takes no arguments and returns nothing.
/// </summary>
public delegate void ConnectedHandler_bw();



/// <summary>
/// 消耗类型
/// </summary>
public enum CostTypes
{
    /// <summary>
    /// 时间类型
    /// </summary>
    TIME = 1,

    /// <summary>
    /// 金币
    /// </summary>
    SILVER = 2,

    /// <summary>
    /// 木材
    /// </summary>
    WOOD = 3,

    /// <summary>
    /// 石材
    /// </summary>
    STONE = 4,

    /// <summary>
    /// 矿石
    /// </summary>
    ORE = 5,

    /// <summary>
    /// 食材
    /// </summary>
    FOOD = 6
}

/// <summary>
/// 国旗
/// </summary>
public enum CountryBannerEnum
{
    //62-美
    Meiguo = 1,

    //65-英
    Yinguo = 2,

    //8-德
    Deguo = 3,

    //30-法
    Faguo = 4,

    //35-意
    Yidali = 5,

    //31-日
    Riben = 6,

    //2-中
    Zhonguo = 7,

    //9-俄
    Eluosi = 8,

    //18-印
    Yindu = 9,

    //36-巴
    Baxi = 10,

    //51-泰
    Taiguo = 11,

    //12-南非   
    Nanfei = 12
}

/// <summary>
/// 评分状态
/// </summary>
public enum CriticizeState
{
    /// <summary>
    /// 未评分
    /// </summary>
    CriticizeNot,

    /// <summary>
    /// 4+5分
    /// </summary>
    HighScore,

    /// <summary>
    /// 1~3分
    /// </summary>
    Suggest,

    /// <summary>
    /// 暂时不评
    /// </summary>
    Later
}
/// <summary>
/// ChapterBtnState, DailyQuestState and the other enums here without explicit values start at 0 in
/// declaration order. Reordering their members changes the stored numbers.
/// </summary>
public enum DailyQuestState
{
    /// <summary>
    /// Common is 0, so a new or unset quest state reads as Common.
    /// </summary>
    Common,
    Doing,
    Finished,
    Collected
}
/// <summary>
/// Values start at 1, so 0 is not a quest type.
/// </summary>
public enum DailyQuestType
{
    EmpireQuest = 1,

    DailyMission = 2,

    VIPMission = 3,

    AllianceMission = 4
}
public enum DayCountEnum
{
    /// <summary>
    /// Values start at 1, so 0 matches no counter.
    /// </summary>
    AllianceHelpLoyalty = 1,

    /// <summary>
    /// 用户屏蔽次数
    /// </summary>
    QUERY_ALLIANCE_BLOCK_PLAYER = 2,

    /// <summary>
    /// 联盟屏蔽次数
    /// </summary>
    QUERY_ALLIANCE_BLOCK_ALLIANCE = 3,

    /// <summary>
    /// 登陆的时间天数
    /// </summary>
    FIRST_LOGIN = 4
}
/// <summary>
/// Receives the asset name or path that finished downloading.
/// </summary>
public delegate void DownLoadEndCallback(string assetNamePath);
public enum EAllianceOpenPanelType
{
    ENone,

    ECommentPanel,
}



/// <summary>
/// 动画触发的状态
/// </summary>
public enum EAnimTriggerCondition
{
    /// <summary>
    /// Normaled is 0 and is the value of an unset field. The other triggers are numbered 1 to 15 with
    /// no gaps.
    /// </summary>
    Normaled = 0,

    MakingPlane = 1,

    MakingBBShip = 2,

    MakingCCShip = 3,

    MakingDDShip = 4,

    Researching = 5,

    RadarRad = 6,

    RadarGreen = 7,

    GiftsGetBefore = 8,

    GiftsGetting = 9,

    GetCarrier = 10,

    UnLock = 11,

    JoinedAlliance = 12,

    LotteryBlue = 13,

    LotteryPurple = 14,

    ArmTower = 15
}
public enum EBuildingState
{
    ENORMAL = 1,

    EBUILDING = 2,

    EUPGRADEING = 3,

    EREMOVEING = 4
}
public enum EBulletRunType
{
    /// <summary>
    /// 未知
    /// </summary>
    None = 0,

    /// <summary>
	/// 直线 
	/// </summary>
	LinearMotion = 1,

    /// <summary>
    /// 水平抛物线
    /// </summary>
    HorizontalParabolaMotion = 2,

    /// <summary>
    /// 水平折线 
    /// </summary>
    HorizontalBrokenLineMotion = 3,

    /// <summary>
    /// 垂直抛物线 
    /// </summary>
    ParabolaMotion = 4,

    /// <summary>
    /// 垂直折线 
    /// </summary>
    BrokenLineMotion = 5,

    /// <summary>
    /// 飞机 垂直折线 
    /// </summary>
    PlaneLineMotion = 6,

    /// <summary>
    /// 飞机 直线 
    /// </summary>
    LinearPlaneLineMotion = 7
}
/// <summary>
/// Values start at 1, so 0 matches no action.
/// </summary>
public enum EFighting
{
    attack = 1,

    guard = 2,

    addMarch = 3,

    delMarch = 4,

    addList = 5,

    delList = 6,

    updateList = 7,
}
/// <summary>
/// 切换登录
/// </summary>
public enum ELoginMode
{
    /// <summary>
    /// 邮箱登录
    /// </summary>
    EMyPassword = 1,

    /// <summary>
    /// 游客登录
    /// </summary>
    EDeviceNumber = 2,

    /// <summary>
    /// facebook登录
    /// </summary>
    EFacebook = 3,
}
/// <summary>
/// 状态
/// </summary>
public enum EMiracleChange
{
    /// <summary>
    /// 平静
    /// </summary>
    NormalState = 1,

    /// <summary>
    /// 占领
    /// </summary>
    OccupiedState = 2,

    /// <summary>
    /// 战斗
    /// </summary>
    FightingState = 3,

    /// <summary>
    /// 战败 旗子
    /// </summary>
    DefeatState = 4,

    /// <summary>
    /// 战败 药水
    /// </summary>
    LoseDef = 5,

    /// <summary>
    /// 保护
    /// </summary>
    SafeGuardState = 6,

    /// <summary>
    /// 即将关闭
    /// </summary>
    SoonCloseState = 7,

    /// <summary>
    /// 已关闭
    /// </summary>
    YetCloseState = 8,
}
/// <summary>
/// 奇迹添加和修改
/// </summary>
public enum EMiracleList
{
    /// <summary>
    /// miracleAdd is 0, so an unset value reads as add.
    /// </summary>
    miracleAdd = 0,

    mirackeUpda = 1,
}
/// <summary>提示信息优先级</summary>
public enum EMsgPriority
{
    None = 0,
    Notice,     // 通知
    Cue,        // 提示
    MessageCue, // 消息
    ErrorCueMild, //跳出来的错误 
    ErrorCue,   // 错误
    CueTop,     //文字动画
}
public enum EPlayerPosDir { RightTop = 1, LeftBottom = 2 }
/// <summary>
/// 弹出窗口
/// </summary>
public enum EPopWindow
{
    /// <summary>
    /// 登录
    /// </summary>
    Login = 0,

    /// <summary>
    /// 首次触碰航母
    /// </summary>
    CvBase = 1,

    /// <summary>
    /// 领取航母
    /// </summary>
    GetCv = 2,

    /// <summary>
    /// 支付奖励
    /// </summary>
    PayReward = 4,

    /// <summary>
    /// 黄金航母
    /// </summary>
    GoldCv = 5,

    /// <summary>
    /// 节日促销界面
    /// </summary>
    HolidayPromotion = 6,

    /// <summary>
    /// 节日普通礼包
    /// </summary>
    HolidayCommonGift = 7,

    /// <summary>
    /// 登陆界面转换
    /// </summary>
    LoginTransfrom = 8,

    /// <summary>
    /// 物资空投
    /// </summary>
    GoldAirGift=9,

    /// <summary>
    /// 新手召回剩余天数
    /// </summary>
    ReturnToTheReward=10,

    /// <summary>
    /// 新手礼包
    /// </summary>
    NewRoleAward=11,

    /// <summary>
    /// 航母进化礼包
    /// </summary>
    CVEvolutionGift,

    /// <summary>
    /// 零元购
    /// </summary>
    ZeroGoldBy,

    /// <summary>
    /// 联盟6天第一圈第一次移动
    /// </summary>
    AllianceCSPFirstMove
}
public enum EReFunctionType
{
    /// <summary>
    /// 主城领地
    /// </summary>
    ESTRONGHOLD = 1,

    EWALL = 2,

    EACADEMY = 3,

    EWATCHTOWER = 4,

    EHOSPITAL = 5,

    EVILLA = 6,

    ESTOREHOUSE = 7,

    EBARRACKS = 8,
    /// <summary> 市场(AD) </summary>
    EMARKETPLACE = 9,

    EGYMNOS = 10,
    /// <summary> 航母船坞 </summary>
    EFORGE = 11,
    /// <summary> 大使馆 </summary>
    EEMBASSY = 12,
    /// <summary> 作战指挥室 </summary>
    EHALLOFWAR = 13,

    EMINE = 14,

    EQUARRY = 15,

    ELOGGOINGCAMP = 16,

    EFARM = 17,

    EGOLDMINE = 18,

    ETOWN_RES = 19,
    /// <summary>
    /// 城, 人口数量
    /// </summary>
    ETOWN_PERSON = 20,
    /// <summary>
    /// 许愿
    /// </summary>
    EXU_YUAN = 22,

    WORLD_BUILDING = 29,
    /// <summary> 战列舰 </summary>
    EBATTLESHIPFACTORY = 31,
    /// <summary> 巡洋战列 </summary>
    ECRUISERSHIPFACTORY = 32,
    /// <summary> 驱逐战列 </summary>
    EDESTORYSHIPFACTORY = 33
}

public enum EResStateType
{
    ECOMMON,

    ELEVEL,

    EHOSPITAL,

    ECANLEVEL,

    ECANRESEARCH,

    ELEVELUP,
}
/// <summary>资源状态</summary>
public enum EResourceState
{
    E_None = -1,

    E_Normal = 0,   // 默认

    E_Attacking,    // 攻击

    E_Moving,       // 行走

    E_NoLife2,      // 死亡、开始

    E_NoLife,       // 死亡状态降为0 并销毁

    E_Stand,        // Stand状态

    E_Hit,          // Hit状态

    E_Hiting,       // Hit等待状态

    E_AddFriendBuff,//友方buff
}
/// <summary>
/// The first member is pinned at 1 and the rest follow implicitly. E_RES_2D_SPRITE is 2 and
/// E_RES_3DModel is 9. An unset field holds 0, which has no name here.
/// </summary>
public enum EResourceType
{
    /// <summary>
    /// 2d骨骼
    /// </summary>
    E_RES_2D_ANIMATION = 1,

    /// <summary>
    /// 不带骨骼的精灵
    /// </summary>
    E_RES_2D_SPRITE,

    /// <summary>
    /// 精灵图集
    /// </summary>
    E_RES_ATLAS_SPRITE,
    /// <summary>
    /// texture
    /// </summary>
    E_RES_TEXTURE,

    /// <summary>
    /// legacy animation
    /// </summary>
    E_RES_ANIMATION,
    /// <summary>
    /// 粒子特效
    /// </summary>
    E_RES_PARTICLE_EFFECT,
    /// <summary>
    /// 2d平面
    /// </summary>
    E_RES_PLANE_TEXTURE,

    /// <summary>
    /// ui动画
    /// </summary>
    E_RES_UI_ANIMATION,
    /// <summary>
    /// 3D模型
    /// </summary>
    E_RES_3DModel
}
/// <summary>
/// 场景类型
/// </summary>
public enum ESceneType
{
    /// <summary>
    /// Values start at 1, so an unset field holds 0, which is neither scene.
    /// </summary>
    ECity = 1,

    EWorld = 2,
}
/// <summary>
/// 服务器连接状态
/// </summary>
public enum ESocketState_bw
{
    /// <summary>
    /// 未连接
    /// </summary>
    ENOT_CONNECT = 1,

    /// <summary>
    /// 连接中
    /// </summary>
    ECONNECTING = 2,

    /// <summary>
    /// 连接正常
    /// </summary>
    ECONNECT_WORKING = 3,

    /// <summary>
    /// 自动断线
    /// </summary>
    EDISCONNECT = 4
}
public enum ETweenPosLabel
{
    None = 0,

    To = 1,

    PlayContext = 2,

    Back = 3
}
/// <summary>
/// 组件类型
/// </summary>
public enum EUIComponentType
{
    /// <summary>
    /// 无
    /// </summary>
    ENone = 0,

    /// <summary>
    /// 图片
    /// </summary>
    EUISpite = 1,

    /// <summary>
    /// 贴图
    /// </summary>
    EUITexture = 2,

    /// <summary>
    /// 粒子
    /// </summary>
    EParticle = 3,

    /// <summary>
    /// 文本
    /// </summary>
    EUILabel = 4
}
/// <summary>
/// 版本更新类型
/// </summary>
public enum EUpdateContent
{
    /// <summary>
    /// 安卓更新
    /// </summary>
    EAndroid = 1,

    /// <summary>
    /// 安卓资源更新
    /// </summary>
    EAndroidData = 2,

    /// <summary>
    /// ios更新
    /// </summary>
    EIOS = 3,

    /// <summary>
    /// ios资源更新
    /// </summary>
    EIOSData = 4
}
public enum EWalkPeopleStand
{
    ESTAND1 = 1,

    ESTAND2 = 2,
}
public enum EWalkPeopleType
{
    EMOVE = 1,

    EATTACK = 2,

    EENTER_DOOR = 3,

    EWIN = 4,
    /// <summary>
    /// Value 5 is not used.
    /// </summary>
    ERANDOM = 6
}
public enum EWalkStateType
{
    EMOVE = 1,

    ESTAND = 2,

    EWAIT = 3,
}
/// <summary>
/// 战斗中战船加成类型
/// </summary>
public enum EWarShipBoostsEnum
{
    /// <summary>
    /// 攻击力
    /// </summary>
    ATTACK = 1,

    /// <summary>
    /// 防御力
    /// </summary>
    DEFENSE = 2,

    /// <summary>
    /// 血量上限
    /// </summary>
    HEALTH = 3,

    /// <summary>
    /// 速度
    /// </summary>
    SPEED = 4,

    /// <summary>
    /// 负重
    /// </summary>
    LOAD = 5,

    /// <summary>
    /// 暴击概率
    /// </summary>
    CRITRATE = 6,

    /// <summary>
    /// 命中概率
    /// </summary>
    HITRATE = 7,

    /// <summary>
    /// 闪避概率
    /// </summary>
    DODGERATE = 8,

    /// <summary>
    /// 暴击倍数
    /// </summary>
    CRITMULTIPLIE = 9,

    /// <summary>
    /// 当前行动力
    /// </summary>
    CURRNET_HEALTH = 10,

    /// <summary>
    /// 指挥力
    /// </summary>
    COMMAND_POWER = 11,
}
/// <summary>
/// 特效播放模式
/// </summary>
public enum EffectMode
{
    /// <summary>
    /// 播放一次
    /// </summary>
    Effect_Once = 1,

    /// <summary>
    /// 重复播放
    /// </summary>
    Effect_Loop = 2,

    /// <summary>
    /// This member has no summary, unlike Effect_Once and Effect_Loop. Its value is 3.
    /// </summary>
    Effect_PingPong = 3
}
/// <summary>
/// 特效播放方式
/// </summary>
public enum EffectMovment
{
    /// <summary>
    /// 自转
    /// </summary>
    Effect_Rotate = 1,

    /// <summary>
    /// 缩放
    /// </summary>
    Effect_Scale = 2,

    /// <summary>
    /// 移动
    /// </summary>
    Effect_Position = 3,

    /// <summary>
    /// 自转 移动
    /// </summary>
    Effect_MoveRotate = 4
}
/// <summary>
/// 特效类型
/// </summary>
public enum EffectType
{
    /// <summary>
    /// 界面入场动画
    /// </summary>
    Effect_Login = 1,

    /// <summary>
    /// Battle buffer effect types (BufferCtl) that stay until the battle ends: the defence effect
    /// and the left-right screen shake. The buffers processed in turn use 1 to 5 and 10.
    /// </summary>
    PlaneDefend = 6,

    ScreenLRShake = 7,
}

/// <summary>
/// default(EmpireQuest) has id 0 and state Common, because Common is the 0 member of
/// EmpireQuestState.
/// </summary>
public struct EmpireQuest
{
    public int id;       //ID

    public EmpireQuestState state;   //任务状态
}

public enum EmpireQuestState
{
    /// <summary>
    /// Common is 0 and is the state of a default EmpireQuest.
    /// </summary>
    Common,      //普通

    Finished,    //已完成

    Collected    //已领取
}
/// <summary>
/// 航母装备技能类型
/// </summary>
public enum EquipmentOfType
{
    /// <summary>
    /// 蛇剑
    /// </summary>
    Guided = 1,

    /// <summary>
    /// 方阵
    /// </summary>
    Phalanx = 5,

    /// <summary>
    /// 鱼雷
    /// </summary>
    Fish = 3,

    /// <summary>
    /// 弹射
    /// </summary>
    Ejector = 4,

    /// <summary>
    /// 设施
    /// </summary>
    Facility = 2,
    /// <summary>
    /// 雷达
    /// </summary>
    Radar = 6
}
/// <summary>
/// 航母装备类型
/// </summary>
public enum EquipmentType
{
    /// <summary>
    /// Values run 1 to 5. Nothing is declared for 0.
    /// </summary>
    EQUIPMENT_WEAPON = 1,
    EQUIPMENT_PLASTRON = 2,
    EQUIPMENT_PANTS = 3,
    EQUIPMENT_SHOES = 4,
    EQUIPMENT_FINGERRING = 5,
}






/// <summary>
/// EventFuntion&lt;T&gt; is a generic callback that carries one payload of type T. Each distinct T
/// is a separate delegate type, so handlers for different payloads cannot be mixed.
/// </summary>
public delegate void EventFuntion<T>(T data);
