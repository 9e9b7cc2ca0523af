/// <summary>
/// The DisGroupCtype values that BattleResultUICtl use: what BattleSceneCtl.JudgeMyselfIsType gives
/// (1 the client attacks, 2 it defends, 3 neither); FriendPVP is the defender's 2, whose sides the
/// battle scene swaps too. DiscoverPVE only sets a flag nothing reads; no code fixes its number.
/// </summary>
public enum DisGroupCtype
{
    DiscoverPVE,
    FriendPVP = 2,
}
