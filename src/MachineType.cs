/// <summary>
/// The RoleBoosts id that TrafficResouHelp reads as the resource help's capacity:
/// BoostsEnum.OTHER_RESOURCES_HELP_CAPACITY.
/// </summary>
public enum MachineType
{
    HelpAllianceArrCap = BoostsEnum.OTHER_RESOURCES_HELP_CAPACITY,
}
