/*
 * Combines an alliance id, a boss id, a part id and a nested PBPoint message as protobuf tags 1 to
 * 4. The scalar fields drop out of the encoding at 0, and the point is sent only when the
 * reference is non-null.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SAllianceBossSummon")]
  public partial class C2SAllianceBossSummon : global::ProtoBuf.IExtensible
  {
    private long _allianceId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"allianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long allianceId
    {
      get { return _allianceId; }
      set { _allianceId = value; }
    }

    private int _bossId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"bossId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int bossId
    {
      get { return _bossId; }
      set { _bossId = value; }
    }

    /// <summary>
    /// partId at tag 3 follows the same zero-omission rule as bossId.
    /// </summary>
    private int _partId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"partId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int partId
    {
      get { return _partId; }
      set { _partId = value; }
    }

    /// <summary>
    /// Null by default. When set, protobuf-net writes it as a length-prefixed embedded message with
    /// key (4 &lt;&lt; 3) | 2 = 34. When tag 4 is absent on read, the property stays null, so
    /// callers must check it before dereferencing.
    /// </summary>
    private PBPoint _point = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPoint point
    {
      get { return _point; }
      set { _point = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
