/// <summary>
/// The ESocketState values that BattleResultUICtl use, numbered in the order the code first names them.
/// </summary>
public enum ESocketState
{
    ESOCKET_CLOSING,
}
