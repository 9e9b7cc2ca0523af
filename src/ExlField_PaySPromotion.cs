/*
 * Resolves column indices for the SalePromotion table once, in the static constructor. The source
 * columns use lower-case names, and "promotion_id" maps to ID. There are no getters.
 */
using UnityEngine;

public class ExlField_PaySPromotion
{
	public static readonly int ID;

	//"货币类型"  
	public static readonly int SP_Currency;

	//"商品ID"
	public static readonly int SP_ItemId;

	//"商品数量"
	public static readonly int SP_ItemCount;

	//"原价"
	public static readonly int SP_OrginalAmount;

	//"现价"
	public static readonly int SP_Amount;

	static ExlField_PaySPromotion ()
	{
		// Reads ExlDataMgr.SalePromotion; if it is null, every index stays 0.
		ExlData data = ExlDataMgr.SalePromotion;
		if (null != data) {
			data.GetFieldByName ("promotion_id", out ID);
			data.GetFieldByName ("currency", out SP_Currency);
			data.GetFieldByName ("item_id", out SP_ItemId);
			data.GetFieldByName ("item_count", out SP_ItemCount);
			data.GetFieldByName ("orginal_amount", out SP_OrginalAmount);
			data.GetFieldByName ("amount", out SP_Amount);
		}
	}

}
