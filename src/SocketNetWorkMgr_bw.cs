using System.IO;

/// <summary>
/// 网络管理 (Game.ClientNetWork): serializes the game's protobuf messages and sends them through
/// one SocketNetWork_bw connection; replies come back through ProcessMsg in the frame loop.
/// </summary>
public class SocketNetWorkMgr_bw
{
    public SocketNetWork_bw _SocketNetWork = new SocketNetWork_bw();

    public int SocketState
    {
        get { return (int)_SocketNetWork.SocketState; }
    }

    public bool SendNetMessage<T>(int msgID, T data)
    {
        MemoryStream stream = new MemoryStream();
        ProtoBuf.Serializer.Serialize<T>(stream, data);
        return _SocketNetWork.SendMessage(msgID, stream);
    }

    public bool SendNetEmptyMessage(int msgID)
    {
        return _SocketNetWork.SendMessage(msgID, new MemoryStream());
    }

    /// <summary>
    /// 域名连接: the host name is resolved first.
    /// </summary>
    public bool SocketConnect(string ip, ushort port, ConnectedHandler_bw connectedHandler)
    {
        return _SocketNetWork.Connect(ip, port, connectedHandler);
    }

    /// <summary>
    /// IP连接: the address must be a literal IPv4 or IPv6 address.
    /// </summary>
    public bool SocketConnectByIp(string ip, ushort port, ConnectedHandler_bw connectedHandler)
    {
        return _SocketNetWork.ConnectByIP(ip, port, connectedHandler);
    }

    public void SocketClose()
    {
        _SocketNetWork.SocketClose();
    }

    public void StreamReset()
    {
        _SocketNetWork.StreamReset();
    }

    public string GetCDNIP(string yuMing)
    {
        return _SocketNetWork.GetCDNIP(yuMing);
    }

    public bool JudgeIsIpv6(string yuMing)
    {
        return _SocketNetWork.JudgeIsIpv6(yuMing);
    }

    public void DisConnectSocket(string error)
    {
        _SocketNetWork.DisConnectSocket(error);
    }

    public void SetEventProcessState(bool state)
    {
        _SocketNetWork.SetEventProcessState(state);
    }

    public void SetGameProcessMsgHandle(IGameProcess_bw handle)
    {
        _SocketNetWork.SetGameProcessMsgHandle(handle);
    }

    public void ProcessMsg()
    {
        _SocketNetWork.ProcessMsg();
    }
}
