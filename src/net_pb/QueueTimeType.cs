namespace net_pb
{
  /// <summary>
  /// Protocol queue types beside the client's own QueueTimeType (Define.cs); the new healing queue has no number in the client, so it is fixed here after the client's 601-605.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"QueueTimeType")]
  public enum QueueTimeType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"QueueTimeType_New_Heal", Value=606)]
    QueueTimeType_New_Heal = 606
  }
}
