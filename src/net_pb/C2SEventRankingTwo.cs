/*
 * Carries two ints as one protobuf message, eventId under tag 1 and page under tag 2. protobuf-net
 * reads and writes the public properties by their tag numbers and skips any value still at its
 * zero default.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SEventRankingTwo")]
  public partial class C2SEventRankingTwo : global::ProtoBuf.IExtensible
  {
    private int _eventId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"eventId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int eventId
    {
      get { return _eventId; }
      set { _eventId = value; }
    }

    /// <summary>
    /// A page of zero is left off the wire. A reader that gets no tag 2 also sees zero, so it
    /// cannot tell an explicit zero from an unset page.
    /// </summary>
    private int _page;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int page
    {
      get { return _page; }
      set { _page = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
