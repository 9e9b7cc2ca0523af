/// <summary>
/// GameConfig表的行: the carrier cure's gold a minute is row 73's Arg2, as DockSelectAC,
/// DockFormationInfo and CVList read it.
/// </summary>
public enum ExlValue_GameConfig
{
	CVCureCost = 73,
}
