/*
 * Shows one battle building card built from a building distribution table row: title, description,
 * icon and, when set from a BuildingBean, that building's alliance score rate. SetBuildingBean
 * reuses SetBuildingRow without resizing and also renames the object. GoToLand moves the world
 * view to the building, notifies the enclosing LeagueMatchTopPanel and adjusts the water shortly
 * after.
 */
using System;
using UnityEngine;

public class LeagueBuildingInfo : MonoBehaviour
{
    public UILabel BuildingTitleLabel;
    public UITexture BuildingIconTex;
    public UILabel DesLabel;
    public UILabel IntergalSpeedLabel;

    private BuildingBean bbBean;
    private int type;
    private int buildId;
    private string iconRes;

    private LeagueMatchTopPanel topPanel;

    public void SetBuildingRow(ExlRow row,bool isReSize = true)
    {
        buildId = int.Parse(row.GetRowField(ExlField_BuildingDistribution.Building).ToString());
        BuildingTitleLabel.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_BuildingDistribution.BuildingName).ToString());
        DesLabel.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_BuildingDistribution.BuildingDes).ToString());

        type = int.Parse(row.GetRowField(ExlField_BuildingDistribution.BuildingType).ToString());
        iconRes = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_BuildingDistribution.BuildingIcon).ToString());

        BuildingIconTex.mainTexture = GameAssetCache.LoadTexture(iconRes, true, true, true, true, true, null, DownLoadAssetCallback);

        // For type 204 the description is a format string filled with two percentages from battle
        // config row 2: an Arg2 of 1500 shows "15%".
        if (type == 204)
        {
            int arg2 = int.Parse(ExlDataMgr.BattleConfig.GetRowById(2).GetRowField(ExlField_BattleConfig.Arg2).ToString());
            int arg4 = int.Parse(ExlDataMgr.BattleConfig.GetRowById(2).GetRowField(ExlField_BattleConfig.Arg4).ToString());
            
            DesLabel.text = string.Format(DesLabel.text, arg2 / 100f + "%", arg4 / 100f + "%");
        }
        else if (type == 205)
        {
            // Type 205 fills one percentage from row 3's Arg1 in the same way, so 250 shows
            // "2.5%".
            float floatProportion = int.Parse(ExlDataMgr.BattleConfig.GetRowById(3).GetRowField(ExlField_BattleConfig.Arg1).ToString());
            floatProportion /= 100;
            DesLabel.text = string.Format(DesLabel.text, floatProportion + "%");
        }


        if (isReSize)
        {
            // The icon is set to its native size, and type 200 icons are then shrunk to 80%: 200
            // by 150 becomes 160 by 120.
            BuildingIconTex.MakePixelPerfect();

            if (type == 200)
            {
                BuildingIconTex.width = (int)(BuildingIconTex.width * 0.8f);
                BuildingIconTex.height = (int)(BuildingIconTex.height * 0.8f);
            }
        }
    }

    public void SetBuildingBean(BuildingBean bbBean)
    {
        this.bbBean = bbBean;

        buildId = bbBean.GetBuildId();

        SetBuildingRow(bbBean.GetBuildingRow(), false);

        IntergalSpeedLabel.text = string.Format("+{0}/{1}", bbBean.GetAllianceIntergalSpeed(), ExlDataMgr.GetTranslation("{1211133}"));
        // The object name is the numeric sum, so building 1001 of type 204 is named "1205".
        name = (buildId + type).ToString();
    }

    private void DownLoadAssetCallback(string assetNamePath)
    {
        // A finished download reloads the icon only when it matches the current icon path,
        // compared case-insensitively, and only in play mode.
        if (!string.IsNullOrEmpty(iconRes) && assetNamePath.ToLower() == iconRes.ToLower())
        {  
            if (Application.isPlaying)
            {
                BuildingIconTex.mainTexture = GameAssetCache.LoadTexture(iconRes, true, true, true, true, true, null, DownLoadAssetCallback);
            }
        }
    }

    public bool GetActive() {
// True for a hidden card that is not type 200.
return  !gameObject.activeSelf && type != 200 ;
    }

    public int GetBuildId() {

        return buildId;
    }


    public void GoToLand()
    {
        if (bbBean != null)
        {
            World.Instance.GotoPositionByUnit(bbBean.GetLandUnit().x, bbBean.GetLandUnit().y, false, false, 0.3f);
        }
        if (topPanel == null)
        {
            topPanel = GetComponentInParent<LeagueMatchTopPanel>();
        }

        if (topPanel != null)
        {
            topPanel.BattleObjClick();
        }

        // The call is made by method name after 0.1 seconds, so InvokeSetWater must keep its name.
        base.Invoke("InvokeSetWater", 0.1f);
       
    }

    private void InvokeSetWater()
    {
        WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();
    }
}
