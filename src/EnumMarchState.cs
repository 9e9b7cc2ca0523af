/// <summary>
/// The EnumMarchState values that SweepThePiratesUI use, numbered in the order the code first names them.
/// </summary>
public enum EnumMarchState
{
    March_Back,
    Back,
    March_NotTaken,
}
