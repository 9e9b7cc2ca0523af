/// <summary>
/// 聊天室频率限制ID
/// </summary>
public class ExlField_ChatroomLimit
{
	/// <summary>
	/// Resolves the five handles once before first use; when ExlDataMgr.ChatroomLimit is null they
	/// all stay 0.
	/// </summary>
	static ExlField_ChatroomLimit()
	{
        ExlData data = ExlDataMgr.ChatroomLimit;
		if (data != null)
		{
			data.GetFieldByName("Limits", out Limits);
            data.GetFieldByName("Owner", out Owner);
            data.GetFieldByName("Admins", out Admins);
            data.GetFieldByName("Users", out Users);
            data.GetFieldByName("Banned", out Banned);
		}
	}

    /// <summary>
    /// 根据类型和限制ID取得限制的时间
    /// </summary>
    /// <param name="job">1:群主</param>
    /// <param name="limitsId"></param>
    /// <returns></returns>
    public static int GetChatRoomLimit(int job, int limitsId)
    {
        ExlRow row = ExlDataMgr.ChatroomLimit.GetRowById(limitsId);
        if (row != null)
        {
            // job picks the column: 1 Owner, 2 Admins, 3 Users, 4 Banned. For example job 3 with
            // limitsId 5 returns the Users cell of the row that GetRowById finds for 5.
            switch (job)
            {
                case 1:
                    return (int)row.GetRowField(Owner);
                case 2:
                    return (int)row.GetRowField(Admins);
                case 3:
                    return (int)row.GetRowField(Users);
                case 4:
                    return (int)row.GetRowField(Banned);
            }
        }
        // Reached for an unknown limitsId or a job outside 1 to 4, so 0 also stands for no match.
        return 0;
    }

	public static readonly int Limits;
    public static readonly int Owner;
    public static readonly int Admins;
    public static readonly int Users;
    public static readonly int Banned;
}
