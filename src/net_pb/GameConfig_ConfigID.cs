namespace net_pb
{
  /// <summary>
  /// Row ids of the GameConfig table named by the protocol; the client gives this row no number, so it is fixed here.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"GameConfig_ConfigID")]
  public enum GameConfig_ConfigID
  {
    [global::ProtoBuf.ProtoEnum(Name=@"CONFIG_FILLMONEY_IMMEDIATELY", Value=1001)]
    CONFIG_FILLMONEY_IMMEDIATELY = 1001
  }
}
