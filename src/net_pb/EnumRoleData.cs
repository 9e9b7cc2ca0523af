namespace net_pb
{
  /// <summary>
  /// Role data key of the battle message switch (Game.RoleData); the client gives it no number, so it is fixed here.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"EnumRoleData")]
  public enum EnumRoleData
  {
    [global::ProtoBuf.ProtoEnum(Name=@"kBattleMsgSwitch", Value=305)]
    kBattleMsgSwitch = 305
  }
}
