/// <summary>
/// 聊天频道：王国、联盟、聊天室（与 ChatType 的 CHAT_TYPE_ROOM 同值）
/// </summary>
public enum ResChat
{
    KingDom = 1,
    Alliance = 2,
    ChatRoom = 3,
}
