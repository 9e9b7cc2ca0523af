/// <summary>
/// 地图物体类型（PBRss.type）：5 城市（Worldteleport 对同一检查写 5），105 联盟召唤 boss 的部件
/// （WorldLandObj、WorldResInfo 以 105 读 AllianceBossMgr 的部件）；特殊建筑的范围与其例外没有代码写出的数，
/// 保留 2-4 与 1，不与上两者相遇
/// </summary>
public enum MapObjType
{
    CITY = 5,
    TYPE_ALLIANCE_SUMMONBOSS_PART = 105,
    TYPE_special_FIRST = 2,
    TYPE_special_150 = 3,
    TYPE_SHIJIAN_1 = 4,
    ROBOT_MASTER = 1,
}
