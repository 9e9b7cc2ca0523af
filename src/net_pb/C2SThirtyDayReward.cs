/*
 * A protobuf-net message with two int fields, encoded as varints under tags 1 and 2. A field equal
 * to 0 matches its DefaultValue and is left off the wire.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SThirtyDayReward")]
  public partial class C2SThirtyDayReward : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Example: dayId = 3 encodes as the bytes 08 03, which are the key (1 &lt;&lt; 3 | 0) followed
    /// by the value. A negative value takes ten bytes under TwosComplement.
    /// </summary>
    private int _dayId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"dayId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int dayId
    {
      get { return _dayId; }
      set { _dayId = value; }
    }

    private int _stageId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"stageId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int stageId
    {
      get { return _stageId; }
      set { _stageId = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
