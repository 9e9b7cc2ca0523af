/*
 * Protobuf-net message with five optional int fields at tags 1 to 5: begin_time, end_time, id,
 * show_msg and count. PBRss carries a repeated list of these under its buffs member.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBBoostsLimitCount")]
  public partial class PBBoostsLimitCount : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Held as a 32-bit int, so only values within int's range can be stored; 0 is the default and
    /// is not written.
    /// </summary>
    private int _begin_time;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"begin_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int begin_time
    {
      get { return _begin_time; }
      set { _begin_time = value; }
    }

    /// <summary>
    /// Nothing here checks that end_time is not before begin_time; both values are stored and sent
    /// as given.
    /// </summary>
    private int _end_time;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int end_time
    {
      get { return _end_time; }
      set { _end_time = value; }
    }

    private int _id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }

    /// <summary>
    /// An int and not a bool: any int value round-trips, and only 0 is left out of the output.
    /// </summary>
    private int _show_msg;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"show_msg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int show_msg
    {
      get { return _show_msg; }
      set { _show_msg = value; }
    }

    private int _count;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
