namespace net_pb
{
  /// <summary>
  /// Reward types of PBReward.type; 7 is an item whose id is arg1 (ItemMoresForBattle).
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"PBRewardType")]
  public enum PBRewardType
  {
    [global::ProtoBuf.ProtoEnum(Name=@"REWARD_TYPE_ITEM", Value=7)]
    REWARD_TYPE_ITEM = 7
  }
}
