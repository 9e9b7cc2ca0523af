/// <summary>
/// Holds an event type, a sort index and two server message payloads.
/// </summary>
public class PromotePayEvent
{
    public int EvetnType { get; set; }

    public net_pb.S2CPower7DaysEvent PowerRankEvent { get; set; }

    public net_pb.S2CPromotePay PromotePay { get; set; }

    public int SortIndex { get; set; }
}
