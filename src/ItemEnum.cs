/// <summary>
/// The ItemEnum values that WorldArmSendFormationUI use, numbered in the order the code first names them.
/// </summary>
public enum ItemEnum
{
    MoveCity,
}
