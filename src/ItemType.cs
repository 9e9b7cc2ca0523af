/// <summary>
/// The ItemType values that NeedItemUI, EquipmentItem_Props use, numbered in the order the code first names them.
/// </summary>
public enum ItemType
{
    E_ITEM_EQUIP,
    TYPE_CVEQUIP,
    EquipmentBuild,
    ScienceRandom,
    TYPE_CV_EQUIPMENT,
    GENIUS_POINT_EXP,
    GENIUS_POINT_EXP_ITEM,
    TYPE_GENIUS_POINT,
    GENIUS_POINT_ADD_ITEM,
}
