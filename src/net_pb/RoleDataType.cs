namespace net_pb
{
  /// <summary>
  /// Keys of the role data the server sends (Game.RoleData); the client gives these names no number, so they are fixed here above the keys it uses as plain numbers.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"RoleDataType")]
  public enum RoleDataType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"DATA_GUIDE_2", Value=301)]
    DATA_GUIDE_2 = 301,
    [global::ProtoBuf.ProtoEnum(Name=@"DATA_SHOW_ALLIANCE_TIPS", Value=302)]
    DATA_SHOW_ALLIANCE_TIPS = 302,
    [global::ProtoBuf.ProtoEnum(Name=@"eAllianceTimes", Value=303)]
    eAllianceTimes = 303,
    [global::ProtoBuf.ProtoEnum(Name=@"pve_tower_cur_energy", Value=304)]
    pve_tower_cur_energy = 304
  }
}
