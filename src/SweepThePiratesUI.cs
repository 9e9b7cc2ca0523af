/*
 * Lets the player pick a sweep item before attacking a pirate point, and checks attack energy.
 * Init stores the point and its pirate row and builds a scrolling list from an item box. It then
 * fills the fixed items under LvParent for the pirate's level, selects the first and sizes the
 * list. Every item, fixed or scrolled, is kept in sweepItemList, so selecting one through
 * SetSweepItem can deselect the rest and recompute the energy needed. OnAttack runs a chain of
 * checks and hands the selected item id to the world attack.
 */
using net_pb;
using UnityEngine;
using System.Collections.Generic;

public class SweepThePiratesUI : ComponentBase
{
    public UIScrollView InfoListParentScro;//内容加滚动
    public GameObject ListTable;//内容
    public GameObject LvParent;
    public UILabel EnergyLabel;//体力

    private List<ScouringCouponItem> sweepItemList = new List<ScouringCouponItem>(); 
    private UIWrapContent wrapcontent;
    private UIWrapContentHelper WrapContentHelper;
    private List<int> sweepList = new List<int>();//增幅道具列表
    private int selectItemId;//选择增幅道具id
    private int RowCount;
    private PBRss Res;//海盗rss
    private ExlRow PirateLine;//海盗line

    private bool haveAttackEnergy = false;
    private int haveEnergy = 0;
    private int costEnergy = 0;
    private int allCostEnergy = 0;

    private bool isFirst = true;
    private int PublicCount = 2;

    private Color Blue = new Color(75 / 255.0f, 182 / 255.0f, 241 / 255.0f, 1);//蓝色
    private Color Red = new Color(255 / 255.0f, 83 / 255.0f, 83 / 255.0f);//红色

    void Awake()
    {
        // This subscription lasts for the object's lifetime and is removed in OnDestroy. The
        // energy event, by contrast, is subscribed only while enabled.
        Singleton<Game>.Instance.ItemUpdate += new Game.OnS2CItemUpdate(ItemBuySuccess);
        if (wrapcontent == null)
        {
            wrapcontent = ListTable.GetComponent<UIWrapContent>();
        }
        // The helper recycles list rows and calls UpdateItem each time a row is drawn.
        WrapContentHelper = UIWrapContentHelper.Create(wrapcontent);
        WrapContentHelper.OnRenderEvent += UpdateItem;
    }

    void OnDestroy()
    {
        Singleton<Game>.Instance.ItemUpdate -= new Game.OnS2CItemUpdate(ItemBuySuccess);
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.UpdateAttackPirateEvent += SetEnergy;
        isFirst = true;
    }

    void OnDisable()
    {
        WrapContentHelper.ResetScroll();
        Singleton<Game>.Instance.UpdateAttackPirateEvent -= SetEnergy;
    }

    /// <summary>
    /// 初始化刷新
    /// </summary>
    public void Init(PBRss rss,ExlRow PirateLine)
    {
        if (rss == null || PirateLine == null)
            return;

        Res = rss;
        this.PirateLine = PirateLine;

        for (int i = 0; i < ListTable.transform.childCount; i++)
        {
            ListTable.transform.GetChild(i).gameObject.SetActive(false);
        }

        GetAllSweepInfoList(72);
        // Energy cost of one attack, later multiplied by the selected item's arg1.
        costEnergy = (int)PirateLine.GetRowField(ExlField_PirateData.Physique);
        GetSweepInfo();
        SetEnergy();
        WrapContentHelper.ResetScroll();
        RowCount = sweepList.Count;
        WrapContentHelper.Refresh(RowCount, 1, 1);
        InfoListParentScro.disableDragIfFits = true;
        InfoListParentScro.RepositionLate();
    }

