/// <summary>
/// Integer codes naming an alliance boss's life states: born, alive, fled, killed, died, and
/// emergency death.
/// </summary>
public class AllianceBossLiveState
{
    public const int STATE_BORN = 0;        //出生
    public const int STATE_LIVE = 1;        //生存
    public const int STATE_FLED = 2;        //逃跑
    public const int STATE_KILLED = 3;      //被击杀
    public const int STATE_DIED = 4;        //死亡
    public const int STATE_DIED_EM = 5;     //死亡(emergently)
}
