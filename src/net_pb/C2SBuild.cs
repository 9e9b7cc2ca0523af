/*
 * Sends build_id, land_id and opt_type as varint fields 1, 2 and 3. protobuf-net omits any of them
 * that is 0, so a message with all three at 0 encodes to no bytes at all.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SBuild")]
  public partial class C2SBuild : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// TwosComplement is a plain varint. A build_id of 300 is written as key 0x08 followed by 0xAC
    /// 0x02, while any negative value takes ten bytes.
    /// </summary>
    private int _build_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"build_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int build_id
    {
      get { return _build_id; }
      set { _build_id = value; }
    }

    /// <summary>
    /// land_id is field 2 in this message. Tag numbers belong to each message, so the same name may
    /// carry a different tag elsewhere.
    /// </summary>
    private int _land_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"land_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int land_id
    {
      get { return _land_id; }
      set { _land_id = value; }
    }

    private int _opt_type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"opt_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int opt_type
    {
      get { return _opt_type; }
      set { _opt_type = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
