/*
 * Pairs a PBAllianceScienceInfo with a PBAllianceScienceRecord as two optional nested messages,
 * under tags 1 and 2.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CAllianceScienceNoticDonate")]
  public partial class S2CAllianceScienceNoticDonate : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Unlike the scalar members elsewhere, these default to null. A field missing from the wire
    /// leaves its property null, so readers check both before use.
    /// </summary>
    private PBAllianceScienceInfo _scienceInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"scienceInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBAllianceScienceInfo scienceInfo
    {
      get { return _scienceInfo; }
      set { _scienceInfo = value; }
    }

    /// <summary>
    /// A null record is not written. Setting only one of the two properties yields a message that
    /// carries only that field.
    /// </summary>
    private PBAllianceScienceRecord _record = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"record", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBAllianceScienceRecord record
    {
      get { return _record; }
      set { _record = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
