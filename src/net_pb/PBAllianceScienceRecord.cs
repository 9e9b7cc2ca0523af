/*
 * Protobuf-net message for one element of PBAllianceScienceRecords, with an int at tag 1, a string
 * at tag 2 and an int at tag 3, all optional.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBAllianceScienceRecord")]
  public partial class PBAllianceScienceRecord : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// TwosComplement is plain varint encoding: 300 is written as 0xAC 0x02, any negative value
    /// takes ten bytes, and 0 matches DefaultValue, so it is not written at all.
    /// </summary>
    private int _donateTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"donateTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int donateTime
    {
      get { return _donateTime; }
      set { _donateTime = value; }
    }

    /// <summary>
    /// Starts as an empty string, so a missing tag 2 reads back as empty instead of null; an empty
    /// value equals DefaultValue and is skipped on write.
    /// </summary>
    private string _roleName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }

    private int _donateNum;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"donateNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int donateNum
    {
      get { return _donateNum; }
      set { _donateNum = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
