/*
 * Fills one row of a two-label attribute list, picking its background from the row index and its
 * name and value text from a table row and game data. InitRoleAttrbuteList serves three sources
 * chosen by Type: 1 reads role stats from Singleton<Game>.Instance.RoleData, 2 reads buffer boost
 * totals and 3 reads hero and equipment boosts. The other public methods fill the same labels for
 * building levels, ranking entries and boost descriptions.
 */
using UnityEngine;
using System;
public class RoleAttrbuteList : MonoBehaviour
{

    public UILabel AttrbuteName;
    public UILabel AttrbuteNum;
    public UISprite AttrbuteBg;
    public UnityEngine.GameObject BgSpr;

    public UILabel AttrbuteDesLable;
    // Use this for initialization
    void Start()
    {

    }

    public void InitRoleAttrbuteList(ExlRow line, int Index, int Type)
    {
        // Even indexes use one sprite and odd indexes another, so consecutive rows alternate.
        if (Index % 2 == 0)
        {
            AttrbuteBg.spriteName = "TY_wenzidi1";
        }
        else
        {
            AttrbuteBg.spriteName = "TY-gonggongdi";
        }

        if (Type == 1)
        {
            AttrbuteName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_RoleStats.StatsName).ToString());
            int statsType = (int)(line.GetRowField(ExlField_RoleStats.StatsType));
            int otherType = (int)(line.GetRowField(ExlField_RoleStats.OtherType));
            int statsID = (int)(line.GetRowField(ExlField_RoleStats.StatsID));
            // Digit stats leave AttrbuteNum unchanged.
            if ((StatsType)statsType == StatsType.Digit)
            {

            }
            else if ((StatsType)statsID == StatsType.Speed)
            {
                // Shows RoleData[1] as a rounded percentage of RoleData[1] plus RoleData[2], e.g.
                // 30 and 70 give 30%. A zero sum shows 0 instead of dividing by zero.
                if (Singleton<Game>.Instance.RoleData[1] + Singleton<Game>.Instance.RoleData[2] == 0)
                {
                    AttrbuteNum.text = ("0");
                }
                else
                {
                    AttrbuteNum.text = Mathf.Round((float)(1.0f * Singleton<Game>.Instance.RoleData[1]) / ((float)(1.0f * (Singleton<Game>.Instance.RoleData[1] + Singleton<Game>.Instance.RoleData[2]))) * 100) + "%";
                }
            }
            else if (statsID == (int)ATSType.ATS_hit)
            {
                // Shows the defence sum over the damage sum, rounded to two places, e.g. 50 over
                // 100 gives 0.5. A zero damage sum shows 1.
                if (Singleton<Game>.Instance.RoleData[(int)ATSType.ATS_damage_max] + Singleton<Game>.Instance.RoleData[(int)ATSType.ATS_damage_min] == 0)
                {
                    AttrbuteNum.text = ("1");
                }
                else
                {
                    AttrbuteNum.text = (System.Math.Round((float)(1.0f * (Singleton<Game>.Instance.RoleData[(int)ATSType.ATS_def_max] + Singleton<Game>.Instance.RoleData[(int)ATSType.ATS_def_min])) / (Singleton<Game>.Instance.RoleData[(int)ATSType.ATS_damage_max] + Singleton<Game>.Instance.RoleData[(int)ATSType.ATS_damage_min]), 2)).ToString();

                }
            }
            else
            {
                AttrbuteNum.text = GameCoinUtil.ToQianFenHaoString(Singleton<Game>.Instance.RoleData[statsID]);
            }

        }
        else if (Type == 2)
        {
            AttrbuteName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_RoleBoosts.BoostsName).ToString());
            int boostsID = (int)(line.GetRowField(ExlField_RoleBoosts.ID));
            int computing = (int)(line.GetRowField(ExlField_RoleBoosts.ValueType));
            // ValueType 0 shows the whole number. Any other value is divided by 100 before
            // Tofraction, e.g. 1250 becomes 12.5 followed by a percent sign.
            if (computing == 0)
            {
                AttrbuteNum.text = (GameCoinUtil.ToQianFenHaoString(RoleAttrbuteNum(boostsID)));
            }
            else
            {
                AttrbuteNum.text = GameCoinUtil.Tofraction((RoleAttrbuteNum(boostsID)) / 100.0f) + "%";
            }
        }
        else if (Type == 3)
        {
            AttrbuteName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_RoleBoosts.BoostsName).ToString());
            int boostsID = (int)(line.GetRowField(ExlField_RoleBoosts.ID));
            int computing = (int)(line.GetRowField(ExlField_RoleBoosts.ValueType));
            // Uses the same formatting as Type 2, but the value comes from hero and equipment
            // boosts.
            if (computing == 0)
            {
                AttrbuteNum.text = (GameCoinUtil.ToQianFenHaoString(HeroBoostsNum(boostsID)));
            }
            else
            {
                AttrbuteNum.text = GameCoinUtil.Tofraction((HeroBoostsNum(boostsID)) / 100.0f) + "%";
            }
        }
    }

    public void IntiRolePlayer(ExlRow line, int Index, string recDesc)
    {
        if (Index % 2 == 0)
        {
            if (AttrbuteBg != null)
            {
                AttrbuteBg.spriteName = "TY_wenzidi1";
            }
        }
        else
        {
            if (AttrbuteBg != null)
            {
                AttrbuteBg.spriteName = "a0";
            }
        }

        // The name joins recDesc, a space, text 2000051 and the row's Level.
        AttrbuteName.text = recDesc + " " + ExlDataMgr.GetText(2000051) + line.GetRowField(ExlField_BuildingUpgradeCommon.Level).ToString();

        // Column 16 is read by position and parsed with int.Parse, which throws on non-integer
        // text.
        AttrbuteNum.text = GameCoinUtil.ToQianFenHaoString(int.Parse(line.GetRowField(16).ToString())) + ExlDataMgr.GetText(2000198);
    }


    public void InitUserRanking(ExlRow row, int index, int value,bool flag=false)
    {
        if (index % 2 == 0)
        {
            if (AttrbuteBg != null)
            {
                AttrbuteBg.spriteName = "TY_wenzidi1";
            }
        }
        else
        {
            if (AttrbuteBg != null)
            {
                AttrbuteBg.spriteName = "TY-gonggongdi";
            }
        }
        // The stats ID field is converted to text and parsed to look up the display name.
        AttrbuteName.text = ExlField_Stats.GetNameByStatsID(int.Parse(row.GetRowField(ExlField_Stats.StatsID).ToString()));

        if (flag)
        {
            // The value is shown plus one, so 0 displays as 1.
            AttrbuteNum.text = (value+1).ToString(); ;
        }
        else
        {
            AttrbuteNum.text = ExlDataMgr.GetText(3405);//3405N/A
        }
    }

    int RoleAttrbuteNum(int id)
    {
        // Both helpers return ints, so the Type 2 and Type 3 percent paths divide by 100.0f to
        // keep fractions.
        return Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(id);
    }
    int HeroBoostsNum(int boostsId)
    {
       return  Game.RoleBoostsMgr.GetHeroAndEquipmentBoost(boostsId);
    }

    /// <summary>
    /// 英雄属性
    /// </summary>
    public void InitAttDes(int atr,int value,ExlRow boostsRow)
    {
        AttrbuteName.text = ExlDataMgr.GetTranslation(boostsRow.GetRowField(ExlField_RoleBoosts.BoostsName).ToString());
        AttrbuteDesLable.text = String.Format("({0})", ExlDataMgr.GetTranslation(boostsRow.GetRowField(ExlField_RoleBoosts.BoostsInfo).ToString()));
       // Every call sets the background's bottom anchor to an absolute offset of -8.
       AttrbuteBg.bottomAnchor.absolute = -8;
        int computing = (int)(boostsRow.GetRowField(ExlField_RoleBoosts.ValueType));
        // ValueType 1 shows value / 10000 * 100, which equals value / 100, e.g. 2500 gives 25%.
        // Other types show the raw integer.
        if (computing == 1)
        {
            AttrbuteNum.text = (((value) / 10000.0f)*100)+"%";
        }
        else
        {
            AttrbuteNum.text = (value).ToString();
        }
    }
}
