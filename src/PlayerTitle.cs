/// <summary>
/// 玩家称号：1 是奇迹之王（ClientRoleInfo.title == 1 的国王），不能转让联盟盟主
/// </summary>
public enum PlayerTitle
{
    PT_ONLINE = 1,
}
