/*
 * Fills one row of a details table with a level label and a number label, in three variants: a
 * building name with the city level, a BaseUP row with march capacity, and a BaseUP row with
 * additional benefits. Row backgrounds alternate between two sprites by index, and the capacity
 * variant highlights the row that matches the current Dock level.
 */
using UnityEngine;


public class StrongholdInfoDetailsList : MonoBehaviour
{
    public UILabel LabelLevel;

    public UILabel LabelNum;

    public UISprite BgImg;

    void Start()
    {
    }

    public void sprName(int index)
    {
        // Even indices get the first sprite and odd ones the second, so rows 0, 1 and 2 alternate.
        if (index % 2 == 0)
        {
            this.BgImg.spriteName = "TY-biaogetiao01";
        }
        else
        {
            this.BgImg.spriteName = "TY-biaogetiao02";
        }
    }

    /// <summary>
    /// 城内建筑升级加成
    /// </summary>
    /// <param name="line"></param>
    /// <param name="cityLevel"></param>
    /// <param name="i"></param>
    public void InitCityBuildingInfo(ExlRow line, int cityLevel, int i)
    {
        sprName(i);
         
        this.LabelNum.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Building.BuildingName).ToString());
        // When the translated name equals text 4107, a fixed level string is shown instead of
        // cityLevel.
        if(ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Building.BuildingName).ToString()) == ExlDataMgr.GetText(4107))
        {
            this.LabelLevel.text = "一";
        }
        else
        {
            this.LabelLevel.text = cityLevel.ToString();
        }
    }

    public void InitCityMainDetailList(ExlRow line)
    {
        int id = (int)line.GetRowField(ExlField_BaseUP.ID);
        int cityNum = (int)line.GetRowField(ExlField_BaseUP.MarchCapacity);

        // Only the row whose ID equals the Dock's current level changes background. sprName is not
        // called here, so other rows keep their existing sprite.
        if (Game.CityMgr.BuildLevel(BuildingType.Dock) == id)
        {
            this.BgImg.spriteName = "TY-tanchu(biaoge)02";
        }

        this.LabelLevel.text = id.ToString();
        this.LabelNum.text = GameCoinUtil.ToQianFenHaoString(cityNum);
    }

    public void InitAddbuffDetailList(ExlRow line)
    {
        int id = (int)line.GetRowField(ExlField_BaseUP.ID);
        string cityNum = line.GetRowField(ExlField_BaseUP.AdditionalBenefits).ToString();

        this.LabelLevel.text = id.ToString();
        this.LabelNum.text = cityNum;
    }
}
