/*
 * Drives the upgrade panel for one power-area building. InitPowerAreaBuildingUI stores the
 * building info, reads the table rows for the current and next level, and passes them to
 * InitLevelUp. InitLevelUp fills three boost rows through InitNextLevel and, below max level, up
 * to five requirement rows through InitLevelUpDetail. Requirement rows come from a pool that
 * GetFreeItem reuses or extends. While the panel is enabled, building, item and resource update
 * events all go to RefreshBuilding, which re-fetches the stored building by id and redoes the
 * whole initialisation.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using net_pb;

#region 工程天才房间

public class PowerAreaBuildingUI : ComponentBase
{
    public UILabel Title;

    /// <summary>
    /// Parent of the requirement rows that GetFreeItem creates; InitLevelUp calls
    /// GetComponent&lt;UITable&gt;().Reposition() on it, so it needs a UITable.
    /// </summary>
    public GameObject NeedParent;

    //立即升级按钮
    public UIButton LevelUpBtn;

    public UILabel NextLvLabel;
    public UILabel NextLv;

    //下一级属性
    public UILabel NextDec1;
    public UILabel NextDec2;
    public UILabel NextDec3;
    public UILabel NextDecNum1;
    public UILabel NextDecNum2;
    public UILabel NextDecNum3;
    public UIGrid DecGrid;

    /// <summary>
    /// InitLevelUp shows MaxLevel when there is no next-level row and NotMaxLevel otherwise, so
    /// only one of the two is active after it runs.
    /// </summary>
    public GameObject NotMaxLevel;
    public GameObject MaxLevel;

    //工程天才房间BuildingInfo
    PBPeculiarBuildInfo BuildingInfo;

    /// <summary>
    /// Requirement-row prefab, loaded by GetFreeItem the first time the pool runs out and reused
    /// for every later row.
    /// </summary>
    GameObject RequarItem = null;
    //matList
    List<CityBUildingRequireItemMgr> totalItem = new List<CityBUildingRequireItemMgr>();

    //绿色Text
    string LightGreen = "[9BFF7C]";

    /// <summary>
    /// Recomputed on each InitLevelUp: false at max level, otherwise true until InitLevelUpDetail
    /// finds an unmet requirement; LevelUpBtn.isEnabled is then taken from it.
    /// </summary>
    bool CanLevelUp = false;


    //是否是第一次跳转过去
    bool isMoveToBuild = false;

    //是否是当前打开状态
    public static bool isOpenBuildingUI = false;


    /// <summary>
    /// Setting isMoveToBuild here means only the first InitPowerAreaBuildingUI after each enable
    /// moves the city camera. The static isOpenBuildingUI can be read without a reference to the
    /// panel.
    /// </summary>
    void OnEnable() {
        isMoveToBuild = true;
        isOpenBuildingUI = true;

        // OnDisable removes these same three handlers, so re-enabling the panel does not subscribe
        // them twice and a disabled panel is not refreshed.
        Singleton<Game>.Instance.UpdataPowerAreaBuildings += RefreshBuilding;
        Singleton<Game>.Instance.ItemUpdate += ItemUpdate;
        Singleton<Game>.Instance.OnResourceUpdate += ResourceUpdate;
    }

    void OnDisable() {
        isMoveToBuild = false;
        isOpenBuildingUI = false;

        Singleton<Game>.Instance.UpdataPowerAreaBuildings -= RefreshBuilding;
        Singleton<Game>.Instance.ItemUpdate -= ItemUpdate;
        Singleton<Game>.Instance.OnResourceUpdate -= ResourceUpdate;
    }

    #region consumeitemupdate

    /// <summary>
    /// The resource type is ignored; any resource change rebuilds the whole panel, so requirement
    /// checks and the button state are recomputed.
    /// </summary>
    void ResourceUpdate(int type)
    {
        RefreshBuilding();
    }
    /// <summary>
    /// The item id is ignored for the same reason: any item change can affect an item requirement.
    /// </summary>
    void ItemUpdate(int itemid)
    {
        RefreshBuilding();
    }

    /// <summary>
    /// Closes the loading indicator that ClickLevelUpBtn opens, then looks up the stored building
    /// by buildId in Game.PowerAreaMgr so the panel shows the latest level and requirements.
    /// </summary>
    void RefreshBuilding()
    {
        LittleLoading.Close();

        // Before the first InitPowerAreaBuildingUI call there is no buildId to look up, so events
        // arriving then do nothing.
        if (BuildingInfo == null)
            return;
       PBPeculiarBuildInfo newInfo= Game.PowerAreaMgr.GetBuildingInfo(BuildingInfo.buildId);
       // If the manager returns null, InitPowerAreaBuildingUI returns at once and the panel keeps
       // its previous contents.
       InitPowerAreaBuildingUI(newInfo);
    }

    #endregion

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitPowerAreaBuildingUI(PBPeculiarBuildInfo info)
    {
        if (info == null)
            return;

        // Stored before the row lookups, so RefreshBuilding and ClickLevelUpBtn use this
        // building's id even when the rows below are missing.
        BuildingInfo = info;

        Title.text = ExlField_AbilityAreaBuiding.GetNameByBuildingID(info.buildId) + " " + ExlDataMgr.GetText(2000051) + info.buildLevel;

        // thisline is the row for the current level and line the row for level + 1; in InitLevelUp
        // a null line marks the building as being at max level.
        ExlRow thisline = ExlField_AbilityArea.GetBuildingLinebyIDAndLevel(BuildingInfo.buildId, BuildingInfo.buildLevel);
        int newlevel = BuildingInfo.buildLevel+1;
        ExlRow line = ExlField_AbilityArea.GetBuildingLinebyIDAndLevel(BuildingInfo.buildId, newlevel);
            
        // With no row for the current level, only the title has been updated.
        if (thisline == null)
            return;

        // A boost id of 0 makes InitNextLevel empty both labels of a row.
        InitNextLevel(0, 0, 0, NextDec1, NextDecNum1);
        InitNextLevel(0, 0, 0, NextDec2, NextDecNum2);
        InitNextLevel(0, 0, 0, NextDec3, NextDecNum3);

        InitLevelUp(thisline, line, info);
    
        //初始化摄像机位置
        if (isMoveToBuild)
        {
            // Cleared at once, so later refreshes from the update events leave the camera alone.
            isMoveToBuild = false;
            string posData = ExlField_AbilityAreaBuiding.GetFindPosByBuildingID(info.buildId);
            // The find position is an "x,y,z" string parsed with the invariant culture, so
            // "1.5,2,3" becomes (1.5, 2, 3) on any device locale; any other number of parts leaves
            // the camera unchanged.
            string[] pos = posData.Split(',');
            Vector3 campPos = Vector3.zero;

            if (pos.Length == 3)
            {
                campPos = new Vector3(float.Parse(pos[0], CultureInfo.InvariantCulture), float.Parse(pos[1], CultureInfo.InvariantCulture), float.Parse(pos[2], CultureInfo.InvariantCulture));
                // The camera is moved only when the city background and its inner camera control
                // both exist.
                if (CityMainBackgroupMgr.Instance != null && CityMainBackgroupMgr.Instance.InnerCityCameraControl != null)
                {
                    CityMainBackgroupMgr.Instance.InnerCityCameraControl.SetPos(campPos);
                }
            }
        }
    }

    /// <summary>
    /// 升级初始化
    /// </summary>
    void InitLevelUp(ExlRow thisline, ExlRow line, PBPeculiarBuildInfo info)
    {
        // Hides every pooled row so GetFreeItem can hand them out again in order; rows that this
        // call does not reuse stay hidden.
        foreach (CityBUildingRequireItemMgr item in totalItem)
        {
            if (item != null && item.gameObject.activeSelf)
                item.gameObject.SetActive(false);
        }

        bool IsMaxLevel = false;

        // At max level the button is disabled and the max-level view is shown. The current row
        // then stands in for line, so each boost row shows the current amount with no green
        // increase.
        if (line == null)
        {
            IsMaxLevel = true;

            CanLevelUp = false;
            LevelUpBtn.isEnabled = CanLevelUp;
            NotMaxLevel.SetActive(false);
            MaxLevel.SetActive(true);
            NextLvLabel.text = ExlDataMgr.GetText(3277);
            NextLv.text = string.Empty;
            if (thisline == null)
                return ;

            line = thisline;
        }


        // Below max level, the next level number shown comes from the Level column of the next
        // row.
        if (!IsMaxLevel)
        {
            NotMaxLevel.SetActive(true);
            MaxLevel.SetActive(false);
            NextLv.text = ((int)line.GetRowField(ExlField_AbilityArea.Level)).ToString();
            NextLvLabel.text = ExlDataMgr.GetText(2000466);
            CanLevelUp = true;
        }


        // Each row has five requirement slots (type, id, value) and three boost slots (boost id,
        // amount); all are read from the next-level row, which is the current row at max level.
        int Type1 = (int)line.GetRowField(ExlField_AbilityArea.Types_1);
        int Type2 = (int)line.GetRowField(ExlField_AbilityArea.Types_2);
        int Type3 = (int)line.GetRowField(ExlField_AbilityArea.Types_3);
        int Type4 = (int)line.GetRowField(ExlField_AbilityArea.Types_4);
        int Type5 = (int)line.GetRowField(ExlField_AbilityArea.Types_5);

        int ID1 = (int)line.GetRowField(ExlField_AbilityArea.ID_1);
        int ID2 = (int)line.GetRowField(ExlField_AbilityArea.ID_2);
        int ID3 = (int)line.GetRowField(ExlField_AbilityArea.ID_3);
        int ID4 = (int)line.GetRowField(ExlField_AbilityArea.ID_4);
        int ID5 = (int)line.GetRowField(ExlField_AbilityArea.ID_5);

        int Value1 = (int)line.GetRowField(ExlField_AbilityArea.Value_1);
        int Value2 = (int)line.GetRowField(ExlField_AbilityArea.Value_2);
        int Value3 = (int)line.GetRowField(ExlField_AbilityArea.Value_3);
        int Value4 = (int)line.GetRowField(ExlField_AbilityArea.Value_4);
        int Value5 = (int)line.GetRowField(ExlField_AbilityArea.Value_5);

        int Bonus1 = (int)line.GetRowField(ExlField_AbilityArea.GeniusBoosts_1);
        int Bonus2 = (int)line.GetRowField(ExlField_AbilityArea.GeniusBoosts_2);
        int Bonus3 = (int)line.GetRowField(ExlField_AbilityArea.GeniusBoosts_3);

        int Num1 = (int)line.GetRowField(ExlField_AbilityArea.Num_1);
        int Num2 = (int)line.GetRowField(ExlField_AbilityArea.Num_2);
        int Num3 =(int)line.GetRowField(ExlField_AbilityArea.Num_3);

        // Boost amounts in the current row are the baseline; the increase shown is next minus
        // current. For example, 150 next and 100 now shows 100 with a green +50.
        int oldNum1 = (int)thisline.GetRowField(ExlField_AbilityArea.Num_1);
        int oldNum2 = (int)thisline.GetRowField(ExlField_AbilityArea.Num_2);
        int oldNum3 = (int)thisline.GetRowField(ExlField_AbilityArea.Num_3);


        InitNextLevel(Bonus1, Num1, oldNum1, NextDec1, NextDecNum1);
        InitNextLevel(Bonus2, Num2, oldNum2, NextDec2, NextDecNum2);
        // Only the third boost adds info.AdditionNum3 to the baseline shown; the increase still
        // comes from the table alone.
        InitNextLevel(Bonus3, Num3, oldNum3, NextDec3, NextDecNum3, info.AdditionNum3);

        DecGrid.Reposition();
        
        if (!IsMaxLevel)
        {
            // Clears the upgrade-gift resource entries first, because each resource requirement
            // below adds one again through SetResGift.
            Game.UpgradeGiftMgr.ClearResDic(UpgradeGiftMgr.UpGiftOpenEnum.PowerAreaUpgrade);
            // The numbers 1 to 5 only go into the row names. Rows are taken from the pool in call
            // order, and a slot of type -1 takes no row.
            InitLevelUpDetail(Type1, ID1, Value1, 1);
            InitLevelUpDetail(Type2, ID2, Value2, 2);
            InitLevelUpDetail(Type3, ID3, Value3, 3);
            InitLevelUpDetail(Type4, ID4, Value4, 4);
            InitLevelUpDetail(Type5, ID5, Value5, 5);

            // Applied only after all five slots are checked, since any of them may have set
            // CanLevelUp to false.
            LevelUpBtn.isEnabled = CanLevelUp;
            NeedParent.GetComponent<UITable>().Reposition();
        }
    }

    /// <summary>
    /// Checks one requirement slot and shows it in a pooled row, clearing CanLevelUp when the
    /// requirement is not met. Type 1 compares a city building level, 2 an academy level, 3 an
    /// owned item count and 4 a local resource amount. Type -1 and any other type neither check nor
    /// show anything.
    /// </summary>
    void InitLevelUpDetail(int needtype, int needid, int value, int index)
    {
        if (needtype == -1)
            return;

        long level = 0;

        switch (needtype)
        {
            case 1://需要跟随建筑物等级
                // needid is cast to BuildingType here, so for this type the table id must be a
                // BuildingType value.
                level = Game.CityMgr.BuildLevel((BuildingType)needid);
                if (level >= value)
                {
                }
                else
                {
                    CanLevelUp = false;
                }
                GetFreeItem(index).InitBuildingRequire(needid, value);
                break;
            case 2:	//战术系等级
                level = Game.AcademyMgr.GetLevel(needid);
                if (level >= value)
                {
                }
                else
                {
                    CanLevelUp = false;
                }
                GetFreeItem(index).InitNeedSkill(needid, value,2);
                break;
            case 3://需要货品
                level = Game.ItemsMgr.ItemOwnCount(needid);
                if (level >= value)
                {
                }
                else
                {
                    CanLevelUp = false;
                }
                CityBUildingRequireItemMgr itemUI = GetFreeItem(index);
                itemUI.InitItemRequire(needid, value, ResourceType.ItmePowerArea,0,true);
                itemUI.InitPowerAreaBuildingId(BuildingInfo.buildId);

                break;
            case 4:	//需要资源
                ResourceType type =  ResourceType.EStone;
                // Resource id 4 means stone and 3 means wood; every other id is treated as silver.
                if (needid == 4)
                {//石头
                    type = ResourceType.EStone;
                    level = Game.LocalResMgr.GetLocalStone();
                }
                else if (needid == 3)
                {//木头
                    type = ResourceType.EWood;
                    level = Game.LocalResMgr.GetLocalWood();
                }
                else
                {//银币
                    type = ResourceType.ESilver;
                    level = Game.LocalResMgr.GetLocalSilver();
                }
                if (level >= value)
                {
                }
                else
                {
                    CanLevelUp = false;
                }
                // The long returned by the row is passed to SetResGift together with the type and
                // required value, registering this requirement under the entry that InitLevelUp
                // cleared.
                long needres = GetFreeItem(index).InitResoureceRequire(type, value);
                Game.UpgradeGiftMgr.SetResGift(type, value, needres,UpgradeGiftMgr.UpGiftOpenEnum.PowerAreaUpgrade);
                break;
        }
    }


    /// <summary>
    /// 下一级信息初始化
    /// </summary>
    void InitNextLevel(int boostid, int num, int nounum, UILabel text1, UILabel text2,int additionValue=0)
    {
        // A boost id of 0 marks an empty slot, and both labels are blanked.
        if (boostid == 0)
        {
            text1.text = string.Empty;
            text2.text = string.Empty;
            return;
        }

        text1.text = ExlField_RoleBoosts.GetBoostsName(boostid);
        int value = num - nounum;

        // A zero or negative difference shows only the current amount, with no green part.
        if (value > 0)
        {
            if (ExlField_RoleBoosts.GetValueType(boostid) == 0)
            {
                text2.text = (nounum + additionValue) + " " + LightGreen + "+" + value;
            }
            else
            {
                text2.text = (((nounum + additionValue) / 100f) + "% " + LightGreen + "+" + ((value / 100f) + "%"));
            }
        }
        else
        {//不会绿色
            if (ExlField_RoleBoosts.GetValueType(boostid) == 0)
            {
                text2.text = (nounum + additionValue).ToString();
            }
            else
            {
                text2.text = ((nounum + additionValue) / 100f) + "%";
            }
        }
    }


    /// <summary>
    /// Returns the first hidden row in totalItem, activated and renamed with index. A new row is
    /// created under NeedParent only when every pooled row is in use. Because InitLevelUp hides all
    /// rows first, the pool grows only to the largest number of requirements shown at once.
    /// </summary>
    CityBUildingRequireItemMgr GetFreeItem(int index)
    {
        foreach (CityBUildingRequireItemMgr listUi in totalItem)
        {
            if (listUi != null && listUi.gameObject.activeSelf == false)
            {
                listUi.gameObject.SetActive(true);
                listUi.gameObject.name = "BuildingRequirementItem" + index;
                return listUi;
            }
        }

        if (RequarItem == null)
        {
            // Loaded once and kept in RequarItem for later rows.
            RequarItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CityUI/BuildingRequirementItem", false, true, true);
        }

        GameObject go = NGUITools.AddChild(NeedParent, RequarItem);
        if (go == null)
            Debug.LogError("Load itemList is null...");

        go.name = "BuildingRequirementItem" + index;
        CityBUildingRequireItemMgr UI = go.GetComponent<CityBUildingRequireItemMgr>();
        totalItem.Add(UI);

        return UI;
    }

    /// <summary>
    /// LevelUpBtn的回调事件
    /// </summary>
    public void ClickLevelUpBtn()
    {
        // The loading indicator opened here is closed by RefreshBuilding when the next building,
        // item or resource update event arrives.
        LittleLoading.Open(3);
        GameSendMsg.C2SPowerAreaBuildingUpgrade(BuildingInfo.buildId);
    }

    /// <summary>
    /// CloseBtn的回调事件
    /// </summary>
    public void CloseWindows()
    {
        // Removes the gift resource entries this panel registered, closes the window, and, when a
        // PowerAreaUI instance exists, resets its box size and runs its initialisation again.
        Game.UpgradeGiftMgr.ClearResDic(UpgradeGiftMgr.UpGiftOpenEnum.PowerAreaUpgrade);
        WorldUIMain.Instance.CloseWindowsBase();
        if (PowerAreaUI.Instance != null)
        {
            PowerAreaUI.Instance.ResetBoxSize();
            PowerAreaUI.Instance.InitPowerAreaUI();
        }
    }
}
#endregion
