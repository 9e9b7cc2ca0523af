/// <summary>
/// Quality of an equipment reward.
/// </summary>
public enum EquipQuality
{
	QUALITY_TYPES_1 = 1,
	QUALITY_TYPES_2,
	QUALITY_TYPES_3,
	QUALITY_TYPES_4,
}
