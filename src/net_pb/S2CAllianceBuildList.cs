/*
 * Declares a protobuf-net message pairing an int type under tag 1 with a repeated PBAllianceBuild
 * list under tag 2, with no logic beyond attribute-driven serialization.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CAllianceBuildList")]
  public partial class S2CAllianceBuildList : global::ProtoBuf.IExtensible
  {
    private int _type = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Never null and getter-only: protobuf-net appends each incoming element, so an empty message
    /// leaves the list empty rather than null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBAllianceBuild> _builds = new global::System.Collections.Generic.List<PBAllianceBuild>();
    [global::ProtoBuf.ProtoMember(2, Name=@"builds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBAllianceBuild> builds
    {
      get { return _builds; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
