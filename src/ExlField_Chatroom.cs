/// <summary>
/// 聊天室ID
/// </summary>
public class ExlField_Chatroom
{
	/// <summary>
	/// Runs once before the first member is used; with no Chatroom table, ID and Text stay 0.
	/// </summary>
	static ExlField_Chatroom()
	{
        ExlData data = ExlDataMgr.Chatroom;
		if (data != null)
		{
			data.GetFieldByName("ID", out ID);
            data.GetFieldByName("Text", out Text);
		}
	}
    /// <summary>
    /// 根据聊天室ID返回聊天室文本
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static string GetText(int id)
    {
        ExlRow row = ExlDataMgr.Chatroom.GetRowById(id);
        if (row != null)
        {
            // The Text cell is treated as a translation key and passed through GetTranslation; an
            // unknown id gives string.Empty instead.
            return ExlDataMgr.GetTranslation(row.GetRowField(Text).ToString());
        }
        else
        {
            return string.Empty;
        }
    }

	public static readonly int ID;
    public static readonly int Text;
}
