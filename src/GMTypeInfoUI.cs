/*
 * Shows one GM command type as a grid of selectable main ids read from the matching data table,
 * plus one editable row per extra argument. SetGmTypeBean fills both from a GmTypeBean, picking
 * the table with a switch on gmCmdEnum. Clicking a main-id row calls SetParam, which toggles that
 * row's GMMainParamBean in the bean's mainParams list. AddGm later hands the whole selection to
 * GmTypeBean.GetAll to run.
 */
using System.Collections.Generic;
using UnityEngine;

public class GMTypeInfoUI : MonoBehaviour
{

    public GameObject GmCommonInfoUIPre;
    public GameObject GmMainIdInfoUIPre;
    public UIGrid grid;

    public UITable InfoTable;
    public GmTypeBean gtBean;
    public UILabel typeName;

    public void AddGm()
    {
        // Runs the commands for the current selection and argument values; SetGmTypeBean must have
        // set gtBean first.
        gtBean.GetAll();
    }

    private void AddAllCv(GmTypeBean gtBean)
    {
        // Each table is walked by row index, and every row gets its own GmMainIdInfoUI and its own
        // GMMainParamBean.
        for (int i = 0; i < ExlDataMgr.CVData.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.CVData.GetRowByIndex(i);
            int id = (int) row.GetRowField(ExlField_CVData.CVImageID);
            string name = ExlDataMgr.GetTranslation((string) row.GetRowField(ExlField_CVData.CVName));
            // Index 0 puts the main id ahead of any argument with a higher index when GMItemBean
            // sorts its arguments.
            this.GetMainInfoUI().SetParamData(this, 0, id, name);
        }
    }

    private void AddBuilding(GmTypeBean gtBean)
    {
        for (int i = 0; i < ExlDataMgr.Building.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Building.GetRowByIndex(i);
            int id = (int) row.GetRowField(ExlField_Building.BuildingID);
            string name = ExlDataMgr.GetTranslation((string) row.GetRowField(ExlField_Building.BuildingName));
            this.GetMainInfoUI().SetParamData(this, 0, id, name);
        }
    }

    private void AddEquip(GmTypeBean gtBean)
    {
    }

    private void AddGenius(GmTypeBean gtBean)
    {
        for (int i = 0; i < ExlDataMgr.Genius.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Genius.GetRowByIndex(i);
            int id = (int) row.GetRowField(ExlField_Genius.GeniusID);
            string name = ExlDataMgr.GetTranslation((string) row.GetRowField(ExlField_Genius.Name));
            // Genius ids use index 1, leaving index 0 for the argument that GmTypeBean.GetGenius
            // overwrites with the ability area id.
            this.GetMainInfoUI().SetParamData(this, 1, id, name);
        }
    }

    private void AddItem(GmTypeBean gtBean)
    {
        for (int i = 0; i < ExlDataMgr.Item.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Item.GetRowByIndex(i);
            int id = (int) row.GetRowField(ExlField_Item.ItemID);
            string name = ExlDataMgr.GetTranslation((string) row.GetRowField(ExlField_Item.ItemName));
            this.GetMainInfoUI().SetParamData(this, 0, id, name);
        }
    }

    private void AddPlane(GmTypeBean gtBean)
    {
        for (int i = 0; i < ExlDataMgr.AirPlane.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.AirPlane.GetRowByIndex(i);
            int id = (int)row.GetRowField(ExlField_AirPlane.PlaneID);
            // Only ids whose last decimal digit is 0 or 1 get a row: 1001 is kept, 1002 skipped,
            // 1010 kept.
            if (id % 10 > 1)
            {
                continue;
            }
            string name = ExlDataMgr.GetTranslation((string)row.GetRowField(ExlField_AirPlane.PlaneName));
            this.GetMainInfoUI().SetParamData(this, 0, id, name);
        }
    }

    private void AddShip(GmTypeBean gtBean)
    {
        for (int i = 0; i < ExlDataMgr.Ship.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Ship.GetRowByIndex(i);
            int id = (int) row.GetRowField(ExlField_Ship.ShipId);
            string name = ExlDataMgr.GetTranslation((string) row.GetRowField(ExlField_Ship.ShipName));
            this.GetMainInfoUI().SetParamData(this, 0, id, name);
        }
    }

    private void AddSkill(GmTypeBean gtBean)
    {
    }

    private void AddTypeMainId(GmTypeBean gtBean)
    {
        // Equip and Skill lead to methods that add no rows, so their commands come from the extra
        // arguments in GmTypeBean; types outside the switch also get no rows.
        switch (gtBean.gmCmdEnum)
        {
            case GMCmdEnum.CV:
                this.AddAllCv(gtBean);
                return;

            case GMCmdEnum.Plane:
                this.AddPlane(gtBean);
                return;

            case GMCmdEnum.Genius:
                this.AddGenius(gtBean);
                return;

            case GMCmdEnum.Building:
                this.AddBuilding(gtBean);
                return;

            case GMCmdEnum.Equip:
                this.AddEquip(gtBean);
                return;

            case GMCmdEnum.Item:
                this.AddItem(gtBean);
                return;

            case GMCmdEnum.Ship:
                this.AddShip(gtBean);
                return;

            case GMCmdEnum.Skill:
                this.AddSkill(gtBean);
                return;
        }
    }

    private GmMainIdInfoUI GetMainInfoUI()
    {
        // Adds a new row from the main-id prefab to the grid and activates it; the caller fills it
        // with SetParamData.
        GameObject infoObject = this.grid.AddChild(this.GmMainIdInfoUIPre);
        infoObject.SetActive(true);
        return infoObject.GetComponent<GmMainIdInfoUI>();
    }

    public void SetGmTypeBean(GmTypeBean gtBean)
    {
        this.gtBean = gtBean;
        typeName.text = gtBean.typeName;
        this.AddTypeMainId(gtBean);
        // The grid is laid out after all main-id rows exist.
        this.grid.Reposition();

        if (gtBean.commonParams != null)
        {
            for (int i = 0; i < gtBean.commonParams.Count; i++)
            {
                // Argument rows are parented to this object rather than the grid, and each is
                // bound to the bean's own argument object, so edits land in gtBean.commonParams
                // directly.
                GameObject childGm = NGUITools.AddChild(base.gameObject, this.GmCommonInfoUIPre);
                if(childGm != null)
                {
                    childGm.GetComponent<GmCommonInfoUI>().SetCommonBean(gtBean.commonParams[i]);
                    childGm.SetActive(true);
                }
            }
        }

        this.InfoTable.Reposition();
    }

    public bool SetParam(GMMainParamBean mainBean)
    {
        //已添加?移除:添加
        if (gtBean.mainParams.Contains(mainBean))
        {
            // Contains uses reference equality here, so each row's bean toggles on its own; the
            // return value tells the row whether it is now selected.
            gtBean.mainParams.Remove(mainBean);
            return false;
        }
        else
        {
            gtBean.mainParams.Add(mainBean);
            return true;
        }
    }
}