    /// <summary>
    /// 购买道具成功
    /// </summary>
    /// <param name="successID"></param>
    void ItemBuySuccess(int successID)
    {
        if (!this.gameObject.activeSelf)
            return;

        // Only purchases of the pirate double-win item type rebuild the window, reusing the stored
        // point and row. Other purchases are ignored, as are any made while the window is
        // inactive.
        if (ExlField_Item.GetItemType(successID) != (int)ItemTypeConst.ITEM_TYPE_PIRATE_DOUBLE_WIN)
        {
            return;
        }

        Init(Res, PirateLine);
    }

    /// <summary>
    /// 更新列表
    /// </summary>
    /// <param name="go"></param>
    /// <param name="realIndex"></param>
    void UpdateItem(GameObject go, int realIndex)
    {
        // Rows are recycled, so each row is re-bound to the entry at its absolute index and
        // SetDressState reapplies its selection state. It is also registered in sweepItemList so
        // later selections reach it.
        int tempIndex = Mathf.Abs(realIndex);
        ScouringCouponItem item = go.GetComponent<ScouringCouponItem>();
        item.InitItemList(sweepList[tempIndex], SetSweepItem);
        if (!sweepItemList.Contains(item))
        {
            sweepItemList.Add(item);
        }

        if (isFirst && tempIndex == 0)
        {
            isFirst = false;
        }

        SetDressState();
    }

    /// <summary>
    /// 获取扫荡道具信息
    /// </summary>
    void GetSweepInfo()
    {
        int lv = (int)PirateLine.GetRowField(ExlField_PirateData.Pirate_LV);

        // One item id is read per child of LvParent, so the array needs at least as many entries
        // as there are children. The first child becomes the default selection, which also sets
        // the energy needed.
        int[] itemid = ExlField_Item.GetPirateSweep(lv);
        for (int i = 0; i < LvParent.transform.childCount; i++)
        {
            ScouringCouponItem tempitem = LvParent.transform.GetChild(i).GetComponent<ScouringCouponItem>();
            if (!sweepItemList.Contains(tempitem))
            {
                sweepItemList.Add(tempitem);
            }
            tempitem.InitItemList(itemid[i], SetSweepItem);
            if (i == 0)
            {
                tempitem.SelectItem();
                SetSweepItem(itemid[i]);
            }
         }
    }

    /// <summary>
    /// 获取扫荡列表
    /// </summary>
    /// <param name="itemBox"></param>
    void GetAllSweepInfoList(int itemBox)
    {
        ExlRow item = ExlDataMgr.ItemBox.GetRowById(itemBox);
        // A missing box row leaves sweepList as the previous Init built it.
        if (item == null)
        {
            return;
        }

        int boxRule = (int)item.GetRowField(ExlField_ItemBox.BoxRule);
        string TypeOrID = item.GetRowField(ExlField_ItemBox.TypeOrID).ToString();
        string[] typeOrIDarry = TypeOrID.Split(',');

        if (sweepList.Count > 0)
        {
            sweepList.Clear();
        }

        // Only rule 1 adds entries, taking the first PublicCount (2) ids of the comma-separated
        // field with int.Parse. Any other rule leaves the list empty.
        if (boxRule == 1)
        {
            for (int i = 0; i < PublicCount; i++)
            {
                sweepList.Add(int.Parse(typeOrIDarry[i]));
            }
        }
        sweepList.Sort(SortSweepListToLarge);
    }

    /// <summary>
    /// Orders by item rank, highest first. For ranks 5 and 3 the result is -1, so the rank-5 item
    /// comes first; equal ranks return 0.
    /// </summary>
    public int SortSweepListToLarge(int x, int y)
    {
        int aValue = ExlField_Item.GetItemRank(x);//获取排序规则
        int bValue = ExlField_Item.GetItemRank(y);

        if (aValue > bValue)
            return -1;
        else if (aValue < bValue)
            return 1;
        else
            return 0;
    }

