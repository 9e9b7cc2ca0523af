/*
 * Pairs a 64-bit roleId (tag 1) with a list of integer equipIds (tag 2) for protobuf-net.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace net_pb
{
    [Serializable, ProtoContract(Name=@"S2CCVEquipCost")]
  public class S2CCVEquipCost : IExtensible
  {
    private long _roleId = default(long);
    [ProtoMember(1, IsRequired = false, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(long))]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// Written unpacked, so each id gets its own tag-2 key byte and ids 3 and 7 take four bytes;
    /// decoding appends to this list, so merging into an existing instance adds to its old ids.
    /// </summary>
    private readonly List<int> _equipIds = new List<int>();
    [ProtoMember(2, Name=@"equipIds", DataFormat = DataFormat.TwosComplement)]
    public List<int> equipIds
    {
      get { return _equipIds; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
