/*
 * Sends two ids as one protobuf message, serverId under tag 1 and fightScriptId under tag 2, both
 * varint-encoded ints.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SFightScript")]
  public partial class C2SFightScript : global::ProtoBuf.IExtensible
  {
    private int _serverId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"serverId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int serverId
    {
      get { return _serverId; }
      set { _serverId = value; }
    }

    /// <summary>
    /// Both ids default to zero and are then omitted, so a receiver sees zero where an id was never
    /// set. Nothing here checks that a nonzero id was assigned before sending.
    /// </summary>
    private int _fightScriptId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fightScriptId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fightScriptId
    {
      get { return _fightScriptId; }
      set { _fightScriptId = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
