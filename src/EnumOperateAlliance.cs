/// <summary>
/// The EnumOperateAlliance values that WorldLandCityUIInfo use, numbered in the order the code first names them.
/// </summary>
public enum EnumOperateAlliance
{
    OPERATE_INVITE,
}
