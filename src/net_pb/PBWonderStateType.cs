namespace net_pb
{
  /// <summary>
  /// State of a wonder site (PBRss.state); the client gives these names no number, so they are fixed here.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"PBWonderStateType")]
  public enum PBWonderStateType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"WST_RUNNING", Value=1)]
    WST_RUNNING = 1
  }
}
