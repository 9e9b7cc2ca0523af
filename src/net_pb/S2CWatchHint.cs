/*
 * Groups four optional sub-messages: march, target, troop and troopInfo. Each stays null until its
 * tag is read, and any mix of them may be present, so readers must null-check each one. Instances
 * travel nested as S2CWatchInfo.hint.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CWatchHint")]
  public partial class S2CWatchHint : global::ProtoBuf.IExtensible
  {
    private S2CWatchMarch _march = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"march", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S2CWatchMarch march
    {
      get { return _march; }
      set { _march = value; }
    }

    private S2CWatchTarget _target = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S2CWatchTarget target
    {
      get { return _target; }
      set { _target = value; }
    }

    private PBPlayerInfo _troop = null;
    /// <summary>
    /// troop holds a PBPlayerInfo, while the troop composition itself travels in troopInfo as an
    /// S2CWatchTroop.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"troop", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPlayerInfo troop
    {
      get { return _troop; }
      set { _troop = value; }
    }

    private S2CWatchTroop _troopInfo = null;
    /// <summary>
    /// If tag 4 arrives more than once, protobuf merge rules fold the later value into the earlier
    /// one instead of replacing it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"troopInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S2CWatchTroop troopInfo
    {
      get { return _troopInfo; }
      set { _troopInfo = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
