/// <summary>
/// 建造材料：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum BuildMaterialType
{
    PB_MATERIAL_OIL,
    PB_MATERIAL_STEEL,
    PB_MATERIAL_URANIUM,
}
