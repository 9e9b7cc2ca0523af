/*
 * Bundles many PBTowerStore records into one message as repeated field 1.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBTowerStores")]
  public partial class PBTowerStores : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Deserializing into an instance that already holds stores appends the incoming records to the
    /// ones present. A fresh instance per received message keeps old and new records from mixing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBTowerStore> _stores = new global::System.Collections.Generic.List<PBTowerStore>();
    [global::ProtoBuf.ProtoMember(1, Name=@"stores", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBTowerStore> stores
    {
      get { return _stores; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
