/*
 * Holds two repeated lists of S2CMailCVEquipSkill: tag 1 for attack and tag 2 for defend. Both
 * lists use the same element type, so only the tag number keeps the two sides apart on the wire.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace net_pb
{
  [global::System.Serializable, ProtoBuf.ProtoContract(Name = @"S2CMailSkillInfo")]
  public partial class S2CMailSkillInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// No constructor is declared in this class, so the compiler's implicit public parameterless
    /// one is the one protobuf-net uses.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CMailCVEquipSkill> _attackCVEquipSkills = new global::System.Collections.Generic.List<S2CMailCVEquipSkill>();
    [global::ProtoBuf.ProtoMember(1, Name=@"attackCVEquipSkills", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CMailCVEquipSkill> attackCVEquipSkills
    {
      get { return _attackCVEquipSkills; }
    }
  
    /// <summary>
    /// Swapping tags 1 and 2 between these two lists would silently exchange attack and defend data
    /// for any peer still using the old numbers.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CMailCVEquipSkill> _defendCVEquipSkills = new global::System.Collections.Generic.List<S2CMailCVEquipSkill>();
    [global::ProtoBuf.ProtoMember(2, Name=@"defendCVEquipSkills", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CMailCVEquipSkill> defendCVEquipSkills
    {
      get { return _defendCVEquipSkills; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
