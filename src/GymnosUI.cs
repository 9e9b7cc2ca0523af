/*
 * Shows a building panel with the hero experience modifier percent for the building's current
 * level, a tip, and a details window that lists every level. Init must be called first with the
 * building's server info; it stores that info, creates the shared title once and fills the labels.
 * While enabled, the component listens to the main-city data event. RefreshUI then finds the
 * building with the same id in the city's building list, updates the percent and replaces the
 * stored info.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;

public class GymnosUI : MonoBehaviour
{

    public UILabel heroLabel;
    public UILabel lblValue;
    public UILabel lblTip;
    public GameObject grid;

    /// <summary>
    /// Building this panel shows. It stays null until Init runs, and until then RefreshUI does
    /// nothing.
    /// </summary>
    private S2CBuildingInfo info;
    private CommonUITitle uiTitle;


    void OnEnable()
    {
        // Runs before subscribing so the label follows current city data on each enable. If Init
        // has not run yet, info is null and nothing changes.
        RefreshUI();
        Singleton<Game>.Instance.MainCityDataEvt += this.RefreshUI;
        Singleton<Game>.Instance.MainCityDataEvt += this.BuildUpdate;
    }

    void OnDisable()
    {
        // Removing both handlers pairs with OnEnable, so repeated enable and disable cycles don't
        // stack duplicate subscriptions.
        Singleton<Game>.Instance.MainCityDataEvt -= this.RefreshUI;
        Singleton<Game>.Instance.MainCityDataEvt -= this.BuildUpdate;
    }

    private void RefreshUI()
    {
        if (info != null && !info.is_empty)
        {
            List<S2CBuildingInfo> buildingsInfo = Game.CityMgr.MainCityInfo.building_info;
            for (int i = 0; i < buildingsInfo.Count; i++)
            {
                if (buildingsInfo[i].id == info.id)
                {
                    // The modifier is divided by 100 with integer division, so a stored 2550 shows
                    // as "25%" and 2599 also shows as "25%". The row is looked up by level here,
                    // while SetSliderVauel scans the ID column.
                    lblValue.text = (int)ExlDataMgr.GymnosUP.GetRowById(buildingsInfo[i].level).GetRowField(ExlField_Gymnos.HeroXpModifier) / 100 + "%";
                    // Keeping the fresh entry keeps info.level current for MoreInformation, which
                    // compares every row against it.
                    this.info = buildingsInfo[i];                                                                                        
                    break;
                }
            }
        }
    }

    private void BuildUpdate()
    {
    }

    public void Init(S2CBuildingInfo info)
    {
        this.info = info;
        if (uiTitle == null)
        {
            // The title is created once and reused on later Init calls.
            Object obj = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitle", false, true);
            uiTitle = NGUITools.AddChild(gameObject, obj as GameObject).GetComponent<CommonUITitle>();
        }
        uiTitle.Init(info, null, null, 0, true);
        uiTitle.InitStrategyId(true, ExlField_StrategyId.GetUIToStrategyId("GymnosUI"));
        SetSliderVauel(info);
        heroLabel.text = ExlDataMgr.GetText(2507);
        ExlData building = ExlDataMgr.Building;
        // Scans every building row for one whose translated name equals text 2500. There is no
        // break, so if several rows match, the last one sets the tip; if none match, the tip keeps
        // its old text.
        for (int i = 0; i < building.GetRowCount(); i++)
        {
            ExlRow row = building.GetRowByIndex(i);
            if (ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Building.BuildingName).ToString()) == ExlDataMgr.GetText(2500))
            {
                lblTip.text = ExlDataMgr.GetText((int)row.GetRowField(ExlField_Building.Tip));
            }
        }
    }

    private void SetSliderVauel(S2CBuildingInfo info)
    {
        ExlRow row = null;
        // Linear scan over the ID column. When no row's ID equals the level, the label keeps its
        // previous text.
        for (int i = 0; i < ExlDataMgr.GymnosUP.GetRowCount(); i++)
        {
            row = ExlDataMgr.GymnosUP.GetRowByIndex(i);
            if ((int)row.GetRowField(ExlField_Gymnos.ID) == info.level)
            {
                lblValue.text = (int)row.GetRowField(ExlField_Gymnos.HeroXpModifier) / 100 + "%";
            }
        }
    }

    public void MoreInformation()
    {
        ComponentBase currentUIPanel = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/InformationUI/InfoUI");
        // Opening can return null, and the whole window setup is then skipped.
        if (currentUIPanel == null)
        { 
           return;
        }
      
        InformationUI informationUI = (InformationUI)currentUIPanel;
        informationUI.SetInfoHeading(ExlDataMgr.GetText(1042));
        informationUI.SetInfoTitle(ExlDataMgr.GetText(2506));
        informationUI.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(2501));
        informationUI.SetInfoValueLabelTwoCenter(ExlDataMgr.GetText(1328), ExlDataMgr.GetText(2504), false, false);
        ExlRow row = null;
        // Lists one row per level with its percent. Only the row whose ID equals the stored level
        // passes true as the third argument, which sets the current level apart.
        for (int i = 0; i < ExlDataMgr.GymnosUP.GetRowCount(); i++)
        {
            row = ExlDataMgr.GymnosUP.GetRowByIndex(i);
            if ((int)row.GetRowField(ExlField_Gymnos.ID) == info.level)
            {
                informationUI.SetInfoValueLabelTwoCenter(row.GetRowField(ExlField_Gymnos.ID).ToString(), (int)row.GetRowField(ExlField_Gymnos.HeroXpModifier) / 100 + "%", true, false);
            }
            else
            {
                informationUI.SetInfoValueLabelTwoCenter(row.GetRowField(ExlField_Gymnos.ID).ToString(), (int)row.GetRowField(ExlField_Gymnos.HeroXpModifier) / 100 + "%", false, false);
            }
        }
        informationUI.SetInfoKeyLabelOneCenter(ExlDataMgr.GetText(2502));
        informationUI.SetInfoValueLabelTwoLevel(ExlDataMgr.GetText(1328), ExlDataMgr.GetText(1335));
        // The second section lists only levels whose Extra field is neither empty nor "0".
        for (int i = 0; i < ExlDataMgr.GymnosUP.GetRowCount(); i++)
        {
            ExlRow buildingRow = ExlDataMgr.GymnosUP.GetRowByIndex(i);
            if (!string.IsNullOrEmpty(buildingRow.GetRowField(ExlField_Gymnos.Extra).ToString()) && buildingRow.GetRowField(ExlField_Gymnos.Extra).ToString() != "0")
            {
                informationUI.SetInfoValueLabelTwoLevel(buildingRow.GetRowField(ExlField_Gymnos.ID).ToString(), buildingRow.GetRowField(ExlField_Gymnos.Extra).ToString());
            }
        }
    }

}
