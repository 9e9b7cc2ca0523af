/*
 * Holds int type, level and num, two PBPoint values origin and targe, and the times endTime as a
 * long and startTime as an int. Both points are null by default and dropped from the wire when
 * null; the numeric fields are varints left off at zero.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CPirate")]
  public partial class S2CPirate : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Raw int; this class gives its values no meaning.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// Null unless tag 2 arrives, independent of targe at tag 7; either one may be missing.
    /// </summary>
    private PBPoint _origin = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"origin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPoint origin
    {
      get { return _origin; }
      set { _origin = value; }
    }

    private int _level;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }

    private int _num;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }

    /// <summary>
    /// 64-bit varint at tag 5; 0 is both the default and the value read when absent.
    /// </summary>
    private long _endTime;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }

    /// <summary>
    /// A 32-bit int, unlike endTime's long; int32 and int64 share the varint wire form, so tag 6
    /// bytes decode the same either way as long as the value fits.
    /// </summary>
    private int _startTime;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"startTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int startTime
    {
      get { return _startTime; }
      set { _startTime = value; }
    }

    /// <summary>
    /// Length-delimited nested point, so its key byte is 0x3A; null when not sent.
    /// </summary>
    private PBPoint _targe = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"targe", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPoint targe
    {
      get { return _targe; }
      set { _targe = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
