/*
 * Carries three optional ints, saleGoldCD, saleGoldId and saleGoldBuy, at tags 1 to 3. Each is a
 * varint that is skipped when 0 and read back as 0 when absent. Size depends on magnitude: for
 * example, 300 needs two bytes plus the tag byte.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace net_pb
{
  [global::System.Serializable, ProtoBuf.ProtoContract(Name = @"S2CSaleGoldBuy")]
  public partial class S2CSaleGoldBuy : global::ProtoBuf.IExtensible
  {
    public S2CSaleGoldBuy() {}

    /// <summary>
    /// A negative value would take ten bytes, since TwosComplement sign-extends an int to 64 bits.
    /// </summary>
    private int _saleGoldCD;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"saleGoldCD", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int saleGoldCD
    {
      get { return _saleGoldCD; }
      set { _saleGoldCD = value; }
    }

    private int _saleGoldId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"saleGoldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int saleGoldId
    {
      get { return _saleGoldId; }
      set { _saleGoldId = value; }
    }

    /// <summary>
    /// Shares its name with the class; the property is still called saleGoldBuy, and that is what
    /// the wire name uses.
    /// </summary>
    private int _saleGoldBuy;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"saleGoldBuy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int saleGoldBuy
    {
      get { return _saleGoldBuy; }
      set { _saleGoldBuy = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
