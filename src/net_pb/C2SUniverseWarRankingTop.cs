/*
 * A protobuf-net message pairing a string beginTime (tag 1) with an int zone (tag 2). Both fields
 * are optional and are skipped when they hold their defaults.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SUniverseWarRankingTop")]
  public partial class C2SUniverseWarRankingTop : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// beginTime is sent as text rather than as a number, so its format is whatever the caller puts
    /// in it. The class never parses or checks it.
    /// </summary>
    private string _beginTime = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"beginTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string beginTime
    {
      get { return _beginTime; }
      set { _beginTime = value; }
    }

    private int _zone;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"zone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int zone
    {
      get { return _zone; }
      set { _zone = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
