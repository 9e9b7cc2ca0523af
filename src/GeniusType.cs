/// <summary>
/// 天赋碎片/英雄碎片取的通用品阶
/// </summary>
public enum GeniusType
{
	Level,
	Quatier,
}
