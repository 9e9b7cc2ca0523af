/*
 * Fills a details panel for one equipment row: its translated description plus one stat row per
 * configured attribute, laid out in a scrollable NGUI table. ShowDetail drives the whole fill, and
 * SetAtrLabel adds rows in order through a shared index passed by reference. Refresh repeats the
 * table layout a little later.
 */
using UnityEngine;
using System.Collections;

public class CVAttributeShowPanel : ComponentBase
{
    public UITable StatsGrid;
    public UIScrollView StatsGridScroll;
    public GameObject StatsPrefab;

    public UILabel DesPreLable;

    void OnEnable()
    {
        StatsGridScroll.RepositionLate();
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// If the equipment id has no row, the panel closes the current window instead of showing
    /// anything.
    /// </summary>
    public void ShowDetail(int equipId)
    {
        ExlRow CVRow = ExlDataMgr.CVEquipment.GetRowById(equipId);
        if (CVRow == null)
        {
            WorldUIMain.Instance.CloseWindowsBase();
            return;
        }

        int attribute1 = (int)CVRow.GetRowField(ExlField_CVEquipment.Attribute_1);
        int attribute2 = (int)CVRow.GetRowField(ExlField_CVEquipment.Attribute_2);
        int attribute3 = (int)CVRow.GetRowField(ExlField_CVEquipment.Attribute_3);
        int attribute4 = (int)CVRow.GetRowField(ExlField_CVEquipment.Attribute_4);

        int attributeValue1 = (int)CVRow.GetRowField(ExlField_CVEquipment.Value_1);
        int attributeValue2 = (int)CVRow.GetRowField(ExlField_CVEquipment.Value_2);
        int attributeValue3 = (int)CVRow.GetRowField(ExlField_CVEquipment.Value_3);
        int attributeValue4 = (int)CVRow.GetRowField(ExlField_CVEquipment.Value_4);

        string _itemDescription = ExlDataMgr.GetTranslation(CVRow.GetRowField(ExlField_CVEquipment.ItemDescription).ToString());
        DesPreLable.text = _itemDescription;

        int index = 0;

        // Rows are refilled from index 0 after this call on the whole grid, so row objects are
        // reused across calls rather than appended.
        ExtendTransformTools.ShowAllChild(StatsGrid.transform, false);

        // Attribute ids of 0 or below mark empty slots and add no row.
        if (attribute1 > 0)
        {
            SetAtrLabel(attribute1, attributeValue1, ref index);
        }

        if (attribute2 > 0)
        {
            SetAtrLabel(attribute2, attributeValue2, ref index);
        }

        if (attribute3 > 0)
        {
            SetAtrLabel(attribute3, attributeValue3, ref index);
        }

        if (attribute4 > 0)
        {
            SetAtrLabel(attribute4, attributeValue4, ref index);
        }

        // The table is repositioned now and again after two end-of-frame waits in Refresh, so the
        // layout is redone once the new rows have updated.
        StartCoroutine(Refresh());
        StatsGrid.RepositionLate();
    }

    private IEnumerator Refresh()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        StatsGrid.RepositionLate();
    }
    private void SetAtrLabel(int atr, int value, ref int index)
    {
        ExlRow myRow = ExlDataMgr.RoleBoosts.GetRowById(atr);
        if (myRow == null)
        {
            return;
        }
        // Index advances only when a RoleBoosts row exists, so skipped attributes leave no gap:
        // with attributes 1 and 3 valid and 2 missing, rows 0 and 1 are filled.
        GameObject currChild = ExtendTransformTools.GetOrCreateChild(StatsGrid.transform, index, StatsPrefab);
        RoleAttrbuteList roleAdd = currChild.GetComponent<RoleAttrbuteList>();
        roleAdd.InitAttDes(atr, value, myRow);
        index++;
    }



    public void OnClickCloseBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }
}
