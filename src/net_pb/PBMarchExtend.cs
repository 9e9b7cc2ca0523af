/*
 * Carries two optional int fields, tags 1 and 2, as a protobuf-net message with unchecked get/set
 * properties. PBMarchInfo nests one instance through its extendInfo field, and fields with tags
 * not declared here go to the extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;


namespace net_pb {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PBMarchExtend")]
  public class PBMarchExtend : global::ProtoBuf.IExtensible {
    private int _hasAttackPirateRewardMultiple;
    private int _attackPirateRewardMultiple;
    private global::ProtoBuf.IExtension extensionObject;

    public PBMarchExtend() {}

    /// <summary>
    /// Both ints are varint-encoded and skipped when 0, so a reader sees a missing field and a zero
    /// the same way. Nothing ties this int's value to the one in tag 2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="hasAttackPirateRewardMultiple", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int hasAttackPirateRewardMultiple {
      get { return _hasAttackPirateRewardMultiple; }
      set { _hasAttackPirateRewardMultiple = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="attackPirateRewardMultiple", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int attackPirateRewardMultiple {
      get { return _attackPirateRewardMultiple; }
      set { _attackPirateRewardMultiple = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
