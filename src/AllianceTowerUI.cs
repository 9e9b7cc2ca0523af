/*
 * Shows the alliance tower panel: tower coordinates, range and repair values taken from the
 * alliance gift level, and a pooled list with one entry per AllianceBuff table row. Three tabs are
 * tracked in openState: 1 is the tower list, 2 is OnClickFreeReqairBtn and 3 is OnClickResOptBtn.
 * OnEnable resets to state 1 and rebuilds the list, while InitOpenPanel picks a tab from an index.
 * A march countdown bar is created lazily by AddMarchTime and shown only in state 2 when
 * isHaveMarch is true. The static Instance holds the panel whose Awake ran last.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

/// <summary>
/// 联盟堡垒
/// </summary>
public class AllianceTowerUI : ComponentBase
{

    public UITexture Icon;
    public UITexture RepairIcon;

    public UILabel PointLab;
    public UILabel RadiuLab;
    public UILabel RepairNumLab;
    public UILabel TopTitleLab;
    public UIRadioButton AllianceTowerBtn;
    public GameObject AllianceTowerPanel;
    public GameObject AllianceTowerTable;
    GameObject allianceTowerList;

    bool isDockUI = false;

    /// <summary>
    /// Set to 1, 2 or 3 by the tab handlers; AddMarchTime shows the march bar only in state 2.
    /// </summary>
    int openState;

    /// <summary>
    /// Passed to the march bar each time AddMarchTime runs.
    /// </summary>
    PBMarchInfo marchInfo = new PBMarchInfo();

    QueueTimeBuildList QueueTimeBottom;

    /// <summary>
    /// Read by the repair tab and AddMarchTime to decide whether the march bar is shown; exposed
    /// through IsHaveMarch.
    /// </summary>
    bool isHaveMarch;

    int TowerUnitX;
    int TowerUnitY;
    const string Red = "[FF5353]";
    const string Green = "[9BFF7C]";
    const string LightBlue = "[CEE9FF]";

    int openPanelFlag = 0;

    static AllianceTowerUI _instance;
    public static AllianceTowerUI Instance
    {
        get { return _instance; }
    }

    public bool IsHaveMarch
    {
        get { return isHaveMarch; }
    }

    string GrayBg = "TY-huiseANdi";
    string YellowBg = "TY-huangseANdi";
    string GreenBg = "TY-lvseANdi";

    bool isReturning;

    /// <summary>
    /// Pool of buff rows; it only grows, and entries are reused by deactivating them.
    /// </summary>
    List<AllianceTowerList> totalTower = new List<AllianceTowerList>();
    Color Yellow = new Color(1.0f, 0.8156863f, 0.3254902f, 1.0f);
    Color Gray = new Color(0.5568628f, 0.5568628f, 0.5568628f, 1.0f);

    void OnEnable()
    {
        isDockUI = false;
        openState = 1;
        InitAllianceTower();
    }

    void OnDisable()
    {
    }

    void Instance_S2CPlayerMarchChangeEvt(PBMarchInfo info)
    {
    }




    /// <summary>
    /// Indexes 0 and 1 both open the repair tab, 2 the tower list and 3 the OnClickResOptBtn tab;
    /// any other index only stores the flag.
    /// </summary>
    public void InitOpenPanel(int index)
    {
        openPanelFlag = index;
        if (openPanelFlag == 0 || openPanelFlag == 1)
        {
            OnClickFreeReqairBtn();
        }
        else if (openPanelFlag == 2)
        {
            OnClickAllianceTowerBtn();
        }
        else if (openPanelFlag == 3)
        {
            OnClickResOptBtn();
        }
    }

    void Awake()
    {
        _instance = this;

        allianceTowerList = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceTowerList", false, true, true, null);
    }

    void Start()
    {
        // Requires a CommonUITitleSmall somewhere under this object, or the call fails.
        gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(224));
        Icon.mainTexture = GameAssetCache.LoadTexture("Textures/WroldLand/ResLand/worldres_fangbaozhongxin");
        RepairIcon.mainTexture = GameAssetCache.LoadTexture("Textures/Event/HD-ziyuancaiji");
    }

    void Update()
    {

    }

    /// <summary>
    /// Creates the bar as a child on the first call and only reinitialises it later. Either way it
    /// ends visible only in state 2 with a march, otherwise closed.
    /// </summary>
    void AddMarchTime()
    {
        if (QueueTimeBottom == null)
        {
            GameObject go = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeBottomUI", false, true, true, null);
            GameObject obj = NGUITools.AddChild(this.gameObject, go);
            QueueTimeBottom = obj.GetComponent<QueueTimeBuildList>();
            QueueTimeBottom.InitMarchTimeBottomUI(marchInfo);
        }
        else
        {
            QueueTimeBottom.InitMarchTimeBottomUI(marchInfo);
        }

        if (openState == 2 && isHaveMarch)
        {
            QueueTimeBottom.gameObject.SetActive(true);
        }
        else
        {
            QueueTimeBottom.Close();
        }
    }

    void InitAllianceTower()
    {
        // Display coordinates use TransformLandToViewUnit, while the raw values are kept for
        // OnClickTowerPoint, which uses TransformLandToUnit.
        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo.towerPoint != null)
        {
            TowerUnitX = Game.AlliancesMgr.AllianceInfo.towerPoint.x;
            TowerUnitY = Game.AlliancesMgr.AllianceInfo.towerPoint.y;

            WorldUnit unit = World.TransformLandToViewUnit(TowerUnitX, TowerUnitY);
            PointLab.text = "[u]" + "X:" + unit.x + "  Y:" + unit.y + "[/u]";
        }

        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null)
        {
            RadiuLab.text = string.Empty + ExlField_AllianceGiftLv.GetAllianceTowerRange(Game.AlliancesMgr.AllianceInfo.gift_level);
            RepairNumLab.text = string.Empty + ExlField_AllianceGiftLv.GetAllianceTowerRepair(Game.AlliancesMgr.AllianceInfo.gift_level);
        }

        // Every row is hidden first, then one is activated per non-null table row, so rows left
        // over from a previous enable do not stay visible.
        for (int i = 0; i < AllianceTowerTable.transform.childCount; i++)
        {
            AllianceTowerTable.transform.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < ExlDataMgr.AllianceBuff.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.AllianceBuff.GetRowByIndex(i);
            if(row != null)
            {
                AllianceTowerList com = GetFreeTowerList();
                com.InitTowerBuff(row);
            }
        }

        AllianceTowerTable.GetComponent<UITable>().Reposition();

        // Assumes the table's parent has a UIScrollView; clipping is reset after the reposition so
        // the new rows display correctly.
        AllianceTowerTable.transform.parent.GetComponent<UIScrollView>().ResetClipping();
    }


    /// <summary>
    /// Returns the first inactive pooled row after activating it, or clones the prefab under the
    /// table and adds it to the pool.
    /// </summary>
    AllianceTowerList GetFreeTowerList()
    {
        for (int i = 0; i < totalTower.Count; i++)
        {
            if (totalTower[i] != null && !totalTower[i].gameObject.activeSelf)
            {
                totalTower[i].gameObject.SetActive(true);
                return totalTower[i];
            }
        }

        GameObject obj = NGUITools.AddChild(AllianceTowerTable, allianceTowerList);
        AllianceTowerList com = obj.GetComponent<AllianceTowerList>();
        totalTower.Add(com);
        return com;
    }


    /// <summary>
    /// Centres the map on the stored tower position; if InitAllianceTower found no tower, both
    /// values are still 0.
    /// </summary>
    public void OnClickTowerPoint()
    {
        WorldUIMain.Instance.CloseAllUIPanel();

        List<int> uiIndexs = new List<int>();
        uiIndexs.Add(1);
        uiIndexs.Add(0);

        WorldUIMain.Instance.OnSceneChange(uiIndexs, true);

        WorldUnit unit = World.TransformLandToUnit(TowerUnitX, TowerUnitY);

        WorldUIMain.Instance.GotoPositionByUnit(unit.x, unit.y);
    }

    /// <summary>
    /// Also resets the scroll position, and closes the march bar since it belongs only to state 2.
    /// </summary>
    public void OnClickAllianceTowerBtn()
    {
        AllianceTowerBtn.Set(true);
        openState = 1;
        TopTitleLab.gameObject.SetActive(true);
        AllianceTowerPanel.SetActive(true);
        AllianceTowerTable.GetComponent<UITable>().Reposition();
        AllianceTowerTable.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        if (QueueTimeBottom != null)
            QueueTimeBottom.Close();
    }

    public void OnClickFreeReqairBtn()
    {
        AllianceTowerBtn.Set(false);
        openState = 2;
        TopTitleLab.gameObject.SetActive(false);

        // The bar is shown only if AddMarchTime has already created it.
        if (isHaveMarch)
        {
            if (QueueTimeBottom != null)
                QueueTimeBottom.gameObject.SetActive(true);
        }
        else
        {
            if (QueueTimeBottom != null)
                QueueTimeBottom.Close();
        }

        AllianceTowerPanel.SetActive(false);
        if (marchInfo != null &&  marchInfo.marchType == (int)WorldMarchEnum.Donate&& marchInfo.state == 12)
        {
            return;
        }
    }

    /// <summary>
    /// Leaves AllianceTowerPanel as it was and only closes the march bar.
    /// </summary>
    public void OnClickResOptBtn()
    {
        AllianceTowerBtn.Set(false);
        openState = 3;
        TopTitleLab.gameObject.SetActive(false);
        if (QueueTimeBottom != null)
        {
            QueueTimeBottom.Close();
        }
    }
}
