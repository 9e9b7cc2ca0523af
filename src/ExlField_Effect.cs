/*
 * Holds the column indices of the effect configuration table, found by name in the static
 * constructor the first time any field is read. Other code uses these indices to read cells from
 * ExlDataMgr.Effect rows. If no table is loaded, every index remains 0. Only the names are
 * resolved here; no cells are read.
 */
using System;

#region 特效配置表

public class ExlField_Effect
{
	public static readonly int ID;
	public static readonly int Type;
	public static readonly int Icon;
	public static readonly int FullScreen;
	public static readonly int AnchorGrid;
	public static readonly int Movment;
	public static readonly int Mode;
	public static readonly int Duration;
	public static readonly int Place;
	public static readonly int Size;
	public static readonly int Depth;
	public static readonly int Aspect;
	public static readonly int AnimCurve;
	public static readonly int Angle;
	public static readonly int Speed;
	public static readonly int ScaleFormor;
	public static readonly int ScaleAfter;
	public static readonly int From;
	public static readonly int To;
	public static readonly int ColorFrom;
	public static readonly int ColorTo;
	public static readonly int Breed;
	public static readonly int NextId;

	/// <summary>
	/// GetFieldByName fills each readonly field through an out argument, which the language allows
	/// for static readonly fields only inside this static constructor.
	/// </summary>
	static ExlField_Effect()
	{
		ExlData exlData = ExlDataMgr.Effect;
		if (exlData != null)
		{
			exlData.GetFieldByName("ID", out ID);
			exlData.GetFieldByName("Type", out Type);
			exlData.GetFieldByName("Icon", out Icon);
			exlData.GetFieldByName("FullScreen", out FullScreen);
			exlData.GetFieldByName("AnchorGrid", out AnchorGrid);
			// Column names must match the table header exactly, including the spellings Movment
			// and ScaleFormor.
			exlData.GetFieldByName("Movment", out Movment);
			exlData.GetFieldByName("Mode", out Mode);
			exlData.GetFieldByName("Duration", out Duration);
			exlData.GetFieldByName("Place", out Place);
			exlData.GetFieldByName("Size", out Size);
			exlData.GetFieldByName("Depth", out Depth);
			exlData.GetFieldByName("Aspect", out Aspect);
			exlData.GetFieldByName("AnimCurve", out AnimCurve);
			exlData.GetFieldByName("Angle", out Angle);
			exlData.GetFieldByName("Speed", out Speed);
			exlData.GetFieldByName("ScaleFormor", out ScaleFormor);
			exlData.GetFieldByName("ScaleAfter", out ScaleAfter);
			exlData.GetFieldByName("From", out From);
			exlData.GetFieldByName("To", out To);
			exlData.GetFieldByName("ColorFrom", out ColorFrom);
			exlData.GetFieldByName("ColorTo", out ColorTo);
            exlData.GetFieldByName("Breed", out Breed);
            exlData.GetFieldByName("NextId", out NextId);
        }
	}
}

#endregion
