namespace net_pb
{
  /// <summary>
  /// Map point types of PBRss.type for wonder sites; wonders themselves are 200 to 300 (MiracleActioningUI), and the client gives these names no number, so they are fixed here outside that range.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"PBPointType")]
  public enum PBPointType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"SERVERPT_NPC", Value=501)]
    SERVERPT_NPC = 501,
    [global::ProtoBuf.ProtoEnum(Name=@"SERVERPT_FFIELD", Value=502)]
    SERVERPT_FFIELD = 502
  }
}
