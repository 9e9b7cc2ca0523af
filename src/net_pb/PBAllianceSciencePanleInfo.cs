/*
 * Protobuf-net message that groups three optional parts under fixed tags: a nested
 * PBAllianceScienceRecords at tag 1, a repeated PBIntKeyValue list at tag 2 and a nested
 * PBAllianceScienceInfo at tag 3. The serializer matches members by tag number, so changing a tag
 * breaks compatibility with existing data.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBAllianceSciencePanleInfo")]
  public partial class PBAllianceSciencePanleInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Null means tag 1 is absent: protobuf-net writes nothing for a null reference, and a read
    /// without tag 1 leaves it null.
    /// </summary>
    private PBAllianceScienceRecords _record = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"record", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBAllianceScienceRecords record
    {
      get { return _record; }
      set { _record = value; }
    }

    /// <summary>
    /// Readonly with only a getter, so the deserializer appends each incoming tag 2 entry to this
    /// same list; reading into a reused instance adds to the old entries instead of replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBIntKeyValue> _scienceTree = new global::System.Collections.Generic.List<PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(2, Name=@"scienceTree", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntKeyValue> scienceTree
    {
      get { return _scienceTree; }
    }

    private PBAllianceScienceInfo _scienceInfo = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"scienceInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBAllianceScienceInfo scienceInfo
    {
      get { return _scienceInfo; }
      set { _scienceInfo = value; }
    }

    /// <summary>
    /// Keeps fields with unknown tags so they are written back on the next serialize; created
    /// lazily by Extensible.GetExtensionObject only when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
