/// <summary>
/// The ItemType values that NeedItemUI, EquipmentItem_Props use: Item table types (ExlField_Item.GetItemType),
/// as the first commit's code writes them: 66 a carrier equipment (counted by CVMgr.GetOwnEquipmentNum,
/// its CVEquipment row opened), 63 a genius item whose text takes the genius's name (CapsuleToysList),
/// 62/63/64/68 the genius cards (Paypackage_info: 62 by line, 63 and 64 by tier, 64 the 40 card, 68 the 45 card).
/// </summary>
public enum ItemType
{
    E_ITEM_EQUIP = 66,
    TYPE_CVEQUIP = 66,
    EquipmentBuild = 66,
    ScienceRandom = 63,
    TYPE_CV_EQUIPMENT = 66,
    GENIUS_POINT_EXP = 62,
    GENIUS_POINT_EXP_ITEM = 64,
    TYPE_GENIUS_POINT = 68,
    GENIUS_POINT_ADD_ITEM = 63,
}
