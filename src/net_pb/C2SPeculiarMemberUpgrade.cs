/*
 * Request message pairing a building id with a member id, both int varints under protobuf-net tags
 * 1 and 2.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SPeculiarMemberUpgrade")]
  public partial class C2SPeculiarMemberUpgrade : global::ProtoBuf.IExtensible
  {
    private int _buildId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buildId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int buildId
    {
      get { return _buildId; }
      set { _buildId = value; }
    }

    /// <summary>
    /// The tag number 2, not the property name or its declaration order, identifies this field on
    /// the wire. Renumbering it breaks decoding by a peer that still expects tag 2.
    /// </summary>
    private int _memberId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"memberId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int memberId
    {
      get { return _memberId; }
      set { _memberId = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
