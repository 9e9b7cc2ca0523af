/*
 * Carries a single int, ofCount, as optional varint field 1, and a value of 0 is omitted from the
 * output.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SCityDefenceOutFire")]
  public partial class C2SCityDefenceOutFire : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// No range is enforced. A negative ofCount passes through and costs ten bytes on the wire.
    /// </summary>
    private int _ofCount;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ofCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int ofCount
    {
      get { return _ofCount; }
      set { _ofCount = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
