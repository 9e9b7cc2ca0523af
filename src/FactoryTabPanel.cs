/// <summary>
/// 飞机工厂材料的分页
/// </summary>
public enum FactoryTabPanel
{
	SectionMetal,
	SectionEnergy,
	SectionSpecial,
}
