/*
 * Resolves the column positions of ExlDataMgr.GoddessChest by name, including three numbered item
 * slots with ItemID, ItemNum and Probability each, and offers one lookup that returns a chest
 * row's Type.
 */
using System;
using UnityEngine;

public class ExlField_GoddessChest : MonoBehaviour
{
	public static readonly int ID;

	public static readonly int Type;

	public static readonly int ItemID_1;

	public static readonly int ItemNum_1;

	public static readonly int Probability_1;

	public static readonly int ItemID_2;

	public static readonly int ItemNum_2;

	public static readonly int Probability_2;

	public static readonly int ItemID_3;

	public static readonly int ItemNum_3;

	public static readonly int Probability_3;

	/// <summary>
	/// Runs once before the first member access; if the table is null then, every position stays at
	/// its default of 0.
	/// </summary>
	static ExlField_GoddessChest()
	{
		ExlData goddessChest = ExlDataMgr.GoddessChest;
		if (goddessChest != null)
		{
			goddessChest.GetFieldByName("ID", out ExlField_GoddessChest.ID);
			goddessChest.GetFieldByName("Type", out ExlField_GoddessChest.Type);
			goddessChest.GetFieldByName("ItemID_1", out ExlField_GoddessChest.ItemID_1);
			goddessChest.GetFieldByName("ItemNum_1", out ExlField_GoddessChest.ItemNum_1);
			goddessChest.GetFieldByName("Probability_1", out ExlField_GoddessChest.Probability_1);
			goddessChest.GetFieldByName("ItemID_2", out ExlField_GoddessChest.ItemID_2);
			goddessChest.GetFieldByName("ItemNum_2", out ExlField_GoddessChest.ItemNum_2);
			goddessChest.GetFieldByName("Probability_2", out ExlField_GoddessChest.Probability_2);
			goddessChest.GetFieldByName("ItemID_3", out ExlField_GoddessChest.ItemID_3);
			goddessChest.GetFieldByName("ItemNum_3", out ExlField_GoddessChest.ItemNum_3);
			goddessChest.GetFieldByName("Probability_3", out ExlField_GoddessChest.Probability_3);
		}
	}

	/// <summary>
	/// Looks up Id in ExlDataMgr.GoddessChest and reads the Type column. Returns 0 when no row is
	/// found.
	/// </summary>
	public static int GetWishingType(int Id)
	{
		ExlRow rowById = ExlDataMgr.GoddessChest.GetRowById(Id);
		if (rowById != null)
		{
			// The Type cell must box an int, or this unboxing cast throws InvalidCastException.
			return (int)rowById.GetRowField(ExlField_GoddessChest.Type);
		}
		return 0;
	}
}
