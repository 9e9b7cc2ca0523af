/*
 * Drives one equipment cell in an expandable list. The cell fills its icon, level, plus and
 * quality visuals from the ExlField_CVEquipment tables, and a click opens a shared DropDownPanel
 * under it by sizing its DropDownRefer spacer and repositioning the list's UITable. InitEquip
 * takes live equipment data and can work out whether a level or quality upgrade is available from
 * the level-up and quality-up tables, resource totals and material counts. InitArchive takes an
 * item ID plus a held ID and greys the cell when the held ID is not positive. All cells in
 * equipmentInfoList share one panel, so a click resets the other cells' toggles and spacers.
 */
using net_pb;
using UnityEngine;
using System.Collections.Generic;


public class EquipmentItem : MonoBehaviour
{
    /// <summary>
    /// Spacer below the cell. LateUpdate gives it the panel's height so the table leaves room for
    /// the opened panel.
    /// </summary>
    public UISprite DropDownRefer;
    [HideInInspector]
    public DropDownPanel DropDownPanel;
    [HideInInspector]
    public GameObject InfoListPanel;
    /// <summary>
    /// Sibling cells that share the drop-down panel; OnClick resets their toggles and hides their
    /// spacers.
    /// </summary>
    public List<EquipmentItem> equipmentInfoList;
    public UITexture Icon;
    string IconStr;
    public UILabel LevelLab;
    public UILabel PlusLab;
    [HideInInspector]
    public int Level;
    public UISprite Quality;
    public UISprite QualityGround;
    public GameObject DressSpr;
    public bool IsDress;
    public GameObject UpgradeSpr;
    /// <summary>
    /// Set by the Judge methods and passed to InitHandBook when the panel opens.
    /// </summary>
    bool isUpgradeQuality;
    bool isUpgradeLevel;
    /// <summary>
    /// Table ID used for every icon, level, quality and upgrade lookup.
    /// </summary>
    int ItemId;
    /// <summary>
    /// A positive value means the item is held, which Easyui uses to choose between full colour and
    /// grey.
    /// </summary>
    int HaveItemId;
    public GameObject RedDot;
    UIGrid InfoListGrid;
    UITable InfoListTable;
    UISprite DropDownPanelSpr;
    public PBCVEquip equipInfo;
    /// <summary>
    /// Open state of this cell's drop-down; each click flips it.
    /// </summary>
    public bool toggle = false;
    /// <summary>
    /// isExecute starts a deferred spacer update after a click, and isDelayExecute counts the
    /// LateUpdate calls until it runs.
    /// </summary>
    bool isExecute;
    int isDelayExecute;

    #region main
    public void InitEquip(PBCVEquip info, List<EquipmentItem> list, DropDownPanel dropdown, GameObject listParent, bool isViewAllDress = false, bool isViewAllUpgrade = false)
    {
        equipInfo = info;
        ItemId = info.infoId;
        equipmentInfoList = list;
        DropDownPanel = dropdown;
        InfoListPanel = listParent;
        toggle = false;
        // The fitted mark comes from produceId only when isViewAllDress is set: 0 means not fitted
        // and any other value means fitted.
        if (isViewAllDress)
        {
            if (info.produceId == 0)
            {
                IsDress = false;
                DressSpr.SetActive(false);
            }
            else
            {
                IsDress = true;
                DressSpr.SetActive(true);
            }
        }
        if (isViewAllUpgrade)
        {
            UpgradeLogoView();
        }
        // The red dot is shown only when red dots are enabled and isNew is 1. If dots are enabled
        // but the item is not new, the dot keeps its earlier state.
        if (Game.CVMgr.isOpenRedDot)
        {
            if (equipInfo.isNew == 1)
            {
                RedDot.SetActive(true);
            }
        }
        else
        {
            RedDot.SetActive(false);
        }


        IconStr = ExlField_CVEquipment.GetIconById(ItemId);
        // Loads the icon and registers DownLoadAssetCallback so the texture is loaded again once
        // the asset arrives.
        Icon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);

        Quality.spriteName = Game.CVMgr.EquapQualityAttBgSpr(ExlField_CVEquipment.GetQualityById(ItemId));
        ShowQualgroundSpr(ExlField_CVEquipment.GetQualityById(ItemId));
        LevelLab.text = ExlDataMgr.GetText(1619) + ExlField_CVEquipment.GetLevelById(ItemId);

