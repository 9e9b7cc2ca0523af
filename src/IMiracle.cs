/// <summary>
/// One march entry in the wonder attack/guard lists (MiracleData holds it).
/// </summary>
public interface IMiracle
{
    net_pb.PBMarchInfo MriacleMarch { get; set; }
    int AddOrDel { get; set; }
    int NextId { get; set; }
    int LastId { get; set; }
    int Fight { get; set; }
    int Index { get; set; }
}
