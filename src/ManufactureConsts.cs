/// <summary>
/// 联盟仓库的资源状态：代码用到的值，按首次出现的顺序编号
/// </summary>
public enum ManufactureConsts
{
    TowerStoreState_Transport,
}
