/*
 * Sends three int ids, equipItemId, gemId and gemGridId, under tags 1 to 3 as one protobuf
 * message, each varint-encoded.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SInlayGem")]
  public partial class C2SInlayGem : global::ProtoBuf.IExtensible
  {
    private int _equipItemId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"equipItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int equipItemId
    {
      get { return _equipItemId; }
      set { _equipItemId = value; }
    }

    private int _gemId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gemId
    {
      get { return _gemId; }
      set { _gemId = value; }
    }

    /// <summary>
    /// All three ids default to zero and are dropped while zero. A receiver therefore cannot tell
    /// an id that is legitimately zero from one that was never set.
    /// </summary>
    private int _gemGridId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"gemGridId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gemGridId
    {
      get { return _gemGridId; }
      set { _gemGridId = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
