/// <summary>
/// 飞机品质（与表里的品质值相同，从1开始）
/// </summary>
public enum AirQua
{
	white = 1,
	green,
	blue,
	purple,
	gold,
	red,
}
