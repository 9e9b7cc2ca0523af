/*
 * Finds which gift item to offer by scanning ExlDataMgr.GiftPush in table order and returning the
 * ItemId text of the first row whose conditions fit. GetItemId matches target type, operation,
 * level range, a '|' list of target IDs and a '|' list of qualities; the air and Cv wrappers fix
 * the target type at 0 and 1. Other lookups match an equipment ID under target type 5 or a needed
 * count inside a row's level range, and GetClose reads a gift's CloseType. The string searches
 * return an empty string when nothing fits.
 */
using System;

public class ExlField_GiftPush
{
	public static readonly int OrderId;

	public static readonly int TargetType;

	public static readonly int OperationType;

	public static readonly int TargetID;

	public static readonly int LeastLevel;

	public static readonly int HighestLevel;

	public static readonly int CurrentQuality;

	public static readonly int ItemId;

	public static readonly int CloseType;

	static ExlField_GiftPush()
	{
		ExlData giftPush = ExlDataMgr.GiftPush;
		if (giftPush != null)
		{
			giftPush.GetFieldByName("OrderId", out ExlField_GiftPush.OrderId);
			giftPush.GetFieldByName("TargetType", out ExlField_GiftPush.TargetType);
			giftPush.GetFieldByName("OperationType", out ExlField_GiftPush.OperationType);
			giftPush.GetFieldByName("TargetID", out ExlField_GiftPush.TargetID);
			giftPush.GetFieldByName("LeastLevel", out ExlField_GiftPush.LeastLevel);
			giftPush.GetFieldByName("HighestLevel", out ExlField_GiftPush.HighestLevel);
			giftPush.GetFieldByName("CurrentQuality", out ExlField_GiftPush.CurrentQuality);
			giftPush.GetFieldByName("ItemId", out ExlField_GiftPush.ItemId);
			giftPush.GetFieldByName("CloseType", out ExlField_GiftPush.CloseType);
		}
	}

	public static string GetAirUpItem(int infoid, int level, int Uptype, int quality)
	{
		return ExlField_GiftPush.GetItemId(infoid, level, 0, Uptype, quality);
	}

	public static string GetCvUpItem(int infoid, int level, int Uptype, int quality)
	{
		return ExlField_GiftPush.GetItemId(infoid, level, 1, Uptype, quality);
	}

	public static string GetItemIdForEquipId(int equipId, GiftOpertionEnum opertionType)
	{
		// ID 0 never matches; IDs are compared as text, so each TargetID token must be written
		// exactly as equipId.ToString() renders it.
		if (equipId == 0)
		{
			return string.Empty;
		}
		int rowCount = ExlDataMgr.GiftPush.GetRowCount();
		ExlRow exlRow = null;
		string a = equipId.ToString();
		for (int i = 0; i < rowCount; i++)
		{
			exlRow = ExlDataMgr.GiftPush.GetRowByIndex(i);
			if (exlRow != null && (int)exlRow.GetRowField(ExlField_GiftPush.TargetType) == 5 && (int)exlRow.GetRowField(ExlField_GiftPush.OperationType) == (int)opertionType)
			{
				string[] targetIds = exlRow.GetRowField(ExlField_GiftPush.TargetID).ToString().Split(new char[]
				{
					'|'
				});
				for (int j = 0; j < targetIds.Length; j++)
				{
					if (targetIds[j].Equals(a))
					{
						return exlRow.GetRowField(ExlField_GiftPush.ItemId).ToString();
					}
				}
			}
			exlRow = null;
		}
		return string.Empty;
	}

