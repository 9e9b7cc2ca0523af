/*
 * A protobuf-net message with three int varint fields, troopId, num and optType, under tags 1 to
 * 3. It has the same tag layout as C2STroop but uses camelCase member names, which the binary
 * encoding ignores.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SUpgradeTroop")]
  public partial class C2SUpgradeTroop : global::ProtoBuf.IExtensible
  {
    private int _troopId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"troopId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int troopId
    {
      get { return _troopId; }
      set { _troopId = value; }
    }

    /// <summary>
    /// num is not range-checked. Zero is its default and is never written, and a negative num costs
    /// ten bytes.
    /// </summary>
    private int _num;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }

    /// <summary>
    /// Uses tag 3, so its key byte is 0x18, the same key as opt_type in C2STroop.
    /// </summary>
    private int _optType;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"optType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int optType
    {
      get { return _optType; }
      set { _optType = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
