namespace net_pb
{
  /// <summary>
  /// State of an aircraft carrier (PBAircraftCarrier.state); the client names only the dead state and gives it no number, so it is fixed here.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"EnumCVState")]
  public enum EnumCVState
  {
    [global::ProtoBuf.ProtoEnum(Name=@"ENUM_CV_DEAD", Value=4)]
    ENUM_CV_DEAD = 4
  }
}
