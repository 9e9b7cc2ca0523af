/*
 * Holds a 64-bit beginTime, an int receiveId, a bool isUnlock and a repeated int list receiveList.
 * Every scalar at its default is skipped when writing, and receiveList is appended into during
 * decode. The decoded object therefore shows what was on the wire plus those defaults for
 * everything missing.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CContinueRewardInfo")]
  public partial class S2CContinueRewardInfo : global::ProtoBuf.IExtensible
  {
    private long _beginTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"beginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long beginTime
    {
      get { return _beginTime; }
      set { _beginTime = value; }
    }

    private int _receiveId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"receiveId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int receiveId
    {
      get { return _receiveId; }
      set { _receiveId = value; }
    }

    /// <summary>
    /// Sent as varint 1 when true; false equals the default and is omitted, so absence reads as
    /// false.
    /// </summary>
    private bool _isUnlock;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"isUnlock", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool isUnlock
    {
      get { return _isUnlock; }
      set { _isUnlock = value; }
    }

    /// <summary>
    /// Non-packed repeated int at tag 4: the list [3, 7] encodes as 0x20 0x03 0x20 0x07. Decoding
    /// into a reused object appends to the items already there.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _receiveList = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(4, Name=@"receiveList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> receiveList
    {
      get { return _receiveList; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
