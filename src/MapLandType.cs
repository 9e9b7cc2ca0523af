/// <summary>
/// 地块类型：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum MapLandType
{
    LANDTYPE_DESERT_GRASS,
    LANDTYPE_DESERT_DARK,
    LANDTYPE_WATER,
    LANDTYPE_MOUNTAIN,
    LANDTYPE_NATURAL_LOPPER,
    LANDTYPE_NATURAL_ABYSS,
}
