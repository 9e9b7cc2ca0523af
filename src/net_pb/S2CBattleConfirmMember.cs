/*
 * Describes one member in a battle confirmation: memberId, memberName and memberPower at tags 1 to
 * 3. 0 and the empty string are left off the wire. S2CBattleConfirmMembers holds a list of these,
 * with each one written as a nested message.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
  [global::System.Serializable, ProtoBuf.ProtoContract(Name = @"S2CBattleConfirmMember")]
  public partial class S2CBattleConfirmMember : global::ProtoBuf.IExtensible
  {
    public S2CBattleConfirmMember() {}

    /// <summary>
    /// A 64-bit varint, so large ids cost more bytes than small ones, up to ten.
    /// </summary>
    private long _memberId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"memberId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long memberId
    {
      get { return _memberId; }
      set { _memberId = value; }
    }
  
    /// <summary>
    /// Defaults to an empty string, so a missing name reads back as "" rather than null.
    /// </summary>
    private string _memberName = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"memberName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string memberName
    {
      get { return _memberName; }
      set { _memberName = value; }
    }

    /// <summary>
    /// A long varint like memberId; a negative power would take ten bytes.
    /// </summary>
    private long _memberPower;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"memberPower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long memberPower
    {
      get { return _memberPower; }
      set { _memberPower = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
