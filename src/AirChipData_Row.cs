/// <summary>
/// 飞机碎片（AirPlaneMake表）的id范围
/// </summary>
public enum AirChipData_Row
{
	BEGIN,
	END,
}
