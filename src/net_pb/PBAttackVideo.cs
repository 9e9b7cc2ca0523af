/*
 * Defines a protobuf-net message of ten optional fields: two ints, four longs and four strings,
 * each kept in a private field behind a get/set property that does no checking. protobuf-net reads
 * each property's tag and format to encode and decode it. The PBWonder contract in this document
 * nests instances of it in its repeated videos field. Fields with tags this class does not declare
 * are kept in the extension object and written back out.
 */
using System;
using System.ComponentModel;
using ProtoBuf;


namespace net_pb {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PBAttackVideo")]
  public class PBAttackVideo : global::ProtoBuf.IExtensible {
    private int _fightId;
    /// <summary>
    /// String fields start empty, not null, which matches their DefaultValue(""), so a fresh
    /// instance writes none of them.
    /// </summary>
    private string _defender = string.Empty;
    private string _attacker = string.Empty;
    private long _defendAllianceId;
    private long _attackAllianceId;
    private int _isWin;
    private string _defenderTag = string.Empty;
    private string _attackerTag = string.Empty;
    private long _defenderId;
    private long _attackerId;
    /// <summary>
    /// Created on first demand: it stays null until protobuf-net asks for it with createIfMissing
    /// set.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    public PBAttackVideo() {}

    /// <summary>
    /// Tag 1 uses plain varint encoding, so its key byte is 0x08 ((1 &lt;&lt; 3) | 0). The value
    /// 300 takes two bytes, while any negative value takes ten. A value of 0 equals the
    /// DefaultValue and is not written, so a reader cannot tell 0 from an absent field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="fightId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fightId {
      get { return _fightId; }
      set { _fightId = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="defender", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string defender {
      get { return _defender; }
      set { _defender = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="attacker", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string attacker {
      get { return _attacker; }
      set { _attacker = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="defendAllianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long defendAllianceId {
      get { return _defendAllianceId; }
      set { _defendAllianceId = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="attackAllianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long attackAllianceId {
      get { return _attackAllianceId; }
      set { _attackAllianceId = value; }
    }

    /// <summary>
    /// isWin is a plain int, so any value round-trips unchanged; nothing here limits it to 0 or 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="isWin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int isWin {
      get { return _isWin; }
      set { _isWin = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="defenderTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string defenderTag {
      get { return _defenderTag; }
      set { _defenderTag = value; }
    }

    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="attackerTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string attackerTag {
      get { return _attackerTag; }
      set { _attackerTag = value; }
    }

    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="defenderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long defenderId {
      get { return _defenderId; }
      set { _defenderId = value; }
    }

    /// <summary>
    /// Tags, not names, identify fields on the wire, so renumbering breaks reading of data already
    /// written. Tag 10 still fits a one-byte key, 0x50.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name="attackerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long attackerId {
      get { return _attackerId; }
      set { _attackerId = value; }
    }
    /// <summary>
    /// protobuf-net calls this to reach the unknown-field store; with createIfMissing false it
    /// returns the current store, which is null if none was ever made.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
