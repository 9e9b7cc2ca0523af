/*
 * Protobuf-net contract for S2CWonderInfo. It holds five string fields (king, kingAvatar,
 * kingAllianceName, kingAllianceTag and kingAvatarCustom), an int kingAllianceRank, and an
 * optional PBRss wonder. All members are optional. The strings start empty and are left out while
 * empty, the int is left out at 0, and wonder stays null unless it is sent.
 */
namespace net_pb {
  using System;
  using ProtoBuf;

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CWonderInfo")]
  public class S2CWonderInfo : IExtensible {
    /// <summary>
    /// Strings are written as a length prefix followed by UTF-8 bytes. For example, a 5-character
    /// ASCII king costs 5 bytes plus the prefix and the tag.
    /// </summary>
    private string _king = string.Empty;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"king", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string king {
      get { return _king; }
      set { _king = value; }
    }

    private string _kingAvatar = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"kingAvatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string kingAvatar {
      get { return _kingAvatar; }
      set { _kingAvatar = value; }
    }

    private string _kingAllianceName = string.Empty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"kingAllianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string kingAllianceName {
      get { return _kingAllianceName; }
      set { _kingAllianceName = value; }
    }

    private string _kingAllianceTag = string.Empty;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"kingAllianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string kingAllianceTag {
      get { return _kingAllianceTag; }
      set { _kingAllianceTag = value; }
    }

    /// <summary>
    /// Optional int. A rank of 0 is not encoded, so it cannot be told apart from an absent one.
    /// </summary>
    private int _kingAllianceRank;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"kingAllianceRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int kingAllianceRank {
      get { return _kingAllianceRank; }
      set { _kingAllianceRank = value; }
    }

    /// <summary>
    /// Nested PBRss, which is null when field 6 is absent, so callers must check it before reading
    /// it.
    /// </summary>
    private global::net_pb.PBRss _wonder;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"wonder", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::net_pb.PBRss wonder {
      get { return _wonder; }
      set { _wonder = value; }
    }

    /// <summary>
    /// Field 7, declared after wonder, with the same empty-string default as the other strings.
    /// </summary>
    private string _kingAvatarCustom = string.Empty;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"kingAvatarCustom", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string kingAvatarCustom {
      get { return _kingAvatarCustom; }
      set { _kingAvatarCustom = value; }
    }

/// <summary>
/// Holds unknown wire fields so they are kept on re-encode. GetExtensionObject creates it on demand
/// when createIfMissing is true and otherwise returns what already exists.
/// </summary>
private global::ProtoBuf.IExtension extensionObject;

    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
