/*
 * Shows the detail card for one equipment item in upgrade mode: icon, quality frame, level and
 * strength labels, and owned count. It passes the item id and the upgrade flags to a
 * DropDownPanel. InitAllEquip must run first; it stores the item id, tab index and neighbour
 * callbacks that the arrow, tip, refresh and check methods read later. Game events refresh the
 * owned count, or close all windows when none of the item remains. Private checks combine
 * JudgeResourceSatisfied with a material scan of the level-up or quality-up table row, and store
 * the result in isUpgradeLevel or isUpgradeQuality.
 */
using System;
using UnityEngine;

/// <summary>
/// Both delegate types are invoked by LeftClick and RightClick with the stored tab index and this
/// component's GameObject.
/// </summary>
public delegate void ClickLeftEquipTab(int index, GameObject g);

public delegate void ClickRightEquipTab(int index, GameObject g);

public class EquipmentDetailsOperation_Upgrade : ComponentBase
{
    public DropDownPanel mDropDownPanel;
    GameObject ItemListPrefab;

    net_pb.PBRoleItemCVEquip curEquipInfo;
    int itemId, curIndex;
    [HideInInspector]
    public ClickLeftEquipTab OnClickLeftEquipTabEvent;
    [HideInInspector]
    public ClickRightEquipTab OnClickRightEquipTabEvent;

    public GameObject LeftBtn, RightBtn;

    public UITexture Icon;
    string IconStr;
    public UISprite Quality, QualityGround;

    public UILabel LevelLab, PlusLab;//等级、强度等级
    public UILabel EquipmentNum;//装备数量

    public GameObject UpgradeSpr;
    /// <summary>
    /// Set by InitAllEquip and recomputed by the Judge...Satisfied checks; UpgradeLogoView reads
    /// them to show UpgradeSpr and shift the count label.
    /// </summary>
    bool isUpgradeQuality, isUpgradeLevel;

    ButtonMakeState buttonMakeState = ButtonMakeState.Upgrade;

    void Awake()
    {
        // These subscriptions are removed again in OnDestroy, so the Game singleton's events stop
        // calling a destroyed panel.
        Singleton<Game>.Instance.onUpdateCVEquipEvent += UpdateCVEquip;
        Singleton<Game>.Instance.onEquipUPQCEvent += UpdateEquipment;
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.onUpdateCVEquipEvent -= UpdateCVEquip;
        Singleton<Game>.Instance.onEquipUPQCEvent -= UpdateEquipment;
    }

    #region 展示数据

    /// <summary>
    /// Both arrows are re-enabled before the end checks, so reusing the panel for another tab never
    /// leaves an arrow hidden from an earlier call. Index 0 hides the left arrow and isMaxIndex
    /// hides the right one; with a single entry (index 0, isMaxIndex true) both are hidden.
    /// </summary>
    public void InitAllEquip(net_pb.PBRoleItemCVEquip info, int index, ClickLeftEquipTab OnClickLeftEquipTabEvent, ClickRightEquipTab OnClickRightEquipTabEvent, bool isMaxIndex, bool isUpgradeLevel = false, bool isUpgradeQuality = false)
    {
        curEquipInfo = info;
        itemId = info.itemId;

        curIndex = index;

        this.OnClickLeftEquipTabEvent = OnClickLeftEquipTabEvent;
        this.OnClickRightEquipTabEvent = OnClickRightEquipTabEvent;

        this.isUpgradeLevel = isUpgradeLevel;
        this.isUpgradeQuality = isUpgradeQuality;

        LeftBtn.SetActive(true);
        RightBtn.SetActive(true);

        if (index == 0)
            LeftBtn.SetActive(false);
        if (isMaxIndex)
            RightBtn.SetActive(false);

        // The count comes from the passed info here, while later refreshes read it from CVMgr.
        EquipmentNum.text = "x" + GameCoinUtil.CoinFormat(info.num);

        InitEquipmentInfo(itemId);

        // DropDownPanel receives the same upgrade flags that were just stored on this component.
        mDropDownPanel.Init(itemId, true, false, isUpgradeLevel, isUpgradeQuality, buttonMakeState);
    }

    void InitEquipmentInfo(int ItemId)
    {
        // IconStr is kept so DownLoadAssetCallback can tell whether a finished download is for the
        // icon still on show.
        IconStr = ExlField_CVEquipment.GetIconById(ItemId);
        Icon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);

