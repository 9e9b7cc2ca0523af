/// <summary>
/// 天赋碎片/英雄碎片取的通用品阶
/// The fixed qualities that Paypackage_info's item tip gives the type 64 card (40) and the type 68 card (45).
/// </summary>
public enum GeniusType
{
	Level = 40,
	Quatier = 45,
}
