namespace net_pb
{
  /// <summary>
  /// Role boost indexes read by RoleBoostsBufferMgr; BOOST_POINT53 is boost 53; AIRCOMMAND is the carrier's command added,
  /// boost 119 (BoostsEnum.AIRCRAFT_COMMAND_ADD), as the formation screens add it to the same command.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"PBRoleBoosts")]
  public enum PBRoleBoosts
  {
    [global::ProtoBuf.ProtoEnum(Name=@"AIRCOMMAND", Value=119)]
    AIRCOMMAND = 119,
    [global::ProtoBuf.ProtoEnum(Name=@"BOOST_POINT53", Value=53)]
    BOOST_POINT53 = 53
  }
}
