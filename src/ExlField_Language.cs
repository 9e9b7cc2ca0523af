/*
 * Looks up Language rows either by the SystemName column or by id. Each name-based lookup scans
 * all rows without stopping early, so when several rows share a SystemName the last one wins. Each
 * lookup has its own fallback for when nothing matches.
 */
using UnityEngine;


public class ExlField_Language
{
    public static readonly int ID;
    public static readonly int LanguageName;
    public static readonly int IconRes;
    public static readonly int Download;
    public static readonly int SystemName;
    public static readonly int DefaultName;
    public static readonly int SeverName;
    public static readonly int Translation_Sever;

    /// <summary>
    /// If the Language table is absent, the handles stay 0.
    /// </summary>
    static ExlField_Language()
    {
        ExlData xmlData = ExlDataMgr.Language;

        if (xmlData != null)
        {
            xmlData.GetFieldByName("ID", out ID);
            xmlData.GetFieldByName("LanguageName", out LanguageName);
            xmlData.GetFieldByName("IconRes", out IconRes);
            xmlData.GetFieldByName("Download", out Download);
            xmlData.GetFieldByName("SystemName", out SystemName);
            xmlData.GetFieldByName("DefaultName", out DefaultName);
            xmlData.GetFieldByName("SeverName", out SeverName);
            xmlData.GetFieldByName("Translation_Sever", out Translation_Sever);
        }
    }

    /// <summary>
    /// Returns the IconRes value of the matching row, or a fixed texture path when no row matches.
    /// </summary>
    public static string getResByLanguageName(string name)
    {
        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.Language.RowList.Length; i++)
        {
            if (ExlDataMgr.Language.RowList[i].GetRowField(SystemName).ToString() == name)
            {
                row = ExlDataMgr.Language.RowList[i];
            }
        }
        if (row != null)
        {
            return row.GetRowField(IconRes).ToString();
        }
        return "Textures/Language/GD-guoqi_en";
    }

    /// <summary>
    /// Returns the matching row itself, or null when none matches.
    /// </summary>
    public static ExlRow getLanguageLine(string name)
    {
        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.Language.RowList.Length; i++)
        {
            if (ExlDataMgr.Language.RowList[i].GetRowField(SystemName).ToString() == name)
            {
                row = ExlDataMgr.Language.RowList[i];
            }
        }
        if (row != null)
        {
            return row;
        }
        return null;
    }

    /// <summary>
    /// Returns the matching row's Translation_Sever value, falling back to "en".
    /// </summary>
    public static string GetLanguageCode(string name)
    {
        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.Language.RowList.Length; i++)
        {
            if (ExlDataMgr.Language.RowList[i].GetRowField(SystemName).ToString() == name)
            {
                row = ExlDataMgr.Language.RowList[i];
            }
        }
        if (row != null)
        {
            return row.GetRowField(Translation_Sever).ToString();
        }
        return "en";
    }

    /// <summary>
    /// Returns the matching row's LanguageName after translation, or an empty string when none
    /// matches.
    /// </summary>
    public static string GetLanguageName(string systemName)
    {
        ExlRow row = null;
        for (int i = 0; i < ExlDataMgr.Language.RowList.Length; i++)
        {
            if (ExlDataMgr.Language.RowList[i].GetRowField(SystemName).ToString() == systemName)
            {
                row = ExlDataMgr.Language.RowList[i];
            }
        }
        if (row != null)
        {
            return ExlDataMgr.GetTranslation(row.GetRowField(LanguageName).ToString());
        }
        return string.Empty;
    }

    /// <summary>
    /// The only lookup by id. It returns the raw SystemName, or an empty string for an unknown id.
    /// </summary>
    public static string GetSystemName(int languageId)
    {
        ExlRow row = ExlDataMgr.Language.GetRowById(languageId);

        if (row != null)
        {
            return row.GetRowField(SystemName).ToString();
        }
        return string.Empty;
    }
}
