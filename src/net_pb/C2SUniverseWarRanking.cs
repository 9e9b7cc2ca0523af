/*
 * A protobuf-net message with two int varint fields, zone under tag 1 and page under tag 2. A
 * value of 0 in either field is left off the wire.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SUniverseWarRanking")]
  public partial class C2SUniverseWarRanking : global::ProtoBuf.IExtensible
  {
    private int _zone;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"zone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int zone
    {
      get { return _zone; }
      set { _zone = value; }
    }

    /// <summary>
    /// The class places no bound on page. The value 0 is the default and is omitted, so on the
    /// receiving side it cannot be told apart from an unset page.
    /// </summary>
    private int _page;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int page
    {
      get { return _page; }
      set { _page = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
