/*
 * Carries one ranking event's results: the event id, a repeated PBIndexRanker list, the reader's
 * own rank, a PBRanker for the reader's own data, and an alliance point. The members are not
 * declared in tag order: ranking is tag 4 but sits between tags 1 and 2 in the class, and
 * selfAlliancePoint is tag 5. Only the tag numbers matter on the wire, so moving members around in
 * the source is harmless, but renumbering them breaks existing readers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
  [global::System.Serializable, ProtoBuf.ProtoContract(Name = @"S2CIndexCommonRanking")]
  public partial class S2CIndexCommonRanking : global::ProtoBuf.IExtensible
  {
    public S2CIndexCommonRanking() {}

    private int _eventId;
    /// <summary>
    /// Set with IsRequired = true and no DefaultValue, so eventId is written even when it is 0,
    /// unlike every other int in this message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"eventId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int eventId
    {
      get { return _eventId; }
      set { _eventId = value; }
    }
  
    /// <summary>
    /// Tag 4, not 2, even though it is declared second. Entries are appended in the order they were
    /// sent.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBIndexRanker> _ranking = new global::System.Collections.Generic.List<PBIndexRanker>();
    [global::ProtoBuf.ProtoMember(4, Name=@"ranking", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIndexRanker> ranking
    {
      get { return _ranking; }
    }

    /// <summary>
    /// A rank of 0 is not written, so a reader sees 0 whether the sender sent 0 or nothing.
    /// </summary>
    private int _selfRank;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"selfRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int selfRank
    {
      get { return _selfRank; }
      set { _selfRank = value; }
    }

    /// <summary>
    /// Null by default, and a null selfData is not written at all, so readers must check for null
    /// before reading it.
    /// </summary>
    private PBRanker _selfData;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"selfData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBRanker selfData
    {
      get { return _selfData; }
      set { _selfData = value; }
    }

    /// <summary>
    /// Tag 5, the last field added by number. Like selfRank, it is dropped when 0.
    /// </summary>
    private int _selfAlliancePoint;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"selfAlliancePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int selfAlliancePoint
    {
      get { return _selfAlliancePoint; }
      set { _selfAlliancePoint = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
