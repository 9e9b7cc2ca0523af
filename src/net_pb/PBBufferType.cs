namespace net_pb
{
  /// <summary>
  /// Carrier buffer types read by ExlField_CVData.GetAddBuffer: the flat command bonus and the per-ten-thousand plane bonus; the client gives these names no number, so they are fixed here.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"PBBufferType")]
  public enum PBBufferType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"DUOJIZHANJI", Value=1)]
    DUOJIZHANJI = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"TAKEPLANENUM", Value=2)]
    TAKEPLANENUM = 2
  }
}
