/// <summary>
/// 增益特殊值的种类（RoleBoosts的id）: ids of their own (as BoostsBufferIndex), so that no boost
/// the code reads by number (building speed is 1) takes the total level's special value.
/// </summary>
public enum BuffEnum
{
    ENUM_UpperLimit = 415,
    ENUM_TotalLevel = 416,
}
