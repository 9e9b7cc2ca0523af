namespace net_pb
{
  /// <summary>
  /// Opened egg of the new gashapon; the client reads only its prize kinds (Enum), compared with the
  /// egg item type (NewEggFirstPrizeInfo), which have no number in the client and are fixed here.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CGetOpenExtractEggNew")]
  public partial class S2CGetOpenExtractEggNew : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"Enum")]
    public enum Enum
    {
      [global::ProtoBuf.ProtoEnum(Name=@"Gold", Value=1)]
      Gold = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"Soldier", Value=2)]
      Soldier = 2,
      [global::ProtoBuf.ProtoEnum(Name=@"Equit", Value=3)]
      Equit = 3,
      [global::ProtoBuf.ProtoEnum(Name=@"EquitMetal", Value=4)]
      EquitMetal = 4,
      [global::ProtoBuf.ProtoEnum(Name=@"AirPlane", Value=5)]
      AirPlane = 5
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
