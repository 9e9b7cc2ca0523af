/// <summary>
/// 联盟部件列表的请求类型：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum ALLIACNE_GET_PARTLIST_TYPE
{
    // the gift list (AllianceUI: 1 members, 2 gifts, 3 help, 4 tower)
    TYPE_LICENSE = 2,
}
