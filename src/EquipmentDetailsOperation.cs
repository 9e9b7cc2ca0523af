/*
 * Shows a scrolling list of a carrier's equipment entries for one tab, with left and right buttons
 * that pass the current tab index to callbacks given by the caller. InitAllEquip stores the list
 * and the callbacks, shows or hides the arrows for the first and last tab, hides the pooled rows
 * and asks UIWrapContentHelper to rebuild. The helper then calls UpdateItem for each row it
 * renders. Rows report a selection through SetChooseEquipment, which records curEquipInfo and
 * clears the highlight on the other rows. While the window is active, the install, uninstall and
 * upgrade game events close it. Handlers are added in Awake and removed in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class EquipmentDetailsOperation : ComponentBase {
    public DropDownPanel mDropDownPanel;

    private GameObject ItemListPrefab;
    public GameObject ListTable;
    public UIScrollView InfoListParentScro;

    private UIWrapContent wrapcontent;
    private UIWrapContentHelper WrapContentHelper;
    private int RowCount = 0;

    [HideInInspector]
    public List<EquipmentItem_Props> EquipmentList = new List<EquipmentItem_Props>();

    private PBCVEquip curEquipInfo;

    private List<PBCVEquip> equipInfoList = new List<PBCVEquip>();

    [HideInInspector]
    public ClickLeftEquipTab OnClickLeftEquipTabEvent;
    [HideInInspector]
    public ClickRightEquipTab OnClickRightEquipTabEvent;

    private int curIndex;
    public GameObject LeftBtn;
    public GameObject RightBtn;
    int index = 0;

    private GameObject[] rowPrefabs = new GameObject[6];

    private ButtonMakeState buttonMakeState = ButtonMakeState.Upgrade;

    private bool isWorking = true;

    /// <summary>
    /// Makes the first row select itself once after each enable.
    /// </summary>
    bool isFirst = true;

    void Awake()
    {
        Singleton<Game>.Instance.onUpdateCVEquipEvent += UpdateCVEquip;
        Singleton<Game>.Instance.onEquipUPQCEvent += UpdateEquipment;
        Singleton<Game>.Instance.onCVEquipInstallEvent += CVEquipInstall;
        Singleton<Game>.Instance.onCVEquipUninstallEvent += CVEquipUninstall;

        if (wrapcontent == null)
        {
            wrapcontent = ListTable.GetComponent<UIWrapContent>();
        }
        // The helper is created once, and its render event drives UpdateItem.
        WrapContentHelper = UIWrapContentHelper.Create(wrapcontent);
        WrapContentHelper.OnRenderEvent += UpdateItem;
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.onUpdateCVEquipEvent -= UpdateCVEquip;
        Singleton<Game>.Instance.onEquipUPQCEvent -= UpdateEquipment;
        Singleton<Game>.Instance.onCVEquipInstallEvent -= CVEquipInstall;
        Singleton<Game>.Instance.onCVEquipUninstallEvent -= CVEquipUninstall;
    }

    void OnEnable()
    {
        // These are reset so the next render of row 0 clicks it again.
        isFirst = true;
        isWorking = true;
        index = 0;
    }

    void OnDisable()
    {
        // The scroll position is reset when the window is hidden, so it opens at the start next
        // time.
        WrapContentHelper.ResetScroll();
    }

    public void InitAllEquip(List<PBCVEquip> equipInfoList,int index, ClickLeftEquipTab OnClickLeftEquipTabEvent, ClickRightEquipTab OnClickRightEquipTabEvent,bool isMaxIndex, ButtonMakeState buttonMakeState)
    {
        this.equipInfoList = equipInfoList;
        this.curIndex = index;
        this.OnClickLeftEquipTabEvent = OnClickLeftEquipTabEvent;
        this.OnClickRightEquipTabEvent = OnClickRightEquipTabEvent;
        this.buttonMakeState = buttonMakeState;
        if (EquipmentList.Count > 0) { EquipmentList.Clear(); }
        LeftBtn.SetActive(true);
        RightBtn.SetActive(true);
        // Index 0 hides the left arrow and isMaxIndex hides the right one. With a single tab, both
        // are hidden.
        if (index == 0)
        {
            LeftBtn.SetActive(false);
        }

        if (isMaxIndex)
        {
            RightBtn.SetActive(false);
        }

        // Every pooled row is hidden before the refresh so rows left over from a longer list do
        // not show.
        for (int i = 0; i < ListTable.transform.childCount; i++)
        {
            ListTable.transform.GetChild(i).gameObject.SetActive(false);
        }
        WrapContentHelper.ResetScroll();
        WrapContentHelper.Refresh(equipInfoList.Count, 1, 1, false, true);
        // Scrolling is turned off below five entries. For example, four entries stay fixed, while
        // five can scroll.
        if (equipInfoList.Count < 5)
        {
            InfoListParentScro.enabled = false;
        }
        else
        {
            InfoListParentScro.enabled = true;
        }
        // Resets the panel position and clip offset so the list starts from its beginning.
        InfoListParentScro.transform.localPosition = new Vector3(0, -105, 0);
        InfoListParentScro.GetComponent<UIPanel>().clipOffset = Vector2.zero;
    }

    void InitGetItem(GameObject go, int wapindex, int realindex)
    {
        int modIndex = -(realindex);
        if (modIndex < 0 || modIndex >= RowCount)
        {
            return;
        }
        go.transform.localPosition = new Vector3(-195 + (100 * modIndex), 0, 0);
        EquipmentItem_Props mScript = go.GetComponent<EquipmentItem_Props>();
        mScript.InitEquip(equipInfoList[modIndex], SetChooseEquipment, true, true);
    }

    void UpdateItem(GameObject go, int realIndex)
    {
        // realIndex may be negative, and its absolute value is the entry index. For example, -3
        // shows equipInfoList[3].
        int modIndex = Mathf.Abs(realIndex);
        EquipmentItem_Props mScript = go.GetComponent<EquipmentItem_Props>();
        mScript.InitEquip(equipInfoList[modIndex], SetChooseEquipment, true, true);
        // On the first render of row 0 after enabling, the row is clicked, which selects it
        // through SetChooseEquipment.
        if (modIndex == 0 && isFirst)
        {
            isFirst = false;
            mScript.OnClick();
        }
        EquipmentList.Add(mScript);
        // The highlight is reapplied across all tracked rows by matching equipId, so a recycled
        // row shows the right state for its new entry.
        for (int i = 0; i < EquipmentList.Count; i++)
        {
            if (curEquipInfo != null && curEquipInfo.equipId > 0 && EquipmentList[i].equipInfo.equipId == curEquipInfo.equipId)
            {
                EquipmentList[i].setChoose(true);
            }
            else
            {
                EquipmentList[i].setChoose(false);
            }
        }
    }

    /// <summary>
    /// Acts only while the window is active: it closes the loading indicator and resets the
    /// first-load state.
    /// </summary>
    public void UpdateCVEquip()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        LittleLoading.Close();

        isWorking = true;
        index = 0;
    }

    void SetDressState()
    {
        for (int i = 0; i < EquipmentList.Count; i++)
        {
            if (EquipmentList[i] != null)
            {
                if (EquipmentList[i].equipInfo.produceId == 0)
                {
                    EquipmentList[i].SetDressState(false);
                }
                else
                {
                    EquipmentList[i].SetDressState(true);
                }
            }
        }
    }

    /// <summary>
    /// Compares by reference, so every other row object is unhighlighted. The chosen row keeps
    /// whatever highlight it set on itself.
    /// </summary>
    void SetChooseEquipment(PBCVEquip equipInfo, bool isDress, bool isUpgradeLevel, bool isUpgradeQuality)
    {
        curEquipInfo = equipInfo;
        for (int i = 0; i < EquipmentList.Count; i++)
        {
            if (EquipmentList[i] == null)
            {
                continue;
            }

            if (EquipmentList[i].equipInfo != curEquipInfo)
            {
                EquipmentList[i].setChoose(false);
            }
        }
    }

    /// <summary>
    /// Passes the current tab index and this window's object. The caller decides which tab to show
    /// next.
    /// </summary>
    public void LeftClick()
    {
        if (OnClickLeftEquipTabEvent != null)
        {
            OnClickLeftEquipTabEvent(curIndex,gameObject);
        }
    }

    public void RightClick()
    {
        if (OnClickRightEquipTabEvent != null)
        {
            OnClickRightEquipTabEvent(curIndex,gameObject);
        }
    }

    public void OnClickCloseBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    //强化回调，用来关闭当前打开的界面
    void UpdateEquipment(PBRoleItemCVEquip info)
    {
        // An inactive instance ignores the event, so only the visible window closes.
        if (!gameObject.activeSelf)
        {
            return;
        }

        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    //安装回调，用来关闭当前打开的界面
    public void CVEquipInstall(PBRoleAircraftCVEquip info)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        // The loading indicator is closed before the window, since this event answers the install
        // request.
        LittleLoading.Close();
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    //卸载回调，用来关闭当前打开的界面
    public void CVEquipUninstall(PBRoleAircraftCVEquip info)
    {
        if (!gameObject.activeSelf)
        {
            return;
        }

        // Same as install: the loading indicator is closed first, then the window.
        LittleLoading.Close();
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
