/*
 * Summarises one entry identified by infoId under tags 1 to 6. It carries the level, current and
 * max HP, a colour quality, and a list of PBIntPlaneInfo entries for battlePlane.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CAirCraftCarrierMini")]
  public partial class S2CAirCraftCarrierMini : global::ProtoBuf.IExtensible
  {
    private int _infoId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"infoId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int infoId
    {
      get { return _infoId; }
      set { _infoId = value; }
    }

    private int _level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }

    /// <summary>
    /// currentHp (tag 3) and maxHp (tag 5) are separate ints, and neither is clamped against the
    /// other. A reader computing a ratio such as 250 / 1000 = 25% must handle a maxHp of 0, which
    /// is also what an absent field gives.
    /// </summary>
    private int _currentHp;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"currentHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int currentHp
    {
      get { return _currentHp; }
      set { _currentHp = value; }
    }

    /// <summary>
    /// colorQuality sits at tag 4, between the two HP fields. The tag numbers, not the order of
    /// declaration, fix the wire layout.
    /// </summary>
    private int _colorQuality;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"colorQuality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int colorQuality
    {
      get { return _colorQuality; }
      set { _colorQuality = value; }
    }

    private int _maxHp;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"maxHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int maxHp
    {
      get { return _maxHp; }
      set { _maxHp = value; }
    }

    /// <summary>
    /// battlePlane is repeated under tag 6 and starts empty. An empty list writes no bytes, and
    /// each received PBIntPlaneInfo is appended to it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBIntPlaneInfo> _battlePlane = new global::System.Collections.Generic.List<PBIntPlaneInfo>();
    [global::ProtoBuf.ProtoMember(6, Name=@"battlePlane", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntPlaneInfo> battlePlane
    {
      get { return _battlePlane; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
