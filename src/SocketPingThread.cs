using System.Threading;

/// <summary>
/// 后台心跳: while the game is paused (Global.OnApplicationPause) Update does not run, so this
/// thread keeps the connection alive by asking the server time every PING_TIME seconds. Replies
/// that arrive while paused are dropped by SocketStreamReader_bw.
/// </summary>
public class SocketPingThread
{
    private const int PING_TIME = 10;

    private Thread _Thread;

    private volatile bool _ThreadRuning = false;

    public bool ThreadRuning
    {
        get { return _ThreadRuning; }
    }

    public void Start()
    {
        if (_ThreadRuning)
        {
            return;
        }
        _ThreadRuning = true;
        _Thread = new Thread(Run);
        _Thread.IsBackground = true;
        _Thread.Start();
    }

    public void Stop()
    {
        _ThreadRuning = false;
    }

    /// <summary>
    /// Stops the thread and waits for it to leave its loop.
    /// </summary>
    public void Abort()
    {
        _ThreadRuning = false;
        if (_Thread != null && _Thread != Thread.CurrentThread)
        {
            _Thread.Join();
        }
        _Thread = null;
    }

    private void Run()
    {
        int waited = 0;
        while (_ThreadRuning)
        {
            Thread.Sleep(100);
            waited += 100;
            if (waited < PING_TIME * 1000)
            {
                continue;
            }
            waited = 0;
            GameDebug.Log("SocketPingThread send ping");
            Singleton<Game>.Instance.GetServerTimes();
        }
    }
}
