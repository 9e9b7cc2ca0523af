namespace net_pb
{
  /// <summary>
  /// Chat channel of a message or a read request: 3 is a chat room and 4 a friend chat, the numbers ChatRoomChat and ChatContact use.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ChatType")]
  public enum ChatType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"CHAT_TYPE_ROOM", Value=3)]
    CHAT_TYPE_ROOM = 3,
    [global::ProtoBuf.ProtoEnum(Name=@"CHAT_TYPE_FRIEND", Value=4)]
    CHAT_TYPE_FRIEND = 4
  }
}
