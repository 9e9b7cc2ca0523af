/// <summary>
/// The March_State values that WarMassUI use, numbered in the order the code first names them.
/// </summary>
public enum March_State
{
    MARCH_STATE_RETURN,
}
