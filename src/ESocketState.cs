/// <summary>
/// The ESocketState values that BattleResultUICtl use: the socket states Game.SocketState gives
/// (ESocketState_bw); a closing socket is its EDISCONNECT 4, the state BattleUICtl.OnClickSkip
/// checks in the same way before it loads a scene.
/// </summary>
public enum ESocketState
{
    ESOCKET_CLOSING = ESocketState_bw.EDISCONNECT,
}
