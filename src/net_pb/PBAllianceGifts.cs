/*
 * A protobuf-net message combining a repeated list of nested PBAllianceGift messages (tag 1), a
 * repeated int list (tag 2) and an int count (tag 3).
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBAllianceGifts")]
  public partial class PBAllianceGifts : global::ProtoBuf.IExtensible
  {
    private readonly global::System.Collections.Generic.List<PBAllianceGift> _gifts = new global::System.Collections.Generic.List<PBAllianceGift>();
    [global::ProtoBuf.ProtoMember(1, Name=@"gifts", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBAllianceGift> gifts
    {
      get { return _gifts; }
    }

    /// <summary>
    /// The ints are written unpacked, one varint with key 0x10 per element, because IsPacked is not
    /// set. Duplicates and order are kept as given, and decoding appends to the existing list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _weekCardPayRewardIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"weekCardPayRewardIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> weekCardPayRewardIds
    {
      get { return _weekCardPayRewardIds; }
    }

    /// <summary>
    /// A scalar int that is skipped at 0. Nothing in the class ties it to the length of either
    /// list.
    /// </summary>
    private int _validWeekCardCnt;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"validWeekCardCnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int validWeekCardCnt
    {
      get { return _validWeekCardCnt; }
      set { _validWeekCardCnt = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
