/*
 * Groups rally and defend marches as two lists of PBMarchInfo (tags 1 and 2), alongside two
 * PBIntKeyValue lists named defend_troops and rally_troops (tags 3 and 4). The four lists are
 * independent repeated fields, and each is rebuilt separately on read.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CAllianceMarches")]
  public partial class S2CAllianceMarches : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Each list is readonly and getter-only, so callers add to the existing instance. A list with
    /// no entries writes nothing and stays empty after reading.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBMarchInfo> _rally_marches = new global::System.Collections.Generic.List<PBMarchInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"rally_marches", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBMarchInfo> rally_marches
    {
      get { return _rally_marches; }
    }

    private readonly global::System.Collections.Generic.List<PBMarchInfo> _defend_marches = new global::System.Collections.Generic.List<PBMarchInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"defend_marches", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBMarchInfo> defend_marches
    {
      get { return _defend_marches; }
    }

    /// <summary>
    /// The tags run rally_marches 1, defend_marches 2, defend_troops 3, rally_troops 4. The troop
    /// lists are therefore in the opposite order to the march lists, so match them by name and not
    /// by position.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBIntKeyValue> _defend_troops = new global::System.Collections.Generic.List<PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(3, Name=@"defend_troops", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntKeyValue> defend_troops
    {
      get { return _defend_troops; }
    }

    private readonly global::System.Collections.Generic.List<PBIntKeyValue> _rally_troops = new global::System.Collections.Generic.List<PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(4, Name=@"rally_troops", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntKeyValue> rally_troops
    {
      get { return _rally_troops; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
