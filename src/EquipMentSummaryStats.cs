/*
 * Fills one row of an equipment attribute summary, with a striped background, a boost name and a
 * percentage. The percentage uses the same formula as the equipment detail view, fixed at level 1
 * and quality 1.
 */
using UnityEngine;

public class EquipMentSummaryStats : MonoBehaviour 
{
    public UILabel AttrbuteName;
    public UILabel AttrbuteNum;
    public UISprite AttrbuteBg;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 初始化装备总属性加成
    /// </summary>
    /// <param name="boostsId"></param>
    /// <param name="boostsCount"></param>
    public void InitRoleAttrbuteList(int boostsId, int boostsCount, int Index)
    {

        // Config argument 54 is read again on every call, and int.Parse throws if it is not
        // numeric.
        int prompttime = int.Parse(ExlField_GameConfig.GetArg2(54).ToString()); 
        int promote = 0;
        for (int i = 0; i <= ExlDataMgr.LevelLimit.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.LevelLimit.GetRowById(i);
            if (row != null)
            {
                // Only quality 1 is used. The last matching row sets promote, and it stays 0 if
                // none matches.
                if ((int)row.GetRowField(ExlField_LevelLimit.Quality) == 1)
                {
                    promote = (int)row.GetRowField(ExlField_LevelLimit.QualityPromote);
                }
            }
        }



        // Even indexes get stripe 02 and odd ones stripe 01, so consecutive rows alternate.
        if(Index % 2 ==0)
        {
            AttrbuteBg.spriteName = "TY-biaogetiao02";
        }
        else
        {
            AttrbuteBg.spriteName = "TY-biaogetiao01";
        }

        AttrbuteName.text = ExlDataMgr.RoleBoosts.GetField(boostsId, ExlField_RoleBoosts.BoostsName).ToString();
        // Level is taken as 1. For example, 500 with prompttime 100 and promote 200 gives 500 ×
        // 300 / 1000000, which displays as "0.15%".
        AttrbuteNum.text = boostsCount * (float)( prompttime + promote) / 1000000 + "%";
    }
}
