/*
 * Exposes three integer columns of the blessing table by row ID, with column positions resolved by
 * name once in the static constructor and left at 0 if ExlDataMgr.GolddessBless is null then.
 */
using UnityEngine;

/// <summary>
/// Column positions for the blessing table. Each getter reads the row by id from
/// ExlDataMgr.GolddessBless, using these positions.
/// </summary>
public class ExlField_GoddessBless : MonoBehaviour
{
	public static readonly int ID;

	public static readonly int Ifchest;

	public static readonly int ItemID;

	public static readonly int GodnessNum;

	public static readonly int IfUseParameter;

	public static readonly int Weight;

	/// <summary>
	/// Runs once before the first member access; all six lookups are skipped together when the
	/// table is null.
	/// </summary>
	static ExlField_GoddessBless()
	{
		ExlData golddessBless = ExlDataMgr.GolddessBless;
		if (golddessBless != null)
		{
			golddessBless.GetFieldByName("ID", out ExlField_GoddessBless.ID);
			golddessBless.GetFieldByName("Ifchest", out ExlField_GoddessBless.Ifchest);
			golddessBless.GetFieldByName("ItemID", out ExlField_GoddessBless.ItemID);
			golddessBless.GetFieldByName("GodnessNum", out ExlField_GoddessBless.GodnessNum);
			golddessBless.GetFieldByName("IfUseParameter", out ExlField_GoddessBless.IfUseParameter);
			golddessBless.GetFieldByName("Weight", out ExlField_GoddessBless.Weight);
		}
	}

	public static int GetGodnessNum(int Id)
	{
		ExlRow rowById = ExlDataMgr.GolddessBless.GetRowById(Id);
		if (rowById != null)
		{
			// Each getter returns 0 for an unknown ID, which cannot be told apart from a stored 0;
			// the cell must box an int for the cast.
			return (int)rowById.GetRowField(ExlField_GoddessBless.GodnessNum);
		}
		return 0;
	}

	public static int GetUseParameter(int Id)
	{
		ExlRow rowById = ExlDataMgr.GolddessBless.GetRowById(Id);
		if (rowById != null)
		{
			return (int)rowById.GetRowField(ExlField_GoddessBless.IfUseParameter);
		}
		return 0;
	}

	public static int GetChest(int Id)
	{
		ExlRow rowById = ExlDataMgr.GolddessBless.GetRowById(Id);
		if (rowById != null)
		{
			return (int)rowById.GetRowField(ExlField_GoddessBless.Ifchest);
		}
		return 0;
	}
}
