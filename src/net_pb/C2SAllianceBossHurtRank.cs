/*
 * Request holding an alliance id and a battle id as protobuf fields 1 and 2. Both are optional
 * varints, so either one left at 0 is absent from the encoded bytes, and the receiver cannot tell
 * it apart from unset.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SAllianceBossHurtRank")]
  public partial class C2SAllianceBossHurtRank : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Declared as a long, so ids beyond the int range still encode; for example, 2^40 takes six
    /// varint bytes after the key byte 8.
    /// </summary>
    private long _allianceId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"allianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long allianceId
    {
      get { return _allianceId; }
      set { _allianceId = value; }
    }

    /// <summary>
    /// The key for field 2 as a varint is (2 &lt;&lt; 3) | 0 = 16.
    /// </summary>
    private int _battleId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"battleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int battleId
    {
      get { return _battleId; }
      set { _battleId = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
