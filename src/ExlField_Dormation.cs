/*
 * Reads the Dormation table, whose rows pair a required building and level with an IncreaseNumber,
 * and compares them with the player's current building levels from Game.CityMgr. GetIncreaseNumber
 * finds the value already earned. GetNextBuildName and GetNextlv look one row past it to report
 * the next requirement. GetAllIncreaseNumber adds the VIP and PowerAreaMgr bonuses on top. Table
 * row order matters, because later satisfied rows override earlier ones.
 */
using UnityEngine;

public class ExlField_Dormation
{
    public static readonly int ID;
    public static readonly int NeedBuilding;
    public static readonly int NeedBuildingLv;
    public static readonly int IncreaseNumber;
    static ExlField_Dormation()
    {
        ExlData exlData = ExlDataMgr.Dormation;
        if (exlData != null)
        {
            exlData.GetFieldByName("ID", out ID);
            exlData.GetFieldByName("NeedBuilding", out NeedBuilding);
            exlData.GetFieldByName("NeedBuildingLv", out NeedBuildingLv);
            exlData.GetFieldByName("IncreaseNumber", out IncreaseNumber);
        }
    }

    /// <summary>
    /// Every row whose building level is met overwrites the result, so the last satisfied row in
    /// table order wins. For example, rows needing levels 1, 5 and 10 with the building at level 7
    /// give the second row's IncreaseNumber. The result is -1 when no requirement is met.
    /// </summary>
    public static int GetIncreaseNumber()
    {
        int IncreaseNumber_default = -1;
        int exlRowCount = ExlDataMgr.Dormation.GetRowCount();
        for (int i = 0; i < exlRowCount; i++)
        {
            ExlRow er = ExlDataMgr.Dormation.GetRowByIndex(i);
            if (er != null)
            {
                int BName = (int)er.GetRowField(NeedBuilding);
                int BLv = (int)er.GetRowField(NeedBuildingLv);

                int current_lv = Game.CityMgr.BuildLevel((BuildingType)BName);
                if (current_lv >= BLv)
                    IncreaseNumber_default = (int)er.GetRowField(IncreaseNumber);
            }
        }
        return IncreaseNumber_default;
    }

    /// <summary>
    /// Finds the rows whose IncreaseNumber equals the current one and takes NeedBuilding from the
    /// row after each of them; the last such row decides. The result is -1 when nothing matches or
    /// when the only match is the final row.
    /// </summary>
    public static int GetNextBuildName()
    {
        int NextBName = -1;
        int exlRowCount = ExlDataMgr.Dormation.GetRowCount();
        for (int i = 0; i < exlRowCount; i++)
        {
            ExlRow er = ExlDataMgr.Dormation.GetRowByIndex(i);
            if (er != null && GetIncreaseNumber() == (int)er.GetRowField(IncreaseNumber))
            {
                ExlRow er_next = ExlDataMgr.Dormation.GetRowByIndex(i + 1);
                if (er_next != null)
                {
                    NextBName = (int)er_next.GetRowField(NeedBuilding);
                }
            }
        }
        return NextBName;
    }

    /// <summary>
    /// Uses the same search as GetNextBuildName but returns the next row's NeedBuildingLv.
    /// </summary>
    public static int GetNextlv()
    {
        int Nextlv = -1;
        int exlRowCount = ExlDataMgr.Dormation.GetRowCount();
        for (int i = 0; i < exlRowCount; i++)
        {
            ExlRow er = ExlDataMgr.Dormation.GetRowByIndex(i);
            if (er != null && GetIncreaseNumber() == (int)er.GetRowField(IncreaseNumber))
            {
                ExlRow er_next = ExlDataMgr.Dormation.GetRowByIndex(i + 1);
                if (er_next != null)
                {
                    Nextlv = (int)er_next.GetRowField(NeedBuildingLv);
                }
            }
        }
        return Nextlv;
    }

    /// <summary>
    /// Pushes message 3001, with text 2000008 and the level, once for each row whose NeedBuildingLv
    /// equals level. If the table repeats a level, the message is pushed more than once.
    /// </summary>
    public static void IfOwnlv(int level)
    {
        int exlRowCount = ExlDataMgr.Dormation.GetRowCount();
        for (int i = 0; i < exlRowCount; i++)
        {
            ExlRow er = ExlDataMgr.Dormation.GetRowByIndex(i);
            if (er != null)
            {
                int BLv = (int)er.GetRowField(NeedBuildingLv);
                if (level == BLv)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(3001, false, ExlDataMgr.GetText(2000008), level);
                }
            }
        }
    }
    /// <summary>
    /// Gets the VIP bonus from ExlField_VIPLimit for the player's vip_level, turning -1 into 0 so
    /// that it can be summed.
    /// </summary>
    public static int GetVipIncreaseNumber()
    {
        int VipLv;
        VipLv = Singleton<Game>.Instance.ClientRoleInfo.vip_level;
        int result = ExlField_VIPLimit.GetIncreaseNumberByLV(VipLv);
        if(result == -1)
        {
            return 0;
        }else
        return result;
    }
    public static int GetTiancaiIncreaseNumber()
    {
        return Game.PowerAreaMgr.GetNum();
    }
    /// <summary>
    /// For example, a table bonus of 2, a VIP bonus of 1 and a PowerAreaMgr count of 3 give 6.
    /// </summary>
    public static int GetAllIncreaseNumber()
    {
        return GetIncreaseNumber() + GetVipIncreaseNumber() + GetTiancaiIncreaseNumber();
    }
}
