/*
 * Wraps a single S2CMailSkillInfo as an optional nested message at tag 1.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
  [global::System.Serializable, ProtoBuf.ProtoContract(Name = @"S2CMaillSkillUse")]
  public partial class S2CMaillSkillUse : global::ProtoBuf.IExtensible
  {
    public S2CMaillSkillUse() {}

    /// <summary>
    /// When skillInfo is null nothing is written, and a reader gets null back, so callers must
    /// null-check it before reaching the two skill lists.
    /// </summary>
    private S2CMailSkillInfo _skillInfo;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"skillInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public S2CMailSkillInfo skillInfo
    {
      get { return _skillInfo; }
      set { _skillInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
