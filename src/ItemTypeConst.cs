/// <summary>
/// The ItemTypeConst values that SweepThePiratesUI use: Item table types; its sweep coupons are the
/// type 67 items (ExlField_Item.GetPirateSweep).
/// </summary>
public enum ItemTypeConst
{
    ITEM_TYPE_PIRATE_DOUBLE_WIN = 67,
}
