/*
 * Holds a 64-bit beginTime and three repeated PBIntKeyValue lists at tags 2 to 4, all encoded by
 * protobuf-net. A scalar equal to its DefaultValue is skipped when writing, and each list is
 * filled by appending to the instance created at construction, so none of them is ever null.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CAnimateInfo")]
  public partial class S2CAnimateInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Zero is the DefaultValue and is not written, so a receiver cannot tell an explicit 0 from an
    /// absent field.
    /// </summary>
    private long _beginTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"beginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long beginTime
    {
      get { return _beginTime; }
      set { _beginTime = value; }
    }

    /// <summary>
    /// Each element is a length-delimited submessage under tag 2, key byte 0x12; the three lists
    /// are independent and nothing here ties their lengths or keys together.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBIntKeyValue> _receive = new global::System.Collections.Generic.List<PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(2, Name=@"receive", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntKeyValue> receive
    {
      get { return _receive; }
    }

    private readonly global::System.Collections.Generic.List<PBIntKeyValue> _activists = new global::System.Collections.Generic.List<PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(3, Name=@"activists", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntKeyValue> activists
    {
      get { return _activists; }
    }

    private readonly global::System.Collections.Generic.List<PBIntKeyValue> _idAndScore = new global::System.Collections.Generic.List<PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(4, Name=@"idAndScore", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntKeyValue> idAndScore
    {
      get { return _idAndScore; }
    }

    /// <summary>
    /// Holds fields whose tags this class does not declare, so they survive a decode and re-encode;
    /// protobuf-net creates it only when it calls with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
