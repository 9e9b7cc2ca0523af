using System.Reflection;

/// <summary>
/// 产出关卡: each content (evolution stage) with its type, priority and up to four goods, each
/// good with its class, page, price, limits and prerequisites. Every field is the index of the
/// column of the same name.
/// </summary>
public class ExlField_WorkContent
{
	public static int ContentId, ContentType, Priority, IfPush, SubHeading, ServerID;
	public static int Acquire_1, Acquire_2, Acquire_3, Acquire_4;
	public static int BuyNum_1, BuyNum_2, BuyNum_3, BuyNum_4;
	public static int Class_1, Class_2, Class_3, Class_4;
	public static int ConsumeID_1, ConsumeID_2, ConsumeID_3, ConsumeID_4;
	public static int ConsumeNumber_1, ConsumeNumber_2, ConsumeNumber_3, ConsumeNumber_4;
	public static int GoldNum_1, GoldNum_2, GoldNum_3, GoldNum_4;
	public static int IfReplenish_1, IfReplenish_2, IfReplenish_3, IfReplenish_4;
	public static int ItemPrice_1, ItemPrice_2, ItemPrice_3, ItemPrice_4;
	public static int LimitGroup_1, LimitGroup_2, LimitGroup_3, LimitGroup_4;
	public static int LimitNum_1, LimitNum_2, LimitNum_3, LimitNum_4;
	public static int Page_1, Page_2, Page_3, Page_4;
	public static int PreNeed_1, PreNeed_2, PreNeed_3, PreNeed_4;
	public static int PreNeed_Level_1, PreNeed_Level_2, PreNeed_Level_3, PreNeed_Level_4;
	public static int Price_1, Price_2, Price_3, Price_4;
	public static int Slogan_1, Slogan_2, Slogan_3, Slogan_4;

	static ExlField_WorkContent()
	{
		ExlData data = ExlDataMgr.WorkContent;
		if (data != null)
		{
			foreach (FieldInfo field in typeof(ExlField_WorkContent).GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				int index;
				data.GetFieldByName(field.Name, out index);
				field.SetValue(null, index);
			}
		}
	}

	/// <summary>
	/// Whether the content is open on the current server (its ServerID ranges); false for an
	/// unknown content.
	/// </summary>
	public static bool GetServerISOpen(int contentId)
	{
		ExlRow row = ExlDataMgr.WorkContent.GetRowById(contentId);
		return row != null && ExlDataMgr.IsCurrentServer(row.GetRowField(ServerID).ToString());
	}
}
