/*
 * Request message with an int skinId and skinIdx under protobuf-net tags 1 and 2, both varints.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SShipSkinUse")]
  public partial class C2SShipSkinUse : global::ProtoBuf.IExtensible
  {
    private int _skinId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"skinId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int skinId
    {
      get { return _skinId; }
      set { _skinId = value; }
    }

    /// <summary>
    /// Encoded under tag 2 with the tag byte 16, so a skinIdx of 3 becomes the bytes 16 and 3. A
    /// skinIdx of 0 writes nothing because it is the default.
    /// </summary>
    private int _skinIdx;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"skinIdx", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int skinIdx
    {
      get { return _skinIdx; }
      set { _skinIdx = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
