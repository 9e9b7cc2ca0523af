using System;
using System.IO;
using System.Net;

/// <summary>
/// 组包: builds the frame that SocketStreamReader_bw reads: 4-byte big-endian size (every byte
/// after the size field), 4-byte message id, 4-byte type, one reward byte, then the body.
/// </summary>
public class SocketStreamWriter_bw
{
    private const int HEAD_SIZE = 13;	// size , msgid, msg type , ireward
    private const int MSG_TYPE = 0;

    public byte[] MakeStream(int msgID, MemoryStream data)
    {
        int bodySize = data == null ? 0 : (int)data.Length;
        byte[] buffer = new byte[HEAD_SIZE + bodySize];
        WriteInt(buffer, 0, bodySize + HEAD_SIZE - 4);
        WriteInt(buffer, 4, msgID);
        WriteInt(buffer, 8, MSG_TYPE);
        buffer[12] = 0;
        if (bodySize > 0)
        {
            data.ToArray().CopyTo(buffer, HEAD_SIZE);
        }
        return buffer;
    }

    /// <summary>
    /// 数据类型 + 数据: the 4-byte big-endian data type in front of the raw bytes.
    /// </summary>
    public byte[] MakeDataStream(int dataType, byte[] data)
    {
        int size = data == null ? 0 : data.Length;
        byte[] buffer = new byte[4 + size];
        WriteInt(buffer, 0, dataType);
        if (size > 0)
        {
            Array.Copy(data, 0, buffer, 4, size);
        }
        return buffer;
    }

    public void Reset()
    {
    }

    private static void WriteInt(byte[] buffer, int offset, int value)
    {
        Array.Copy(BitConverter.GetBytes(IPAddress.HostToNetworkOrder(value)), 0, buffer, offset, 4);
    }
}
