namespace net_pb
{
  /// <summary>
  /// Role data key of the time-limited item (Game.RoleData); the client gives these names no number, so they are fixed here beside RoleDataType.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"PBRoleDataType")]
  public enum PBRoleDataType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"TIMELIMIT_ITEM", Value=308)]
    TIMELIMIT_ITEM = 308
  }
}
