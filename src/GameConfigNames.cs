/// <summary>
/// GameConfig表的行
/// </summary>
public enum GameConfigNames
{
	pve_energy_lost_times = 1649,
}
