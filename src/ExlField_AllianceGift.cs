/// <summary>
/// Resolves the AllianceGift column indices, including three arrays of twenty numbered columns, and
/// offers lookups by gift id plus a search by quality and level. The lookups by id read
/// ExlDataMgr.AllianceGift directly.
/// </summary>
public class ExlField_AllianceGift
{

	public static readonly int GiftID;
	public static readonly int GiftQuality;
	public static readonly int QualityID;
	public static readonly int GiftExp;
	public static readonly int Gift_Lv;
	public static readonly int[] RandItem;
	public static readonly int[] Number;
	public static readonly int[] Pro;
	public static readonly int Icon;


	static ExlField_AllianceGift()
	{
		ExlData data = ExlDataMgr.AllianceGift;
		if(data != null)
		{
			data.GetFieldByName("GiftID",out GiftID);
			data.GetFieldByName("GiftQuality",out GiftQuality);
			data.GetFieldByName("QualityID",out QualityID);
			data.GetFieldByName("GiftExp",out GiftExp);
			data.GetFieldByName("Gift_Lv",out Gift_Lv);
			data.GetFieldByName("Icon",out Icon);
			// The arrays are created only inside the null check. If the table is null they stay
			// null, so index them only after confirming the table loaded.
			RandItem = new int[20];
			Number = new int[20];
			Pro = new int[20];
			for(int i=1; i<=20; i++)
			{
				// i runs from 1 to 20 so the built names are RandItem1 to RandItem20, stored in
				// slots 0 to 19. Number and Pro follow the same numbering.
				data.GetFieldByName(string.Format("RandItem{0}", i),out RandItem[i-1]);
				data.GetFieldByName(string.Format("Number{0}", i),out Number[i-1]);
				data.GetFieldByName(string.Format("Pro{0}", i),out Pro[i-1]);
			}
		}
	}


	public static string GetGiftName(int giftId)
	{
		ExlRow row = ExlDataMgr.AllianceGift.GetRowById(giftId);
		if(row != null)
		{
			return ExlDataMgr.GetTranslation(row.GetRowField(GiftQuality).ToString());
		}
		// A missing row gives the literal text "null", not an empty string.
		return "null";
	}


	public static int GetGiftExp(int giftId)
	{
		ExlRow row = ExlDataMgr.AllianceGift.GetRowById(giftId);
		if(row != null)
		{
			// The cast requires the cell to hold a boxed int. Any other stored type throws
			// InvalidCastException.
			return (int)row.GetRowField(GiftExp);
		}
		return 0;
	}
	

	public static string GetGiftIcon(int giftId)
	{
		ExlRow row = ExlDataMgr.AllianceGift.GetRowById(giftId);
		if(row != null)
		{
			return row.GetRowField(Icon).ToString();
		}
		return "null";
	}


	/// <summary>
	/// Returns the first row, in index order, whose QualityID equals qua and whose Gift_Lv equals
	/// level. It returns null when no row matches. int.Parse throws if either cell is not an
	/// integer.
	/// </summary>
	public static ExlRow GetLineForQuaANDLevel(int qua, int level)
	{
		for(int i=0; i<ExlDataMgr.AllianceGift.GetRowCount(); i++)
		{
			ExlRow row = ExlDataMgr.AllianceGift.GetRowByIndex(i);
			if(row != null)
			{
				if(int.Parse(row.GetRowField(QualityID).ToString()) == qua &&
				   int.Parse(row.GetRowField(Gift_Lv).ToString()) == level)
				{
					return row;
				}
			}
		}
		return null;
	}
}
