/*
 * Asks to fuse two members of one building, sending buildId with an upMemberId and a downMemberId
 * under tags 1 to 3, all optional varint ints dropped when zero.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SPeculiarMemberFuse")]
  public partial class C2SPeculiarMemberFuse : global::ProtoBuf.IExtensible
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
    /// Tags 2 and 3 hold separate member ids. The class checks neither that they differ nor that
    /// either is nonzero, so nothing here stops the same id from being sent in both fields.
    /// </summary>
    private int _upMemberId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"upMemberId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int upMemberId
    {
      get { return _upMemberId; }
      set { _upMemberId = value; }
    }

    private int _downMemberId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"downMemberId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int downMemberId
    {
      get { return _downMemberId; }
      set { _downMemberId = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
