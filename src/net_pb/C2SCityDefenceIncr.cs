/*
 * Carries one int, incrCount, as varint field 1. A count of 0 equals the default, so the encoded
 * message is then empty.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SCityDefenceIncr")]
  public partial class C2SCityDefenceIncr : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// A negative incrCount is not rejected here and would encode as ten bytes.
    /// </summary>
    private int _incrCount;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"incrCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int incrCount
    {
      get { return _incrCount; }
      set { _incrCount = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
