using System.IO;

/// <summary>
/// 消息结构: one frame decoded by SocketStreamReader_bw, its message id and its protobuf body; the
/// GameProcessMsg handler bound to the id decodes the body (DeSerializeProtocol).
/// </summary>
public class MessageStruct
{
    public int MessageId;
    public MemoryStream MessageBody;
}
