/*
 * Protobuf-net wrapper around a single repeated field, the PBAllianceScienceRecord list at tag 1.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBAllianceScienceRecords")]
  public partial class PBAllianceScienceRecords : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Each element is written in list order as its own length-prefixed tag 1 entry; an empty list
    /// writes nothing and reads back as an empty list, never null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBAllianceScienceRecord> _record = new global::System.Collections.Generic.List<PBAllianceScienceRecord>();
    [global::ProtoBuf.ProtoMember(1, Name=@"record", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBAllianceScienceRecord> record
    {
      get { return _record; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
