/// <summary>
/// 飞机碎片列表的分页：全部和四种飞机
/// </summary>
public enum AirChipIndex
{
	all,
	fighting,
	copter,
	bomb,
	dirige,
}
