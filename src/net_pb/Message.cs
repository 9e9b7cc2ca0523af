namespace net_pb
{
  /// <summary>
  /// Holds the message-id enum of the protocol file; the clients use only MSG_ID_TEXT, whose values
  /// are row ids of the Cue table that MessageTotalMgr.PushMessage looks up.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Message")]
  public partial class Message : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"MSG_ID_TEXT")]
    public enum MSG_ID_TEXT
    {
      [global::ProtoBuf.ProtoEnum(Name=@"ACCVEvolutionItemNotEnough", Value=10101)]
      ACCVEvolutionItemNotEnough = 10101,
      [global::ProtoBuf.ProtoEnum(Name=@"ACCVEvolutionSuccess2", Value=10102)]
      ACCVEvolutionSuccess2 = 10102
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
