namespace net_pb
{
  /// <summary>
  /// Text ids the server sends with a tip (TipsMgr); the client gives these names no number, so they are fixed here.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"PBTextId")]
  public enum PBTextId
  {
    [global::ProtoBuf.ProtoEnum(Name=@"TEXT_TEAM_INVIETED", Value=1)]
    TEXT_TEAM_INVIETED = 1
  }
}
