/*
 * Carries war state: attacker and defender march ints, two long timers, a winner march int and an
 * int state. All are optional varints omitted at zero, so a winner_march of 0 and a missing winner
 * read the same.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CWonderWar")]
  public partial class S2CWonderWar : global::ProtoBuf.IExtensible
  {
    private int _attacker_march;
    /// <summary>
    /// attacker_march, defender_march and winner_march are independent ints. Nothing here requires
    /// winner_march to match either of the other two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"attacker_march", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int attacker_march
    {
      get { return _attacker_march; }
      set { _attacker_march = value; }
    }

    private int _defender_march;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"defender_march", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int defender_march
    {
      get { return _defender_march; }
      set { _defender_march = value; }
    }

    private long _timer;
    /// <summary>
    /// timer and server_timer are 64-bit, so values beyond the int range decode without loss. The
    /// class keeps no relation between the two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"timer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long timer
    {
      get { return _timer; }
      set { _timer = value; }
    }

    private long _server_timer;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"server_timer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long server_timer
    {
      get { return _server_timer; }
      set { _server_timer = value; }
    }

    private int _winner_march;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"winner_march", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int winner_march
    {
      get { return _winner_march; }
      set { _winner_march = value; }
    }

    private int _waring_state;
    /// <summary>
    /// The wire identifies this field by tag 6, not by its name, so the tag number must stay fixed
    /// for old and new peers to agree.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"waring_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int waring_state
    {
      get { return _waring_state; }
      set { _waring_state = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
