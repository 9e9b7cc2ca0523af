/*
 * Reads per-animal settings from the SeaAnimal table. The static constructor resolves each column
 * name once into a static int handle, and every GetXxxByID method fetches a row by id and reads
 * one column through that handle. C# runs the static constructor before any static member is first
 * used, so the handles are set before any getter reads a row. If ExlDataMgr.SeaAnimal is null at
 * that moment, all handles stay 0. For an id with no row the getters return an empty string, 0 or
 * 0f, so a missing row looks the same as a stored zero.
 */
using UnityEngine;

public class ExlField_SeaAnimal  
{
	public static readonly int ID;
	public static readonly int Res;
	public static readonly int MiniTime;
	public static readonly int MaxTime;
	public static readonly int MiniDirection;
	public static readonly int MaxDirection;
	public static readonly int Angle;
	public static readonly int Speed;
	public static readonly int Cycle;
	
	/// <summary>
	/// Runs once. The null check leaves every handle at its default 0 instead of throwing when the
	/// table is not loaded.
	/// </summary>
	static ExlField_SeaAnimal()
	{
		var data = ExlDataMgr.SeaAnimal;
		if( data != null )
		{
			data.GetFieldByName("ID",out ID);
			data.GetFieldByName("Res",out Res);
			data.GetFieldByName("MiniTime", out MiniTime);
			data.GetFieldByName("MaxTime", out MaxTime);
			data.GetFieldByName("MiniDirection", out MiniDirection);
			data.GetFieldByName("MaxDirection", out MaxDirection);
			data.GetFieldByName("Angle", out Angle);
			data.GetFieldByName("Speed", out Speed);
			data.GetFieldByName("Cycle", out Cycle);
		}
	}



    /// <summary>
    /// Turns the Res cell into text with ToString, so any stored type works. An unknown id gives
    /// string.Empty.
    /// </summary>
    public static string GetResByID(int id)
    {
        string str = string.Empty;
        ExlRow SeaAnimalLine = ExlDataMgr.SeaAnimal.GetRowById(id);
        if (SeaAnimalLine == null)
            return string.Empty;
        str = SeaAnimalLine.GetRowField(ExlField_SeaAnimal.Res).ToString();
        return str;
    
    }

    public static int GetMiniTimeByID(int id)
    {
        int Min = 0;
        ExlRow SeaAnimalLine = ExlDataMgr.SeaAnimal.GetRowById(id);
        if (SeaAnimalLine == null)
            return 0;
        // The cell is cast straight to int here, unlike the ToString in GetResByID.
        Min = (int)SeaAnimalLine.GetRowField(ExlField_SeaAnimal.MiniTime);
        return Min;

    }

    public static int GetMaxTimeByID(int id)
    {
        int Max = 0;
        ExlRow SeaAnimalLine = ExlDataMgr.SeaAnimal.GetRowById(id);
        if (SeaAnimalLine == null)
            return 0;
        Max = (int)SeaAnimalLine.GetRowField(ExlField_SeaAnimal.MaxTime);
        return Max;
    }

    public static int GetMiniDirectionByID(int id)
    {
        int Min = 0;
        ExlRow SeaAnimalLine = ExlDataMgr.SeaAnimal.GetRowById(id);
        if (SeaAnimalLine == null)
            return 0;
        Min = (int)SeaAnimalLine.GetRowField(ExlField_SeaAnimal.MiniDirection);
        return Min;

    }

    public static int GetMaxDirectionByID(int id)
    {
        int Max = 0;
        ExlRow SeaAnimalLine = ExlDataMgr.SeaAnimal.GetRowById(id);
        if (SeaAnimalLine == null)
            return 0;
        Max = (int)SeaAnimalLine.GetRowField(ExlField_SeaAnimal.MaxDirection);
        return Max;
    }

    /// <summary>
    /// Same lookup shape as the other int getters: 0 for an unknown id, otherwise the cast Angle
    /// cell.
    /// </summary>
    public static int GetAngleByID(int id)
    {
        int _Max = 0;
        ExlRow SeaAnimalLine = ExlDataMgr.SeaAnimal.GetRowById(id);
        if (SeaAnimalLine == null)
            return 0;
        _Max = (int)SeaAnimalLine.GetRowField(ExlField_SeaAnimal.Angle);
        return _Max;
    }

    public static int GetCycleByID(int id)
    {
        int _Max = 0;
        ExlRow SeaAnimalLine = ExlDataMgr.SeaAnimal.GetRowById(id);
        if (SeaAnimalLine == null)
            return 0;
        _Max = (int)SeaAnimalLine.GetRowField(ExlField_SeaAnimal.Cycle);
        return _Max;
    }

    /// <summary>
    /// Starts from 0f and overwrites it only when a row exists, so an unknown id gives 0f. The
    /// Speed cell is cast to float rather than int.
    /// </summary>
    public static float GetSpeedByID(int id)
    {
        float speed = 0;
        ExlRow SeaAnimalLine = ExlDataMgr.SeaAnimal.GetRowById(id);
        if (SeaAnimalLine != null)
        {
            speed = (float)SeaAnimalLine.GetRowField(ExlField_SeaAnimal.Speed);
        }
        return speed;
    }
}
