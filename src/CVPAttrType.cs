/// <summary>
/// 联盟基地属性：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum CVPAttrType
{
    CVPRADIUS,
    MEMBERMAX,
    CAPACITY,
    PREPARE_LINE,
}
