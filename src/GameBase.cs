/// <summary>
/// 客户端信息 (Game.CInfo): the session the game server gave and the server clock.
/// </summary>
public class GameBase
{
    public long Session = 0;

    public GameServerTime ServerTime = new GameServerTime();

    public void clear()
    {
        Session = 0;
        ServerTime = new GameServerTime();
    }
}

/// <summary>
/// 服务器时间: the last server time received (milliseconds since 1970 UTC), advanced by the frame
/// time that passed since; 0 until the server first answers.
/// </summary>
public class GameServerTime
{
    private long _ServerMilliseconds = 0;
    private double _LocalMilliseconds = 0;

    public long GetServerMilliseconds()
    {
        return _ServerMilliseconds + (long)_LocalMilliseconds;
    }

    public void UpdateLocalTime(float deltaTime)
    {
        _LocalMilliseconds += deltaTime * 1000.0;
    }

    public void GetServerTimeHandle(net_pb.PBLongKeyValue serverTime)
    {
        _ServerMilliseconds = serverTime.value;
        _LocalMilliseconds = 0;
    }

    /// <summary>
    /// 请求服务器时间: the request carries the local clock.
    /// </summary>
    public void GetServerTime_bw()
    {
        GameSendMsg.GetServerTime_bw(Game.GetLocaleUTCTimeMilliseconds());
    }

    public void GetActivityServerTime_bw()
    {
        GameSendMsg.GetActivityServerTime_bw(Game.GetLocaleUTCTimeMilliseconds());
    }
}
