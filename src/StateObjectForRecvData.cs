using System.Net.Sockets;

/// <summary>
/// 接收状态: the socket and the buffer one BeginReceive of SocketNetWork_bw reads into (4096 bytes).
/// </summary>
public class StateObjectForRecvData
{
    public const int BUFFER_SIZE = 4096;

    public Socket _Socket = null;

    public byte[] _Buffer = new byte[BUFFER_SIZE];
}
