/*
 * Describes a march order as a protobuf-net contract with sixteen tagged fields: scalar ids and
 * values, a target point, and four lists of ships, troops, resources and skill uses. Each scalar
 * is written as a varint and left out when it holds its type's default, as its DefaultValue
 * attribute declares. The lists are read-only and filled in place, both by callers and by the
 * deserializer. Unknown tags go to the extension object, so a message that is read and written
 * back keeps them.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SMarch")]
  public partial class C2SMarch : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Tag numbers, not property names, identify fields on the wire, so renumbering any ProtoMember
    /// here breaks decoding by the peer.
    /// </summary>
    private int _marchType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"marchType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int marchType
    {
      get { return _marchType; }
      set { _marchType = value; }
    }

    /// <summary>
    /// Null until assigned. A null target is skipped when writing, and a received message without
    /// tag 2 leaves it null, so readers must check it before use.
    /// </summary>
    private PBPoint _target = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPoint target
    {
      get { return _target; }
      set { _target = value; }
    }

    /// <summary>
    /// Longs use the same varint form as the ints. A value of 0 is not written and reads back as 0,
    /// so 0 cannot be told apart from an absent id.
    /// </summary>
    private long _targetRoleId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"targetRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long targetRoleId
    {
      get { return _targetRoleId; }
      set { _targetRoleId = value; }
    }

    private long _targetUserId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"targetUserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long targetUserId
    {
      get { return _targetUserId; }
      set { _targetUserId = value; }
    }

    private int _formationId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"formationId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int formationId
    {
      get { return _formationId; }
      set { _formationId = value; }
    }

    private int _pirateId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"pirateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int pirateId
    {
      get { return _pirateId; }
      set { _pirateId = value; }
    }

    private int _meteorite;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"meteorite", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int meteorite
    {
      get { return _meteorite; }
      set { _meteorite = value; }
    }

    /// <summary>
    /// An int rather than a bool, so any nonzero value is written under tag 8 and read back
    /// unchanged.
    /// </summary>
    private int _useCVEquipSkill;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"useCVEquipSkill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int useCVEquipSkill
    {
      get { return _useCVEquipSkill; }
      set { _useCVEquipSkill = value; }
    }

    private int _useMoppingUpItemId;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"useMoppingUpItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int useMoppingUpItemId
    {
      get { return _useMoppingUpItemId; }
      set { _useMoppingUpItemId = value; }
    }

    /// <summary>
    /// A read-only list with no setter, so callers add PBArg3 entries to the existing instance.
    /// Deserialization appends to it, so decoding into an object that already holds entries adds to
    /// them rather than replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBArg3> _ship = new global::System.Collections.Generic.List<PBArg3>();
    [global::ProtoBuf.ProtoMember(10, Name=@"ship", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBArg3> ship
    {
      get { return _ship; }
    }

    /// <summary>
    /// Repeated tag 11: each PBIntKeyValue is written as its own length-prefixed entry in list
    /// order, and an empty list puts nothing on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBIntKeyValue> _troop = new global::System.Collections.Generic.List<PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(11, Name=@"troop", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntKeyValue> troop
    {
      get { return _troop; }
    }

    private int _rallyTime;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"rallyTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rallyTime
    {
      get { return _rallyTime; }
      set { _rallyTime = value; }
    }

    private int _rallyId;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"rallyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rallyId
    {
      get { return _rallyId; }
      set { _rallyId = value; }
    }

    /// <summary>
    /// Follows the same append-only rule as ship; an empty list and a list never touched encode
    /// identically.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBNeedResource> _res = new global::System.Collections.Generic.List<PBNeedResource>();
    [global::ProtoBuf.ProtoMember(14, Name=@"res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBNeedResource> res
    {
      get { return _res; }
    }

    private int _heroLevel;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"heroLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int heroLevel
    {
      get { return _heroLevel; }
      set { _heroLevel = value; }
    }

    /// <summary>
    /// Holds whole C2SCVEquipAirCraftUseSkill messages, each written as an embedded message under
    /// tag 16 in list order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<C2SCVEquipAirCraftUseSkill> _useSkills = new global::System.Collections.Generic.List<C2SCVEquipAirCraftUseSkill>();
    [global::ProtoBuf.ProtoMember(16, Name=@"useSkills", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<C2SCVEquipAirCraftUseSkill> useSkills
    {
      get { return _useSkills; }
    }

    /// <summary>
    /// Starts null. Extensible.GetExtensionObject fills it through the ref parameter only when
    /// createIfMissing is true, giving fields with undeclared tags a place to be kept and
    /// rewritten.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
