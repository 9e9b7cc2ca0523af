namespace net_pb
{
  /// <summary>
  /// Holds the mail state enum; the values are the ones the mail lists compare with directly
  /// (0 unread, 1 read, 3 expired with its reward unclaimed).
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Mail")]
  public partial class Mail : global::ProtoBuf.IExtensible
  {
    [global::ProtoBuf.ProtoContract(Name=@"State")]
    public enum State
    {
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_NONE", Value=0)]
      STATE_NONE = 0,
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_READ", Value=1)]
      STATE_READ = 1,
      [global::ProtoBuf.ProtoEnum(Name=@"STATE_OVERTIME", Value=3)]
      STATE_OVERTIME = 3
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