        Quality.spriteName = Game.CVMgr.EquapQualityAttBgSpr(ExlField_CVEquipment.GetQualityById(ItemId));
        QualityGround.color = Game.CVMgr.ShowQualgroundSpr(ExlField_CVEquipment.GetQualityById(ItemId));

        LevelLab.text = ExlDataMgr.GetText(1619) + ExlField_CVEquipment.GetLevelById(ItemId);

        string Plusstrength = ExlField_CVEquipment.GetNewStrengthenById(ItemId);
		// A strength value of "0" hides the label instead of printing it.
		if(Plusstrength == "0")
		{
			PlusLab.gameObject.SetActive(false);
		}
		else
		{
			PlusLab.gameObject.SetActive(true);
			PlusLab.text = Plusstrength;
		}
    }

    void DownLoadAssetCallback(string assetName)
    {
        // Names are compared ignoring case. A download for an icon that a later InitEquipmentInfo
        // call has replaced no longer matches and is ignored.
        if (!string.IsNullOrEmpty(IconStr) && IconStr.ToLower() == assetName.ToLower())
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

    void UpgradeLogoView()
    {
        if (isUpgradeLevel || isUpgradeQuality)
        {
            UpgradeSpr.SetActive(true);
            // While the upgrade marker shows, the count label moves from x -38 to x -24.
            EquipmentNum.transform.localPosition = new Vector3(-24, 30, 0);
        }
        else
        {
            UpgradeSpr.SetActive(false);
            EquipmentNum.transform.localPosition = new Vector3(-38, 30, 0);
        }
    }
    #endregion

    #region 更新操作
    public void UpdateCVEquip()
    {
        // Only the object's own active flag is checked here, whereas UpdateEquipment checks
        // activeInHierarchy.
        if (!gameObject.activeSelf)
            return;

        LittleLoading.Close();
        // Reads the owned count from CVMgr instead of the info passed at init, so the label
        // follows CVMgr after the event.
        EquipmentNum.text = "x" + GameCoinUtil.CoinFormat(Game.CVMgr.GetOwnEquipmentNum(itemId));
    }

    void UpdateEquipment(net_pb.PBRoleItemCVEquip info)
    {
        if (gameObject != null && !gameObject.activeInHierarchy)
            return;
        

        // When no copy of the shown item remains, every window is closed and the rest of the
        // handler is skipped.
        if (Game.CVMgr.GetOwnEquipmentNum(itemId) <= 0)
        {
            WorldUIMain.Instance.CloseAllWindows();
            return;
        }
               
    }
    #endregion

    #region 左右切换

    public void LeftClick()
    {
        if (OnClickLeftEquipTabEvent != null)
            OnClickLeftEquipTabEvent(curIndex, gameObject);
    }

    public void RightClick()
    {
        if (OnClickRightEquipTabEvent != null)
            OnClickRightEquipTabEvent(curIndex, gameObject);
    }

    #endregion

    #region 升级按钮功能
    public void OnClickCloseBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    bool JudgeLevelDisplaySatisfied()
    {
        // Cleared first so every failing path leaves the flag false; only a full pass sets it.
        isUpgradeLevel = false;
        // Both level-up arrays are indexed by Game.EquipmentMgr.CurSelectIndex, so the resource id
        // and the amount come from the same slot. The && skips the material scan when resources
        // fall short.
        if (JudgeResourceSatisfied(ExlField_EquipmentLevelUp.GetResourceIDbyid(itemId)[Game.EquipmentMgr.CurSelectIndex],
                                    ExlField_EquipmentLevelUp.GetNeedNumIDbyid(itemId)[Game.EquipmentMgr.CurSelectIndex])
            && IsLevelItemFullfill())
        {
            bool canUpgradeLevel = ExlField_EquipmentLevelUp.IfCanUpdateLv(itemId);
            if (canUpgradeLevel)
            {
                isUpgradeLevel = true;
                return true;
            }
        }
        return false;
    }

    bool JudgeQualityDisplaySatisfied()
    {
        isUpgradeQuality = false;
        // Passes only when resources, materials and a positive next id in the quality-up table all
        // hold. Unlike the level check, it uses no selection index.
        if (JudgeResourceSatisfied(ExlField_EquipmentQualityUp.GetResourceIDbyid(itemId), ExlField_EquipmentQualityUp.GetNeedNumIDbyid(itemId))
            && IsQualityItemFullfill() && ExlField_EquipmentQualityUp.GetNextIDbyid(itemId) > 0)
        {
            isUpgradeQuality = true;
            return true;
        }
        return false;
    }

    //判断装备升级等级所需道具,若是装备则需特殊处理
    bool IsLevelItemFullfill()
    {
        ExlRow dataRow = ExlDataMgr.EquipmentLevelUp.GetRowById(itemId);

        // A missing row, or a NextID of 0 or less, fails the check before any material is counted.
        int nextId = dataRow == null ? 0 : (int)dataRow.GetRowField(ExlField_EquipmentLevelUp.NextID);
        if (dataRow == null || nextId <= 0)
        {
            return false;
        }

        // The two '|' lists are read in pairs: entry j of Need_Material needs the amount in entry
        // j of Material_Num. For example, "101|102" with "3|1" needs 3 of item 101 and 1 of item
        // 102.
        string[] NeedItemId = dataRow.GetRowField(ExlField_EquipmentLevelUp.Need_Material).ToString().Split('|');
        string[] NeedItemNum = dataRow.GetRowField(ExlField_EquipmentLevelUp.Material_Num).ToString().Split('|');

        for (int j = 0; j < NeedItemId.Length; j++)
        {
            int ownNum = 0;

            // Items of type 66 are counted through CVMgr's equipment count; every other item is
            // counted through ItemsMgr.
            if (ExlField_Item.GetItemType(int.Parse(NeedItemId[j])) == 66)
            {
                ownNum = Game.CVMgr.GetOwnEquipmentNum(int.Parse(NeedItemId[j]));
            }
            else
            {
                ownNum = Game.ItemsMgr.ItemOwnCount(int.Parse(NeedItemId[j]));
            }

            // Returns on the first shortfall, so the list passes only if each pair is covered.
            if (ownNum < int.Parse(NeedItemNum[j]))
            {
                return false;
            }
        }
        return true;
    }

    //判断装备升级品质道具
    bool IsQualityItemFullfill()
    {
        ExlRow dataRow = ExlDataMgr.EquipmentQualityUp.GetRowById(itemId);
        int nextId = dataRow == null ? 0 : (int)dataRow.GetRowField(ExlField_EquipmentQualityUp.NextID);
        if (dataRow == null || nextId <= 0)
        {
            // Only a missing row fails here. A row whose NextID is 0 or less still goes on to the
            // material scan; JudgeQualityDisplaySatisfied checks the next id separately.
            if (dataRow == null)
                return false;
        }
        string[] NeedItemId = dataRow.GetRowField(ExlField_EquipmentQualityUp.Need_Material).ToString().Split('|');
        string[] NeedItemNum = dataRow.GetRowField(ExlField_EquipmentQualityUp.Material_Num).ToString().Split('|');

        for (int j = 0; j < NeedItemId.Length; j++)
        {
            int ownNum = 0;

            if (ExlField_Item.GetItemType(int.Parse(NeedItemId[j])) == 66)
            {
                ownNum = Game.CVMgr.GetOwnEquipmentNum(int.Parse(NeedItemId[j]));
            }
            else
            {
                ownNum = Game.ItemsMgr.ItemOwnCount(int.Parse(NeedItemId[j]));
            }

            if (ownNum < int.Parse(NeedItemNum[j]))
            {
                return false;
            }
        }
        return true;
    }

    //判断资源是否足够
    bool JudgeResourceSatisfied(int needResourceId, int needNum)
    {
        // An id below 1 means there is no resource cost, so the check passes.
        if (needResourceId < 1)
            return true;

        // Ids 1 to 4 map to gold, uranium, electric and oil on ClientRoleInfo. Any other id falls
        // through to false.
        switch (needResourceId)
        {
            case 1:
                // Owning exactly the needed amount passes.
                if (needNum <= Singleton<Game>.Instance.ClientRoleInfo.gold)
                    return true;
                break;
            case 2:

                if (needNum <= Singleton<Game>.Instance.ClientRoleInfo.uranium)
                    return true;
                break;
            case 3:

                if (needNum <= Singleton<Game>.Instance.ClientRoleInfo.electric)
                    return true;
                break;
            case 4:

                if (needNum <= Singleton<Game>.Instance.ClientRoleInfo.oil)
                    return true;
                break;
        }

        return false;
    }
    #endregion

    #region 属性Tip展示
    public void TipBtnClick()
    {
        // Opens the attribute panel and shows the current itemId in it. If the window does not
        // open, nothing else happens.
        ComponentBase ui = WorldUIMain.Instance.OpenWindowsBase(
            "Prefabs/Equipment/CVAttributeShowPanel"
            , 0);
        if (ui == null)
            return;

        (ui as CVAttributeShowPanel).ShowDetail(itemId);
    }
    #endregion
}
