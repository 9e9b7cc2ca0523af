/*
 * Describes a march: two float times, an owner string, a PBPoint position and a list of
 * PBIntKeyValue pairs. Instances travel nested as S2CWatchHint.march.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CWatchMarch")]
  public partial class S2CWatchMarch : global::ProtoBuf.IExtensible
  {
    private float _currTime;
    /// <summary>
    /// A float is always a four-byte fixed field in protobuf, so FixedSize only names that wire
    /// form. 0.0 is the default and is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"currTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float currTime
    {
      get { return _currTime; }
      set { _currTime = value; }
    }

    private string _owner = "";
    /// <summary>
    /// owner starts as an empty string rather than null. An empty owner is not written, so an
    /// absent field reads back as empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"owner", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string owner
    {
      get { return _owner; }
      set { _owner = value; }
    }

    private PBPoint _point = null;
    /// <summary>
    /// point stays null when tag 3 is missing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPoint point
    {
      get { return _point; }
      set { _point = value; }
    }

    private readonly global::System.Collections.Generic.List<PBIntKeyValue> _rss = new global::System.Collections.Generic.List<PBIntKeyValue>();
    /// <summary>
    /// Repeated key-value pairs under tag 4. Duplicate keys are kept as separate entries, since a
    /// list does no lookup or merging.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"rss", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntKeyValue> rss
    {
      get { return _rss; }
    }

    private float _targetTime;
    /// <summary>
    /// targetTime is stored on its own. Nothing here requires it to be later than currTime.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"targetTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float targetTime
    {
      get { return _targetTime; }
      set { _targetTime = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
