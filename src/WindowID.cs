/// <summary>
/// 战舰工厂（建筑类型：战列、巡洋、驱逐舰工厂）
/// </summary>
public enum WindowID
{
	DreadnoughtWarrior = 31,
	LightWarrior,
	DestroyerWarrior,
}
