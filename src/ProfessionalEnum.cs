/// <summary>
/// 职业
/// </summary>
public enum ProfessionalEnum
{
	TYPE_COMMAND,
}
