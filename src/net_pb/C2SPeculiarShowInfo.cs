/*
 * Request message holding one 64-bit role id as varint field 1, so an id of 300 goes out as the
 * tag byte 8 followed by the bytes 0xAC 0x02. An id of 0 is omitted.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SPeculiarShowInfo")]
  public partial class C2SPeculiarShowInfo : global::ProtoBuf.IExtensible
  {
    private long _showRoleId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"showRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long showRoleId
    {
      get { return _showRoleId; }
      set { _showRoleId = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
