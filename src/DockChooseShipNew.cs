/*
 * Lets the player pick one ship type and a count for one grid of a formation, then writes the
 * choice back to a DockFormationInfo. InitDockChooseShip must be called after Awake, because each
 * ShipItem reads its context from the static instance. It places every Ship table row into a 6×3
 * grid of items by rank and type, hides rows with nothing unlocked and selects the grid's current
 * ship. The slider, ClickAdd and ClickCut change only the selected item's ChooseNum, bounded by
 * AllCanChoose, while ResetOtherNum restores the other items' counts. ClickOkBtn commits the
 * choice, asking for confirmation in one case.
 */
using UnityEngine;
using System.Collections.Generic;

public class DockChooseShipNew : ComponentBase
{
    //不能编队提示
    public UILabel tipLabel;
    public UISlider NumSlider;
    public UILabel ChooseShipLabel;

    public UIScrollView SV;
    public UITable table;

    /// <summary>
    /// One row of the picker holding three ship items. The row is shown only when at least one of
    /// them is unlocked.
    /// </summary>
    [System.Serializable]
    public class DockChooseShipListObj
    {
        public GameObject shipGroupObj;
        public ShipItem[] shipItems = new ShipItem[3];
        public void SetIfShow()
        {
            bool ifShow = false;
            for (int i = 0; i < shipItems.Length; i++)
            {
                if (shipItems[i].IfUnlock)
                {
                    ifShow = true;
                    break;
                }
            }
            shipGroupObj.SetActive(ifShow);
        }

        /// <summary>
        /// Reads the row object's active state, so it is meaningful only after SetIfShow has run.
        /// </summary>
        public bool ifShow
        {
            get
            {
                return shipGroupObj.activeSelf;
            }
        }
    }

    /// <summary>
    /// Indexed by ShipRank - 1, and each row's items by ShipType - 1.
    /// </summary>
    public DockChooseShipListObj[] shipList = new DockChooseShipListObj[6];
    /// <summary>
    /// 指向自己实例
    /// </summary>
    private static DockChooseShipNew instance;

    /// <summary>
    /// 当前选择的舰船
    /// </summary>
    private ShipItem curSelectedItem;

    /// <summary>
    /// The formation being edited; it is set by InitDockChooseShip.
    /// </summary>
    private DockFormationInfo Formationinfo;
    //格子的id
    private int GridId;
    //当前格子可以添加的舰船数量
    private int Commond;
    //之前已在格子里选择的自己的数量
    private int CurrentNum;
    /// <summary>
    /// Ship id already placed in this grid when the window opened; CurrentNum is how many of it.
    /// </summary>
    private int ShipId;

    /// <summary>
    /// 舰船id改变
    /// </summary>
    private bool Changed;
    /// <summary>
    /// 变化后是否重加载list
    /// </summary>
    private bool ResetOther;

    /// <summary>
    /// One selectable ship type with its counts. The hidden fields are filled by InitShip.
    /// </summary>
    [System.Serializable]
    public class ShipItem
    {
        public UITexture ShipIcon;
        public UILabel AllShipLabel;
        public GameObject SelectObj;
        public UIButton shipBtn;

        [HideInInspector]
        public int AllCanChoose;
        [HideInInspector]
        public int AllShip;
        [HideInInspector]
        public int ShipID;
        [HideInInspector]
        public int ChooseNum;

        public void InitShip(int id)
        {
            ShipID = id;
            SelectObj.SetActive(false);
            shipBtn.onClick = new List<EventDelegate>();
            shipBtn.onClick.Add(new EventDelegate(delegate() { OnClickShip(); }));
            // Locked ships get no collider, so they cannot be clicked, and they are drawn black
            // with their count hidden.
            shipBtn.GetComponent<Collider>().enabled = IfUnlock;
            shipBtn.GetComponent<UITexture>().color = IfUnlock ? shipBtn.GetComponent<UITexture>().color : new Color(0, 0, 0);
            ShipIcon.color = IfUnlock ? Color.white : Color.black;
            AllShipLabel.transform.parent.gameObject.SetActive(IfUnlock);
            ShipIcon.mainTexture = GameAssetCache.LoadTexture(ExlDataMgr.Ship.GetRowById(ShipID).GetRowField(ExlField_Ship.ResPhoto).ToString(), true);
            // Only the ship already in this grid starts with its previous count; every other ship
            // starts at 0.
            ChooseNum = DockChooseShipNew.instance.ShipId == ShipID ? DockChooseShipNew.instance.CurrentNum : 0;
            AllShip = DockChooseShipNew.instance.Formationinfo.GetAllNumByID(ShipID, DockChooseShipNew.instance.GridId, false);
            // Takes the smaller of the grid's room and the owned count, e.g. room 50 with 30 owned
            // gives 30.
            AllCanChoose = DockChooseShipNew.instance.Commond < AllShip ? DockChooseShipNew.instance.Commond : AllShip;
        }

