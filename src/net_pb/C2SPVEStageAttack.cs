/*
 * Starts an attack on a PVE stage, naming the role, chapter and order and carrying the chosen
 * formation, aircraft, ships, troops, planes, cvEquips and equipment-skill positions. Scalars
 * under tags 1 to 6 are optional varints, dropped when zero. Tags 7 to 11 are read-only lists that
 * callers fill before sending and that deserialization appends to. The extension object keeps any
 * tags this class does not declare.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SPVEStageAttack")]
  public partial class C2SPVEStageAttack : global::ProtoBuf.IExtensible
  {
    private long _roleId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }

    private int _chapterId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"chapterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int chapterId
    {
      get { return _chapterId; }
      set { _chapterId = value; }
    }

    private int _orderId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"orderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int orderId
    {
      get { return _orderId; }
      set { _orderId = value; }
    }

    /// <summary>
    /// Any nonzero value is written under tag 4 and read back unchanged; 0 is left out and reads
    /// back as 0.
    /// </summary>
    private int _skipAnimation;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"skipAnimation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int skipAnimation
    {
      get { return _skipAnimation; }
      set { _skipAnimation = value; }
    }

    private int _formationId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"formationId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int formationId
    {
      get { return _formationId; }
      set { _formationId = value; }
    }

    private int _airCraftId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"airCraftId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int airCraftId
    {
      get { return _airCraftId; }
      set { _airCraftId = value; }
    }

    /// <summary>
    /// ships and planes share the PBArg3 element type but sit under tags 7 and 9, so each entry
    /// stays in the list it was added to and the two are never mixed on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBArg3> _ships = new global::System.Collections.Generic.List<PBArg3>();
    [global::ProtoBuf.ProtoMember(7, Name=@"ships", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBArg3> ships
    {
      get { return _ships; }
    }

    /// <summary>
    /// Each entry is one PBIntKeyValue written as a separate tag-8 record. Duplicate keys are kept
    /// as given, since a List does no key checking.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBIntKeyValue> _troop = new global::System.Collections.Generic.List<PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(8, Name=@"troop", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntKeyValue> troop
    {
      get { return _troop; }
    }

    private readonly global::System.Collections.Generic.List<PBArg3> _planes = new global::System.Collections.Generic.List<PBArg3>();
    [global::ProtoBuf.ProtoMember(9, Name=@"planes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBArg3> planes
    {
      get { return _planes; }
    }

    private readonly global::System.Collections.Generic.List<PBIntKeyValue> _cvEquips = new global::System.Collections.Generic.List<PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(10, Name=@"cvEquips", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntKeyValue> cvEquips
    {
      get { return _cvEquips; }
    }

    /// <summary>
    /// A repeated int without IsPacked, so each position is written as its own tag-11 varint. For
    /// example, the list [2, 5] becomes two tag-11 fields holding 2 and 5, and reading appends both
    /// in that order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _useEquipSkillPos = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(11, Name=@"useEquipSkillPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> useEquipSkillPos
    {
      get { return _useEquipSkillPos; }
    }

    /// <summary>
    /// Starts null and is filled through the ref parameter only when GetExtensionObject is called
    /// with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
