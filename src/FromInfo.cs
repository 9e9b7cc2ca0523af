/*
 * Fills a list under ItemParent with either star-level blocks or ship rows, chosen by the first
 * flag given to Init. A second flag picks which config tables supply the data. Both kinds of
 * children are pooled: Init hides all of them, and the free-item helpers reuse hidden ones before
 * instantiating new ones. Ship rows are built not in Init but in a later Update, on a frame whose
 * count is a multiple of 30. Both builders load their child prefab into the one shared ChildItem
 * field, so it holds whichever was loaded last.
 */
using System.Collections.Generic;
using UnityEngine;

public class FromInfo : MonoBehaviour
{
    public GameObject ItemParent;
    public GameObject ShipHelp;
    public GameObject CVHelp;
    private GameObject ChildItem;
    private List<FromLineInfo> ShipLine = new List<FromLineInfo>();
    private List<AircraftCarrierFrom> CVFrom = new List<AircraftCarrierFrom>();
    /// <summary>
    /// Lowest star level that gets a block; with CVFromNum blocks, levels run upward from this
    /// value.
    /// </summary>
    private int CVMinStart = 2;
    private int CVFromNum = 0;
    private bool ISGreatMiracle = false;
    private bool isSetShip = false;
    public void Init(bool ISCV, bool isGreatMiracle = false)
    {
        // Hiding both pools first means switching between modes leaves no children from the other
        // mode visible.
        MakeActiveFalse();
        ISGreatMiracle = isGreatMiracle;
        if (ISCV)
            SetCV();
        else
        {
            // Only sets a flag; Update performs the build.
            isSetShip = true;
        }
    }


    void MakeActiveFalse()
    {

        for (int i = 0; i < ShipLine.Count; i++)
        {
            ShipLine[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < CVFrom.Count; i++)
        {
            CVFrom[i].gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // Runs only on every 30th frame, so the build can wait up to 29 frames after Init.
        // Clearing the flag makes it run once per Init.
        if (isSetShip && Time.frameCount % 30 == 0)//避免运行太卡
        {
            SetShip();
            isSetShip = false;
        }
    }

    void SetCV()
    {
        ChildItem = GameAssetCache.LoadPrefab("Prefabs/Miracle/AircraftCarrierFrom") as GameObject;
        // Block count read from config; int.Parse throws if the value is not an integer.
        CVFromNum = int.Parse(ExlField_GameConfig.GetArg1(227));

        if (ISGreatMiracle)
        {
            // Levels are visited highest first; for example, a count of 3 gives levels 4, 3, then
            // 2.
            for (int i = CVMinStart + CVFromNum - 1; i >= CVMinStart; i--)
            {
                AircraftCarrierFrom temp = GetCVFreeItem();
                List<ExlRow> rows = ExlField_CvIntegralExplain.GetCVListByStartLevel(i); //获取当前级数航母的信息
                temp.gameObject.SetActive(true);
                temp.Init(rows, i, ISGreatMiracle);
            }
            ItemParent.GetComponent<UITable>().Reposition();
        }
        else
        {
            for (int i = CVMinStart + CVFromNum - 1; i >= CVMinStart; i--)
            {
                AircraftCarrierFrom temp = GetCVFreeItem();
                List<ExlRow> rows = ExlField_CVTabulation.GetCVListByStartLevel(i); //获取当前级数航母的信息
                temp.gameObject.SetActive(true);
                temp.Init(rows, i, ISGreatMiracle);
            }
            ItemParent.GetComponent<UITable>().Reposition();
        }
    }

    /// <summary>
    /// First inactive block in list order, or else a new one from the prefab SetCV has just loaded.
    /// </summary>
    AircraftCarrierFrom GetCVFreeItem()
    {
        for (int i = 0; i < CVFrom.Count; i++)
        {
            if (CVFrom[i] != null && !CVFrom[i].gameObject.activeSelf)
            {
                return CVFrom[i];
            }
        }
        GameObject tempGameObject = NGUITools.AddChild(ItemParent, ChildItem);
        AircraftCarrierFrom temp = tempGameObject.GetComponent<AircraftCarrierFrom>();
        CVFrom.Add(temp);
        return temp;
    }



    void SetShip()
    {
        ChildItem = GameAssetCache.LoadPrefab("Prefabs/Miracle/ShipFormLine") as GameObject;

        if (ISGreatMiracle)
        {
            // Each table row becomes one line, and only the last index is flagged as the last
            // line.
            for (int i = 0; i < ExlDataMgr.ShipIntegralExplain.GetRowCount(); i++)
            {
                FromLineInfo temp = GetShipFreeItem();
                temp.gameObject.SetActive(true);
                temp.InitShipFrom(ExlDataMgr.ShipIntegralExplain.GetRowByIndex(i), i == ExlDataMgr.ShipIntegralExplain.GetRowCount() - 1, ISGreatMiracle);
            }
            ItemParent.GetComponent<UIGrid>().Reposition();
        }
        else
        {
            for (int i = 0; i < ExlDataMgr.ShipIntegralData.GetRowCount(); i++)
            {
                FromLineInfo temp = GetShipFreeItem();
                temp.gameObject.SetActive(true);
                temp.InitShipFrom(ExlDataMgr.ShipIntegralData.GetRowByIndex(i), i == ExlDataMgr.ShipIntegralData.GetRowCount() - 1, ISGreatMiracle);
            }
            ItemParent.GetComponent<UIGrid>().Reposition();
        }
    }

    /// <summary>
    /// Same pool lookup as GetCVFreeItem, for ship lines, using the prefab SetShip has just loaded.
    /// </summary>
    FromLineInfo GetShipFreeItem()
    {
        for (int i = 0; i < ShipLine.Count; i++)
        {
            if (ShipLine[i] != null && !ShipLine[i].gameObject.activeSelf)
            {
                return ShipLine[i];
            }
        }
        GameObject tempGameObject = NGUITools.AddChild(ItemParent, ChildItem);
        FromLineInfo temp = tempGameObject.GetComponent<FromLineInfo>();
        ShipLine.Add(temp);
        return temp;

    }

    public void OnClickShipDes()
    {
        if (ShipHelp == null)
            return;
        string str = ExlDataMgr.GetText(2000212);
        // The tip is anchored to ShipHelp with a fixed offset; nothing opens if that anchor is
        // unset.
        DesTipMgr.OnenTip(string.Empty, str, ShipHelp, new Vector3(-250, -70, 0));

    }

    public void OnClickCVDes()
    {
        if (CVHelp == null)
            return;
        string str = ExlDataMgr.GetText(2001366);
        DesTipMgr.OnenTip(string.Empty, str, CVHelp, new Vector3(-250, -70, 0));

    }

    public void OnCloseTip()
    {
        DesTipMgr.CloseTip();
    }
}
