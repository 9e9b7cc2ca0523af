/*
 * Protobuf-net message with the same layout: type at tag 1, account_id and access_token at tags 2
 * and 3, all optional. Values equal to their DefaultValue are normally left off the wire, and
 * unknown fields read in are held through IExtensible. The tag numbers form the wire contract, so
 * renumbering breaks decoding on the other side.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SAccountChange")]
  public partial class C2SAccountChange : global::ProtoBuf.IExtensible
  {
    private int _type;
    /// <summary>
    /// Encoded as a plain varint; a negative value costs ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    private string _account_id = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string account_id
    {
      get { return _account_id; }
      set { _account_id = value; }
    }

    private string _access_token = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"access_token", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string access_token
    {
      get { return _access_token; }
      set { _access_token = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// The store exists only after a call with createIfMissing true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
