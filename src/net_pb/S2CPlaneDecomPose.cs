/*
 * Describes a reply with a result code, a produceId and a list of S2CPlaneDecomPoseDrop entries
 * under tags 1 to 3 for protobuf-net. It matches S2CAirCraftCarrierDecompose, except that it has
 * no formateionId and its drop list sits at tag 3 instead of 4.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace net_pb
{
    [Serializable, ProtoContract(Name=@"S2CPlaneDecomPose")]
  public class S2CPlaneDecomPose : IExtensible
  {
    private int _result = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"result", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    private int _produceId = default(int);
    [ProtoMember(2, IsRequired = false, Name=@"produceId", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int produceId
    {
      get { return _produceId; }
      set { _produceId = value; }
    }
    /// <summary>
    /// Getter-only, so protobuf-net fills this instance in place; an empty list sends no tag 3.
    /// </summary>
    private readonly List<S2CPlaneDecomPoseDrop> _drop = new List<S2CPlaneDecomPoseDrop>();
    [ProtoMember(3, Name=@"drop", DataFormat = DataFormat.Default)]
    public List<S2CPlaneDecomPoseDrop> drop
    {
      get { return _drop; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
