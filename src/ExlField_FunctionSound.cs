/*
 * Resolves FunctionSound column indexes and answers lookups in both directions between row ids and
 * SoundRes names. GetSoundRes and GetSoundLanguage(int) fetch by id. GetSoundLanguage(string) and
 * GetSoungResId scan rows in order for the first whose SoundRes equals the given name. The
 * Language cell is read as a flag (equal to 1) when looked up by id, and as its raw int when
 * looked up by name.
 */
using System;

public class ExlField_FunctionSound
{
    public static readonly int ID;
	public static readonly int SoundRes;
	public static readonly int Language;
	static ExlField_FunctionSound()
    {
        ExlData exlData = ExlDataMgr.FunctionSound;
        if (exlData != null)
        {
			exlData.GetFieldByName("ID", out ID) ;
			exlData.GetFieldByName("SoundRes", out SoundRes) ;
			exlData.GetFieldByName("Language", out Language) ;

        }
    }

    public static string GetSoundRes(int audioResId)
    {
        ExlRow resId = ExlDataMgr.FunctionSound.GetRowById(audioResId);
        if (resId==null)
        {
            return string.Empty;
        }
        // This is a cast, not ToString, so the SoundRes cell must hold a string; an empty string
        // is returned only when no row has this id.
        string soundRes = (string)resId.GetRowField(SoundRes);
        return soundRes;
    }

    public static bool GetSoundLanguage(int audioResId)
    {
        ExlRow resId = ExlDataMgr.FunctionSound.GetRowById(audioResId);
        if (resId==null)
        {
            return false;
        }
        return (int) resId.GetRowField(Language) == 1;
    }

    public static int GetSoundLanguage(string soundResName)
    {
        int rowCount = ExlDataMgr.FunctionSound.GetRowCount();
        ExlRow resId = null;
        for (int i = 0; i < rowCount; i++)
        {
            resId = ExlDataMgr.FunctionSound.GetRowByIndex(i);
            if (resId == null)
            {
                continue;
            }
            if (((string)resId.GetRowField(SoundRes)).Equals(soundResName))
            {
                return (int)resId.GetRowField(Language);
            }
        }
        // 0 when no row's SoundRes equals the name.
        return 0;
    }

    public static int GetSoungResId(string soundResName)
    {
        // Stays -1 when no row's SoundRes equals the name.
        int soungResId = -1;
        int rowCount = ExlDataMgr.FunctionSound.GetRowCount();
        ExlRow resId = null;
        for (int i = 0; i < rowCount; i++)
        {
            resId = ExlDataMgr.FunctionSound.GetRowByIndex(i);
            if (resId == null)
            {
                continue;
            }
            if (((string)resId.GetRowField(SoundRes)).Equals(soundResName))
            {
                soungResId = (int)resId.GetRowField(ID);
                break;
            }
            resId = null;
        }
        return soungResId;
    }
}
