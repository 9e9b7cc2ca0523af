/*
 * A protobuf-net message of three int varint fields, donateNum, loyalty and exp, under tags 1 to
 * 3. Each is left off the wire when it is 0.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBAllianceScienceDonate")]
  public partial class PBAllianceScienceDonate : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Example: donateNum = 1, loyalty = 0 and exp = 20 encode as 08 01 18 14. loyalty is skipped
    /// because it equals its default.
    /// </summary>
    private int _donateNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"donateNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int donateNum
    {
      get { return _donateNum; }
      set { _donateNum = value; }
    }

    private int _loyalty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"loyalty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int loyalty
    {
      get { return _loyalty; }
      set { _loyalty = value; }
    }

    /// <summary>
    /// There is no range limit on exp. Like the other ints here, a negative value encodes as a
    /// ten-byte varint.
    /// </summary>
    private int _exp;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
