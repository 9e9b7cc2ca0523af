/// <summary>
/// Holds static handles for the DDShipyardUP table's columns, covering building and level,
/// requirements, resource costs, power, time, boosts, skills, info cells and a server column. The
/// static constructor resolves them all once before first use, and leaves them 0 when
/// ExlDataMgr.DDShipyardUP is null. No row lookups are defined here.
/// </summary>
public class ExlField_DDShipyardUP
{
    static ExlField_DDShipyardUP()
    {
        ExlData data = ExlDataMgr.DDShipyardUP;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            // Several header strings differ from the fields they fill; here BuildingID goes to
            // BuildingId. Each string has to match the header's spelling.
            data.GetFieldByName("BuildingID", out BuildingId);
            data.GetFieldByName("Level", out Level);

            // The unnumbered NeedBuilding and NeedBuildingLv headers fill the _1 fields, so only
            // one required building is read.
            data.GetFieldByName("NeedBuilding", out NeedBuilding_1);
            data.GetFieldByName("NeedBuildingLv", out NeedBuilding_1_lv);

            data.GetFieldByName("NeedItem", out NeedItem);
            data.GetFieldByName("NeedItemNum", out NeedItemNum);

            data.GetFieldByName("NeedRes_1", out NeedRes_1);
            // Cost counts come from NeedNum_n headers and are stored in NeedRes_nNum, keeping each
            // count beside its resource column.
            data.GetFieldByName("NeedNum_1", out NeedRes_1Num);
            data.GetFieldByName("NeedRes_2", out NeedRes_2);
            data.GetFieldByName("NeedNum_2", out NeedRes_2Num);
            data.GetFieldByName("NeedRes_3", out NeedRes_3);
            data.GetFieldByName("NeedNum_3", out NeedRes_3Num);

            data.GetFieldByName("Power", out Power);

            data.GetFieldByName("OriginalTime", out OriginalTime);//原始需要时间

            data.GetFieldByName("Boosts_1", out Boosts_1);  //效能类型1
            // Boost counts come from the bare Num_n headers, which are separate from the NeedNum_n
            // cost headers above.
            data.GetFieldByName("Num_1", out Boosts_1Num);  //效能类型数览
            data.GetFieldByName("Boosts_2", out Boosts_2);  //效能类型2
            data.GetFieldByName("Num_2", out Boosts_2Num);  //效能类型数览
            data.GetFieldByName("Boosts_3", out Boosts_3);  //效能类型3
            data.GetFieldByName("Num_3", out Boosts_3Num);  //效能类型数览

            data.GetFieldByName("UnlockSkill_1", out UnlockSkill_1);
            data.GetFieldByName("UnlockSkill_2", out UnlockSkill_2);
            data.GetFieldByName("UnlockSkill_3", out UnlockSkill_3);

            data.GetFieldByName("Info_1", out Info_1);
            data.GetFieldByName("Info_2", out Info_2);
            data.GetFieldByName("Info_3", out Info_3);

            data.GetFieldByName("ServerID", out ServerID);//其他区解锁
            
        }
    }

    public static readonly int ID;
    public static readonly int BuildingId;
    public static readonly int Level;
    public static readonly int NeedBuilding_1;
    public static readonly int NeedBuilding_1_lv;
    public static readonly int NeedItem;
    public static readonly int NeedItemNum;
    public static readonly int NeedRes_1;
    public static readonly int NeedRes_1Num;
    public static readonly int NeedRes_2;
    public static readonly int NeedRes_2Num;
    public static readonly int NeedRes_3;
    public static readonly int NeedRes_3Num;
    public static readonly int Power;
    public static readonly int OriginalTime;
    public static readonly int Boosts_1;
    public static readonly int Boosts_1Num;
    public static readonly int Boosts_2;
    public static readonly int Boosts_2Num;
    public static readonly int Boosts_3;
    public static readonly int Boosts_3Num;
    public static readonly int UnlockSkill_1;
    public static readonly int UnlockSkill_2;
    public static readonly int UnlockSkill_3;
    public static readonly int Info_1;
    public static readonly int Info_2;
    public static readonly int Info_3;
    public static readonly int ServerID;
}
