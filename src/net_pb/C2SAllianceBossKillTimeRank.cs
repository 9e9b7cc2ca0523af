/*
 * Five optional ints, bossId, degree, type, page and opt, map to protobuf tags 1 to 5 in that
 * order. protobuf-net writes only those that differ from 0. A request with only page = 3 set
 * therefore encodes as the two bytes 32 and 3.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SAllianceBossKillTimeRank")]
  public partial class C2SAllianceBossKillTimeRank : global::ProtoBuf.IExtensible
  {
    private int _bossId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bossId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int bossId
    {
      get { return _bossId; }
      set { _bossId = value; }
    }

    /// <summary>
    /// degree sits at tag 2, between bossId and type. Reordering the properties in source is
    /// harmless; renumbering the tags is not.
    /// </summary>
    private int _degree;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"degree", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int degree
    {
      get { return _degree; }
      set { _degree = value; }
    }

    private int _type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// A page of 0 cannot be told apart from a page that was never sent, since 0 is the default and
    /// is not written.
    /// </summary>
    private int _page;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int page
    {
      get { return _page; }
      set { _page = value; }
    }

    /// <summary>
    /// Negative values are legal in the int, but each one costs a ten-byte varint under
    /// TwosComplement.
    /// </summary>
    private int _opt;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"opt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int opt
    {
      get { return _opt; }
      set { _opt = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
