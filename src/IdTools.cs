/*
 * Static helpers that take the leading four decimal digits of a long id and subtract 1000 from
 * them.
 */
using UnityEngine;
using System;

public class IdTools {
    #region Id 工具
    /// 获取allianceId的联赛id
    public static int GetAllServerId(long allianceId)
    {
        // Example: 1005000123 → GetAllFourId gives 1005 → result 5. Ids below 1000 give 0 − 1000 =
        // −1000.
        return GetAllFourId(allianceId) - 1000;
    }

    /// 得到联赛的前四位id
    public static int GetAllFourId(long allianceId)
    {
        if (allianceId < 1000)
            return 0;
        // Power of ten of the highest digit, e.g. 9 for a ten-digit id.
        int firstNum = (int)Math.Log10(allianceId);
        // Divides away all but the top four digits. A four-digit id divides by 10^0 and comes back
        // unchanged.
        int firstIndex = (int)(allianceId / (long)Math.Pow(10, firstNum - 3));
        return firstIndex;
    }

    /// 获取roleId的联赛id
    public static int GetRoleServerId(long roleId)
    {
        return GetRoleFourId(roleId) - 1000;
    }

    /// 得到联赛的前四位id
    public static int GetRoleFourId(long roleId)
    {
        if (roleId < 1000)
            return 0;
        int firstNum = (int)Math.Log10(roleId);
        int firstIndex = (int)(roleId / (long)Math.Pow(10, firstNum - 3));
        return firstIndex;
    }
    #endregion
}
