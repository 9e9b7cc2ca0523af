/*
 * Carries promotePayId and promotePayScore as ints at tags 1 and 2, plus a repeated list of
 * S2CScoreActivityInfo at tag 3. The two ints are skipped when 0, and each list entry is written
 * as its own length-delimited submessage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
  [global::System.Serializable, ProtoBuf.ProtoContract(Name = @"S2CScoreActivityScore")]
  public partial class S2CScoreActivityScore : global::ProtoBuf.IExtensible
  {
    public S2CScoreActivityScore() {}

    private int _promotePayId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"promotePayId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int promotePayId
    {
      get { return _promotePayId; }
      set { _promotePayId = value; }
    }
  
    /// <summary>
    /// A varint int32; scores above int.MaxValue cannot be represented in this field.
    /// </summary>
    private int _promotePayScore;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"promotePayScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int promotePayScore
    {
      get { return _promotePayScore; }
      set { _promotePayScore = value; }
    }
  
    /// <summary>
    /// Get-only, so decoded entries are appended to this instance in the order they were sent. An
    /// empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CScoreActivityInfo> _scoreActs = new global::System.Collections.Generic.List<S2CScoreActivityInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"scoreActs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CScoreActivityInfo> scoreActs
    {
      get { return _scoreActs; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
