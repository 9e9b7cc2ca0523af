/*
 * Resolves Forbid column indexes and checks or masks text against every Forbid cell of the table.
 * IfContainForbid stops at the first word found as a substring. TransForbid replaces each word
 * found with as many asterisks as the word has characters. Null or empty input returns false or an
 * empty string respectively.
 */
using System;

public class ExlField_Forbid
{
    public static readonly int ID;
	public static readonly int Forbid;
	
    static ExlField_Forbid()
    {
        ExlData exlData = ExlDataMgr.Forbid;
        if(exlData != null)
        {
			exlData.GetFieldByName("ID", out ID) ;
			exlData.GetFieldByName("Forbid", out Forbid) ;
        }
    }

	//是否含有敏感词
    public static bool IfContainForbid(string text)
    {
		if(string.IsNullOrEmpty(text))
		{
			return false;
		}
        ExlRow exlRow = null;
        for (int id = 0; id < ExlDataMgr.Forbid.GetRowCount(); id++)
        {
            exlRow = ExlDataMgr.Forbid.GetRowByIndex(id);
            if(exlRow != null && text.Contains(exlRow.GetRowField(Forbid).ToString()))
                return true;
        }
        return false;
    }

    //新敏感词转换
    public static string TransForbid(string text)
    {
		if(string.IsNullOrEmpty(text))
		{
			return string.Empty;
		}
        string back = text;
        ExlRow exlRow = null;
        string forbiddenWord = string.Empty;
        for (int id = 0; id < ExlDataMgr.Forbid.GetRowCount(); id++)
        {
            exlRow = ExlDataMgr.Forbid.GetRowByIndex(id);
            if (exlRow != null)
            {
                forbiddenWord = exlRow.GetRowField(Forbid).ToString();
                // Rows apply in table order to the already masked text, so later words are matched
                // after earlier replacements. For example, words "ab" then "abc" turn "abcd" into
                // "**cd", after which "abc" no longer matches.
                if (back.Contains(forbiddenWord))
                {
                    string get = string.Empty;
                    for (int i = 0; i < forbiddenWord.Length; i++)
                    {
                        get += "*";
                    }
                    back = back.Replace(forbiddenWord, get);
                }
            }
        }
        return back;
    }
}
