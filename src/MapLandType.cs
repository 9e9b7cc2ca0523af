/// <summary>
/// 地块类型（World.GetTransformLandType）：Worldteleport 对同一检查写的数：12-25 沙漠不可迁，11、3、4 不可迁
/// （三者哪个是哪个代码未示，按两处的次序），2 深渊
/// </summary>
public enum MapLandType
{
    LANDTYPE_DESERT_GRASS = 12,
    LANDTYPE_DESERT_DARK = 25,
    LANDTYPE_WATER = 11,
    LANDTYPE_MOUNTAIN = 3,
    LANDTYPE_NATURAL_LOPPER = 4,
    LANDTYPE_NATURAL_ABYSS = 2,
}
