/*
 * Declares five protobuf-net contracts for achievement data. S2CAchieves is the container, holding
 * repeated S2CAchieve, S2CAchieveSeries and S2CAchieveTitle entries plus a single allIntegral int,
 * while S2CGetAchieveReward is a standalone flat record of ints. None of the classes has logic:
 * protobuf-net reads and writes them through their ProtoMember tags, so the tag numbers, not the
 * property names or their order in the class, fix the wire layout. Scalars equal to 0 are left off
 * the wire, lists are filled in place on read, and each class keeps its own extension object so
 * fields with unknown tags survive a read-write round trip.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CAchieves")]
  public partial class S2CAchieves : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Starts at 0 and stays 0 when the incoming message lacks tag 3, so a reader cannot tell "sent
    /// as zero" from "not sent".
    /// </summary>
    private int _allIntegral = default(int);
    /// <summary>
    /// The readonly list fields are created with the object and never replaced, so the list
    /// properties are never null and callers can iterate them without a null check, even on a
    /// freshly constructed or empty message.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CAchieve> _achieves = new global::System.Collections.Generic.List<S2CAchieve>();
    private readonly global::System.Collections.Generic.List<S2CAchieveSeries> _achieveSeries = new global::System.Collections.Generic.List<S2CAchieveSeries>();
    /// <summary>
    /// Repeated message field: each S2CAchieve is written as its own length-delimited entry under
    /// key byte 0x0A ((1 &lt;&lt; 3) | 2). An empty list writes nothing, and three entries write
    /// three separate 0x0A records.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"achieves", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CAchieve> achieves
    {
      // There is no setter, so protobuf-net fills this list by adding to it. Deserializing into an
      // instance that already holds entries appends to them rather than replacing them, so reuse
      // an instance only after clearing the lists.
      get { return _achieves; }
    }
  
    [global::ProtoBuf.ProtoMember(2, Name=@"achieveSeries", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CAchieveSeries> achieveSeries
    {
      get { return _achieveSeries; }
    }
  
    /// <summary>
    /// With IsRequired false and DefaultValue 0, protobuf-net skips this member when it equals 0.
    /// TwosComplement writes it as a plain varint, for example 300 becomes bytes AC 02 after the
    /// key 0x18, while a negative value such as -1 takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"allIntegral", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int allIntegral
    {
      get { return _allIntegral; }
      set { _allIntegral = value; }
    }
  /// <summary>
  /// Declared after allIntegral but tagged 4. protobuf-net orders fields by tag, so moving this
  /// declaration changes nothing on the wire, while changing the number 4 would break compatibility
  /// with existing peers.
  /// </summary>
  private readonly global::System.Collections.Generic.List<S2CAchieveTitle> _achieveTitles = new global::System.Collections.Generic.List<S2CAchieveTitle>();
    [global::ProtoBuf.ProtoMember(4, Name=@"achieveTitles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CAchieveTitle> achieveTitles
    {
      get { return _achieveTitles; }
    }
  
    /// <summary>
    /// Created lazily and holds any fields whose tags this contract does not declare, so they can
    /// be written back out unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, so the method is reachable only through an IExtensible
    /// reference. With createIfMissing false it can return null when no unknown fields were read,
    /// and with true it allocates the store on first use.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CAchieve")]
  public partial class S2CAchieve : global::ProtoBuf.IExtensible
  {
    private int _achieveId = default(int);
    /// <summary>
    /// Tag 1 varint, key byte 0x08. An achieveId of 0 is omitted on write and reads back as 0, so 0
    /// cannot be told apart from a missing id.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"achieveId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int achieveId
    {
      get { return _achieveId; }
      set { _achieveId = value; }
    }
    private int _score = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int score
    {
      get { return _score; }
      set { _score = value; }
    }
    private int _isFinish = default(int);
    /// <summary>
    /// Carried as an int rather than a bool, so any integer value round-trips unchanged. Code
    /// reading it should compare against the exact values the peer sends instead of assuming only 0
    /// and 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"isFinish", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int isFinish
    {
      get { return _isFinish; }
      set { _isFinish = value; }
    }
    private int _rewardState = default(int);
    /// <summary>
    /// Same int encoding as isFinish. The value 0 is both the default and "absent", so a state sent
    /// as 0 and a state never sent look identical after deserialization.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"rewardState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rewardState
    {
      get { return _rewardState; }
      set { _rewardState = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CAchieveSeries")]
  public partial class S2CAchieveSeries : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Tags 1 to 3 in S2CAchieveSeries are numbered independently of S2CAchieve's tags. Each
    /// contract has its own tag space, so tag 1 here and tag 1 in S2CAchieve do not collide.
    /// </summary>
    private int _achieveSeriesId = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"achieveSeriesId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int achieveSeriesId
    {
      get { return _achieveSeriesId; }
      set { _achieveSeriesId = value; }
    }
    private int _seriesIntegral = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"seriesIntegral", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int seriesIntegral
    {
      get { return _seriesIntegral; }
      set { _seriesIntegral = value; }
    }
    private int _isFinishSeries = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"isFinishSeries", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int isFinishSeries
    {
      get { return _isFinishSeries; }
      set { _isFinishSeries = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CAchieveTitle")]
  public partial class S2CAchieveTitle : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// S2CAchieveTitle carries three ints under tags 1 to 3. All three default to 0 and are omitted
    /// when 0, so an entry whose fields are all 0 serializes to zero bytes yet still appears as one
    /// list element in achieveTitles.
    /// </summary>
    private int _titleSeriesId = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"titleSeriesId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int titleSeriesId
    {
      get { return _titleSeriesId; }
      set { _titleSeriesId = value; }
    }
    private int _titleId = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"titleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int titleId
    {
      get { return _titleId; }
      set { _titleId = value; }
    }
    private int _num = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CGetAchieveReward")]
  public partial class S2CGetAchieveReward : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// S2CGetAchieveReward repeats several field names found in S2CAchieveSeries, S2CAchieve and
    /// S2CAchieveTitle, but with its own tag numbers, for example achieveId is tag 4 here and tag 1
    /// in S2CAchieve. Bytes of one contract therefore cannot be read as another.
    /// </summary>
    private int _achieveSeriesId = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"achieveSeriesId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int achieveSeriesId
    {
      get { return _achieveSeriesId; }
      set { _achieveSeriesId = value; }
    }
    private int _seriesIntegral = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"seriesIntegral", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int seriesIntegral
    {
      get { return _seriesIntegral; }
      set { _seriesIntegral = value; }
    }
    private int _seriesStageId = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"seriesStageId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int seriesStageId
    {
      get { return _seriesStageId; }
      set { _seriesStageId = value; }
    }
    private int _achieveId = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"achieveId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int achieveId
    {
      get { return _achieveId; }
      set { _achieveId = value; }
    }
    private int _titleSeriesId = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"titleSeriesId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int titleSeriesId
    {
      get { return _titleSeriesId; }
      set { _titleSeriesId = value; }
    }
    private int _seriesTitleNum = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"seriesTitleNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int seriesTitleNum
    {
      get { return _seriesTitleNum; }
      set { _seriesTitleNum = value; }
    }
    private int _titleId = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"titleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int titleId
    {
      get { return _titleId; }
      set { _titleId = value; }
    }
    private int _rewardState = default(int);
    /// <summary>
    /// Tag 8 gives key byte 0x40 ((8 &lt;&lt; 3) | 0), still a single byte. Tags up to 15 keep
    /// one-byte keys.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"rewardState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rewardState
    {
      get { return _rewardState; }
      set { _rewardState = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
