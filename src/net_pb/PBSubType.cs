namespace net_pb
{
  /// <summary>
  /// Sub-types ResupplyMgr writes into arg2 for gacha and rebirth fragments; the client gives these names no number, so they are fixed here.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"PBSubType")]
  public enum PBSubType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"Gacha", Value=1)]
    Gacha = 1,
    [global::ProtoBuf.ProtoEnum(Name=@"RebirthCrystal", Value=2)]
    RebirthCrystal = 2
  }
}
