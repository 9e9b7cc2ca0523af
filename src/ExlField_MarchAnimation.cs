/*
 * Picks a march animation row by hero id and angle, then turns its cells into a resource name and
 * a uniform scale. Column indices are resolved once in the static constructor. getBattleLine does
 * the row search, and GetAnimationRes and GetScale consume the row it returns. When no row
 * matches, they fall back to an empty string or Vector3.one.
 */
using System.Globalization;
using UnityEngine;

public class ExlField_MarchAnimation
{
	public static readonly int ID = 0;
	public static readonly int CVLimit = 0;
	public static readonly int FromAngle = 0;
	public static readonly int ToAngle = 0;
	public static readonly int Rotation = 0;
	public static readonly int ShipColor = 0;
	public static readonly int AtlasName = 0;
	public static readonly int SpriteName = 0;
	public static readonly int _3DAnimationRes = 0;
	public static readonly int _3DACRes = 0;
	public static readonly int IfWater = 0;
	public static readonly int Scale = 0;

	static ExlField_MarchAnimation()
	{
		ExlData exl = ExlDataMgr.MarchAnimation;
		if (exl == null) return;
		exl.GetFieldByName("ID", out ID);
		exl.GetFieldByName("CVLimit", out CVLimit);
		exl.GetFieldByName("FromAngle", out FromAngle);
		exl.GetFieldByName("ToAngle", out ToAngle);
		exl.GetFieldByName("Rotation", out Rotation);
		exl.GetFieldByName("ShipColor", out ShipColor);
		exl.GetFieldByName("AtlasName", out AtlasName);
		exl.GetFieldByName("SpriteName", out SpriteName);
        exl.GetFieldByName("3DAnimationRes", out _3DAnimationRes);
        exl.GetFieldByName("3DACRes", out _3DACRes);
        exl.GetFieldByName("IfWater", out IfWater);
        exl.GetFieldByName("Scale", out Scale);
	}

    /// <summary>
    /// Returns the 3DAnimationRes cell of the row chosen by getBattleLine, or an empty string when
    /// no row matches.
    /// </summary>
    public static string GetAnimationRes(float angle, int HeroID = 10001)
    {
        string resultStr =string.Empty;
        ExlRow row = getBattleLine(angle, HeroID);     
        if (row != null)
        {
            return row.GetRowField(_3DAnimationRes).ToString();
        }

        return resultStr;
    }
    /// <summary>
    /// Skips rows whose CVLimit differs from HeroID, then returns the first remaining row whose
    /// FromAngle..ToAngle range contains angle, both ends inclusive. Example: with rows 0..90 and
    /// 90..180, angle 90 returns the first row, because the scan goes in index order.
    /// </summary>
    public static ExlRow getBattleLine(float angle, int HeroID = 10001)
    {
        for (int i = 0; i <= ExlDataMgr.MarchAnimation.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.MarchAnimation.GetRowByIndex(i);
            if (row != null)
            {
                int cvlimit = (int)row.GetRowField(CVLimit);
                if (HeroID != cvlimit)
                {
                    continue;
                }

                if ((float)row.GetRowField(FromAngle) <= angle && (float)row.GetRowField(ToAngle) >= angle)
                {
                    return row;
                }
            }
        }
        return null;
    }

    public static Vector3 GetScale(ExlRow marchAnimationLine)
    {
        if (marchAnimationLine != null)
        {
            // Parsing with the invariant culture reads "1.5" the same way on every device locale.
            // The single value scales all three axes, so 1.5 gives (1.5, 1.5, 1.5).
            float a = float.Parse(marchAnimationLine.GetRowField(Scale).ToString(), CultureInfo.InvariantCulture);
            return new Vector3(a, a, a);
        }
        return Vector3.one;
    }
}
