/// <summary>
/// 飞机列表的分页：全部和四种飞机
/// </summary>
public enum AirIndex
{
	all,
	fighting,
	copter,
	bomb,
	dirige,
}
