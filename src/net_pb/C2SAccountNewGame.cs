/*
 * Protobuf-net message with one optional int, platform, at tag 1; a value of 0 equals its default
 * and is normally not written, and unknown fields are kept through IExtensible.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SAccountNewGame")]
  public partial class C2SAccountNewGame : global::ProtoBuf.IExtensible
  {
    private int _platform;
    /// <summary>
    /// Plain varint, so negative values take ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"platform", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int platform
    {
      get { return _platform; }
      set { _platform = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
