/*
 * Carries a list of PBAllianceEvent messages as repeated field 1.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CAllianceEvent")]
  public partial class S2CAllianceEvent : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Events keep their wire order and are appended on read. A message with no events leaves this
    /// list empty rather than null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBAllianceEvent> _allianceEvent = new global::System.Collections.Generic.List<PBAllianceEvent>();
    [global::ProtoBuf.ProtoMember(1, Name=@"allianceEvent", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBAllianceEvent> allianceEvent
    {
      get { return _allianceEvent; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
