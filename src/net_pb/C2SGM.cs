/*
 * Sends a command string under tag 1 and its arguments as a repeated string field under tag 2, in
 * one protobuf message.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SGM")]
  public partial class C2SGM : global::ProtoBuf.IExtensible
  {
    private string _command = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"command", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string command
    {
      get { return _command; }
      set { _command = value; }
    }

    /// <summary>
    /// The list is created once and has no setter. While reading, protobuf-net adds each decoded
    /// string to it in order through the getter. An empty list writes nothing, so callers add
    /// arguments to this list rather than replacing it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _command_args = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(2, Name=@"command_args", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> command_args
    {
      get { return _command_args; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
