/*
 * Loads the loading-screen tips table from Data/LoadingTips and serves tips, either one random row
 * or every row whose minimum level is at or below the current CVBase building level. InitTipsText
 * must run first: it loads the table and stores the column indices in static fields that stay 0
 * until then. The data bundle is unloaded right after the load.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 加载界面tips
/// </summary>
public class LoginTipsText : Singleton<LoginTipsText>
{
    private ExlData loginTipsText = null;

    /// <summary>
    /// Column indices found by name in InitTipsText, used with GetRowField.
    /// </summary>
    public static int TipID = 0;
    public static int Text = 0;
    public static int CVLevel_Min = 0;

    public static ExlData Exl_LoginTipsText
    {
        // Reads through the singleton instance, so it is null until InitTipsText has loaded the
        // table.
        get { return instance.loginTipsText; }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitTipsText()
    {
        loginTipsText = InitExldata("Data/LoadingTips");
        if (loginTipsText != null)
        {
            loginTipsText.GetFieldByName("TipID", out TipID);
            loginTipsText.GetFieldByName("Text", out Text);
            loginTipsText.GetFieldByName("CVLevel_Min", out CVLevel_Min);
        }
        // Runs even when the load failed and the table stays null.
        GameDataLoader_bw.Instance.UnloadDataBundle();
    }    


    /// <summary>
    /// 返回一条语句
    /// </summary>
    /// <returns></returns>
    public string RandomText()
    {
        if (loginTipsText == null)
        {
            return string.Empty;
        }
        // Row ids start at 1 and Random.Range with ints excludes its maximum, so with 5 rows
        // textID is 6 and randomID falls in 1 to 5; with no rows Range(1, 1) gives 1.
        int textID = loginTipsText.GetRowCount() + 1;
        int randomID = UnityEngine.Random.Range(1, textID);
        if (loginTipsText.GetRowById(randomID)!=null)
        {
            GameDebug.Log("-------LoginTipsText  RandomText Translation: " + ExlDataMgr.Translation);
            return ExlDataMgr.GetTranslation(loginTipsText.GetRowById(randomID).GetRowField(Text).ToString());
        }
        // Fallback text 10008 when no row has the drawn id.
        return ExlDataMgr.GetText(10008);
    }


    public List<string> GetTipsByLevel()
    {
        ExlRow exlRow;
        // The table is used without a null check, so InitTipsText must have loaded it first.
        int textID = loginTipsText.GetRowCount() + 1;       //索引从1开始
        List<string> listTips = new List<string>();
        for (int i = 1; i < textID; i++)
        {
            exlRow = loginTipsText.GetRowById(i);
            // int.Parse throws if the level field is not an integer; with a CVBase level of 3,
            // rows with minimums 0 to 3 are kept.
            if (exlRow != null && int.Parse(exlRow.GetRowField(CVLevel_Min).ToString()) <= Game.CityMgr.BuildLevel(BuildingType.CVBase))
            {
               listTips.Add(ExlDataMgr.GetTranslation(exlRow.GetRowField(Text).ToString()));
            }
        }
        return listTips;
    }

    #region -----------------------------私有方法---------------------------
    /// <summary>
    /// 加载Exldata
    /// </summary>
    private ExlData InitExldata(string name)
    {
        // Returns null when the loaded asset is missing or not an ExlDataAsset.
        ExlDataAsset tmpExlDataAsset = GameDataLoader_bw.Instance.Load(name) as ExlDataAsset;
        if (tmpExlDataAsset != null)
        {
            return tmpExlDataAsset.GetExlData();
        }
        return null;
    }
    #endregion 
}
