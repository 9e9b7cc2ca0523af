/*
 * Resolves the four column indices of the BuyKey table once, on first use, leaving them all at 0
 * if ExlDataMgr.BuyKey is null then.
 */
using UnityEngine;

public class ExlField_BuyKey
{
	public static readonly int ID;
	public static readonly int KeyNumber;
	public static readonly int PayGroup;
	public static readonly int ItemID;

	static ExlField_BuyKey ()
	{
		ExlData expData = ExlDataMgr.BuyKey;
		if (expData != null)
		{
			expData.GetFieldByName("ID", out ID);
			expData.GetFieldByName("KeyNumber", out KeyNumber);
			expData.GetFieldByName("PayGroup", out PayGroup);
			expData.GetFieldByName("ItemID", out ItemID);
		}
	}
}