    /// <summary>
    /// 选择道具回调
    /// </summary>
    /// <param name="itemId"></param>
    void SetSweepItem(int itemId)
    {
        // Non-positive ids are ignored and keep the previous selection and cost.
        if (itemId <= 0)
            return;

        selectItemId = itemId;
        for (int i = 0; i < sweepItemList.Count; i++)
        {
            if (sweepItemList[i].ItemId == itemId)
            {
                continue;
            }
            else
            {
                sweepItemList[i].setChoose(false);
            }
        }

        // For example, arg1 of 2 with a cost of 10 per attack needs 20 energy.
        allCostEnergy = ExlField_Item.GetItemArg1(selectItemId) * costEnergy;
        SetEnergy();
    }

    //返回主界面
    public void  OnClickCloseBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }

    /// <summary>
    /// 攻打
    /// </summary>
    public void OnAttack()
    {
		// The checks run in order and each one stops the attack: cross-server state, league match
		// participation, a missing point (which closes the window), an existing march at the
		// point, and not owning the selected item. Too little energy opens the energy window
		// instead.
		if (Game.CrossServerMgr.IsCrossServer) {
			Game.CrossServerMgr.PushMessage();
			return;
		}	
		if (Game.LeagueMatchMgr.GetJoinState ()) {
			Game.LeagueMatchMgr.ErrorTip(1);
			return;
		}
        if (Res == null)
        {
            WorldUIMain.Instance.CloseWindowsBase();
            return;
        }
        // Refuses to attack while the alliance rally to this point is marching, gathering or arrived.
        PBMarchInfo temp = Game.MyMarchListMgr.GetBattleMarchByMarchType(Res.point.x, Res.point.y, 0);
        if (temp != null)
        {
            if (temp.marchType == (int)WorldUnitType.CITY)
            {
                if (temp.state==(int)EnumMarchState.March_Back||temp.state==(int)EnumMarchState.Back||temp.state==(int)EnumMarchState.March_NotTaken)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-120028,false);
                    return;
                }
            }
        }
	
        if (Game.ItemsMgr.ItemOwnCount(selectItemId) <= 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127118,false);
            return;
        }

        if(!haveAttackEnergy)
        {
            ClickAddEnergy();
            return;
        }

        // The point's land coordinates are converted to world unit coordinates. Two windows are
        // closed before the attack starts with the selected item.
        WorldUnit unitxy = World.TransformLandToUnit(Res.point.x, Res.point.y);
		WorldUIMain.Instance.CloseWindowsBase ();
        WorldUIMain.Instance.CloseWindowsBase();
        WorldUIMain.Instance.OnWorldAttack(Res, unitxy.x, unitxy.y, false, selectItemId);
    }

    /// <summary>
    /// 点击添加体力
    /// </summary>
    public void ClickAddEnergy()
    {
        ComponentBase go = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pirate/PirateEnergyUI");
    }

    /// <summary>
    /// 获取体力值
    /// </summary>
    void SetEnergy()
    {
        // Compares current attack energy with the total needed for the selected item. For example,
        // 15 against 20 shows "15/20" in red and blocks the attack, while any value at or above
        // the need shows white. While allCostEnergy is still 0, any energy passes.
        haveEnergy = Game.PirateMgr.AttackEnergy;
        EnergyLabel.text = haveEnergy + "/" + allCostEnergy;
        if (haveEnergy >= allCostEnergy)
        {
            EnergyLabel.color = Color.white;
            haveAttackEnergy = true;
        }
        else
        {
            haveAttackEnergy = false;
            EnergyLabel.color = Red;
        }
    }

    /// <summary>
    /// 设置道具状态
    /// </summary>
    void SetDressState()
    {
        // Marks as chosen exactly the rows whose item id equals selectItemId and clears the rest,
        // skipping null entries.
        for (int i = 0; i < sweepItemList.Count; i++)
        {
            if (sweepItemList[i] == null)
                continue;

            if (sweepItemList[i].ItemId != selectItemId)
            {
                sweepItemList[i].setChoose(false);
            }
            else
            {
                sweepItemList[i].setChoose(true);
            }
        }
    }


    public void TipBtn()
    {
        DesTipMgr.OnenTip(string.Empty,ExlDataMgr.GetText(2000832),base.gameObject,new Vector3(0,120,0));
    }
}
