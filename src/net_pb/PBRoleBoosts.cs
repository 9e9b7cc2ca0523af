namespace net_pb
{
  /// <summary>
  /// Role boost indexes read by RoleBoostsBufferMgr; BOOST_POINT53 is boost 53 and AIRCOMMAND has no number in the client, so it is fixed here.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"PBRoleBoosts")]
  public enum PBRoleBoosts
  {
    [global::ProtoBuf.ProtoEnum(Name=@"AIRCOMMAND", Value=52)]
    AIRCOMMAND = 52,
    [global::ProtoBuf.ProtoEnum(Name=@"BOOST_POINT53", Value=53)]
    BOOST_POINT53 = 53
  }
}
