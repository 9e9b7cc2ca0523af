/// <summary>
/// Resolves BossHP column positions by name and finds a boss's HP for the current number of server
/// start days.
/// </summary>
public class ExlField_BossHP
{

	public static readonly int ID;

	public static readonly int BossID;

	public static readonly int BossHP;

	public static readonly int AreaStart;

    static ExlField_BossHP()
    {
        ExlData ex = ExlDataMgr.BossHP;

        if (ex != null)
        {
            ex.GetFieldByName("ID", out ID);
            ex.GetFieldByName("BossID", out BossID);
            ex.GetFieldByName("BossHP", out BossHP);
            ex.GetFieldByName("AreaStart", out AreaStart);
        }
    }

	/// <summary>
	/// 获取首领所有血量,根据区服开启天数
	/// </summary>
	/// <returns>The boss all HP.</returns>
	public static int GetBossAllHP(int bossid)
	{
		// Returns the BossHP of the first row whose BossID matches and whose AreaStart 'from,to'
		// range contains GameStartDays, with both ends inclusive: with '1,7', days 1 through 7
		// match, and day 8 moves on to later rows. Null rows and ranges without exactly two parts
		// are skipped, and no match gives 0.
		for (int i=0; i <= ExlDataMgr.BossHP.GetRowCount (); i++) {
			ExlRow row = ExlDataMgr.BossHP.GetRowByIndex (i);
			if(row != null && (int)row.GetRowField(ExlField_BossHP.BossID) == bossid)
			{
				string areaStr = row.GetRowField(ExlField_BossHP.AreaStart).ToString();
				string[] arr = areaStr.Split(',');
				if(arr.Length == 2 && Singleton<Game>.Instance.GameStartDays >= int.Parse(arr[0]) && Singleton<Game>.Instance.GameStartDays <= int.Parse(arr[1]))
				{
					return (int)row.GetRowField(ExlField_BossHP.BossHP);
				}
				
			}
		}
		return 0;
	}
	
}
