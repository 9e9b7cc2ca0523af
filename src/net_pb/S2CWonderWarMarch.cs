/*
 * Holds two separate lists of PBMarchInfo: defenders under tag 1 and attackers under tag 2.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CWonderWarMarch")]
  public partial class S2CWonderWarMarch : global::ProtoBuf.IExtensible
  {
    private readonly global::System.Collections.Generic.List<PBMarchInfo> _defend_marches = new global::System.Collections.Generic.List<PBMarchInfo>();
    /// <summary>
    /// The two lists share an element type but not storage. Decoding routes each entry by its tag,
    /// and entries may interleave on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"defend_marches", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBMarchInfo> defend_marches
    {
      get { return _defend_marches; }
    }

    private readonly global::System.Collections.Generic.List<PBMarchInfo> _attack_marches = new global::System.Collections.Generic.List<PBMarchInfo>();
    /// <summary>
    /// Neither list is ever null. Decoding into an existing object appends to both lists rather
    /// than replacing them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"attack_marches", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBMarchInfo> attack_marches
    {
      get { return _attack_marches; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
