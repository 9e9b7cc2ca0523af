/*
 * Holds one sign-up window of a season, built from a BattleSignUp table row: start and end
 * timestamps, sign-up id, battle count and the battle time ids parsed from a '|'-separated cell.
 * The time by which every listed battle is over is computed once in the constructor from those
 * ids. Static helpers match a row to a season and order beans by start time, while IsLawful and
 * IsOver compare a given server time against the sign-up end and the all-battles-over time.
 */
using System;

/// <summary>
/// 联赛Bean
/// </summary>
public class LeagueMatchTimeBean
{
	/// <summary>
	/// 开始时间(时间戳)
	/// </summary>
	public long startTime;
	/// <summary>
	/// 结束时间(时间戳)
	/// </summary>
	public long endTime;
	/// <summary>
	/// 报名的Id
	/// </summary>
	public int SignUpId;
	/// <summary>
	/// 联赛时光Id:如S1
	/// </summary>
	public int seasonId;
	/// <summary>
	/// 联赛数组
	/// </summary>
	public int[] BattleTimeIds;
	/// <summary>
	/// 联赛场次
	/// </summary>
	public int battleCount;
	/// <summary>
	/// 本次报名所有战斗都已经打完的时间
	/// </summary>
	private long AllBattleOverTimes;

    public LeagueMatchTimeBean(int seasonId, ExlRow battleSignupTime)
    {
        // IsLawful compares endTime directly with the caller's server time, so both must be in the
        // same unit.
        startTime = DateTimeExtend.ToTimeStamp(battleSignupTime.GetRowField(ExlField_BattleSignUp.SignUpStartTime).ToString());
        endTime = DateTimeExtend.ToTimeStamp(battleSignupTime.GetRowField(ExlField_BattleSignUp.SignUpEndTime).ToString());
        // A failed parse leaves the field at 0 with no error.
        int.TryParse(battleSignupTime.GetRowField(ExlField_BattleSignUp.SignUpId).ToString(), out SignUpId);
        int.TryParse(battleSignupTime.GetRowField(ExlField_BattleSignUp.BattleTimes).ToString(), out battleCount);
        // Null when the cell is empty; it is passed to GetBattlesOverTime as is.
        BattleTimeIds = GetIntArray(battleSignupTime.GetRowField(ExlField_BattleSignUp.BattleTimeRank).ToString());

        AllBattleOverTimes = ExlField_BattleTime.GetBattlesOverTime(BattleTimeIds);

        this.seasonId = seasonId;
    }

    /// <summary>
    /// Splits on '|': "101|102|103" gives [101, 102, 103]; null or empty input gives null, and a
    /// piece that does not parse is logged and left as 0, so "101||103" gives [101, 0, 103].
    /// </summary>
    private int[] GetIntArray(string str)
    {
        if (str == null || string.IsNullOrEmpty(str))
        {
            return null;
        }

        string[] strArray = str.Split('|');
        if (strArray.Length == 1 && strArray[0].Equals(string.Empty))
        {
            return null;
        }

        int[] temp = new int[strArray.Length];
        for (int i = 0; i < strArray.Length; i++)
        {
            if (int.TryParse(strArray[i], out temp[i]) == false)
            {
                GameDebug.LogError("==转换BattleSignup表配的战斗时间有问题，请处理==");
            }
        }
        return temp;
    }


	/// <summary>
	/// 是否是本赛季结算时间
	/// </summary>
    public static bool IsInTime(ExlRow battleSignupTime, int seasonId)
	{
        // Compares the row's BattleRank cell with seasonId; an unparsable cell becomes 0 and
        // matches only seasonId 0.
        int serverId = 0;
        int.TryParse(battleSignupTime.GetRowField(ExlField_BattleSignUp.BattleRank).ToString(), out serverId);
        if(serverId == seasonId)
        {
            return true;
        }
        return false;
	}
	/// <summary>
	/// 开始时间排序
	/// </summary>
	/// <param name="x"></param>
	/// <param name="y"></param>
	/// <returns></returns>
	public static int SortTime(LeagueMatchTimeBean x, LeagueMatchTimeBean y)
	{
		// Nulls sort before beans; otherwise ascending by startTime, with equal starts giving 0.
		int result = 0;
		if (x == null && y == null)
		{
			return 0;
		}
		if (x != null && y == null)
		{
			return 1;
		}
		if (x == null && y != null)
		{
			return -1;
		}
		else if (x.startTime > y.startTime)
		{
			result = 1;
		}
		else if (x.startTime < y.startTime)
		{
			result = -1;
		}
		return result;
	}

	/// <summary>
	/// 本次报名信息是否仍合法
	/// </summary>
	/// <param name="serverTime">服务器当前时间</param>
	public bool IsLawful(long serverTime)
	{
		// Valid up to and including endTime.
		if (serverTime > endTime)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// 验证本次报名信息是否结束
	/// </summary>
	/// <param name="serverTime">服务器当前时间</param>
	public bool IsOver(long serverTime)
	{
		// True only once serverTime is strictly later than the all-battles-over time.
		if (serverTime > AllBattleOverTimes)
		{
			return true;
		}

		return false;
	}
}
