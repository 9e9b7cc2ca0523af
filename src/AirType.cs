/// <summary>
/// 飞机类型（AirPlane表PlaneType，从1开始）；ChangeAirMake为制造界面的飞机图示
/// </summary>
public enum AirType
{
	/// <summary>
	/// Later members count up from 1, so ChangeAirMake is 5.
	/// </summary>
	AirPlaneFighting = 1,
	AirPlaneCopter,
	AirPlaneBomb,
	AirPlanedirige,
	ChangeAirMake,
}
