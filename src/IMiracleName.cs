/// <summary>
/// A wonder title holder with its player's attributes (MiracleNameData holds it).
/// </summary>
public interface IMiracleName
{
    net_pb.S2COtherAttbrInfo OtherInfo { get; set; }
    net_pb.PBTitle MiracleNameInfo { get; set; }
    net_pb.PBTitle MiracleKingInfo { get; set; }
    long MiracleSingleTime { get; set; }
}
