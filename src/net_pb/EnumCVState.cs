namespace net_pb
{
  /// <summary>
  /// State of an aircraft carrier (PBAircraftCarrier.state); the client names only the dead state and gives it no number, so it is
  /// fixed here, past the states 0 to 5 that FleetCradCvItem shows (4 is out, 5 gathering) and CVState's.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"EnumCVState")]
  public enum EnumCVState
  {
    [global::ProtoBuf.ProtoEnum(Name=@"ENUM_CV_DEAD", Value=9)]
    ENUM_CV_DEAD = 9
  }
}
