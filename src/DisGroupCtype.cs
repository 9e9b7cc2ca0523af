/// <summary>
/// The DisGroupCtype values that BattleResultUICtl use, numbered in the order the code first names them.
/// </summary>
public enum DisGroupCtype
{
    DiscoverPVE,
    FriendPVP,
}
