/*
 * Carries activityId as an int at tag 1, score as a float at tag 2 and newScore as a double at tag
 * 3. All three default to 0 and are left off the wire when they are 0.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
  [global::System.Serializable, ProtoBuf.ProtoContract(Name = @"S2CScoreActivityInfo")]
  public partial class S2CScoreActivityInfo : global::ProtoBuf.IExtensible
  {
    public S2CScoreActivityInfo() {}

    private int _activityId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"activityId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int activityId
    {
      get { return _activityId; }
      set { _activityId = value; }
    }

    private float _score;
    /// <summary>
    /// FixedSize writes the float as four fixed bytes whatever its magnitude, so 0.5 and 1e30 cost
    /// the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float score
    {
      get { return _score; }
      set { _score = value; }
    }

    /// <summary>
    /// Separate from score at tag 2. A reader gets both values and has to choose which one to use.
    /// </summary>
    private double _newScore;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"newScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(double))]
    public double newScore
    {
      get { return _newScore; }
      set { _newScore = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
