/*
 * Shows the cost of demolishing a building and sends the demolish request. Init fills the time,
 * owned-count, price and description labels and must run before either button handler. Both
 * handlers send a C2SDestroy for the stored land id and close all panels.
 */
using UnityEngine;
using net_pb;

public class BuildingDeconstructUI : ComponentBase
{
    public UILabel TimeLab;
    public UILabel GoldLab;
    public UILabel OwnVal;
    public UILabel ItemDes;
    public GameObject GetBtn;
    public GameObject UseBtn;

    public UILabel GeneralDesotryBtnlabel;

    private S2CBuildingInfo info;

    public void Init(S2CBuildingInfo info)
    {
        this.info = info;

        ExlRow row = ExlDataMgr.Building.GetRowById(info.type);
        string upgradeStr = string.Empty;
        if (row != null)
        {
            upgradeStr = (string)row.GetRowField(ExlField_Building.Upgrade);
        }

        //因为用的data8_，建筑data8_先要删除重复的数据
        ExlData beData = ExlDataMgr.GetDataByName(upgradeStr);

        // Row for the building's current level in its upgrade table; when there is none, time
        // stays 0.
        ExlRow bRow = ExlDataMgr.GetRowByBuildingLevel(beData, info.level);
        int time = 0;
        if (bRow != null)
        {
            time = (int)bRow.GetRowField(ExlField_UpgradeCommon.OriginalTime);
        }
        int totalSpdUp = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ECONOMICS_BUILDING_SPEED);
        // Divides the base time by 1 plus the speed boost in parts per 10000, then truncates; 3600
        // with a boost of 5000 gives 3600 / 1.5 = 2400.
        int newTime = (int)((time * 1.0f) / (1 + (totalSpdUp / 10000.0f)));
        TimeLab.text = newTime.ToSmartTimeFormatString();

        int take = Game.ItemsMgr.ItemOwnCount(33);
        OwnVal.text = ExlDataMgr.GetText(1312) + take.ToString();

        // When none of item 33 is owned, the get button shows; otherwise the use button shows.
        if (take == 0)
        {
            UseBtn.SetActive(false);
            GetBtn.SetActive(true);
        }
        else
        {
            UseBtn.SetActive(true);
            GetBtn.SetActive(false);
        }

        if (GeneralDesotryBtnlabel != null)
        {
            GeneralDesotryBtnlabel.text = ExlDataMgr.GetText(8);
        }

        int cost = (int)ExlDataMgr.Item.GetField(33, ExlField_Item.Cost);
        GoldLab.text = cost.ToString();
        ItemDes.text = ExlDataMgr.GetTranslation(ExlDataMgr.Item.GetField(33, ExlField_Item.ItemDescription).ToString()).ToString();
    }

    private void OnBuildingDeconstruct()
    {
        C2SDestroy c2sDestroy = new C2SDestroy();
        c2sDestroy.land_id = info.id;
        // opt_type 0 here and 1 in OnBuildingDestroy are the only difference between the two
        // requests.
        c2sDestroy.opt_type = 0;
        GameSendMsg.SendC2SDestroy(c2sDestroy);

        WorldUIMain.Instance.CloseAllUIPanel();
    }

    public void OnBuildingDestroy()
    {
        C2SDestroy c2sDestroy = new C2SDestroy();
        c2sDestroy.land_id = info.id;
        c2sDestroy.opt_type = 1;
        GameSendMsg.SendC2SDestroy(c2sDestroy);

        WorldUIMain.Instance.CloseAllUIPanel();
    }
}
