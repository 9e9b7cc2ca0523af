/*
 * Sends two independent lists in one message, PBServerInfo entries and PBUserRole entries. Nothing
 * here links an entry in one list to an entry in the other.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CServerList")]
  public partial class S2CServerList : global::ProtoBuf.IExtensible
  {
    private readonly global::System.Collections.Generic.List<PBServerInfo> _servers = new global::System.Collections.Generic.List<PBServerInfo>();
    /// <summary>
    /// Both lists are read-only and never null. Decoding appends entries in arrival order, and an
    /// empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"servers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBServerInfo> servers
    {
      get { return _servers; }
    }

    private readonly global::System.Collections.Generic.List<PBUserRole> _roles = new global::System.Collections.Generic.List<PBUserRole>();
    /// <summary>
    /// Entries for tags 1 and 2 may interleave on the wire; each one is routed to its own list by
    /// tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"roles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBUserRole> roles
    {
      get { return _roles; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
