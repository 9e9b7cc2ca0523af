/*
 * Carries type, content, chatRoom_id and chatTo under tags 1 to 4. content is a UTF-8 string, the
 * other three are varints, and each field at its default is left out of the output.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SChat")]
  public partial class C2SChat : global::ProtoBuf.IExtensible
  {
    private int _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// Length-delimited with key 0x12. The text "hi" encodes as 0x12 0x02 followed by its two
    /// bytes, and an empty content sends nothing.
    /// </summary>
    private string _content = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }

    /// <summary>
    /// chatRoom_id and chatTo are 64-bit longs, so values beyond int range survive. A varint long
    /// can take up to ten bytes, and 0 means absent on the wire.
    /// </summary>
    private long _chatRoom_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"chatRoom_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long chatRoom_id
    {
      get { return _chatRoom_id; }
      set { _chatRoom_id = value; }
    }

    private long _chatTo;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"chatTo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long chatTo
    {
      get { return _chatTo; }
      set { _chatTo = value; }
    }

    /// <summary>
    /// Keeps unrecognised fields for round-tripping, and it is allocated on first request with
    /// createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
