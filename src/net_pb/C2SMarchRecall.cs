/*
 * Asks to recall a march by marchId and gives the current position twice: as int grid coordinates
 * curX and curY, and as float pixel coordinates pixelX and pixelY. All five fields are optional
 * and are omitted when zero.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SMarchRecall")]
  public partial class C2SMarchRecall : global::ProtoBuf.IExtensible
  {
    private int _marchId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"marchId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int marchId
    {
      get { return _marchId; }
      set { _marchId = value; }
    }

    /// <summary>
    /// Zero is the default and is skipped when writing, so a recall from coordinate 0 reads back
    /// the same as one that sent no coordinate.
    /// </summary>
    private int _curX;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"curX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int curX
    {
      get { return _curX; }
      set { _curX = value; }
    }

    private int _curY;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"curY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int curY
    {
      get { return _curY; }
      set { _curY = value; }
    }

    /// <summary>
    /// FixedSize writes the float as four raw bytes under tag 4, so it always costs the same space,
    /// but 0.0f still matches the default and is not written.
    /// </summary>
    private float _pixelX;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"pixelX", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float pixelX
    {
      get { return _pixelX; }
      set { _pixelX = value; }
    }

    private float _pixelY;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"pixelY", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float pixelY
    {
      get { return _pixelY; }
      set { _pixelY = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
