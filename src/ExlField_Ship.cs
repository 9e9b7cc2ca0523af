/*
 * Wraps the Ship table. The static constructor turns each column name into a static int handle,
 * and the methods read rows either by ship id or by scanning every row by index. GetShipLoad and
 * GetShipBgName group ships by shipId % 3. GetShipLoad also combines the table's Load value with
 * role boost totals from Game.RoleBoostsBufferMgr for that group. Lookups by id fall back to 0 or
 * the literal text "null" when no row exists. The type and rank scans return what the last
 * matching row set.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
public class ExlField_Ship
{

    #region 战斗
    public static readonly int ShipId;
    public static readonly int ShipName;
    public static readonly int ShipDetail;
    public static readonly int ShipCountry;
    public static readonly int ShipWeaponID;
    public static readonly int ShipType;
    public static readonly int ShipTypeName;
    public static readonly int ShipRank;
    public static readonly int RestrainB;
    public static readonly int RestrainC;
    public static readonly int RestrainD;
    public static readonly int NeedSkill;
    public static readonly int NeedOil;
    public static readonly int NeedEnergy;
    public static readonly int NeedUranium;
    public static readonly int HealOil;
    public static readonly int HealEnergy;
    public static readonly int HealUranium;
    public static readonly int CVPHealTime;
    public static readonly int CVPHealOil;
    public static readonly int CVPHealEnergy;
    public static readonly int CVPHealUranium;
    public static readonly int MakeShipSpeed;
    public static readonly int Power;
    public static readonly int Attack;
    public static readonly int Defense;
    public static readonly int Health;
    public static readonly int Speed;
    public static readonly int Load;
    public static readonly int SquareResId;
    public static readonly int Res;
    public static readonly int ResPhoto;
    public static readonly int HealTime;
    public static readonly int Attack_Max;
    public static readonly int Defense_Max;
    public static readonly int Health_Max;
    public static readonly int Speed_Max;
    public static readonly int Load_Max;
    public static readonly int AnimResMaked;
    public static readonly int AnimResArgs;
    public static readonly int MeleeTime;
    public static readonly int MeleeOil;
    public static readonly int MeleeEnergy;
    public static readonly int MeleeUranium;
    public static readonly int BattleTime;
    public static readonly int BattleOil;
    public static readonly int BattleEnergy;
    public static readonly int BattleUranium;


    static ExlField_Ship()
	{
		// If the table is null, every handle stays 0 and no column is resolved.
		var data = ExlDataMgr.Ship;
		if( data != null )
		{
			// Several columns are stored under names that differ from their fields: ShipID,
			// WeaponID, TypeName, SquareRes and the CVP* columns feed ShipId, ShipWeaponID,
			// ShipTypeName, SquareResId and the CVPHeal* fields.
			data.GetFieldByName("ShipID",out ShipId);
			data.GetFieldByName("ShipName",out ShipName);
			data.GetFieldByName("ShipDetail",out ShipDetail);
			data.GetFieldByName("ShipCountry",out ShipCountry);
			data.GetFieldByName("WeaponID",out ShipWeaponID);
			data.GetFieldByName("ShipType",out ShipType);
			data.GetFieldByName("TypeName",out ShipTypeName);
			data.GetFieldByName("ShipRank",out ShipRank);
			data.GetFieldByName("RestrainB", out RestrainB);
			data.GetFieldByName("RestrainC", out RestrainC);
			data.GetFieldByName("RestrainD", out RestrainD);
			data.GetFieldByName("NeedSkill",out NeedSkill);
			data.GetFieldByName("NeedOil", out NeedOil);
			data.GetFieldByName("NeedEnergy", out NeedEnergy);
			data.GetFieldByName("NeedUranium", out NeedUranium);
			data.GetFieldByName("HealOil",out HealOil);
			data.GetFieldByName("HealEnergy",out HealEnergy);
			data.GetFieldByName("HealUranium", out HealUranium);
			data.GetFieldByName("CVPTime",out CVPHealTime);
			data.GetFieldByName("CVPOil",out CVPHealOil);
			data.GetFieldByName("CVPEnergy",out CVPHealEnergy);
			data.GetFieldByName("CVPUranium",out CVPHealUranium);
			data.GetFieldByName("MakeShipSpeed",out MakeShipSpeed);
			data.GetFieldByName("Power",out Power);
			data.GetFieldByName("Attack",out Attack);
			data.GetFieldByName("Defense",out Defense);
			data.GetFieldByName("Health",out Health);
			data.GetFieldByName("Speed",out Speed);
			data.GetFieldByName("Load",out Load);
			data.GetFieldByName("SquareRes", out SquareResId);
			data.GetFieldByName("Res",out Res);
			data.GetFieldByName("ResPhoto",out ResPhoto);
			data.GetFieldByName("HealTime",out HealTime);

			data.GetFieldByName("Attack_Max",out Attack_Max);
			data.GetFieldByName("Defense_Max",out Defense_Max);
			data.GetFieldByName("Health_Max",out Health_Max);
			data.GetFieldByName("Speed_Max",out Speed_Max);
			data.GetFieldByName("Load_Max",out Load_Max);

            data.GetFieldByName("AnimResMaked",out AnimResMaked);
            data.GetFieldByName("AnimResArgs",out AnimResArgs);

            data.GetFieldByName("MeleeTime",out MeleeTime);
            data.GetFieldByName("MeleeOil",out MeleeOil);
            data.GetFieldByName("MeleeEnergy",out MeleeEnergy);
            data.GetFieldByName("MeleeUranium",out MeleeUranium);
            data.GetFieldByName("BattleTime",out BattleTime);
            data.GetFieldByName("BattleOil",out BattleOil);
            data.GetFieldByName("BattleEnergy",out BattleEnergy);
            data.GetFieldByName("BattleUranium",out BattleUranium);
		}
	}

	/// <summary>
	/// Passes the ShipName cell text through ExlDataMgr.GetTranslation. A missing row yields the
	/// literal text "null", not a null reference.
	/// </summary>
	public static string GetShipName(int Shipid)
	{
        ExlRow line = ExlDataMgr.Ship.GetRowById(Shipid);
        if(line != null)
        {
            return ExlDataMgr.GetTranslation(line.GetRowField(ShipName).ToString());
        }
         return "null";
	}

	/// <summary>
	/// Reads the same ResPhoto column as GetResPhotoIcon, so both return the same path, or the text
	/// "null" for a missing row.
	/// </summary>
	public static string GetShipIcon(int shipId)
	{
		ExlRow line = ExlDataMgr.Ship.GetRowById(shipId);

		if(line != null)
		{
			return line.GetRowField(ResPhoto).ToString();
		}
		return "null";
	}

    public static string GetResPhotoIcon(int shipId)
    {
        ExlRow line = ExlDataMgr.Ship.GetRowById(shipId);

        if (line != null)
        {
            return line.GetRowField(ResPhoto).ToString();
        }
        return "null";
    }

	/// <summary>
	/// Casts the cell directly, whereas GetShipRank and GetShipPower parse its text instead.
	/// </summary>
	public static int GetShipTypeInt(int shipId)
	{
		ExlRow line = ExlDataMgr.Ship.GetRowById(shipId);

		if(line != null)
		{
		 return (int)line.GetRowField(ShipType);
		}
		return 0;
	}

	public static int GetShipSpeed(int shipId)
	{
		ExlRow line = ExlDataMgr.Ship.GetRowById(shipId);
		if(line != null)
		{
			return (int)line.GetRowField(Speed);
		}
		return 0;
	}

	/// <summary>
	/// shipId % 3 picks the boost pair: 0 uses the YELLOW cargo buffs, 1 the RED and 2 the GREEN. A
	/// negative id with a nonzero remainder matches no case and falls through to 0, as does a
	/// missing row.
	/// </summary>
	public static int GetShipLoad(int shipId)
	{
		ExlRow line = ExlDataMgr.Ship.GetRowById(shipId);
		if(line != null)
		{
			switch (shipId%3)
			{
			case 0:
                    // The flat bonus is added first, then the rate is applied in ten-thousandths
                    // with integer division. For example, Load 1000, flat 200 and rate 1500 give
                    // 1200 * 11500 / 10000 = 1380.
                    return ((int)line.GetRowField(Load) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)ROLE_BOOSTSBUFFER.YELLOW_SHIP_CARGOCAPACITY)) * 
                        (10000 + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)ROLE_BOOSTSBUFFER.YELLOW_SHIP_CARGOCAPACITY_RATE)) / 10000;
			case 1:
					return ((int)line.GetRowField(Load) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)ROLE_BOOSTSBUFFER.RED_SHIP_CARGOCAPACITY)) * 
                    (10000 + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)ROLE_BOOSTSBUFFER.RED_SHIP_CARGOCAPACITY_RATE)) / 10000;
			case 2:
					return ((int)line.GetRowField(Load) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)ROLE_BOOSTSBUFFER.GREEN_SHIP_CARGOCAPACITY)) * 
                    (10000 + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)ROLE_BOOSTSBUFFER.GREEN_SHIP_CARGOCAPACITY_RATE)) / 10000;
			}
		}
		return 0;
	}

    /// <summary>
    /// Types 1 to 5 map to text ids 1137 to 1141 through ExlDataMgr.GetText. Any other type returns
    /// the literal "null".
    /// </summary>
    public static string GetShipType(int Type)
	{
		string type = "null";
		switch (Type) 
		{
            case 1: return type = ExlDataMgr.GetText(1137);
            case 2: return type = ExlDataMgr.GetText(1138);
            case 3: return type = ExlDataMgr.GetText(1139);
            case 4: return type = ExlDataMgr.GetText(1140);
            case 5: return type = ExlDataMgr.GetText(1141);
		}

		return type;
	}

	//得到下一等级的船
	public static int GetShipNextLvId(int rank,int type)
	{
		// Scans every row of the given type. For rank below 5 the last row whose ShipRank is rank
		// + 1 wins; for example, rank 2 returns the id of the last rank-3 ship of that type. For
		// rank 5 or more it returns -1, but only if at least one row of that type exists.
		// Otherwise, or when no rank + 1 ship is found, it returns 0.
		int shipId = 0;
		for (int i = 0; i < ExlDataMgr.Ship.GetRowCount(); i++) 
		{
			ExlRow line = ExlDataMgr.Ship.GetRowByIndex(i);
			if(line != null && (int)line.GetRowField(ShipType) == type )
			{
				if(rank < 5)
				{
					if((int)line.GetRowField(ShipRank) == (rank + 1))			
						shipId = (int)line.GetRowField(ShipId);
				}
				else 
				{
					shipId = -1;
				}
			}
		}
		
		return shipId;
	}

	//根据类型和等级得出船id
	public static int GetIdByTypeRank(int type,int rank)
	{
		// When several rows match both type and rank, the last one wins. It returns 0 when none
		// match.
		int shipid = 0;
		for (int i = 0; i < ExlDataMgr.Ship.GetRowCount(); i++) 
		{
			ExlRow line = ExlDataMgr.Ship.GetRowByIndex(i);
			if(line != null && (int)line.GetRowField(ShipType) == type &&
			   (int)line.GetRowField(ShipRank) == rank)
			{	
				shipid = (int)line.GetRowField(ShipId);
			}
		}
		return shipid;
	}

	//根据类型得出船id
	public static List<int> GetIdByType(int type)
	{
		// Collects the ids of every row with this ShipType in table order, or returns an empty
		// list when there are none.
		List<int> shipLst = new List<int>();

		for (int i = 0; i < ExlDataMgr.Ship.GetRowCount(); i++) 
		{
			ExlRow line = ExlDataMgr.Ship.GetRowByIndex(i);
			if(line != null && (int)line.GetRowField(ShipType) == type)
			{
				shipLst.Add((int)line.GetRowField(ShipId));
			}
		}

		return shipLst;
	}

	/// <summary>
	/// int.Parse on the cell text throws FormatException if SquareRes is not numeric. A missing row
	/// gives 0.
	/// </summary>
	public static int GetSquareResId(int shipId)
	{
		int Id = 0;
		ExlRow line = ExlDataMgr.Ship.GetRowById(shipId);
		if(line != null)
		{
				Id = int.Parse(line.GetRowField(SquareResId).ToString());
		}
		return Id;
	}

	/// <summary>
	/// Components are written as byte values over 255 because Unity's Color takes floats from 0 to
	/// 1, and every branch sets alpha to 1. Any type other than 1 or 2 takes the last branch.
	/// </summary>
	public static Color setTypeColor(int type)
	{
		Color color = Color.white;

		if(type == 1) //优势
		{
			color= new Color(234f/255f,79f/255f,72f/255f,255f/255f);
		}
		else if(type == 2) //弱势
		{
			color = new Color(83f/255f,201f/255f,72f/255f,255f/255f);
		}
		else //普通
		{
            color = new Color(226f / 255f, 194f / 255f, 97f / 255f, 255f / 255f);
		}
		
		return color;
	}

	/// <summary>
	///得到船的等级（1，2，3,4,5）
	/// </summary>
	public static int GetShipRank (int shipId)
	{
		// Parses the cell's text instead of casting it, so any stored type works as long as its
		// text is an integer. A missing row gives 0.
		int Id = 0;
		ExlRow line = ExlDataMgr.Ship.GetRowById(shipId);
		if(line != null)
		{
			Id = int.Parse(line.GetRowField(ShipRank).ToString());
		}
		return Id;
	}

	public static int GetShipPower (int shipId)
	{
		ExlRow line = ExlDataMgr.Ship.GetRowById(shipId);
		if(line != null)
		{
			// Parsed from text like GetShipRank, so a non-numeric Power cell throws
			// FormatException.
			return int.Parse(line.GetRowField(Power).ToString());
		}
		return  0;
	}

    /// <summary>
    /// Uses the same % 3 grouping as GetShipLoad: remainders 0 and 1 pick the first two paths. A
    /// negative id with a nonzero remainder lands in the last branch.
    /// </summary>
    public static string GetShipBgName(int ShipID)
    {
        if (ShipID % 3 == 0)
        {
            return "Textures/NewCommonIcons/TY_jianchuan_huang";
        }
        else if (ShipID % 3 == 1)
        {
            return "Textures/NewCommonIcons/TY_jianchuan_hong";
        }
        else
        {
            return "Textures/NewCommonIcons/TY_jianchuan_lv";
        }
    }

	#endregion
}
