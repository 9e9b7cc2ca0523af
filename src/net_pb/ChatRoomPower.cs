namespace net_pb
{
  /// <summary>
  /// Job of a chat room member: 1 is the owner (ChatRoomManage gives job 1 the edit and delete buttons); admin and user follow it.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ChatRoomPower")]
  public enum ChatRoomPower
  {
    [global::ProtoBuf.ProtoEnum(Name=@"Owner", Value=1)]
    Owner = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"Admin", Value=2)]
    Admin = 2,
    [global::ProtoBuf.ProtoEnum(Name=@"User", Value=3)]
    User = 3
  }
}
