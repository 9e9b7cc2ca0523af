/*
 * Resolves the column indices of the Direction table once, in the static constructor, and then
 * scans its rows for one whose FromAngle to ToAngle range holds a given angle. GetRotation reads
 * the Rotation flag of the first matching row. GetAnimationRes also filters rows by ResType and by
 * the CVLimit cell. It then either hands off to ExlField_MarchAnimation or returns the Res_YS,
 * Res_ZC or Res_JJ cell for the requested animation type. Both methods stop at the first matching
 * row, so where angle ranges overlap, table order decides which row wins.
 */
using UnityEngine;

public class ExlField_Direction
{

	
	/// <summary>
	/// Each field holds the column index that GetFieldByName returns for the column of the same
	/// name. If ExlDataMgr.Direction is null when the class is first touched, every index stays at
	/// 0.
	/// </summary>
	public static readonly int ID;
	public static readonly int ResType;
	public static readonly int CVLimit;
	public static readonly int FromAngle;
	public static readonly int ToAngle;
	public static readonly int Rotation;
	public static readonly int Res_YS;
	public static readonly int Res_ZC;
	public static readonly int Res_JJ;
	public static readonly int PirateAC_id;
	
	static ExlField_Direction()
	{
		ExlData exlData = ExlDataMgr.Direction;
		if (exlData != null)
		{
			exlData.GetFieldByName("ID", out ID);
			exlData.GetFieldByName("ResType", out ResType);
			exlData.GetFieldByName("CVLimit", out CVLimit);
			exlData.GetFieldByName("FromAngle", out FromAngle);
			exlData.GetFieldByName("ToAngle", out ToAngle);
			exlData.GetFieldByName("Rotation", out Rotation);
			exlData.GetFieldByName("Res_YS", out Res_YS);
			exlData.GetFieldByName("Res_ZC", out Res_ZC);
			exlData.GetFieldByName("Res_JJ", out Res_JJ);
			exlData.GetFieldByName("PirateAC_id", out PirateAC_id);
		}
	}
	/// <summary>
	/// Returns true only when the first row whose range includes the angle has Rotation equal to 1.
	/// Both ends of the range are inclusive, so an angle on a shared boundary goes to the earlier
	/// row, and an angle that matches no row gives false.
	/// </summary>
	public static bool GetRotation(float angle)
	{
		for (int i = 0; i <= ExlDataMgr.Direction.GetRowCount(); i++)
		{
			ExlRow er = ExlDataMgr.Direction.GetRowByIndex(i);
			// Rows that come back as null are passed over.
			if (er != null)
			{
                if ((float)er.GetRowField(FromAngle) <= angle && (float)er.GetRowField(ToAngle) >= angle)
                {
                    int rotation = (int)er.GetRowField(Rotation);
                    if (rotation == 1)
                   {
                       return true;
                   }
                   else
                   {
                       return false;
                   }
                }
            }
        }
        return false;
	}
    /// <summary>
    /// When pirateLevel is nonzero, only rows whose ResType is not 1 and whose CVLimit is a
    /// two-part "min,max" pair bracketing the level can match. For example, CVLimit "5,10" with
    /// pirateLevel 7 matches, and that row's PirateAC_id replaces HeroID for the march animation
    /// lookup. The type argument is ignored on this path.
    /// </summary>
    public static string GetAnimationRes(float angle, WorldAnimationEnum type = WorldAnimationEnum.Xingjun,int HeroID =10001, int pirateLevel = 0)
    {
        GameDebug.Log("HeroID" + HeroID + " type" + type);
        string result = string.Empty;
        string CVLimit_1 = string.Empty;
        if (pirateLevel != 0)
        {
            for (int i = 0; i <= ExlDataMgr.Direction.GetRowCount(); i++)
            {
                ExlRow er = ExlDataMgr.Direction.GetRowByIndex(i);
                if (er != null)
                {
                    if ((int)er.GetRowField(ResType) == 1)
                    {
                        continue;
                    }
                    // CVLimit is read as text and split on commas. Rows whose cell does not split
                    // into exactly two parts are skipped on the pirate path.
                    CVLimit_1 = er.GetRowField(CVLimit).ToString();
                    string[] CVLimit_array = CVLimit_1.Split(',');
                    if (CVLimit_array.Length == 2)
                    {
                        if (pirateLevel <= int.Parse(CVLimit_array[1]) && pirateLevel >= int.Parse(CVLimit_array[0]))
                        {
                            if ((float)er.GetRowField(FromAngle) <= angle && (float)er.GetRowField(ToAngle) >= angle)
                            {
                                HeroID = (int)er.GetRowField(PirateAC_id);
                                result = ExlField_MarchAnimation.GetAnimationRes(angle, HeroID);
                                return result;
                            }
                        }
                    }
                }
            }
            // No row fit both the level and the angle, so the march animation for hero 10001 is
            // returned.
            return ExlField_MarchAnimation.GetAnimationRes(angle, 10001);
        }
        // On the non-pirate path, rows with ResType 2 are skipped. A one-part CVLimit must equal
        // HeroID, so "10002" serves only hero 10002. A cell with any other number of parts does
        // not restrict the hero.
        for (int i = 0; i <= ExlDataMgr.Direction.GetRowCount(); i++)
        {
            ExlRow er = ExlDataMgr.Direction.GetRowByIndex(i);
            if (er != null)
            {
                if (pirateLevel != 0)
                {
                    if ((int)er.GetRowField(ResType) == 1)
                    {
                        continue;
                    }
                }
                else
                {
                    if ((int)er.GetRowField(ResType) == 2)
                    {
                        continue;
                    }
                }
                CVLimit_1 = er.GetRowField(CVLimit).ToString();
                string[] CVLimit_array = CVLimit_1.Split(',');
                if (CVLimit_array.Length == 1)
                {
                    if (HeroID != int.Parse(CVLimit_array[0]))
                        continue;
                }
                // The first row whose inclusive angle range holds the angle decides the result.
                // Xingjun goes through ExlField_MarchAnimation with HeroID, and the other three
                // types read their own column as text. Any other type value leaves the result
                // empty.
                if ((float)er.GetRowField(FromAngle) <= angle && (float)er.GetRowField(ToAngle) >= angle)
                {
                    if (type == WorldAnimationEnum.Xingjun)
                    {
                        result = ExlField_MarchAnimation.GetAnimationRes(angle, HeroID);
                    }
                    else if (type == WorldAnimationEnum.Yunshu)
                    {
                        result = er.GetRowField(Res_YS).ToString();
                    }
                    else if (type == WorldAnimationEnum.Zhencha)
                    {
                        result = er.GetRowField(Res_ZC).ToString();
                    }
                    else if (type == WorldAnimationEnum.Jijie)
                    {
                        result = er.GetRowField(Res_JJ).ToString();
                    }
                    return result;
                }
            }
        }
        // Reached only when no row matched, so the result is string.Empty.
        return result;
    }
}
