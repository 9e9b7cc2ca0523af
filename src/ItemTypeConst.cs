/// <summary>
/// The ItemTypeConst values that SweepThePiratesUI use, numbered in the order the code first names them.
/// </summary>
public enum ItemTypeConst
{
    ITEM_TYPE_PIRATE_DOUBLE_WIN,
}
