/// <summary>
/// 航母基地里各功能的开放检查码
/// </summary>
public enum CheckSystemCode
{
	SpyCode,
	CVResearch,
	CVSkin,
	CVQuality,
}
