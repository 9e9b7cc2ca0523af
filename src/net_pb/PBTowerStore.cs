/*
 * Describes one tower store record for a role: owner id and name, the ids of helped roles, a march
 * id, a help limit, a state, begin and end times, and a list of PBReward entries. Scalars use tags
 * 1 and 3 to 8, and the two lists use tags 2 and 9. Scalars equal to zero or empty are not
 * written.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBTowerStore")]
  public partial class PBTowerStore : global::ProtoBuf.IExtensible
  {
    private long _roleId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }

    /// <summary>
    /// helpedRoles is a repeated long under tag 2 without IsPacked, so each id goes out as its own
    /// tag plus varint. For example, id 300 costs the tag byte (2&lt;&lt;3)|0 = 16 followed by two
    /// varint bytes. Duplicate ids are kept as sent.
    /// </summary>
    private readonly global::System.Collections.Generic.List<long> _helpedRoles = new global::System.Collections.Generic.List<long>();
    [global::ProtoBuf.ProtoMember(2, Name=@"helpedRoles", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<long> helpedRoles
    {
      get { return _helpedRoles; }
    }

    private int _marchId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"marchId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int marchId
    {
      get { return _marchId; }
      set { _marchId = value; }
    }

    /// <summary>
    /// helpLimit4Boosts is an independent int, and the class keeps no link between it and the
    /// length of helpedRoles.
    /// </summary>
    private int _helpLimit4Boosts;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"helpLimit4Boosts", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int helpLimit4Boosts
    {
      get { return _helpLimit4Boosts; }
      set { _helpLimit4Boosts = value; }
    }

    private string _roleName = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }

    private int _state;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }

    /// <summary>
    /// endTime and beginTime are separate longs, and no ordering between them is checked here.
    /// Either one at zero is omitted and reads back as zero.
    /// </summary>
    private long _endTime;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }

    private long _beginTime;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"beginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long beginTime
    {
      get { return _beginTime; }
      set { _beginTime = value; }
    }

    /// <summary>
    /// res lists PBReward messages under tag 9. Each reward is serialized as a nested
    /// length-prefixed message and appended to this list on read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBReward> _res = new global::System.Collections.Generic.List<PBReward>();
    [global::ProtoBuf.ProtoMember(9, Name=@"res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBReward> res
    {
      get { return _res; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
