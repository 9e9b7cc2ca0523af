/// <summary>
/// The MachineType values that TrafficResouHelp use, numbered in the order the code first names them.
/// </summary>
public enum MachineType
{
    HelpAllianceArrCap,
}