        // Cached for OnClick and LateUpdate, so one of the Init methods must run before the first
        // click.
        InfoListTable = InfoListPanel.GetComponentInChildren<UITable>();
        DropDownPanelSpr = DropDownPanel.GetComponent<UISprite>();
    }

    public void InitArchive(int id, List<EquipmentItem> list, DropDownPanel dropdown, GameObject listParent, int haveid)
    {
        // The held ID wins when positive. For example, id 10 with haveid 0 gives ItemId 10 and a
        // greyed cell from Easyui.
        ItemId = haveid > 0 ? haveid : id;
        HaveItemId = haveid;
        equipmentInfoList = list;
        DropDownPanel = dropdown;
        InfoListPanel = listParent;
        IconStr = ExlField_CVEquipment.GetIconById(ItemId);
        Icon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);

        LevelLab.text = ExlDataMgr.GetText(1619) + ExlField_CVEquipment.GetLevelById(ItemId);
        string tempPlusnum = ExlField_CVEquipment.GetNewStrengthenById(ItemId);
        // A strengthen value of "0" hides the plus label; any other string is shown as is.
        if (tempPlusnum == "0")
        {
            PlusLab.gameObject.SetActive(false);
        }
        else
        {
            PlusLab.gameObject.SetActive(true);
            PlusLab.text = tempPlusnum;
        }

        InfoListTable = InfoListPanel.GetComponentInChildren<UITable>();
        DropDownPanelSpr = DropDownPanel.GetComponent<UISprite>();

        toggle = false;

        // Colours the cell from HaveItemId, so it must run after HaveItemId is set above.
        Easyui();
    }

    #endregion

    #region Event
    void Awake()
    {
        // The handlers below read equipInfo, which only InitEquip sets.
        Singleton<Game>.Instance.onCVEquipInstallEvent += CVEquipInstall;
        Singleton<Game>.Instance.onCVEquipUninstallEvent += CVEquipUninstall;
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.onCVEquipInstallEvent -= CVEquipInstall;
        Singleton<Game>.Instance.onCVEquipUninstallEvent -= CVEquipUninstall;
    }
    #endregion
    /// <summary>
    /// 升级显示
    /// </summary>
    void UpgradeLogoView()
    {
        // The single | runs both checks even when the first is true, so isUpgradeLevel and
        // isUpgradeQuality are both brought up to date.
        if (JudgeLevelDisplaySatisfied() | JudgeQualityDisplaySatisfied())
        {
            UpgradeSpr.SetActive(true);
        }
        else
        {
            UpgradeSpr.SetActive(false);
        }
    }

    void DownLoadAssetCallback(string assetName)
    {
        // Asset names are compared after ToLower, so a difference in letter case still matches;
        // downloads of other assets are ignored.
        if (!string.IsNullOrEmpty(IconStr) && IconStr.ToLower() == assetName.ToLower())
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }

    /// <summary>
    /// Tints the quality background for qualities 1 to 6, with quality 1 being white. Any other
    /// value leaves the previous colour in place.
    /// </summary>
    public void ShowQualgroundSpr(int qualityId)
    {
        switch (qualityId)
        {
            case 1:
                QualityGround.color = new Color(255f / 255f, 255f / 255f, 255f / 255f);
                break;
            case 2:
                QualityGround.color = new Color(155f / 255, 255f / 255, 124f / 255);
                break;
            case 3:
                QualityGround.color = new Color(123f / 255, 207f / 255, 255f / 255);
                break;
            case 4:
                QualityGround.color = new Color(255f / 255, 122f / 255, 228f / 255);
                break;
            case 5:
                QualityGround.color = new Color(255f / 255, 231f / 255, 69f / 255);
                break;
            case 6:
                QualityGround.color = new Color(255f / 255, 84f / 255, 84f / 255);
                break;
        }
    }

    UIRadioButton RadioButton;
    void Start()
    {
        // RadioButton is fetched in Start, so SetRadioButton does nothing before Start has run.
        RadioButton = GetComponent<UIRadioButton>();
        RadioButton.Startstate = false;
    }
    public void SetRadioButton(bool state)
    {
        if (RadioButton != null)
        {
            RadioButton.Set(false);
        }
    }

    void OnClick()
    {
        toggle = !toggle;

        if (toggle)
        {
            // Clears the other cells' toggles so that the next click on any of them opens the
            // panel rather than closing it.
            for (int i = 0; i < equipmentInfoList.Count; i++)
            {
                if (equipmentInfoList[i] == this)
                    continue;
                equipmentInfoList[i].toggle = false;
            }
            if (DropDownPanel.gameObject.activeSelf)
            {
                // Compares the panel's local y with this cell's spacer y in InfoListPanel space. A
                // difference under 10 units means the panel already sits under this cell, so it is
                // refilled in place without moving.
                if (Mathf.Abs(DropDownPanel.transform.localPosition.y - InfoListPanel.transform.InverseTransformPoint(DropDownRefer.transform.position).y) < 10)
                {
                    DropDownPanel.InitHandBook(ItemId, HaveItemId, IsDress, isUpgradeLevel, isUpgradeQuality, ButtonMakeState.Obtain);
                    for (int i = 0; i < equipmentInfoList.Count; i++)
                    {
                        if (equipmentInfoList[i].DropDownRefer.gameObject.activeSelf)
                        {
                            equipmentInfoList[i].DropDownRefer.gameObject.SetActive(false);
                        }
                    }
                    isExecute = true;
                }
                else
                {
                    // The panel is under another cell. It is hidden and all spacers collapsed, and
                    // the table is repositioned so this cell's spacer reports its collapsed
                    // position before the panel moves there with z set to 1.
                    DropDownPanel.gameObject.SetActive(false);
                    for (int i = 0; i < equipmentInfoList.Count; i++)
                    {
                        if (equipmentInfoList[i].DropDownRefer.gameObject.activeSelf)
                        {
                            equipmentInfoList[i].DropDownRefer.gameObject.SetActive(false);
                        }
                    }
                    InfoListTable.Reposition();
                    DropDownPanel.gameObject.SetActive(true);
                    DropDownPanel.transform.localPosition = new Vector3(DropDownPanel.transform.localPosition.x, InfoListPanel.transform.InverseTransformPoint(DropDownRefer.transform.position).y, 1);
                    DropDownPanel.InitHandBook(ItemId, HaveItemId, IsDress, isUpgradeLevel, isUpgradeQuality, ButtonMakeState.Obtain);
                    isExecute = true;
                }
            }
            else
            {
                // The panel was hidden, so it opens directly under this cell's spacer.
                for (int i = 0; i < equipmentInfoList.Count; i++)
                {
                    if (equipmentInfoList[i].DropDownRefer.gameObject.activeSelf)
                    {
                        equipmentInfoList[i].DropDownRefer.gameObject.SetActive(false);
                    }
                }

                DropDownPanel.gameObject.SetActive(true);
                DropDownPanel.transform.localPosition = new Vector3(DropDownPanel.transform.localPosition.x, InfoListPanel.transform.InverseTransformPoint(DropDownRefer.transform.position).y, 1);
                DropDownPanel.InitHandBook(ItemId, HaveItemId, IsDress, isUpgradeLevel, isUpgradeQuality, ButtonMakeState.Obtain);
                isExecute = true;
            }
        }
        else
        {
            // Closing: collapses every spacer, hides the panel and re-lays out the table.
            for (int i = 0; i < equipmentInfoList.Count; i++)
            {
                if (equipmentInfoList[i].DropDownRefer.gameObject.activeSelf)
                {
                    equipmentInfoList[i].DropDownRefer.gameObject.SetActive(false);
                }
            }
            DropDownPanel.gameObject.SetActive(false);
            InfoListTable.Reposition();
        }
    }

    void LateUpdate()
    {
        // Waits out LateUpdate calls after a click: the first two return early, and the third
        // copies the panel sprite's height into the spacer, shows it and repositions the table,
        // then resets both fields.
        if (isExecute)
        {
            isDelayExecute++;
            if (isDelayExecute < 3)
                return;

            isDelayExecute = 0;
            isExecute = false;
            DropDownRefer.height = DropDownPanelSpr.height;
            DropDownRefer.gameObject.SetActive(true);
            InfoListTable.Reposition();
        }
    }

    /// <summary>
    /// Performs the same spacer update as LateUpdate at once, but uses RepositionLate instead of
    /// Reposition.
    /// </summary>
    void DelayExecute()
    {
        DropDownRefer.height = DropDownPanelSpr.height;
        DropDownRefer.gameObject.SetActive(true);
        InfoListTable.RepositionLate();
    }

    public void Easyui()
    {
        // A HaveItemId of 0 or less gives a grey tint, with equal red, green and blue, and
        // quality-1 visuals; otherwise the cell is white with its table quality.
        if (HaveItemId <= 0)
        {
            Icon.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);
            LevelLab.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);
            PlusLab.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);
            Quality.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);
            QualityGround.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);
            Quality.spriteName = Game.CVMgr.EquapQualityAttBgSpr(1);
            ShowQualgroundSpr(1);
        }
        else
        {
            Icon.color = Color.white;
            LevelLab.color = Color.white;
            PlusLab.color = Color.white;
            Quality.color = Color.white;
            QualityGround.color = Color.white;
            Quality.spriteName = Game.CVMgr.EquapQualityAttBgSpr(ExlField_CVEquipment.GetQualityById(ItemId));
            ShowQualgroundSpr(ExlField_CVEquipment.GetQualityById(ItemId));
        }
    }

    /// <summary>
    /// 是否可以升级
    /// </summary>
    /// <returns></returns>
    bool JudgeLevelDisplaySatisfied()
    {
        // Cleared first so a failed check never leaves a stale true from an earlier call.
        isUpgradeLevel = false;
        // A fitted item (produceId above 0) gets no upgrade mark unless Game.CVMgr.IsCVWait is
        // true for that produceId.
        if (equipInfo.produceId > 0 && !Game.CVMgr.IsCVWait(equipInfo.produceId))
        {
            return false;
        }

        //资源
        if (JudgeResourceSatisfied(ExlField_EquipmentLevelUp.GetResourceIDbyid(ItemId)[Game.EquipmentMgr.CurSelectIndex], ExlField_EquipmentLevelUp.GetNeedNumIDbyid(ItemId)[Game.EquipmentMgr.CurSelectIndex])
            && IsLevelItemFullfill())
        {
            bool IsCanUpdateLv = ExlField_EquipmentLevelUp.IfCanUpdateLv(ItemId);
            if (IsCanUpdateLv)
            {
                isUpgradeLevel = true;
                return true;
            }                
        }

        return false;
    }

    /// <summary>
    /// 是否可以升级品质
    /// </summary>
    /// <returns></returns>
    bool JudgeQualityDisplaySatisfied()
    {
        isUpgradeQuality = false;

        if (equipInfo.produceId > 0 && !Game.CVMgr.IsCVWait(equipInfo.produceId))
        {
            return false;
        }
        // Needs enough resource, enough materials and a positive next ID in the quality-up table.
        if (JudgeResourceSatisfied(ExlField_EquipmentQualityUp.GetResourceIDbyid(ItemId), ExlField_EquipmentQualityUp.GetNeedNumIDbyid(ItemId))        
            && IsQualityItemFullfill()
            && ExlField_EquipmentQualityUp.GetNextIDbyid(ItemId) > 0)
        {
            isUpgradeQuality = true;
            return true;
        }

        return false;
    }

    /// <summary>
    /// 是否可以升级等级
    /// </summary>
    /// <returns></returns>
    bool IsLevelItemFullfill()
    {
        // A missing row or a NextID of 0 or less means no further level, so the check fails.
        ExlRow tempRow = ExlDataMgr.EquipmentLevelUp.GetRowById(ItemId);
        if (tempRow == null)
            return false;
        int nextid = (int)tempRow.GetRowField(ExlField_EquipmentLevelUp.NextID);
        if (tempRow == null || nextid <= 0)
            return false;

        // The material IDs and amounts are parallel '|'-separated lists. For example, "101|102"
        // with "3|1" needs 3 of item 101 and 1 of item 102. int.Parse throws on any entry that is
        // not a number.
        string[] itemIdSt = tempRow.GetRowField(ExlField_EquipmentLevelUp.Need_Material).ToString().Split('|');
        string[] itemNum = tempRow.GetRowField(ExlField_EquipmentLevelUp.Material_Num).ToString().Split('|');

        for (int i = 0; i < itemIdSt.Length; i++)
        {
            int OwnNum = 0;
            // Materials of item type 66 are counted with GetOwnEquipmentNum, plus one when this
            // cell is marked fitted, so the fitted piece counts towards the requirement.
            if (ExlField_Item.GetItemType(int.Parse(itemIdSt[i])) == 66)
            {
                OwnNum = Game.CVMgr.GetOwnEquipmentNum(int.Parse(itemIdSt[i]));
                if (IsDress)
                    OwnNum += 1;
            }
            else
                OwnNum = Game.ItemsMgr.ItemOwnCount(int.Parse(itemIdSt[i]));
            // The first material that falls short fails the whole check.
            if (OwnNum < int.Parse(itemNum[i]))                
                return false;
        }

        return true;
    }

    /// <summary>
    /// /是否可以升级品质
    /// </summary>
    /// <returns></returns>
    bool IsQualityItemFullfill()
    {
        ExlRow tempRow = ExlDataMgr.EquipmentQualityUp.GetRowById(ItemId);
        if (tempRow == null)
            return false;
        // Unlike the level check, a NextID of 0 or less does not end this check;
        // JudgeQualityDisplaySatisfied tests GetNextIDbyid separately.
        int nextid = (int)tempRow.GetRowField(ExlField_EquipmentQualityUp.NextID);
        if (tempRow == null || nextid <= 0)
            if (tempRow == null)
                return false;

        string[] itemIdSt = tempRow.GetRowField(ExlField_EquipmentQualityUp.Need_Material).ToString().Split('|');
        string[] itemNum = tempRow.GetRowField(ExlField_EquipmentQualityUp.Material_Num).ToString().Split('|');

        for (int i = 0; i < itemIdSt.Length; i++)
        {
            int OwnNum = 0;
            if (ExlField_Item.GetItemType(int.Parse(itemIdSt[i])) == 66)//装备类型
            {
                OwnNum = Game.CVMgr.GetOwnEquipmentNum(int.Parse(itemIdSt[i]));
                if (IsDress)
                    OwnNum += 1;
            }
            else
                OwnNum = Game.ItemsMgr.ItemOwnCount(int.Parse(itemIdSt[i]));
            if (OwnNum < int.Parse(itemNum[i]))
                return false;
        }
        return true;
    }

    /// <summary>
    /// 是否满足资源
    /// </summary>
    /// <param name="needResourceId"></param>
    /// <param name="needNum"></param>
    /// <returns></returns>
    bool JudgeResourceSatisfied(int needResourceId, int needNum)
    {
        // A resource ID below 1 means no resource is needed.
        if (needResourceId < 1)
        {
            return true;
        }
        // IDs 1 to 4 compare needNum with gold, uranium, electric and oil from ClientRoleInfo. For
        // example, needing 500 gold while holding 499 fails. Any other ID returns false.
        switch (needResourceId)
        {
            case 1:
                // Owning exactly the amount needed is enough.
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

    /// <summary>
    /// 设置装备状态
    /// </summary>
    /// <param name="state"></param>
    public void SetDressState(bool state)
    {
        // Keeps DressSpr's visibility and IsDress in step.
        if (state)
        {
            DressSpr.SetActive(true);
            IsDress = true;
        }
        else
        {
            DressSpr.SetActive(false);
            IsDress = false;
        }
    }




    public void CVEquipInstall(PBRoleAircraftCVEquip info)
    {
        if (!gameObject.activeSelf)
            return;

        LittleLoading.Close();

        // Recomputes IsDress from the stored equipInfo's produceId only; DressSpr is not changed
        // here.
        if (equipInfo.produceId > 0)
            IsDress = true;
        else
            IsDress = false;
    }

    public void CVEquipUninstall(PBRoleAircraftCVEquip info)
    {
        if (!gameObject.activeSelf)
            return;

        // An inactive cell ignores the event; an active one only closes the loading indicator.
        LittleLoading.Close();
    }


}
