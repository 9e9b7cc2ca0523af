/// <summary>
/// 装备的穿/脱
/// </summary>
public enum EquipmentUpDown
{
	down,
}
