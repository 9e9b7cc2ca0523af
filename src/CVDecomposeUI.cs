/*
 * Decompose preview window. InitCVDecomposeUI fills the base panel with the carrier's current
 * quality, then takes two DecomposeParent sections from a pool and fills one through
 * InitACMaybeDecomposeParent and one through InitACMustDecomposeParent. Pooled sections are hidden
 * before reuse and reactivated on demand, so reopening reuses the same objects. Decompose asks for
 * confirmation when the carrier's formationId differs from the formation count, then opens
 * DecomposeTips with the produce id and whether a formation is in use.
 */
using UnityEngine;
using System.Collections.Generic;

public class CVDecomposeUI : ComponentBase {

    public UILabel Title;
    public CVBasicInfoUI BaseUI;
    public UIScrollView SV;
    public UITable Parent;
    private GameObject Child;
    private net_pb.S2CAirCraftCarrier Acinfo;//觔单航母信息
    public GameObject BtnGroup;//是否展示按钮可以分解
    private List<DecomposeParent> ItemParentList = new List<DecomposeParent>();//返回list中可用的item

    public void InitCVDecomposeUI(net_pb.S2CAirCraftCarrier Acinfo,bool ISShowBtnGroup = true)
    {
        Title.text = ExlDataMgr.GetText(2000715);
        this.Acinfo = Acinfo;        
        InitBaseUI();
        // Hiding every pooled section first lets getFreeParentItem hand back the same two sections
        // on each call instead of creating more.
        SetAllFalse();
        DecomposeParent TempJustItemParent = getFreeParentItem();
        TempJustItemParent.InitACMaybeDecomposeParent(ExlDataMgr.GetText(2000717), Acinfo);
        TempJustItemParent.gameObject.name = "1DecomposeParent";
        DecomposeParent TempJusMybeItemParent = getFreeParentItem();
        TempJusMybeItemParent.InitACMustDecomposeParent(ExlDataMgr.GetText(2000716), Acinfo);
        TempJusMybeItemParent.gameObject.name = "2DecomposeParent";
        BtnGroup.SetActive(ISShowBtnGroup);
        // The table lays out the sections first, and the scroll view then repositions against the
        // new layout.
        Parent.Reposition();
        SV.RepositionLate();
    }

    /// <summary>
    /// 将List 中item全部设置为false；
    /// </summary>
    private void SetAllFalse()
    {
        for (int i = 0; i < ItemParentList.Count; i++)
        {
            if (ItemParentList[i].gameObject.activeSelf)
            {
                ItemParentList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 返回一个已经被设置为激活状态的item
    /// </summary>
    /// <returns></returns>
    private DecomposeParent getFreeParentItem()
    {
        // Activates and returns the first inactive pooled section. Only when none is free is the
        // prefab, loaded once into Child, instantiated under the table and added to the pool.
        for (int i = 0; i < ItemParentList.Count; i++)
        {
            if (!ItemParentList[i].gameObject.activeSelf)
            {
                ItemParentList[i].gameObject.SetActive(true);
                return ItemParentList[i];
            }
        }
        if (Child == null)
        {
            Child = GameAssetCache.LoadPrefab("Prefabs/Decompose/DecomposeParent", false, true, true) as GameObject;
        }
        GameObject TempChild = NGUITools.AddChild(Parent.gameObject, Child);
        DecomposeParent DP = TempChild.GetComponent<DecomposeParent>();
        ItemParentList.Add(DP);
        return DP;
    }
    /// <summary>
    /// 分解礼包只需要基础信息
    /// </summary>
    private void InitBaseUI()
    {
        if (Acinfo != null)
        {
            BaseUI.InitCurrentQuality(Acinfo);
        }
    }
    /// <summary>
    /// 点击分解
    /// </summary>
    public void ClickDecompose()
    {
        if (Acinfo != null)
        {
            // If the formation count equals this carrier's formationId, the confirmation is
            // skipped; any other value asks first with text 2000723.
            if (Game.DockMgr.WarShipFormation.Count != Acinfo.formationId)
            {
                MessageCase messcase = new MessageCase();
                messcase.Show(ExlDataMgr.GetText(2000723), WorldUIMain.Instance.CenterCityUI, ClickDecomposeOK);
            }
            else
            { 
                ClickDecomposeOK(null);
            }
        }
    }


    private void ClickDecomposeOK(object obj)
    {
        bool formationIsUsing = false;
        if (Game.DockMgr.WarShipFormation.Count != Acinfo.formationId)
        {
            // i is fixed to the list count, and the loop looks for the entry whose formationId
            // equals that count. If that entry's state is not 1, it shows message -127115 and
            // returns without opening the tips window.
            for (int i = Game.DockMgr.WarShipFormation.Count, j = 0; j < i; j++)
            {
                // 快速定位到阵型列表中阵型的位置
                if (Game.DockMgr.WarShipFormation[j].formationId == i)
                {
                    // state值为1表示该阵型可用
                    if (Game.DockMgr.WarShipFormation[j].state != 1)
                    {
                        Singleton<MessageTotalMgr>.Instance.PushMessage(-127115);
                        return;
                    }
                    formationIsUsing = true;
                }
            }
        }
            
        ComponentBase TempItem = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Decompose/DecomposeTips", 0);
        // The cast throws if the opened window is another ComponentBase type; a null result skips
        // initialisation.
        DecomposeTips DT = (DecomposeTips)TempItem;
        if (DT != null)
        {
            DT.InitDecomposeTips(Acinfo.produceId, formationIsUsing);
        }
    }


    public void CloseWindows()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
