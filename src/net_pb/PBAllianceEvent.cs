/*
 * A protobuf-net message holding an int event_id, an int create_time and a repeated list of
 * strings, under tags 1 to 3.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBAllianceEvent")]
  public partial class PBAllianceEvent : global::ProtoBuf.IExtensible
  {
    private int _event_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"event_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int event_id
    {
      get { return _event_id; }
      set { _event_id = value; }
    }

    private int _create_time;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"create_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int create_time
    {
      get { return _create_time; }
      set { _create_time = value; }
    }

    /// <summary>
    /// The list is read-only and preallocated, so it is never null. It is filled by appending
    /// during decode, and each string is written as its own tag-3 field, so order is kept and an
    /// empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _params = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(3, Name=@"params", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> @params
    {
      get { return _params; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
