/*
 * Describes a watched target: int intent, int target and an optional PBPoint. Instances travel
 * nested as S2CWatchHint.target.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CWatchTarget")]
  public partial class S2CWatchTarget : global::ProtoBuf.IExtensible
  {
    private int _intent;
    /// <summary>
    /// intent and target are plain int32 varints. A zero in either is omitted and decodes the same
    /// as an absent field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"intent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int intent
    {
      get { return _intent; }
      set { _intent = value; }
    }

    private int _target;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int target
    {
      get { return _target; }
      set { _target = value; }
    }

    private PBPoint _point = null;
    /// <summary>
    /// point is null when tag 3 is absent, so any use of the position needs a null check first.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
