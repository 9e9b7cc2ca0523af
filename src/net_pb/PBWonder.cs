/*
 * Groups one nested PBRss message, one int and five repeated message lists into a protobuf-net
 * contract. The videos list holds PBAttackVideo entries from this document. Lists are readonly
 * fields created with the instance, so they are never null and are filled in place. Fields with
 * undeclared tags go to the extension object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;


namespace net_pb {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PBWonder")]
  public class PBWonder : global::ProtoBuf.IExtensible {
    /// <summary>
    /// _rss starts null, and it stays off the wire while null.
    /// </summary>
    private PBRss _rss;
    private readonly List<PBTitle> _titles = new List<PBTitle>();
    private readonly List<PBLongFloatKeyValue> _occupyTimes = new List<PBLongFloatKeyValue>();
    /// <summary>
    /// Each PBAttackVideo is written as its own length-prefixed tag-4 entry in list order. Reading
    /// appends to whatever the list already holds, so reusing an instance calls for clearing it
    /// first.
    /// </summary>
    private readonly List<PBAttackVideo> _videos = new List<PBAttackVideo>();
    private int _nextState;
    private readonly List<PBLongKeyValue> _attackRoles = new List<PBLongKeyValue>();
    private readonly List<PBWonderActScore> _wonderActScores = new List<PBWonderActScore>();
    private global::ProtoBuf.IExtension extensionObject;

    public PBWonder() {}

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="rss", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBRss rss {
      get { return _rss; }
      set { _rss = value; }
    }

    [global::ProtoBuf.ProtoMember(2, Name="titles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<PBTitle> titles {
      get { return _titles; }
    }

    [global::ProtoBuf.ProtoMember(3, Name="occupyTimes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<PBLongFloatKeyValue> occupyTimes {
      get { return _occupyTimes; }
    }

    [global::ProtoBuf.ProtoMember(4, Name="videos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<PBAttackVideo> videos {
      get { return _videos; }
    }

    /// <summary>
    /// nextState is a varint int that is not written when 0, so a reader treats 0 and absent alike.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="nextState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int nextState {
      get { return _nextState; }
      set { _nextState = value; }
    }

    [global::ProtoBuf.ProtoMember(6, Name="attackRoles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<PBLongKeyValue> attackRoles {
      get { return _attackRoles; }
    }

    /// <summary>
    /// Tag 7 is the last declared here. Entries under any other tag are stored in the extension
    /// object rather than dropped.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name="wonderActScores", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<PBWonderActScore> wonderActScores {
      get { return _wonderActScores; }
    }
    /// <summary>
    /// protobuf-net calls this to get the unknown-field store, creating it only when
    /// createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
