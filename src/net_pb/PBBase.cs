/*
 * Declares protobuf-net message contracts for plane, equipment, gem, bag, reward, resource and
 * alliance data in the protobuf wire format. Each class maps its properties to numbered fields
 * through ProtoMember attributes. Messages nest inside one another: PBIntPlaneInfo and
 * PBHavePlaneInfo hold a PBPlaneInfo, PBEquipInfo holds a list of PBGemHole, PBAllBagses holds a
 * list of PBAllBags, and PBAlliance holds a list of PBAllianceMember. Optional scalars pair a
 * field initializer with a matching DefaultValue, so values equal to it are left off the wire and
 * absent fields read back as it. Every class implements IExtensible and keeps fields it does not
 * declare in a private extension object.
 */
namespace net_pb {

  /// <summary>
  /// Field 1 is required and field 2 is optional. An instance with gridId 0 and no info still
  /// produces bytes, because protobuf-net writes required members even when they hold their
  /// default.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PBIntPlaneInfo")]
  public class PBIntPlaneInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// There is no initializer, so a new instance starts at 0. Because the member is marked
    /// IsRequired, that 0 is still encoded rather than skipped.
    /// </summary>
    private int _gridId;
    /// <summary>
    /// TwosComplement selects plain varint encoding. For example, 300 becomes the two bytes 0xAC
    /// 0x02. A negative int is sign-extended to 64 bits and always takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="gridId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gridId
    {
      get { return _gridId; }
      set { _gridId = value; }
    }
    /// <summary>
    /// A null info is not written. A reader that finds no field 2 keeps the null from this
    /// initializer, so code using info must check it first.
    /// </summary>
    private PBPlaneInfo _info = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPlaneInfo info
    {
      get { return _info; }
      set { _info = value; }
    }
    /// <summary>
    /// Stores wire fields whose tag numbers this class does not declare, so a message that is
    /// decoded and then re-encoded still carries them. With createIfMissing false the call returns
    /// the current store, which stays null until an unknown field is seen.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// plane_id is the only required member here. level, exp and produce_id are optional and are
  /// dropped from the output while they equal 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PBPlaneInfo")]
  public class PBPlaneInfo : global::ProtoBuf.IExtensible
  {
    private int _plane_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="plane_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int plane_id
    {
      get { return _plane_id; }
      set { _plane_id = value; }
    }
    /// <summary>
    /// The initializer and the DefaultValue attribute must agree. protobuf-net skips writing a
    /// value equal to DefaultValue, and on decode it leaves an absent field at whatever the
    /// initializer set. If the initializer were 5 while DefaultValue stayed 0, a level of 0 would
    /// not be written and would read back as 5.
    /// </summary>
    private int _level = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _exp = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    /// <summary>
    /// Like level and exp, a produce_id of 0 cannot be told apart from a missing field after
    /// decoding.
    /// </summary>
    private int _produce_id = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="produce_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int produce_id
    {
      get { return _produce_id; }
      set { _produce_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Every field here is optional, unlike in PBIntPlaneInfo. An instance with opt 0 and a null info
  /// encodes to an empty message body.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PBHavePlaneInfo")]
  public class PBHavePlaneInfo : global::ProtoBuf.IExtensible
  {
    private int _opt = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="opt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int opt
    {
      get { return _opt; }
      set { _opt = value; }
    }
    /// <summary>
    /// info is written as a length-prefixed nested message under field 2. It uses the same
    /// PBPlaneInfo type as PBIntPlaneInfo.info, so any change to PBPlaneInfo affects both messages.
    /// </summary>
    private PBPlaneInfo _info = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPlaneInfo info
    {
      get { return _info; }
      set { _info = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// equip_id, quality and level are all required, so each is written even when it is 0. Gem holes
  /// follow as repeated field 4.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PBEquipInfo")]
  public class PBEquipInfo : global::ProtoBuf.IExtensible
  {
    private int _equip_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="equip_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int equip_id
    {
      get { return _equip_id; }
      set { _equip_id = value; }
    }
    private int _quality;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int quality
    {
      get { return _quality; }
      set { _quality = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// The list is readonly and has no setter. protobuf-net therefore fills it by adding each
    /// decoded field-4 entry in wire order. Merging into an instance that already holds gems
    /// appends to them rather than replacing them. An empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBGemHole> _gem = new global::System.Collections.Generic.List<PBGemHole>();
    [global::ProtoBuf.ProtoMember(4, Name="gem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBGemHole> gem
    {
      get { return _gem; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Both members are required, so a hole with gem_id 0 is still encoded explicitly as two varint
  /// fields.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PBGemHole")]
  public class PBGemHole : global::ProtoBuf.IExtensible
  {
    private int _hole_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="hole_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hole_id
    {
      get { return _hole_id; }
      set { _hole_id = value; }
    }
    private int _gem_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="gem_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gem_id
    {
      get { return _gem_id; }
      set { _gem_id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// type is a required scalar that comes before the repeated items in field 2. PBAllBagses gathers
  /// several of these, one for each entry in its bags list.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PBAllBags")]
  public class PBAllBags : global::ProtoBuf.IExtensible
  {
    private int _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// The property cannot be reassigned, so callers change contents through the list itself.
    /// Decoding adds one PBItem for each field-2 entry, in wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBItem> _items = new global::System.Collections.Generic.List<PBItem>();
    [global::ProtoBuf.ProtoMember(2, Name="items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBItem> items
    {
      get { return _items; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PBAllBagses")]
  public class PBAllBagses : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Each element is written as its own length-prefixed field-1 entry. The order of the list is
    /// kept on the wire and after decoding, and an empty list produces an empty message.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBAllBags> _bags = new global::System.Collections.Generic.List<PBAllBags>();
    [global::ProtoBuf.ProtoMember(1, Name="bags", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBAllBags> bags
    {
      get { return _bags; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// type and arg1 are required and arg2 is optional. arg1 is a long, so a value such as 3000000000
  /// fits there but would not fit in the int arg2.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PBReward")]
  public class PBReward : global::ProtoBuf.IExtensible
  {
    private int _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// A long with TwosComplement uses the same varint scheme as the int fields. The encoded width
    /// depends only on magnitude: any value from 0 to 127 takes one byte.
    /// </summary>
    private long _arg1;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="arg1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long arg1
    {
      get { return _arg1; }
      set { _arg1 = value; }
    }
    private int _arg2 = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="arg2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int arg2
    {
      get { return _arg2; }
      set { _arg2 = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Both members are required, so a zero resource_id or value is sent explicitly rather than
  /// dropped.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PBNeedResource")]
  public class PBNeedResource : global::ProtoBuf.IExtensible
  {
    private int _resource_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="resource_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int resource_id
    {
      get { return _resource_id; }
      set { _resource_id = value; }
    }
    /// <summary>
    /// Inside this property's setter, the right-hand value is the C# setter parameter and the
    /// left-hand _value is the backing field. Renaming the backing field to match the property
    /// would turn the assignment into a self-assignment of the parameter.
    /// </summary>
    private long _value;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long value
    {
      get { return _value; }
      set { _value = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// id, name and tag are required and fields 4 through 34 are optional. The optional fields
  /// include five repeated message lists and two single nested messages, PBChatRecord and PBPoint.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PBAlliance")]
  public class PBAlliance : global::ProtoBuf.IExtensible
  {
    private long _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// name and tag have no initializer, so a new instance holds null for both. The optional
    /// strings below start out non-null instead.
    /// </summary>
    private string _name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private string _tag;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string tag
    {
      get { return _tag; }
      set { _tag = value; }
    }
    /// <summary>
    /// Optional strings start with the same value given to DefaultValue. A symbol equal to it is
    /// not written, and a missing symbol decodes back to that value rather than to null.
    /// </summary>
    private string _symbol = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="symbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string symbol
    {
      get { return _symbol; }
      set { _symbol = value; }
    }
    private string _language = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="language", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string language
    {
      get { return _language; }
      set { _language = value; }
    }
    private string _introduction = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="introduction", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string introduction
    {
      get { return _introduction; }
      set { _introduction = value; }
    }
    private int _recruit_state = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="recruit_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int recruit_state
    {
      get { return _recruit_state; }
      set { _recruit_state = value; }
    }
    private int _gift_level = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="gift_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gift_level
    {
      get { return _gift_level; }
      set { _gift_level = value; }
    }
    /// <summary>
    /// gift_exp is a long while gift_level is an int, so the two can span different ranges. Both
    /// are omitted while they are 0.
    /// </summary>
    private long _gift_exp = default(long);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="gift_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long gift_exp
    {
      get { return _gift_exp; }
      set { _gift_exp = value; }
    }
    private long _role_id = default(long);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name="role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }
    private string _role_name = "";
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name="role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string role_name
    {
      get { return _role_name; }
      set { _role_name = value; }
    }
    private int _create_time = default(int);
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name="create_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int create_time
    {
      get { return _create_time; }
      set { _create_time = value; }
    }
    private int _country_id = default(int);
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name="country_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int country_id
    {
      get { return _country_id; }
      set { _country_id = value; }
    }
    /// <summary>
    /// Members are written as repeated field 14. members_num at field 15 is a separate integer that
    /// this class does not derive from members.Count, so the two values travel independently.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBAllianceMember> _members = new global::System.Collections.Generic.List<PBAllianceMember>();
    [global::ProtoBuf.ProtoMember(14, Name="members", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBAllianceMember> members
    {
      get { return _members; }
    }
  
    private int _members_num = default(int);
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name="members_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int members_num
    {
      get { return _members_num; }
      set { _members_num = value; }
    }
    private int _comment_count = default(int);
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name="comment_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int comment_count
    {
      get { return _comment_count; }
      set { _comment_count = value; }
    }
    private int _total_comment_count = default(int);
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name="total_comment_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int total_comment_count
    {
      get { return _total_comment_count; }
      set { _total_comment_count = value; }
    }
    /// <summary>
    /// A bool with DataFormat.Default is encoded as a varint of 0 or 1. With DefaultValue(false),
    /// only true ever reaches the wire.
    /// </summary>
    private bool _can_post_comment = false;
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name="can_post_comment", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool can_post_comment
    {
      get { return _can_post_comment; }
      set { _can_post_comment = value; }
    }
    private int _rally_count = default(int);
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name="rally_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rally_count
    {
      get { return _rally_count; }
      set { _rally_count = value; }
    }
    private int _apply_list_count = default(int);
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name="apply_list_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int apply_list_count
    {
      get { return _apply_list_count; }
      set { _apply_list_count = value; }
    }
    /// <summary>
    /// chat_record is a single nested message. While it is null it is omitted, and readers that
    /// decode a message without field 21 see null.
    /// </summary>
    private PBChatRecord _chat_record = null;
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name="chat_record", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBChatRecord chat_record
    {
      get { return _chat_record; }
      set { _chat_record = value; }
    }
    /// <summary>
    /// helps, gifts, stores and cvp_attrs below follow the same readonly-list pattern as members.
    /// Decoding appends each entry in wire order, and an empty list writes no field at all.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBAllianceHelpInfo> _helps = new global::System.Collections.Generic.List<PBAllianceHelpInfo>();
    [global::ProtoBuf.ProtoMember(22, Name="helps", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBAllianceHelpInfo> helps
    {
      get { return _helps; }
    }
  
    private int _invite_list_count = default(int);
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name="invite_list_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int invite_list_count
    {
      get { return _invite_list_count; }
      set { _invite_list_count = value; }
    }
    private int _color = default(int);
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name="color", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int color
    {
      get { return _color; }
      set { _color = value; }
    }
    private readonly global::System.Collections.Generic.List<PBAllianceGift> _gifts = new global::System.Collections.Generic.List<PBAllianceGift>();
    [global::ProtoBuf.ProtoMember(25, Name="gifts", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBAllianceGift> gifts
    {
      get { return _gifts; }
    }
  
    /// <summary>
    /// power is a long here and in PBAllianceMember, so totals above int range such as 3000000000
    /// still fit.
    /// </summary>
    private long _power = default(long);
    [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name="power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long power
    {
      get { return _power; }
      set { _power = value; }
    }
    private int _kills = default(int);
    [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name="kills", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int kills
    {
      get { return _kills; }
      set { _kills = value; }
    }
    /// <summary>
    /// A nested PBPoint that is omitted while null. An alliance sent without it decodes with
    /// towerPoint null, so code reading it must check for null.
    /// </summary>
    private PBPoint _towerPoint = null;
    [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name="towerPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPoint towerPoint
    {
      get { return _towerPoint; }
      set { _towerPoint = value; }
    }
    private readonly global::System.Collections.Generic.List<PBTowerStore> _stores = new global::System.Collections.Generic.List<PBTowerStore>();
    [global::ProtoBuf.ProtoMember(29, Name="stores", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBTowerStore> stores
    {
      get { return _stores; }
    }
  
    /// <summary>
    /// Each key-value pair is its own length-prefixed field-30 entry. The list keeps the pairs in
    /// order and does not merge duplicate keys.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBIntKeyValue> _cvp_attrs = new global::System.Collections.Generic.List<PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(30, Name="cvp_attrs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntKeyValue> cvp_attrs
    {
      get { return _cvp_attrs; }
    }
  
    private string _recommend_lang = "";
    [global::ProtoBuf.ProtoMember(31, IsRequired = false, Name="recommend_lang", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string recommend_lang
    {
      get { return _recommend_lang; }
      set { _recommend_lang = value; }
    }
    private int _activePoint = default(int);
    [global::ProtoBuf.ProtoMember(32, IsRequired = false, Name="activePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int activePoint
    {
      get { return _activePoint; }
      set { _activePoint = value; }
    }
    private int _activeScore = default(int);
    [global::ProtoBuf.ProtoMember(33, IsRequired = false, Name="activeScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int activeScore
    {
      get { return _activeScore; }
      set { _activeScore = value; }
    }
    /// <summary>
    /// Field numbers above 15 take a two-byte tag. For example, 34 shifted left three bits, plus
    /// the wire type, gives 272, which needs two varint bytes. Fields 1 to 15 fit their tag in one
    /// byte.
    /// </summary>
    private int _rank = default(int);
    [global::ProtoBuf.ProtoMember(34, IsRequired = false, Name="rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    /// <summary>
    /// Shared shape with the other contracts in this file: unknown fields decoded into a PBAlliance
    /// are kept here and written back out when the message is re-encoded.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// role_id, role_name and alliance_id are required and the other fifteen fields are optional. The
  /// same layout is used for each entry of PBAlliance.members.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PBAllianceMember")]
  public class PBAllianceMember : global::ProtoBuf.IExtensible
  {
    private long _role_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }
    private string _role_name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string role_name
    {
      get { return _role_name; }
      set { _role_name = value; }
    }
    /// <summary>
    /// Each member carries its own alliance_id even when it is listed inside a PBAlliance. The
    /// value is therefore repeated on the wire once for every member.
    /// </summary>
    private long _alliance_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="alliance_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long alliance_id
    {
      get { return _alliance_id; }
      set { _alliance_id = value; }
    }
    private int _rank = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    private long _power = default(long);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long power
    {
      get { return _power; }
      set { _power = value; }
    }
    private int _apply_time = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="apply_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int apply_time
    {
      get { return _apply_time; }
      set { _apply_time = value; }
    }
    private int _join_time = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="join_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int join_time
    {
      get { return _join_time; }
      set { _join_time = value; }
    }
    /// <summary>
    /// user_id is a separate optional long from the required role_id. It is omitted while it is 0,
    /// so a decoded member may have a role_id but a user_id of 0.
    /// </summary>
    private long _user_id = default(long);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long user_id
    {
      get { return _user_id; }
      set { _user_id = value; }
    }
    private string _role_avatar = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="role_avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string role_avatar
    {
      get { return _role_avatar; }
      set { _role_avatar = value; }
    }
    private int _kills = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name="kills", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int kills
    {
      get { return _kills; }
      set { _kills = value; }
    }
    private int _logout_time = default(int);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name="logout_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int logout_time
    {
      get { return _logout_time; }
      set { _logout_time = value; }
    }
    /// <summary>
    /// The position is a nested PBPoint that stays null and unwritten unless it is set.
    /// </summary>
    private PBPoint _point = null;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name="point", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPoint point
    {
      get { return _point; }
      set { _point = value; }
    }
    private int _last_up_time = default(int);
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name="last_up_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int last_up_time
    {
      get { return _last_up_time; }
      set { _last_up_time = value; }
    }
    private int _last_down_time = default(int);
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name="last_down_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int last_down_time
    {
      get { return _last_down_time; }
      set { _last_down_time = value; }
    }
    /// <summary>
    /// lastDonate is a single nested message that is omitted while null. Decoding a member without
    /// field 15 leaves it null.
    /// </summary>
    private PBAllianceScienceDonate _lastDonate = null;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name="lastDonate", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBAllianceScienceDonate lastDonate
    {
      get { return _lastDonate; }
      set { _lastDonate = value; }
    }
    private int _zone = default(int);
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name="zone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int zone
    {
      get { return _zone; }
      set { _zone = value; }
    }
    private string _avatarCustom = "";
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name="avatarCustom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string avatarCustom
    {
      get { return _avatarCustom; }
      set { _avatarCustom = value; }
    }
    /// <summary>
    /// isVote is an int rather than a bool, so it can carry any integer. With DefaultValue 0, only
    /// nonzero values are written.
    /// </summary>
    private int _isVote = default(int);
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name="isVote", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int isVote
    {
      get { return _isVote; }
      set { _isVote = value; }
    }
    /// <summary>
    /// Holds fields from the wire that this class does not declare, so they are carried through
    /// when a member is decoded and re-encoded.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
