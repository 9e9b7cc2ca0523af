/*
 * Declares a protobuf-net message pairing an int type under tag 1 with one nested PBAllianceBuild
 * under tag 2. There is no logic; serialization is driven by the ProtoMember attributes.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CAllianceBuildInfo")]
  public partial class S2CAllianceBuildInfo : global::ProtoBuf.IExtensible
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
    /// Starts null, and stays null when tag 2 is absent from the incoming bytes. Consumers must
    /// null-check build before reading its members; setting it to null skips it on write.
    /// </summary>
    private PBAllianceBuild _build = default(PBAllianceBuild);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"build", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBAllianceBuild build
    {
      get { return _build; }
      set { _build = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