        public void OnClickShip()
        {
            DockChooseShipNew.instance.SetClickedById(ShipID);
        }

        public void SetSelect(bool ifSelected)
        {
            SelectObj.SetActive(ifSelected);
        }

        public bool IfUnlock
        {
            get
            {
                // Asks Game.BarrackMgr on every read; the result is not cached.
                return Game.BarrackMgr.GetIfUnlock(ShipID);
            }
        }
    }

    void Awake()
    {
        // ShipItem.InitShip and OnClickShip reach this window only through instance, so they work
        // only while it exists.
        instance = this;
    }

    void Start()
    {
    }

    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// 重置其余船的可用数量
    /// </summary>
    public void ResetOtherNum()
    {
        var owner = instance;
        for (int i = 0; i < shipList.Length; i++)
        {
            var shipGroup = shipList[i];
            if (!shipGroup.ifShow)
            {
                continue;
            }
            for (int j = 0; j < shipGroup.shipItems.Length; j++)
            {
                if (!shipGroup.shipItems[j].IfUnlock)
                {
                    continue;
                }
                // The selected item is skipped because its numbers are set by SliderChanged.
                if (shipGroup.shipItems[j].ShipID == curSelectedItem.ShipID)
                {
                    continue;
                }
                int newNum = 0;
                // The grid's original ship gets its original count back and shows what remains,
                // e.g. 30 owned with 10 placed shows +20. Other ships drop to 0 and show all they
                // own.
                if (shipGroup.shipItems[j].ShipID == owner.ShipId)//说明此格子之前放的就是这种船
                {
                    shipGroup.shipItems[j].ChooseNum = owner.CurrentNum;
                    newNum = shipGroup.shipItems[j].AllShip - shipGroup.shipItems[j].ChooseNum;
                }
                else
                {
                    shipGroup.shipItems[j].ChooseNum = 0;
                    newNum = shipGroup.shipItems[j].AllShip;
                }
                // This label is cleared on every pass. Both callers write the real selected count
                // afterwards.
                ChooseShipLabel.text = "0";
                shipGroup.shipItems[j].AllShipLabel.text = "+" + GameCoinUtil.ToQianFenHaoString(newNum);
            }
        }
    }

    public void ClickClose()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    public void InitDockChooseShip(int gridID, DockFormationInfo info, int commond, int shipID, int currentNum)
    {
        ShipId = shipID;
        GridId = gridID;
        Commond = commond;
        CurrentNum = currentNum;
        Formationinfo = info;

        //--------提示-------

        if (
            Game.DockMgr.GetGoAllOut() && Game.DockMgr.SomeoneAttackMe &&
            Game.DockMgr.IfAlertFormationAtHome(0)
            )
        {
            // The tip is shown only when all three DockMgr checks hold. The formation matching
            // AlertFormationID gets text 2153, and every other formation gets 2154.
            tipLabel.gameObject.SetActive(true);
            //被攻打的编队不能编制
            if (Formationinfo.FormationID == Game.DockMgr.AlertFormationID)
            {
                tipLabel.text = ExlDataMgr.GetText(2153);
            }
            else
            {
                tipLabel.text = ExlDataMgr.GetText(2154);
            }
        }
        else
        {
            tipLabel.gameObject.SetActive(false);
        }
        //-----end提示-------
        for (int i = 0; i < ExlDataMgr.Ship.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Ship.GetRowByIndex(i);
            int shipRank = (int)row.GetRowField(ExlField_Ship.ShipRank);
            int shipType = (int)row.GetRowField(ExlField_Ship.ShipType);
            int shipId = (int)row.GetRowField(ExlField_Ship.ShipId);
            // Rank must be 1 to 6 and type 1 to 3 to fit shipList. A row with the same rank and
            // type as an earlier one re-initialises the same item.
            shipList[shipRank - 1].shipItems[shipType - 1].InitShip(shipId);

        }
        // Rows are shown or hidden only after all items are initialised, because SetIfShow checks
        // all three items of a row.
        for (int i = 0; i < shipList.Length; i++)
        {
            shipList[i].SetIfShow();
        }
        // Selecting first gives SliderChanged a curSelectedItem and a slider position to work
        // from.
        SetClickedById(ShipId);
        //这里需要重新排序一下位置，否则setActive(false)呢部分可能会重叠在一起
        table.Reposition();
        // Setting repositionNow also asks the table to lay itself out again on its next update.
        table.repositionNow = true;
        SliderChanged();
        ResetOtherNum();
        // ResetOtherNum cleared this label, so the selected count is written back last.
        ChooseShipLabel.text = GameCoinUtil.ToQianFenHaoString(curSelectedItem.ChooseNum);
    }

