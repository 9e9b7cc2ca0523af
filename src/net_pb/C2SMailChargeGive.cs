/*
 * Sends nine fields under tags 1 to 9 in one protobuf message. The role id and mailId are 64-bit
 * ints, the role name and goodsId are strings, and the goods times, channel, os and isBroadcast
 * are 32-bit ints. Each member defaults to zero or empty and is left off the wire while it stays
 * there, so the receiver fills in those defaults for anything unset.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SMailChargeGive")]
  public partial class C2SMailChargeGive : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// forwardToRoleId and forwardToRoleName travel as separate fields, and nothing here keeps them
    /// consistent. The caller sets both.
    /// </summary>
    private long _forwardToRoleId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"forwardToRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long forwardToRoleId
    {
      get { return _forwardToRoleId; }
      set { _forwardToRoleId = value; }
    }

    private string _forwardToRoleName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"forwardToRoleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string forwardToRoleName
    {
      get { return _forwardToRoleName; }
      set { _forwardToRoleName = value; }
    }

    /// <summary>
    /// goodsId is a string, not an int, so it is written as length-prefixed UTF-8, and an empty id
    /// is omitted.
    /// </summary>
    private string _goodsId = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"goodsId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string goodsId
    {
      get { return _goodsId; }
      set { _goodsId = value; }
    }

    /// <summary>
    /// goodsStartTime and goodsEndTime are plain 32-bit ints. No unit or ordering between them is
    /// enforced here, so an end before a start is written as given.
    /// </summary>
    private int _goodsStartTime;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"goodsStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int goodsStartTime
    {
      get { return _goodsStartTime; }
      set { _goodsStartTime = value; }
    }

    private int _goodsEndTime;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"goodsEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int goodsEndTime
    {
      get { return _goodsEndTime; }
      set { _goodsEndTime = value; }
    }

    private int _goodsChannel;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"goodsChannel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int goodsChannel
    {
      get { return _goodsChannel; }
      set { _goodsChannel = value; }
    }

    private int _goodsOs;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"goodsOs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int goodsOs
    {
      get { return _goodsOs; }
      set { _goodsOs = value; }
    }

    /// <summary>
    /// isBroadcast is an int rather than a bool, so any value is carried, not just zero and one.
    /// Zero is the default and is not written, so an absent field reads as zero.
    /// </summary>
    private int _isBroadcast;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"isBroadcast", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int isBroadcast
    {
      get { return _isBroadcast; }
      set { _isBroadcast = value; }
    }

    /// <summary>
    /// mailId is a 64-bit varint under tag 9, the highest tag in this message. Zero is omitted like
    /// the other defaults.
    /// </summary>
    private long _mailId;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"mailId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long mailId
    {
      get { return _mailId; }
      set { _mailId = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
