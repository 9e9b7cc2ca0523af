namespace net_pb
{
  /// <summary>
  /// Holds the state enum of an alliance resource transport (PBTowerStore.state): STATE_OPEN is the
  /// state the other checks write as 0, a transport that members can still help.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PBAllianceResOptInfo")]
  public partial class PBAllianceResOptInfo : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"State")]
    public enum State
    {
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_OPEN", Value=0)]
      STATE_OPEN = 0
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
