/*
 * Reports a defended point's state: current and maximum defend values, a PBPoint, an occupy state,
 * two int times and an added defend amount. Every scalar is an optional int32 varint left off when
 * zero, so any zero read back may equally mean the field was not sent.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CWonderDefendInfo")]
  public partial class S2CWonderDefendInfo : global::ProtoBuf.IExtensible
  {
    private int _defendValue;
    /// <summary>
    /// Nothing here keeps defendValue at or below maxDefendValue. For example, 120 and 100 decode
    /// as 120 and 100.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"defendValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int defendValue
    {
      get { return _defendValue; }
      set { _defendValue = value; }
    }

    private PBPoint _point = null;
    /// <summary>
    /// point is a sub-message under tag 2 and stays null when that tag is absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPoint point
    {
      get { return _point; }
      set { _point = value; }
    }

    private int _maxDefendValue;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"maxDefendValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int maxDefendValue
    {
      get { return _maxDefendValue; }
      set { _maxDefendValue = value; }
    }

    private int _occupyState;
    /// <summary>
    /// occupyState is a raw int with no range check here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"occupyState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int occupyState
    {
      get { return _occupyState; }
      set { _occupyState = value; }
    }

    private int _curTime;
    /// <summary>
    /// curTime and targetTime are 32-bit, unlike the long timers in S2CWonderWar, so times sent
    /// here must fit the int range.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"curTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int curTime
    {
      get { return _curTime; }
      set { _curTime = value; }
    }

    private int _targetTime;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"targetTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetTime
    {
      get { return _targetTime; }
      set { _targetTime = value; }
    }

    private int _addDefend;
    /// <summary>
    /// addDefend is stored separately. This class never adds it into defendValue.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"addDefend", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int addDefend
    {
      get { return _addDefend; }
      set { _addDefend = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
