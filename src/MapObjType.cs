/// <summary>
/// 地图物体类型：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum MapObjType
{
    CITY,
    TYPE_ALLIANCE_SUMMONBOSS_PART,
    TYPE_special_FIRST,
    TYPE_special_150,
    TYPE_SHIJIAN_1,
    ROBOT_MASTER,
}
