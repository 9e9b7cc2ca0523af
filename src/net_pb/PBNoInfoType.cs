namespace net_pb
{
  /// <summary>
  /// Item types (ExlField_Item.GetItemType) with their own detail windows; HERO to GACHA is a range of fragment types. the client gives these names no number, so they are fixed here.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"PBNoInfoType")]
  public enum PBNoInfoType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"HERO", Value=41)]
    HERO = 41,
    [global::ProtoBuf.ProtoEnum(Name=@"GACHA", Value=42)]
    GACHA = 42,
    [global::ProtoBuf.ProtoEnum(Name=@"REBIRTH_HERO_CRYSTAL", Value=43)]
    REBIRTH_HERO_CRYSTAL = 43,
    [global::ProtoBuf.ProtoEnum(Name=@"CVEQUIP", Value=44)]
    CVEQUIP = 44
  }
}
