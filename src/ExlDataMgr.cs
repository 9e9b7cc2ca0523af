/*
 * Gives typed access to several ExlDataMgr tables. Each ExlField_ class looks up its table's
 * column indices once, in its static constructor, by passing header names to GetFieldByName, and
 * keeps them in static readonly ints. Its static helpers then fetch rows, either by id with
 * GetRowById or by scanning GetRowByIndex, and read cells through GetRowField with those indices,
 * casting, translating or returning the raw text. The indices are taken from whatever table
 * reference exists when a class is first touched; if that reference is null, every index keeps its
 * default of 0 for the rest of the run. Most lookups that find no matching row fall back to 0,
 * string.Empty, null or an empty list instead of throwing.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Column indices for the PirateData table, plus lookups keyed either by pirate id or by a (type
/// number, level) pair.
/// </summary>
public class ExlField_PirateData
{
    public static readonly int ID;
    public static readonly int Pirate_LV;
    public static readonly int Physique;
    public static readonly int SceneShow;
    public static readonly int AttackType;
    public static readonly int PirateType;
    public static readonly int PirateTypeName;
    public static readonly int Faction;
    public static readonly int PirateQua;
    public static readonly int PirateName;
    public static readonly int PirateHead;
    public static readonly int Description;
    public static readonly int CV_LV;
    public static readonly int CV_ID;
    public static readonly int CV_HP;
    public static readonly int CV_Command;
    public static readonly int Command;
    public static readonly int Level1;
    public static readonly int Level2;
    public static readonly int Level3;
    /// <summary>
    /// CellNum must stay declared above Cell. Static field initializers run in textual order, so
    /// Cell gets nine slots only because CellNum is already 9 when Cell's initializer runs. If
    /// CellNum were moved below, the array would have length 0 and the Cell loop in the static
    /// constructor would throw.
    /// </summary>
    public static readonly int CellNum = 9;
    /// <summary>
    /// The array reference is readonly, but the static constructor still writes its elements;
    /// Cell[i] holds the index of column "Cell{i+1}".
    /// </summary>
    public static readonly int[] Cell = new int[CellNum];
    public static readonly int DropRes1;
    public static readonly int ResNum1;
    public static readonly int DropRes2;
    public static readonly int ResNum2;
    public static readonly int DropRes3;
    public static readonly int ResNum3;
    public static readonly int DropChip;
    public static readonly int ChipNum;
    public static readonly int ChipPro;
    public static readonly int DropComponent;
    public static readonly int ComponentNum;
    public static readonly int ComponentPro;
    /// <summary>
    /// The same ordering rule applies here: DropItem, Num and Pro are each sized from DrapNum, so
    /// DrapNum must come before them.
    /// </summary>
    public static readonly int DrapNum = 20;
    public static readonly int[] DropItem = new int[DrapNum];
    public static readonly int[] Num = new int[DrapNum];
    public static readonly int[] Pro = new int[DrapNum];
    public static readonly int ItemType;
    public static readonly int FixedItem;
    public static readonly int FixedNum;
    public static readonly int FirstChallengeID;
    public static readonly int Repetition;
    public static readonly int VictoryID;
    public static readonly int DefeatedID;

    /// <summary>
    /// Runs once, on the first access to any member of this class, and reads ExlDataMgr.PirateData
    /// at that moment. If the table is null then, every index stays 0 and every later GetRowField
    /// call passes 0 as the column.
    /// </summary>
    static ExlField_PirateData()
    {
        var data = ExlDataMgr.PirateData;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("Pirate_LV", out Pirate_LV);
            data.GetFieldByName("Physique", out Physique);
            data.GetFieldByName("CV_LV", out CV_LV);
            data.GetFieldByName("SceneShow", out SceneShow);
            data.GetFieldByName("AttackType", out AttackType);
            data.GetFieldByName("PirateType", out PirateType);
            data.GetFieldByName("PirateTypeName", out PirateTypeName);
            data.GetFieldByName("Faction", out Faction);
            data.GetFieldByName("PirateQua", out PirateQua);
            data.GetFieldByName("PirateName", out PirateName);
            data.GetFieldByName("PirateHead", out PirateHead);
            data.GetFieldByName("Description", out Description);
            data.GetFieldByName("CV_ID", out CV_ID);
            data.GetFieldByName("CV_HP", out CV_HP);
            data.GetFieldByName("CV_Command", out CV_Command);
            data.GetFieldByName("Command", out Command);
            data.GetFieldByName("Level1", out Level1);
            data.GetFieldByName("Level2", out Level2);
            data.GetFieldByName("Level3", out Level3);
            for (int i = 0; i < CellNum; i++)
            {
                // Header names are 1-based while the array is 0-based: Cell[0] receives "Cell1"
                // and Cell[8] receives "Cell9".
                data.GetFieldByName(string.Format("Cell{0}", i + 1), out Cell[i]);
            }
            data.GetFieldByName("DropRes1", out DropRes1);
            data.GetFieldByName("ResNum1", out ResNum1);
            data.GetFieldByName("DropRes2", out DropRes2);
            data.GetFieldByName("ResNum2", out ResNum2);
            data.GetFieldByName("DropRes3", out DropRes3);
            data.GetFieldByName("ResNum3", out ResNum3);
            data.GetFieldByName("DropChip", out DropChip);
            data.GetFieldByName("ChipNum", out ChipNum);
            data.GetFieldByName("ChipPro", out ChipPro);
            data.GetFieldByName("DropComponent", out DropComponent);
            data.GetFieldByName("ComponentNum", out ComponentNum);
            data.GetFieldByName("ComponentPro", out ComponentPro);
            // Fills three parallel arrays, so DropItem[i], Num[i] and Pro[i] all describe drop
            // slot i+1, for slots 1 through 20.
            for (int i = 0; i < DrapNum; i++)
            {
                data.GetFieldByName(string.Format("DropItem{0}", i + 1), out DropItem[i]);
                data.GetFieldByName(string.Format("Num{0}", i + 1), out Num[i]);
                data.GetFieldByName(string.Format("Pro{0}", i + 1), out Pro[i]);
            }
            data.GetFieldByName("ItemType", out ItemType);
            data.GetFieldByName("FixedItem", out FixedItem);
            data.GetFieldByName("FixedNum", out FixedNum); 
            data.GetFieldByName("FirstChallengeID", out FirstChallengeID);
            data.GetFieldByName("Repetition", out Repetition);
            data.GetFieldByName("VictoryID", out VictoryID);
            data.GetFieldByName("DefeatedID", out DefeatedID);
        }
    }
    /// <summary>
    /// Reads the Faction cell as text and passes it through GetTranslation. An unknown id returns
    /// string.Empty without calling GetTranslation.
    /// </summary>
    public static string GetPirateFactionByID(int id)
    {
        ExlRow line = ExlDataMgr.PirateData.GetRowById(id);
        if (line != null)
        {
            return ExlDataMgr.GetTranslation(line.GetRowField(Faction).ToString());
        }
        return string.Empty;
    }
    /// <summary>
    /// Follows the same pattern as the faction lookup, but reads the SceneShow column.
    /// </summary>
    public static string GetPirateWorldName(int id)
    {
        ExlRow line = ExlDataMgr.PirateData.GetRowById(id);
        if (line != null)
        {
            return ExlDataMgr.GetTranslation(line.GetRowField(SceneShow).ToString());
        }
        return string.Empty;
    }
    /// <summary>
    /// Returns the raw PirateType, or 0 when there is no row. FindInfoLine and GetPrivateNum treat
    /// this value as the 1-based form of the "num" argument used elsewhere in this class.
    /// </summary>
    public static int GetPirateType(int id)
    {
        int pirateType = 0;
        ExlRow line = ExlDataMgr.PirateData.GetRowById(id);
        if (line != null)
        {
            pirateType = (int)line.GetRowField(PirateType);
        }
        return pirateType;
    }
    public static string GetPirateTypeName(int id)
    {
        ExlRow line = ExlDataMgr.PirateData.GetRowById(id);
        if (line != null)
        {
            return ExlDataMgr.GetTranslation(line.GetRowField(PirateTypeName).ToString());
        }
        return string.Empty;
    }
    /// <summary>
    /// Returns the head icon text as stored. Unlike the name, faction and type-name getters, it
    /// does not translate the value.
    /// </summary>
    public static string GetPirateHeadIconByID(int id)
    {
        ExlRow line = ExlDataMgr.PirateData.GetRowById(id);
        if (line != null)
        {
            return line.GetRowField(PirateHead).ToString();
        }
        return string.Empty;
    }
    public static string GetPirateNameByID(int id)
    {
        ExlRow line = ExlDataMgr.PirateData.GetRowById(id);
        if (line != null)
        {
            return ExlDataMgr.GetTranslation(line.GetRowField(PirateName).ToString());
        }
        return string.Empty;
    }
    /// <summary>
    /// GetCVIdByPirateId, GetCVLvByPirateId and GetCVHp share one pattern: they read a single
    /// integer column and return 0 when the pirate id has no row.
    /// </summary>
    public static int GetCVIdByPirateId(int pirateId)
    {
        int id = 0;
        var pirateLine = ExlDataMgr.PirateData.GetRowById(pirateId);
        if (pirateLine != null)
        {
            id = (int)pirateLine.GetRowField(CV_ID);
        }
        return id;
    }
    public static int GetCVLvByPirateId(int pirateId)
    {
        int lv = 0;
        var pirateLine = ExlDataMgr.PirateData.GetRowById(pirateId);
        if (pirateLine != null)
        {
            lv = (int)pirateLine.GetRowField(CV_LV);
        }
        return lv;
    }
    public static int GetCVHp(int pirateId)
    {
        int hp = 0;
        var pirateLine = ExlDataMgr.PirateData.GetRowById(pirateId);
        if (pirateLine != null)
        {
            hp = (int)pirateLine.GetRowField(CV_HP);
        }
        return hp;
    }
    /// <summary>
    /// Builds six S2CGridWarShip entries, one for each grid id from 4 through 9. Every entry takes
    /// warShipId from the column at Cell[4], which is the Cell5 column, and num from CV_Command. An
    /// unknown pirate id gives an empty list, not null.
    /// </summary>
    public static List<net_pb.S2CGridWarShip> GetCVTroopList(int pirateId)
    {
        List<net_pb.S2CGridWarShip> troops=new List<net_pb.S2CGridWarShip>();
        var pirateLine = ExlDataMgr.PirateData.GetRowById(pirateId);
        if (pirateLine != null)
        {
            for(int i = 4; i < 10; ++i)
            {
                net_pb.S2CGridWarShip ship = new net_pb.S2CGridWarShip();
                ship.gridId = i;
                ship.warShipId = (int)pirateLine.GetRowField(Cell[4]);
                ship.num = (int)pirateLine.GetRowField(CV_Command);
                troops.Add(ship);
            }
 
        }
        return troops;

    }
    public static int GetLvByID(int pirateId)
    {
        int lv = 0;
        ExlRow line = ExlDataMgr.PirateData.GetRowById(pirateId);
        if (line != null)
        {
            lv = (int)line.GetRowField(Pirate_LV);
        }
        return lv;
    }
    /// <summary>
    /// Scans rows in index order and returns the first row whose Pirate_LV equals level and whose
    /// PirateType equals num + 1. num is therefore 0-based: num 0 with level 5 matches PirateType 1
    /// at level 5. The index runs from 0 up to and including GetRowCount(), and rows that come back
    /// null are skipped. Returns null when no row matches.
    /// </summary>
    public static ExlRow FindInfoLine(int num, int level)
    {
        for (int i = 0; i <= ExlDataMgr.PirateData.GetRowCount(); ++i)
        {
            var line = ExlDataMgr.PirateData.GetRowByIndex(i);
            if (line != null)
            {
                int currLevel = (int)line.GetRowField(Pirate_LV);
                int currType = (int)line.GetRowField(PirateType);
                if (currLevel == level && currType == num + 1)
                {
                    return line;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the ID of the matching (Num, level) row. When no row matches it computes level + Num
    /// * 21 instead; for Num 2 and level 5 that gives 5 + 42 = 47.
    /// </summary>
    public static int GetPirateID(int Num, int level)
    {
        var line = FindInfoLine(Num, level);
        if (line != null)
        {
            return (int)line.GetRowField(ID);
        }
        return level + Num * 21;
    }
    /// <summary>
    /// The parameters are ordered (lv, num), the reverse of FindInfoLine(num, level), and the call
    /// passes them in FindInfoLine's order. Returns true only when a row exists and its AttackType
    /// is greater than 1; AttackType 1 or a missing row gives false.
    /// </summary>
    public static bool IsRallyPirate(int lv, int num)
    {
        ExlRow info = FindInfoLine(num, lv);
        if (info != null && (int)info.GetRowField(AttackType) > 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns the raw AttackType that IsRallyPirate compares against 1, or 0 for an unknown id.
    /// </summary>
    public static int GetRallyCountByID(int pirateId)
    {
        int attackType = 0;
        var pirateLine = ExlDataMgr.PirateData.GetRowById(pirateId);
        if (pirateLine != null)
        {
            attackType = (int)pirateLine.GetRowField(AttackType);
        }
        return attackType;
    }
    /// <summary>
    /// Turns the 1-based PirateType into the 0-based number that FindInfoLine and GetPirateFlagById
    /// expect; PirateType 3 gives 2. A missing row also gives 0, so it cannot be told apart from
    /// PirateType 1.
    /// </summary>
    public static int GetPrivateNum(int pirateId)
    {
        var pirateLine = ExlDataMgr.PirateData.GetRowById(pirateId);
        if (pirateLine != null)
        {
            int privateType = (int)pirateLine.GetRowField(PirateType);
            return privateType - 1;
        }
        return 0;
    }
    /// <summary>
    /// Maps the 0-based number from GetPrivateNum to one of three fixed resource names; any other
    /// number gives string.Empty. Because an unknown id also yields 0, it receives the case 0 name
    /// rather than string.Empty.
    /// </summary>
    public static string GetPirateFlagById(int pirateId)
    {
        int pirateNum = ExlField_PirateData.GetPrivateNum(pirateId);
        switch (pirateNum)
        {
            case 0:
                return "SJ-hdjd_dizhonghai";
            case 1:
                return "SJ-hdjd_donghai";
            case 2:
                return "SJ-hdjd_suomali";
            default:
                 return string.Empty;
        }
    }
}

/// <summary>
/// Column indices for PirateRnd. Each getter reads the one row whose id equals
/// Game.PirateMgr.StrongHoldLevelForPirate, fetched again on every call, so results track that
/// value as it changes.
/// </summary>
public class ExlField_PirateRnd
{
    public static readonly int ID;
    public static readonly int Pirate_MIN;
    public static readonly int Pirate_MAX;
    public static readonly int Pro;
    public static readonly int Pirate_Atc;

    /// <summary>
    /// Follows the same one-time rule as the other static constructors: a null table at first
    /// access leaves every index at 0.
    /// </summary>
    static ExlField_PirateRnd()
    {
        var data = ExlDataMgr.PirateRnd;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("Pirate_MIN", out Pirate_MIN);
            data.GetFieldByName("Pirate_MAX", out Pirate_MAX);
            data.GetFieldByName("Pro", out Pro);
            data.GetFieldByName("Pirate_Atc", out Pirate_Atc);
        }
    }
    /// <summary>
    /// Pirate_MAX of the current row, or 0 when that id has no row; GetMinLevel and GetAttackLevel
    /// do the same with their own columns.
    /// </summary>
    public static int GetMaxLevel()
    {
        int maxLevel = 0;
        ExlRow line = ExlDataMgr.PirateRnd.GetRowById(Game.PirateMgr.StrongHoldLevelForPirate);
        if (line != null)
        {
            maxLevel = (int)line.GetRowField(Pirate_MAX);
        }
        return maxLevel;
    }
    public static int GetMinLevel()
    {
        int minLevel = 0;
        ExlRow line = ExlDataMgr.PirateRnd.GetRowById(Game.PirateMgr.StrongHoldLevelForPirate);
        if (line == null)
        {
            return 0;
        }
        minLevel = (int)line.GetRowField(Pirate_MIN);
        return minLevel;
    }
    /// <summary>
    /// Returns the Pro cell as raw text, neither parsed nor translated, or string.Empty when there
    /// is no row.
    /// </summary>
    public static string GetPro()
    {
        string proText = string.Empty;
        ExlRow line = ExlDataMgr.PirateRnd.GetRowById(Game.PirateMgr.StrongHoldLevelForPirate);
        if (line == null)
        {
            return string.Empty;
        }
        proText = line.GetRowField(Pro).ToString();
        return proText;
    }
    public static int GetAttackLevel()
    {
        int attackLevel = 0;
        ExlRow line = ExlDataMgr.PirateRnd.GetRowById(Game.PirateMgr.StrongHoldLevelForPirate);
        if (line == null)
        {
            return 0;
        }
        attackLevel = (int)line.GetRowField(Pirate_Atc);
        return attackLevel;
    }
}
/// <summary>
/// Column indices for PlaneEvolution. Each row links a PlaneTypeID to a GetPlaneTypeID, and the
/// scanning lookups below walk rows in index order and stop at the first match.
/// </summary>
public class ExlField_PlaneEvolution
{
    public static readonly int Id;
    public static readonly int PlaneTypeID;
    public static readonly int Trigger_Ugrrade;
    public static readonly int GetPlaneTypeID;

    public static readonly int KeepTime;
    public static readonly int LimitNum;
    public static readonly int LimitGroup;
    public static readonly int PayGroup;
    public static readonly int GroupFirst;
    public static readonly int IntragroupFirst;
    public static readonly int PerDay;
    public static readonly int SubHeading;
    public static readonly int Slogan;
    public static readonly int IfWork;
    public static readonly int IconName;
    /// <summary>
    /// The header strings, not the C# field names, are what get looked up, so a header is matched
    /// only as it is spelled in the string here.
    /// </summary>
    static ExlField_PlaneEvolution()
    {
        var data = ExlDataMgr.PlaneEvolution;
        if (data != null)
        {
            data.GetFieldByName("Id", out Id);
            data.GetFieldByName("PlaneTypeID", out PlaneTypeID);
            data.GetFieldByName("Trigger_Ugrrade", out Trigger_Ugrrade);
            data.GetFieldByName("GetPlaneTypeID", out GetPlaneTypeID);
            data.GetFieldByName("KeepTime", out KeepTime);
            data.GetFieldByName("LimitNum", out LimitNum);
            data.GetFieldByName("LimitGroup", out LimitGroup);
            data.GetFieldByName("PayGroup", out PayGroup);
            data.GetFieldByName("GroupFirst", out GroupFirst);
            data.GetFieldByName("IntragroupFirst", out IntragroupFirst);
            data.GetFieldByName("PerDay", out PerDay);
            data.GetFieldByName("SubHeading", out SubHeading);
            data.GetFieldByName("Slogan", out Slogan);
            data.GetFieldByName("IfWork", out IfWork);
            data.GetFieldByName("IconName", out IconName);
        }
    }
    /// <summary>
    /// Returns the first row whose PlaneTypeID equals AirTypeId. row is reset to null after each
    /// miss, so a scan that finds nothing returns null.
    /// </summary>
    public static ExlRow GetPlaneEvolutionByAirTypeId(int AirTypeId)
    {
        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.PlaneEvolution.GetRowCount(); i++)
        {
            row = ExlDataMgr.PlaneEvolution.GetRowByIndex(i);
            if (row != null && (int)row.GetRowField(PlaneTypeID) == AirTypeId)
            {
                return row;
            }
            row = null;
        }
        return row;
    }
    /// <summary>
    /// Uses the same scan, keyed on GetPlaneTypeID, to find the row that produces the given type.
    /// </summary>
    public static ExlRow GetPlaneEvolutionByGetAirTypeId(int getAirTypeId)
    {
        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.PlaneEvolution.GetRowCount(); i++)
        {
            row = ExlDataMgr.PlaneEvolution.GetRowByIndex(i);
            if (row != null && (int)row.GetRowField(GetPlaneTypeID) == getAirTypeId)
            {
                return row;
            }
            row = null;

        }
        return row;
    }
    /// <summary>
    /// Steps back one link in the chain. It finds the row whose GetPlaneTypeID is typeid and
    /// returns that row's PlaneTypeID. If a row maps 101 to 102, GetLastPlaneTypeID(102) gives 101
    /// and GetNextPlaneTypeID(101) gives 102. Returns 0 when no row matches.
    /// </summary>
    public static int GetLastPlaneTypeID(int typeid)
    {
        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.PlaneEvolution.GetRowCount(); i++)
        {
            row = ExlDataMgr.PlaneEvolution.GetRowByIndex(i);
            if (row != null && (int)row.GetRowField(GetPlaneTypeID) == typeid)
            {
                return (int)row.GetRowField(PlaneTypeID);
            }

        }
        return 0;
    }
    /// <summary>
    /// Steps forward one link in the chain. Returns 0 when typeid is not the PlaneTypeID of any
    /// row.
    /// </summary>
    public static int GetNextPlaneTypeID(int typeid)
    {
        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.PlaneEvolution.GetRowCount(); i++)
        {
            row = ExlDataMgr.PlaneEvolution.GetRowByIndex(i);
            if (row != null && (int)row.GetRowField(PlaneTypeID) == typeid)
            {
                return (int)row.GetRowField(GetPlaneTypeID);
            }

        }
        return 0;
    }
    /// <summary>
    /// Returns the PayGroup of the first row with this PlaneTypeID, or 0 when there is none.
    /// </summary>
    public static int GetPayGroupByPlaneTypeID(int typeid)
    {
        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.PlaneEvolution.GetRowCount(); i++)
        {
            row = ExlDataMgr.PlaneEvolution.GetRowByIndex(i);
            if (row != null && (int)row.GetRowField(PlaneTypeID) == typeid)
            {
                return (int)row.GetRowField(PayGroup);
            }

        }
        return 0;
    }
    /// <summary>
    /// Fetches the row by id, then also requires the row's Id cell to equal id before returning
    /// PayGroup; otherwise it returns 0.
    /// </summary>
    public static int GetPayGroupByID(int id)
    {
        ExlRow row = ExlDataMgr.PlaneEvolution.GetRowById(id);
        if (row != null && (int)row.GetRowField(Id) == id)
        {
            return (int)row.GetRowField(PayGroup);
        }
        return 0;
    }
    /// <summary>
    /// True only when IfWork is exactly 1; a null row or any other value gives false.
    /// </summary>
    public static bool GetIfWork(ExlRow line)
    {
        if (line != null && (int)line.GetRowField(IfWork) == 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Compares level with the row's Trigger_Ugrrade. With a trigger of 10, level 10 is true either
    /// way, level 12 is true only when contoinMore is set, and level 8 is false. A null row gives
    /// false.
    /// </summary>
    public static bool JudgeJfEvolutionByLevel(ExlRow PlaneEvolutionLine, int level, bool contoinMore = false)
    {
        if (PlaneEvolutionLine != null)
        {
            int evolutionLevel = (int)PlaneEvolutionLine.GetRowField(Trigger_Ugrrade);
            if (contoinMore && level >= evolutionLevel)
            {
                return true;
            }
            if (level == evolutionLevel)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Ids below 1 return null without any lookup. Any other id is resolved to a row and passed to
    /// the row overload, so an id with no row also ends in null.
    /// </summary>
    public static ExlRow[] GetGroupRows(int currPlaneEvolutionId)
    {
        if (currPlaneEvolutionId < 1)
        {
            return null;
        }
        ExlRow currPlaneEvolutionRow = ExlDataMgr.PlaneEvolution.GetRowById(currPlaneEvolutionId);
        return GetGroupRows(currPlaneEvolutionRow);
    }
    /// <summary>
    /// 获得与传入参数GroupFirst值相同的行，
    /// 并按着IntragroupFirst值由小到大的次序重新排序，
    /// 存储到列表对象。
    /// </summary>
    public static ExlRow[] GetGroupRows(ExlRow currRow)
    {
        // Only a null row gives null; otherwise the result is an array, which may be empty.
        if (currRow == null)
        {
            return null;
        }
        // Every kept row must share this GroupFirst value with the row passed in.
        int currGroupFirst = (int)currRow.GetRowField(GroupFirst);
        ExlRow row = null;
        List<ExlRow> rowList = new List<ExlRow>();
        int tempGroupFirst = 0;
        int tempIntragroupFirst = 0;
        for (int i = 0; i < ExlDataMgr.PlaneEvolution.GetRowCount(); i++)
        {
            row = ExlDataMgr.PlaneEvolution.GetRowByIndex(i);
            // Rows with PayGroup below 1 are dropped even when their GroupFirst matches. This
            // includes currRow itself, so the result may not contain the row that was passed in.
            if (row == null
                || (int)row.GetRowField(PayGroup) < 1)
            {
                continue;
            }
            tempGroupFirst = (int)row.GetRowField(GroupFirst);
            if (tempGroupFirst != currGroupFirst)
            {
                continue;
            }
            tempIntragroupFirst =
                (int)row.GetRowField(IntragroupFirst);
            // Each kept row is placed by AddPriorityGroupRow, which keeps rowList ordered by
            // IntragroupFirst as it grows, so no separate sort is needed.
            AddPriorityGroupRow(rowList, row, tempIntragroupFirst);
        }
        return rowList.ToArray();
    }
    /// <summary>
    /// Does one insertion step. It walks the list from the front and inserts before the first entry
    /// with a larger IntragroupFirst, or directly after the first entry with an equal value; if
    /// neither is found, it appends. Trace: from [A(1), B(1), C(3)], a new D(1) stops at A and goes
    /// to index 1, giving [A, D, B, C]. A new E(2) passes A and B and lands just before C.
    /// </summary>
    private static void AddPriorityGroupRow(List<ExlRow> rowList,
        ExlRow row, int currIntragroupFirst)
    {
        int tempIntragroupFirst = 0;
        for (int i = 0; i < rowList.Count; i++)
        {
            tempIntragroupFirst =
                (int)rowList[i].GetRowField(IntragroupFirst);
            if (currIntragroupFirst < tempIntragroupFirst)
            {
                rowList.Insert(i, row);
                return;
            }
            if (currIntragroupFirst == tempIntragroupFirst)
            {
                rowList.Insert(i + 1, row);
                return;
            }
        }
        rowList.Add(row);
    }

}

/// <summary>
/// Column indices for PlaneInfo; GetIfResolve is the only lookup built on them.
/// </summary>
public class ExlField_PlaneInfo
{
    public static readonly int ID;
    public static readonly int PlaneTypeID;
    public static readonly int IfResolve;

    public static readonly int ResolveServer;
    static ExlField_PlaneInfo()
    {
        var data = ExlDataMgr.PlaneInfo;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("PlaneTypeID", out PlaneTypeID);
            data.GetFieldByName("IfResolve", out IfResolve);
            data.GetFieldByName("ResolveServer", out ResolveServer);
        }
    }
    /// <summary>
    /// Uses only the first row whose PlaneTypeID matches. The break ends the scan whether or not
    /// that row's server check succeeds, and also when its IfResolve is not 1.
    /// </summary>
    public static bool GetIfResolve(int planetypeid)
    {
        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.PlaneInfo.GetRowCount(); i++)
        {
            row = ExlDataMgr.PlaneInfo.GetRowByIndex(i);
            if (row != null && (int)row.GetRowField(PlaneTypeID) == planetypeid)
            {
                if ((int)row.GetRowField(IfResolve) == 1)
                {
                    // The current server id comes from the Game singleton and is read only when
                    // the row's IfResolve is 1.
                    int serverId = Singleton<Game>.Instance.CurrentServerId;
                    string resolveServer = row.GetRowField(ResolveServer).ToString();
                    // ResolveServer holds inclusive "min,max" ranges joined by '|'. With
                    // "1,10|20,30", server 25 returns true and server 15 returns false.
                    string[] servers = resolveServer.Split('|');
                    for (int j = 0; j < servers.Length; j++)
                    {
                        string[] server = servers[j].Split(',');
                        // A piece that does not split into exactly two parts is skipped. int.Parse
                        // throws FormatException if a bound is not a number.
                        if (server.Length == 2)
                        {
                            int minServerId = int.Parse(server[0]);
                            int maxServerId = int.Parse(server[1]);
                            if (serverId >= minServerId && serverId <= maxServerId)
                            {
                                return true;
                            }
                        }
                    }
                }
                break;
            }
        }
        return false;
    }
}


/// <summary>
/// Column indices for PlaneLevel. GetPlaneExp uses the plane level as the row id, so that lookup
/// expects rows keyed by level.
/// </summary>
public class ExlField_PlaneLevel
{
    public static readonly int PlaneLevel;
    public static readonly int Exp;
    public static readonly int PlaneType;
    public static readonly int Need_Material;
    public static readonly int Material_Num;
	public static readonly int NeedUranium;
    static ExlField_PlaneLevel()
    {
        var data = ExlDataMgr.PlaneLevel;
        if (data != null)
        {
            data.GetFieldByName("PlaneLevel", out PlaneLevel);
            data.GetFieldByName("Exp", out Exp);
            data.GetFieldByName("PlaneType", out PlaneType);
            data.GetFieldByName("Need_Material", out Need_Material);
            data.GetFieldByName("Material_Num", out Material_Num);
            data.GetFieldByName("NeedUranium", out NeedUranium);
        }
    }
    /// <summary>
    /// Returns the Exp cell for that level, or 0 when no row has that id.
    /// </summary>
    public static int GetPlaneExp(int planelevel)
    {
        ExlRow row = ExlDataMgr.PlaneLevel.GetRowById(planelevel);
        if (row != null)
        {
            return (int)row.GetRowField(Exp);
        }
        return 0;
    }

} 
/// <summary>
/// Column indices for PlaneScore. Each plane row has five numbered groups of Text, Score and Level,
/// and the getters pick a group with a 0-based attrIndex.
/// </summary>
public class ExlField_PlaneScore
{
    public static readonly int PlaneId;
    public static readonly int Text_1;
    public static readonly int Score_1;
    public static readonly int Level_1;
    public static readonly int Text_2;
    public static readonly int Score_2;
    public static readonly int Level_2;
    public static readonly int Text_3;
    public static readonly int Score_3;
    public static readonly int Level_3;
    public static readonly int Text_4;
    public static readonly int Score_4;
    public static readonly int Level_4;
    public static readonly int Text_5;
    public static readonly int Score_5;
    public static readonly int Level_5;
    static ExlField_PlaneScore()
    {
        var data = ExlDataMgr.PlaneScore;
        if (data != null)
        {
            data.GetFieldByName("PlaneId", out PlaneId);
            data.GetFieldByName("Text_1", out Text_1);
            data.GetFieldByName("Score_1", out Score_1);
            data.GetFieldByName("Level_1", out Level_1);
            data.GetFieldByName("Text_2", out Text_2);
            data.GetFieldByName("Score_2", out Score_2);
            data.GetFieldByName("Level_2", out Level_2);
            data.GetFieldByName("Text_3", out Text_3);
            data.GetFieldByName("Score_3", out Score_3);
            data.GetFieldByName("Level_3", out Level_3);
            data.GetFieldByName("Text_4", out Text_4);
            data.GetFieldByName("Score_4", out Score_4);
            data.GetFieldByName("Level_4", out Level_4);
            data.GetFieldByName("Text_5", out Text_5);
            data.GetFieldByName("Score_5", out Score_5);
            data.GetFieldByName("Level_5", out Level_5);
        }
    }
    /// <summary>
    /// Scans for a row with a matching PlaneId. attrIndex 0 through 4 selects Text_1 through Text_5
    /// (index 2 gives Text_3), and the result is translated. With an attrIndex outside 0 to 4 a
    /// match does not return, so the scan continues and ends in string.Empty.
    /// </summary>
    public static string GetTitleText(int planeId, int attrIndex)
    {
        for (int i = 0; i < ExlDataMgr.PlaneScore.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.PlaneScore.GetRowByIndex(i);
            if ((int)line.GetRowField(PlaneId) == planeId)
            {
                if (attrIndex == 0)
                {
                    return ExlDataMgr.GetTranslation((string)line.GetRowField(Text_1));
                }
                else if(attrIndex == 1)
                {
                    return ExlDataMgr.GetTranslation((string)line.GetRowField(Text_2));
                }
                else if(attrIndex == 2)
                {
                    return ExlDataMgr.GetTranslation((string)line.GetRowField(Text_3));
                }
                else if(attrIndex == 3)
                {
                    return ExlDataMgr.GetTranslation((string)line.GetRowField(Text_4));
                }
                else if(attrIndex == 4)
                {
                    return ExlDataMgr.GetTranslation((string)line.GetRowField(Text_5));
                }
            }
        }
        return string.Empty;
    }
    /// <summary>
    /// Makes the same selection but returns Score_n as a float; it returns 0f when no row matches
    /// or attrIndex falls outside 0 to 4.
    /// </summary>
    public static float GetScore(int planeId, int attrIndex)
    { 
        for (int i = 0; i < ExlDataMgr.PlaneScore.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.PlaneScore.GetRowByIndex(i);
            if ((int)line.GetRowField(PlaneId) == planeId)
            {
                if (attrIndex == 0)
                {
                    return (float)line.GetRowField(Score_1);
                }
                else if(attrIndex == 1)
                {
                    return (float)line.GetRowField(Score_2);
                }
                else if(attrIndex == 2)
                {
                    return (float)line.GetRowField(Score_3);
                }
                else if(attrIndex == 3)
                {
                    return (float)line.GetRowField(Score_4);
                }
                else if(attrIndex == 4)
                {
                    return (float)line.GetRowField(Score_5);
                }
            }
        }
        return 0f;
    }
    /// <summary>
    /// Makes the same selection of Level_n and returns it as stored, without the translation that
    /// GetTitleText applies.
    /// </summary>
    public static string GetLevel(int planeId, int attrIndex)
    {
        for (int i = 0; i < ExlDataMgr.PlaneScore.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.PlaneScore.GetRowByIndex(i);
            if ((int)line.GetRowField(PlaneId) == planeId)
            {
                if (attrIndex == 0)
                {
                    return (string)line.GetRowField(Level_1);
                }
                else if(attrIndex == 1)
                {
                    return (string)line.GetRowField(Level_2);
                }
                else if(attrIndex == 2)
                {
                    return (string)line.GetRowField(Level_3);
                }
                else if(attrIndex == 3)
                {
                    return (string)line.GetRowField(Level_4);
                }
                else if(attrIndex == 4)
                {
                    return (string)line.GetRowField(Level_5);
                }
            }
        }
        return string.Empty;
    }
}

/// <summary>
/// Column indices for Players, looked up once like the other tables. This class has no lookup
/// helpers of its own.
/// </summary>
public class ExlField_Players
{
    public static readonly int ID;
    public static readonly int ColliderWidth;
    public static readonly int ColliderHeight;
    public static readonly int NumOffsetX;
    public static readonly int NumOffsetY;
    public static readonly int NumScale;
    public static readonly int ResourceRightTop;
    public static readonly int ResourceLeftBottom;
    public static readonly int AttackMode;
    public static readonly int BulletMinCount;
    public static readonly int BulletInterval;
    public static readonly int Bullets;
    public static readonly int Buffer1;
    public static readonly int BufferPamar1_1;
    public static readonly int BufferPamar1_2;
    public static readonly int BufferPamar1_3;
    public static readonly int Buffer2;
    public static readonly int BufferPamar2_1;
    public static readonly int BufferPamar2_2;
    public static readonly int BufferPamar2_3;
    public static readonly int OneselfBuffer1MinTime;
    public static readonly int OneselfBuffer1MaxTime;
    public static readonly int OneselfBufferId1;
    public static readonly int OneselfBufferPamar1_1;
    public static readonly int OneselfBufferPamar1_2;
    public static readonly int OneselfBufferPamar1_3;
    public static readonly int OneselfBuffer2MinTime;
    public static readonly int OneselfBuffer2MaxTime;
    public static readonly int OneselfBufferId2;
    public static readonly int OneselfBufferPamar2_1;
    public static readonly int OneselfBufferPamar2_2;
    public static readonly int OneselfBufferPamar2_3;
    public static readonly int SoundRes;
    /// <summary>
    /// Reads ExlDataMgr.Players once, on first access. A null table leaves every index at 0.
    /// </summary>
    static ExlField_Players()
    {
        var data = ExlDataMgr.Players;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("ColliderWidth", out ColliderWidth);
            data.GetFieldByName("ColliderHeight", out ColliderHeight);
            data.GetFieldByName("NumOffsetX", out NumOffsetX);
            data.GetFieldByName("NumOffsetY", out NumOffsetY);
            data.GetFieldByName("NumScale", out NumScale);
            data.GetFieldByName("ResourceRightTop", out ResourceRightTop);
            data.GetFieldByName("ResourceLeftBottom", out ResourceLeftBottom);
            data.GetFieldByName("AttackMode", out AttackMode);
            data.GetFieldByName("BulletMinCount", out BulletMinCount);
            data.GetFieldByName("BulletInterval", out BulletInterval);
            data.GetFieldByName("Bullets", out Bullets);
            data.GetFieldByName("Buffer1", out Buffer1);
            data.GetFieldByName("BufferPamar1_1", out BufferPamar1_1);
            data.GetFieldByName("BufferPamar1_2", out BufferPamar1_2);
            data.GetFieldByName("BufferPamar1_3", out BufferPamar1_3);
            data.GetFieldByName("Buffer2", out Buffer2);
            data.GetFieldByName("BufferPamar2_1", out BufferPamar2_1);
            data.GetFieldByName("BufferPamar2_2", out BufferPamar2_2);
            data.GetFieldByName("BufferPamar2_3", out BufferPamar2_3);
            data.GetFieldByName("OneselfBuffer1MinTime", out OneselfBuffer1MinTime);
            data.GetFieldByName("OneselfBuffer1MaxTime", out OneselfBuffer1MaxTime);
            data.GetFieldByName("OneselfBufferId1", out OneselfBufferId1);
            data.GetFieldByName("OneselfBufferPamar1_1", out OneselfBufferPamar1_1);
            data.GetFieldByName("OneselfBufferPamar1_2", out OneselfBufferPamar1_2);
            data.GetFieldByName("OneselfBufferPamar1_3", out OneselfBufferPamar1_3);
            data.GetFieldByName("OneselfBuffer2MinTime", out OneselfBuffer2MinTime);
            data.GetFieldByName("OneselfBuffer2MaxTime", out OneselfBuffer2MaxTime);
            data.GetFieldByName("OneselfBufferId2", out OneselfBufferId2);
            data.GetFieldByName("OneselfBufferPamar2_1", out OneselfBufferPamar2_1);
            data.GetFieldByName("OneselfBufferPamar2_2", out OneselfBufferPamar2_2);
            data.GetFieldByName("OneselfBufferPamar2_3", out OneselfBufferPamar2_3);
            data.GetFieldByName("SoundRes", out SoundRes);
        }
    }
}
/// <summary>
/// Column indices for PointsCorrespondingReward, using the same one-time lookup. There are no
/// accessor methods.
/// </summary>
public class ExlField_PointsCorrespondingReward
{
    public static readonly int ID;
    public static readonly int MinimumLevel;
    public static readonly int MaximumRating;
    public static readonly int Target_1;
    public static readonly int Arg1_1;
    public static readonly int Arg1_2;
    static ExlField_PointsCorrespondingReward()
    {
        var data = ExlDataMgr.PointsCorrespondingReward;
        if (data != null)
        {
            data.GetFieldByName("ID", out ID);
            data.GetFieldByName("MinimumLevel", out MinimumLevel);
            data.GetFieldByName("MaximumRating", out MaximumRating);
            data.GetFieldByName("Target_1", out Target_1);
            data.GetFieldByName("Arg1_1", out Arg1_1);
            data.GetFieldByName("Arg1_2", out Arg1_2);
        }
    }
}
