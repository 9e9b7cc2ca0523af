using net_pb;

/// <summary>
/// 暂存的聊天消息：收到的时间（服务器秒）和消息本身，由 ChatMgr.Update 按时放出
/// </summary>
public class ChatCacheStruct
{
    public long BeginTime;
    public PBChatMessage Message;
}
