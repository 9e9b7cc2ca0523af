/*
 * Describes a reply with a result code, two ids and a list of S2CAirCraftCarrierDecomposeDrop
 * entries, which protobuf-net serializes under tags 1 to 4. A scalar field equal to 0 matches its
 * DefaultValue and is left out of the output, so a reader sees 0 for both an absent field and a
 * zero field.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace net_pb
{
    [Serializable, ProtoContract(Name=@"S2CAirCraftCarrierDecompose")]
  public class S2CAirCraftCarrierDecompose : IExtensible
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
    private int _formateionId = default(int);
    [ProtoMember(3, IsRequired = false, Name=@"formateionId", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int formateionId
    {
      get { return _formateionId; }
      set { _formateionId = value; }
    }
    /// <summary>
    /// Readonly and getter-only, so protobuf-net adds decoded elements to this existing list
    /// instead of assigning a new one. Each element goes out under tag 4 as its own length-prefixed
    /// entry, and an empty list writes nothing.
    /// </summary>
    private readonly List<S2CAirCraftCarrierDecomposeDrop> _drop = new List<S2CAirCraftCarrierDecomposeDrop>();
    [ProtoMember(4, Name=@"drop", DataFormat = DataFormat.Default)]
    public List<S2CAirCraftCarrierDecomposeDrop> drop
    {
      get { return _drop; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
