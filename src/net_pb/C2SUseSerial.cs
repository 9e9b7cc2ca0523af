/*
 * A protobuf-net message carrying a string serial at tag 1 and an int showErrCode at tag 2. The
 * empty string and 0 are the defaults and are not written.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SUseSerial")]
  public partial class C2SUseSerial : global::ProtoBuf.IExtensible
  {
    private string _serial = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"serial", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string serial
    {
      get { return _serial; }
      set { _serial = value; }
    }

    /// <summary>
    /// Held as an int with no restriction on its range. Any value is carried as a varint, and 0 is
    /// dropped on write.
    /// </summary>
    private int _showErrCode;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"showErrCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int showErrCode
    {
      get { return _showErrCode; }
      set { _showErrCode = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
