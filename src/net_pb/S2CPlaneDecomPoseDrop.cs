/*
 * Pairs a dropId and a dropNum (tags 1 and 2) as one element of S2CPlaneDecomPose.drop. Its layout
 * equals S2CAirCraftCarrierDecomposeDrop, so both types decode the same bytes alike.
 */
using System;
using ProtoBuf;
namespace net_pb
{
    [Serializable, ProtoContract(Name=@"S2CPlaneDecomPoseDrop")]
  public class S2CPlaneDecomPoseDrop : IExtensible
  {
    private int _dropId = default(int);
    [ProtoMember(1, IsRequired = false, Name=@"dropId", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int dropId
    {
      get { return _dropId; }
      set { _dropId = value; }
    }
    /// <summary>
    /// A dropNum of 0 is not written, and a negative one costs ten bytes as a varint.
    /// </summary>
    private int _dropNum = default(int);
    [ProtoMember(2, IsRequired = false, Name=@"dropNum", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int dropNum
    {
      get { return _dropNum; }
      set { _dropNum = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
