/*
 * Shows the detail window for one building-distribution row. It looks up the row by id and closes
 * the window if the row is missing. Otherwise it fills the translated name and description and
 * loads the BattleBuilding row named by the row's type into the shared table view. For two type
 * values it then fills the description's placeholders with percentages read from BattleConfig.
 */
using UnityEngine;


public class LeagueDetailPanel : ComponentBase
{
    public UILabel TitleLabel;
    public UILabel TipsLabel;
    public TableContentInfo contentInfo;

    public void SetDetail(int buildingId)
    {
        ExlRow buildingDistribut = ExlDataMgr.BuildingDistribution.GetRowById(buildingId);
        if (buildingDistribut == null)
        {
            WorldUIMain.Instance.CloseWindowsBase(this);
            return;
        }
        TitleLabel.text = ExlDataMgr.GetTranslation(buildingDistribut.GetRowField(ExlField_BuildingDistribution.BuildingName).ToString());
        TipsLabel.text = ExlDataMgr.GetTranslation(buildingDistribut.GetRowField(ExlField_BuildingDistribution.BuildingDes).ToString());
        // The type cell is parsed as an int and is also used as the BattleBuilding row id. A
        // non-numeric cell throws here.
        int type = int.Parse(buildingDistribut.GetRowField(ExlField_BuildingDistribution.BuildingType).ToString());

        ExlRow buildRow = ExlDataMgr.BattleBuilding.GetRowById(type);

        contentInfo.RefreshTableContent(buildRow,true);

        if (type == 204)
        {
            int first = int.Parse(ExlDataMgr.BattleConfig.GetRowById(2).GetRowField(ExlField_BattleConfig.Arg2).ToString());
            int three = int.Parse(ExlDataMgr.BattleConfig.GetRowById(2).GetRowField(ExlField_BattleConfig.Arg4).ToString());
            // Config values are held in hundredths, so 1500 becomes "15%". The translated
            // description is the format string, so its {0} and {1} receive these two values.
            TipsLabel.text = string.Format(TipsLabel.text, first / 100f + "%", three / 100f + "%");
        }
        else if (type == 205)
        {
            // The value is parsed as an int and stored as a float, so the division below keeps the
            // fraction: 250 becomes 2.5.
            float one = int.Parse(ExlDataMgr.BattleConfig.GetRowById(3).GetRowField(ExlField_BattleConfig.Arg1).ToString());
            one /= 100f;
            TipsLabel.text = string.Format(TipsLabel.text, one + "%");
        }
    }
    public void OnCloseClick()
    {
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
    }
}