    public void SetClickedById(int selectedId)
    {
        for (int i = 0; i < shipList.Length; i++)
        {
            var shipGroup = shipList[i];
            if (!shipGroup.ifShow)
            {
                continue;
            }
            for (int j = 0; j < shipGroup.shipItems.Length; j++)
            {
                bool ifSelected = shipGroup.shipItems[j].ShipID == selectedId;
                // Changed ends up true whenever the chosen type differs from the grid's original
                // one. It is only updated inside shown rows.
                Changed = selectedId != ShipId;
                if (ifSelected)
                {
                    curSelectedItem = shipGroup.shipItems[j];
                    // A ship with nothing to choose sets the slider to 0 instead of dividing by
                    // zero. Otherwise, e.g. 15 of 30 puts the slider at 0.5.
                    if (curSelectedItem.AllCanChoose != 0)
                    {
                        SetSlider(curSelectedItem.ChooseNum / (float)curSelectedItem.AllCanChoose);
                    }
                    else
                    {
                        SetSlider(0f);
                    }
                }
                shipGroup.shipItems[j].SetSelect(ifSelected);
            }
        }
    }

    void SetSlider(float value)
    {
        NumSlider.value = value;
    }

    /// <summary>
    /// 滑动条改变回调
    /// </summary>
    public void SliderChanged()
    {
        //先重加载其余列表的可能性
        if (ResetOther)
        {
            ResetOtherNum();
        }
        // For example, slider 0.5 with AllCanChoose 30 gives 15, and the ship's label then shows
        // AllShip - 15.
        curSelectedItem.ChooseNum = Mathf.RoundToInt(NumSlider.value * curSelectedItem.AllCanChoose);
        ChooseShipLabel.text = GameCoinUtil.ToQianFenHaoString(curSelectedItem.ChooseNum);
        curSelectedItem.AllShipLabel.text = "+" + GameCoinUtil.ToQianFenHaoString(curSelectedItem.AllShip - curSelectedItem.ChooseNum);
        // From the second call on, every slider change first puts the other ships back to their
        // starting counts.
        ResetOther = true;
    }

    public void ClickAdd()
    {
        // Clamped to AllCanChoose, and at the cap the slider is left alone. For example, 29 of 30
        // goes to 30 and the slider to 1.0, and a further click keeps both there.
        curSelectedItem.ChooseNum++;
        if (curSelectedItem.ChooseNum > curSelectedItem.AllCanChoose)
        {
            curSelectedItem.ChooseNum = curSelectedItem.AllCanChoose;
        }
        else if (curSelectedItem.ChooseNum != 0)
        {
            NumSlider.value = curSelectedItem.ChooseNum / (float)curSelectedItem.AllCanChoose;
        }
        else
        {
            NumSlider.value = 0;
        }
    }

    public void ClickCut()
    {
        // Clamped at 0. The slider follows only when AllCanChoose is not 0.
        curSelectedItem.ChooseNum--;
        if (curSelectedItem.ChooseNum < 0)
        {
            curSelectedItem.ChooseNum = 0;
        }
        else if (curSelectedItem.AllCanChoose != 0)
        {
            NumSlider.value = curSelectedItem.ChooseNum / (float)curSelectedItem.AllCanChoose;
        }
    }

    public void ClickOkBtn()
    {
        //提示玩家如果其他编队再无预备编队且此编队参军就不能被返航时，给予提示
        if (
            Game.DockMgr.GetAllReinforcesArmy(0) > 0 &&
            Formationinfo != null &&
            Formationinfo.FormationID == Game.DockMgr.AlertFormationID
            && Changed)
        {
            // Raised only when DockMgr reports reinforcements, this is the alert formation and the
            // ship type was changed. OK commits through ClickOkTrue; Cancel leaves the window open
            // with nothing saved.
            MessageCase MC = new MessageCase();
            MC.Show(
                ExlDataMgr.GetText(2148),
                WorldUIMain.Instance.CenterCityUI,
                new MessageCase.OnOK(ClickOkTrue),
                new MessageCase.OnCancel(ClickOkFalse),
                null,
                null
                );
            return;
        }
        // Gives the grid the selected type and count, tells the formation view the add is done,
        // then closes this window.
        Formationinfo.AddShipList(GridId, curSelectedItem.ShipID, curSelectedItem.ChooseNum);
        Formationinfo.ClickAddOK();
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    void ClickOkTrue(object obj)
    {
        // Same commit as the unconfirmed path in ClickOkBtn.
        Formationinfo.AddShipList(GridId, curSelectedItem.ShipID, curSelectedItem.ChooseNum);
        Formationinfo.ClickAddOK();
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    void ClickOkFalse(object obj)
    {

    }
}
