/*
 * Shows the detail card for one equipment item in equip mode: icon, quality frame, level and
 * strength labels, and a worn marker. It passes the item id and the worn state to a DropDownPanel.
 * InitAllEquip stores the item id, tab index and neighbour callbacks that the arrow, tip and event
 * handlers use. Install and uninstall events from Game keep DressSpr, IsDress and the
 * DropDownPanel's worn state in step, and an equipment update closes windows.
 */
using System;
using UnityEngine;

public class EquipmentDetailsOperation_unload : ComponentBase
{
	public DropDownPanel mDropDownPanel;
    GameObject ItemListPrefab;

    /// <summary>
    /// Here curEquipInfo holds the item id itself, not the protobuf record used by the upgrade
    /// card.
    /// </summary>
    int curEquipInfo, curIndex;
    [HideInInspector]
    public ClickLeftEquipTab OnClickLeftEquipTabEvent;
    [HideInInspector]
    public ClickRightEquipTab OnClickRightEquipTabEvent;

    public GameObject LeftBtn, RightBtn;

    public UILabel LevelLab, PlusLab;

    public UITexture Icon;
    string IconStr;
    public UISprite Quality, QualityGround;

    public GameObject DressSpr;
    [HideInInspector]
    public bool IsDress;

    ButtonMakeState buttonMakeState = ButtonMakeState.Equip;

    void Awake()
    {
        Singleton<Game>.Instance.onUpdateCVEquipEvent += UpdateCVEquip;
        Singleton<Game>.Instance.onCVEquipInstallEvent += CVEquipInstall;
        Singleton<Game>.Instance.onCVEquipUninstallEvent += CVEquipUninstall;
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.onUpdateCVEquipEvent -= UpdateCVEquip;
        Singleton<Game>.Instance.onCVEquipInstallEvent -= CVEquipInstall;
        Singleton<Game>.Instance.onCVEquipUninstallEvent -= CVEquipUninstall;
    }

    #region 展示数据

    public void InitAllEquip(int itemId, int index, bool isDress, ClickLeftEquipTab OnClickLeftEquipTabEvent, ClickRightEquipTab OnClickRightEquipTabEvent, bool isMaxIndex)
    {
        curEquipInfo = itemId;

        curIndex = index;

        this.OnClickLeftEquipTabEvent = OnClickLeftEquipTabEvent;
        this.OnClickRightEquipTabEvent = OnClickRightEquipTabEvent;

        IsDress = isDress;

        LeftBtn.SetActive(true);
        RightBtn.SetActive(true);

        // Arrows are re-enabled and then hidden at the ends: index 0 has no left arrow, and
        // isMaxIndex has no right arrow.
        if (index == 0)
            LeftBtn.SetActive(false);
        if (isMaxIndex)
            RightBtn.SetActive(false);

        SetDressState(IsDress);

        InitEquipmentInfo(curEquipInfo);

        // Unlike the upgrade card, the worn state goes to the DropDownPanel and both upgrade flags
        // are false.
        mDropDownPanel.Init(curEquipInfo, true, IsDress, false, false, buttonMakeState);
    }

    void SetDressState(bool state)
    {
        if (state)
        {
            DressSpr.SetActive(true);
        }
        else
        {
            DressSpr.SetActive(false);
        }
    }

    void InitEquipmentInfo(int ItemId)
    {
        IconStr = ExlField_CVEquipment.GetIconById(ItemId);
        Icon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);

        Quality.spriteName = Game.CVMgr.EquapQualityAttBgSpr(ExlField_CVEquipment.GetQualityById(ItemId));
        // The quality background colour comes from GameAssetCache here, not from CVMgr as in the
        // upgrade card.
        QualityGround.color = GameAssetCache.GetQualityPlaneBgColor(ExlField_CVEquipment.GetQualityById(ItemId));

        LevelLab.text = ExlDataMgr.GetText(1619) + ExlField_CVEquipment.GetLevelById(ItemId);

        string Plusstrength = ExlField_CVEquipment.GetNewStrengthenById(ItemId);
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
        // Reloads the icon only when the finished asset matches the current IconStr, ignoring
        // case.
        if (!string.IsNullOrEmpty(IconStr) && IconStr.ToLower() == assetName.ToLower())
        {
            Icon.mainTexture = GameAssetCache.LoadTexture(IconStr, true, true, true, true, true, null, DownLoadAssetCallback);
        }
    }
    #endregion

    #region 更新操作
    public void UpdateCVEquip()
    {
        // Uses the object's own active flag, so an inactive card ignores the event.
        if (!gameObject.activeSelf)
            return;

        LittleLoading.Close();
        OnClickCloseBtn();
        OnClickCloseBtn();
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

    public void CVEquipInstall(net_pb.PBRoleAircraftCVEquip info)
    {
        if (!gameObject.activeSelf)
            return;

        LittleLoading.Close();
        // Both the DropDownPanel and the local marker are updated, so the two views show the same
        // worn state.
        mDropDownPanel.SetDressState(true);

        IsDress = true;
        SetDressState(IsDress);
    }

    public void CVEquipUninstall(net_pb.PBRoleAircraftCVEquip info)
    {
        if (!gameObject.activeSelf)
            return;

        LittleLoading.Close();
        mDropDownPanel.SetDressState(false);

        IsDress = false;
        SetDressState(IsDress);
    }
    #endregion

    #region 属性Tip展示
    public void TipBtnClick()
    {
        // Opens the same tip panel as the upgrade card, but with -300 instead of 0 as the second
        // argument.
        ComponentBase ui = WorldUIMain.Instance.OpenWindowsBase(
            "Prefabs/Equipment/CVAttributeShowPanel"
            , -300);
        if (ui == null)
            return;

        (ui as CVAttributeShowPanel).ShowDetail(curEquipInfo);
    }
    #endregion
}
