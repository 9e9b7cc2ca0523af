namespace net_pb
{
  /// <summary>
  /// Carrier buffer types read by ExlField_CVData.GetAddBuffer: the flat command bonus and the per-ten-thousand plane bonus, the
  /// ids 119 and 54 that the war lists (WarItemList, WarMassUI) pass for the same command; ArmbBuffType names them too.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"PBBufferType")]
  public enum PBBufferType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"DUOJIZHANJI", Value=119)]
    DUOJIZHANJI = 119,
    [global::ProtoBuf.ProtoEnum(Name=@"TAKEPLANENUM", Value=54)]
    TAKEPLANENUM = 54
  }
}
