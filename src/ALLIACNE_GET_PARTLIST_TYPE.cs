/// <summary>
/// 联盟部件列表的请求类型（C2S_ALLIANCE_PART_LIST）：AllianceUI 写出的数
/// </summary>
public enum ALLIACNE_GET_PARTLIST_TYPE
{
    // the gift list (AllianceUI: 1 members, 2 gifts, 3 help, 4 tower)
    TYPE_LICENSE = 2,
}
