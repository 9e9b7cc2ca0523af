/*
 * Pairs an id and a count as one entry in S2CAirCraftCarrierDecompose.drop, encoded by
 * protobuf-net as tags 1 and 2.
 */
using System;
using ProtoBuf;
namespace net_pb
{
    [Serializable, ProtoContract(Name=@"S2CAirCraftCarrierDecomposeDrop")]
  public class S2CAirCraftCarrierDecomposeDrop : IExtensible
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
    /// TwosComplement writes a plain varint, so a count of 5 takes one byte after its key byte
    /// while a negative value takes ten bytes; a count of 0 is skipped because it equals the
    /// default.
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