	public static string GetResForNeedCount(GiftPushEnum resType, long needCount)
	{
		if (needCount < 1L)
		{
			return string.Empty;
		}
		int rowCount = ExlDataMgr.GiftPush.GetRowCount();
		ExlRow exlRow = null;
		for (int i = 0; i < rowCount; i++)
		{
			exlRow = ExlDataMgr.GiftPush.GetRowByIndex(i);
			if (exlRow != null && (int)exlRow.GetRowField(ExlField_GiftPush.TargetType) == (int)resType)
			{
				int leastLevel = (int)exlRow.GetRowField(ExlField_GiftPush.LeastLevel);
				int highestLevel = (int)exlRow.GetRowField(ExlField_GiftPush.HighestLevel);
				// LeastLevel and HighestLevel act as inclusive bounds on needCount; counts below 1
				// were already turned away above.
				if (leastLevel <= needCount && needCount <= highestLevel)
				{
					return exlRow.GetRowField(ExlField_GiftPush.ItemId).ToString();
				}
			}
			exlRow = null;
		}
		return string.Empty;
	}

	public static string GetItemId(int infoid, int level, int targetType, int Uptype, int quality)
	{
		if (targetType == 0)
		{
			// For target type 0 the incoming ID is first replaced by the result of
			// ExlField_AirPlane.GetPlaneTypeID, so TargetID tokens are compared against that value
			// rather than the raw infoid.
			infoid = ExlField_AirPlane.GetPlaneTypeID(infoid);
		}
		int rowCount = ExlDataMgr.GiftPush.GetRowCount();
		ExlRow exlRow = null;
		for (int i = 0; i < rowCount; i++)
		{
			exlRow = ExlDataMgr.GiftPush.GetRowByIndex(i);
			if (exlRow != null && (int)exlRow.GetRowField(ExlField_GiftPush.TargetType) == targetType && (int)exlRow.GetRowField(ExlField_GiftPush.OperationType) == Uptype && (int)exlRow.GetRowField(ExlField_GiftPush.LeastLevel) <= level && (int)exlRow.GetRowField(ExlField_GiftPush.HighestLevel) >= level)
			{
				string targetIdText = exlRow.GetRowField(ExlField_GiftPush.TargetID).ToString();
				string[] targetIds = targetIdText.Split(new char[]
				{
					'|'
				});
				string qualityText = exlRow.GetRowField(ExlField_GiftPush.CurrentQuality).ToString();
				string[] qualities = qualityText.Split(new char[]
				{
					'|'
				});
				// A row needs infoid among its TargetID tokens and then either a CurrentQuality
				// cell of exactly "0", which accepts any quality, or quality among its tokens;
				// with TargetID "101|102", CurrentQuality "2|3", infoid 102 and quality 3 the row
				// matches, while quality 1 moves the scan to later rows. Every token must parse as
				// an int or int.Parse throws.
				for (int j = 0; j < targetIds.Length; j++)
				{
					if (int.Parse(targetIds[j]) == infoid)
					{
						if (qualityText == "0")
						{
							return exlRow.GetRowField(ExlField_GiftPush.ItemId).ToString();
						}
						for (int k = 0; k < qualities.Length; k++)
						{
							if (int.Parse(qualities[k]) == quality)
							{
								return exlRow.GetRowField(ExlField_GiftPush.ItemId).ToString();
							}
						}
					}
				}
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Returns true only when the first row listing giftId among its '|'-separated ItemId tokens
	/// has CloseType text "2"; a gift listed in no row also returns true, while a listed gift with
	/// any other CloseType returns false.
	/// </summary>
	public static bool GetClose(int giftId)
	{
		int rowCount = ExlDataMgr.GiftPush.GetRowCount();
		ExlRow exlRow = null;
		string a = giftId.ToString();
		for (int i = 0; i < rowCount; i++)
		{
			exlRow = ExlDataMgr.GiftPush.GetRowByIndex(i);
			if (exlRow != null)
			{
				string[] itemIds = exlRow.GetRowField(ExlField_GiftPush.ItemId).ToString().Split(new char[]
				{
					'|'
				});
				for (int j = 0; j < itemIds.Length; j++)
				{
					if (itemIds[j].Equals(a))
					{
						return exlRow.GetRowField(ExlField_GiftPush.CloseType).ToString().Equals("2");
					}
				}
			}
			exlRow = null;
		}
		return true;
	}
}
