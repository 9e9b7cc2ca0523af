/// <summary>
/// 航母基地里各功能的开放检查码
/// </summary>
public enum CheckSystemCode
{
	SpyCode = 1651,
	CVResearch = 1652,
	CVSkin = 1653,
	CVQuality = 1654,
}
