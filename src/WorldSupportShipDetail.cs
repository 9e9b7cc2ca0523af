/*
 * Popup for choosing how many troops of one ship type go into one grid slot. InitSupportArmy
 * records the slot, ship id and capacity, then colours the frame and sets the name and icon.
 * SetUnlock then works out how many troops are available. The slider and the +/- buttons change
 * Num, and SetNum clamps it to capacity and availability and syncs the labels and the slider.
 * ClickOk hands Num back to the slot widget, and in PVE rally mode the choice is all or nothing.
 */
using UnityEngine;

public class WorldSupportShipDetail : ComponentBase
{
    public UISprite CVPinZhiDi;
    public UISprite CVPinZhiBgXiao1;
    public UISprite CVPinZhiBgXiao2;

    public UILabel Name;            //名字
    public UILabel TroopNum;        //部队数量
    public UISlider ChoiceSlider;    //选择滑动条
    public UILabel ChoiceNumLabel;  //选择的数量的label
    public UIButton OKBtn;          //确定按钮
    public UITexture Icon;

    /// <summary>
    /// GridId and ShipId identify the slot and its ship type. Num is the current choice, AllCanAdd
    /// the slot capacity, and AllTroops the available troops after other slots are subtracted.
    /// </summary>
    int GridId = 0;
    int ShipId = 0;
    int Num = 0;
    int AllCanAdd = 0;
    int Commond =0;
    int thiscount = 0;
    int AllTroops = 0;
    bool SupportArmy = false;

    WorldsupportShip SupportShip;
    WorldSupportArmyUI SupportUI;
    /// <summary>
    /// Optional second set of slots whose counts of the same ship type are also subtracted from
    /// availability.
    /// </summary>
    RallyDefendInfo Defenceinfo;
    bool IsPveRally = false;
    /// <summary>
    /// Frame colours for each ship category, chosen in SetColor by ShipId % 3.
    /// </summary>
    UnityEngine.Color RedBg = new Color(70f / 255f, 40f / 255f, 30f / 255f);
    UnityEngine.Color RedLine = new Color(255f / 255f, 120f / 255f, 120f / 255f);

    UnityEngine.Color GreenBg = new Color(30f / 255f, 70f / 255f, 20f / 255f);
    UnityEngine.Color GreenLine = new Color(80f / 255f, 10f, 50f / 255f);

    UnityEngine.Color YellowBg = new Color(110f / 255f, 90f / 255f, 20f / 255f);
    UnityEngine.Color YelloLine = new Color(255f / 255f, 240f / 255f, 130f / 255f);

    string BlueText = "[478BB1]";
    string GreenText = "[7EC45C]";

    /// <summary>
    /// SetUnlock reads ShipId, GridId, AllCanAdd, SupportUI and Defenceinfo, so all of them are
    /// assigned before it runs; it ends by calling SetNum. With IsPveRally set, ClickAddBtn runs at
    /// once, so the slot starts either full or empty.
    /// </summary>
    public void InitSupportArmy(WorldSupportArmyUI SupportUI, WorldsupportShip supportShip, int Shipid, int all, int thiscount, int gridid, RallyDefendInfo Defenceinfo = null,bool IsPveRally =false)
    {
        this.IsPveRally = IsPveRally;
        this.SupportUI = SupportUI;
        this.Defenceinfo = Defenceinfo;
        AllCanAdd = all;
        this.thiscount = thiscount;
        GridId = gridid;
        SupportShip = supportShip;
        SupportArmy = true;
        var shipone = ExlDataMgr.Ship.GetRowById(Shipid);
        Icon.mainTexture = GameAssetCache.LoadTexture(shipone.GetRowField(ExlField_Ship.ResPhoto).ToString());
        Commond = all;
        ShipId = Shipid;
        SetColor(Shipid);
        SetState(shipone);
        SetUnlock();
        if (IsPveRally)
        {
            ClickAddBtn();
        }
    }

    /// <summary>
    /// Returns the boost total for stat index 1 to 5, drawn from one of three enum groups chosen by
    /// ShipId % 3. Any other index returns 0. For example, ShipId 5 gives 5 % 3 = 2 and uses the CC
    /// group.
    /// </summary>
    private int GetAddOn(int index)
    {
        int ProAddOn = 0;
        if (ShipId % 3 == 2)//dun
        {
            switch (index)
            {
                case 1:
                    ProAddOn = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.CC_ATTACK_ADD);
                    break;
                case 2:
                    ProAddOn = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.CC_DEFENSE_ADD);
                    break;
                case 3:
                    ProAddOn = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.CC_HP_ADD);
                    break;
                case 4:
                    ProAddOn = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.CC_SPEED_ADD);
                    break;
                case 5:
                    ProAddOn = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.CC_LOAD_ADD);
                    break;
            }
        }
        else if (ShipId % 3 == 1)//bing
        {
            switch (index)
            {
                case 1:
                    ProAddOn = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.BB_ATTACK_ADD);
                    break;
                case 2:
                    ProAddOn = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.BB_DEFENSE_ADD);
                    break;
                case 3:
                    ProAddOn = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.BB_HP_ADD);
                    break;
                case 4:
                    ProAddOn = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.BB_SPEED_ADD);
                    break;
                case 5:
                    ProAddOn = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.BB_LOAD_ADD);
                    break;
            }
        }
        else//gong
        {
            switch (index)
            {
                case 1:
                    ProAddOn = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.DD_ATTACK_ADD);
                    break;
                case 2:
                    ProAddOn = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.DD_DEFENSE_ADD);
                    break;
                case 3:
                    ProAddOn = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.DD_HP_ADD);
                    break;
                case 4:
                    ProAddOn = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.DD_SPEED_ADD);
                    break;
                case 5:
                    ProAddOn = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.DD_LOAD_ADD);
                    break;
            }
        }
        return ProAddOn;
    }

    /// <summary>
    /// A null row leaves the name label unchanged.
    /// </summary>
    void SetState(ExlRow line)
    {
        if (line == null)
        {
            return;
        }
        Name.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Ship.ShipName).ToString());
    }

    /// <summary>
    /// The ship counts as unlocked only if the barracks list has an entry with this ShipId.
    /// Otherwise the icon turns black and OK is disabled. x starts from that entry's count.
    /// </summary>
    void SetUnlock()
    {
        int x = 0;
        bool UnLook = false;
        for (int i = 0; i < Game.BarrackMgr.BarrackInfo.Count; i++)
        {
            if (Game.BarrackMgr.BarrackInfo[i].id == ShipId)
            {
                x = Game.BarrackMgr.BarrackInfo[i].count;
                UnLook = true;
                break;
            }
        }

        if (UnLook)
        {
            Icon.color = Color.white;
            OKBtn.isEnabled = true;
        }
        else
        {
            Icon.color = Color.black;
            OKBtn.isEnabled = false;
        }

        // This is the same dock condition ClickAutoAddOK uses, so the popup and auto-fill agree on
        // the stock.
        if (!Game.DockMgr.GetGoAllOut() || !Game.DockMgr.SomeoneAttackMe || !Game.DockMgr.IfAlertFormationAtHome(0))
        {
            x += Game.DockMgr.GetAllPrepare(ShipId);
        }

        // Ships of the same type that are already assigned to other slots are subtracted, so the
        // same troops can't be picked twice. x can end up negative here; AllTroops is then kept
        // at zero.
        if (SupportUI!=null)
        {
            for (int i = 0; i < SupportUI.Ships.Length; i++)
            {
                if (SupportUI.Ships[i].GridID!= GridId&&SupportUI.Ships[i].ShipId== ShipId)
                {
                    x -= SupportUI.Ships[i].Count; 
                }
            }
        }
        if (Defenceinfo !=null)
        {
            for (int i = 0; i < Defenceinfo.Ships.Length; i++)
            {
                if (Defenceinfo.Ships[i].GridID != GridId && Defenceinfo.Ships[i].ShipId == ShipId)
                {
                    x -= Defenceinfo.Ships[i].Count;
                }
            }
        }

        AllTroops = x;
        if (AllTroops < 0)
        {
            AllTroops = 0;
        }

        // The starting choice is min(capacity, available); for example, a capacity of 500 with 320
        // available starts at 320.
        if (AllTroops >= AllCanAdd)
        {
            Num = AllCanAdd;
        }
        else
        {
            Num = AllTroops;
        }

         SetNum();
    }

    /// <summary>
    /// A locked ship keeps the frame colours it already has. Remainder 1 gives red, 2 gives green
    /// and 0 gives yellow.
    /// </summary>
    private void SetColor(int Shipid)
    {
        if (!Game.BarrackMgr.GetIfUnlock(Shipid))
        {
            return;
        }
        switch (Shipid%3)
        {
            case 1:
                CVPinZhiDi.color = RedBg;
                CVPinZhiBgXiao1.color = RedLine;
                CVPinZhiBgXiao2.color = RedLine;
                break;
            case 2:
                CVPinZhiDi.color = GreenBg;
                CVPinZhiBgXiao1.color = GreenLine;
                CVPinZhiBgXiao2.color = GreenLine;
                break;
            case 0:
                CVPinZhiDi.color = YellowBg;
                CVPinZhiBgXiao1.color = YelloLine;
                CVPinZhiBgXiao2.color = YelloLine;
                break;
        }
    }

    public void ClickClose()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    /// <summary>
    /// Outside PVE, Num is the slider position times the capacity; for example, 0.4 * 500 = 200. A
    /// value above AllTroops goes through SetNum, which clamps it and moves the slider back.
    /// </summary>
    public void SliderChange()
    {
        if (IsPveRally)
        {
            // In PVE mode, anything short of a full slider clears the choice. A full slider takes
            // the whole capacity. If that exceeds the available troops, both Num and AllCanAdd
            // drop to 0, and SetNum then puts the slider at 1.
            if (ChoiceSlider.value< 1)
            {
               Num = 0;
            }
            else
            {
                Num = AllCanAdd;

                GameDebug.Log("AllCanAdd " + AllCanAdd);
                GameDebug.Log("AllTroops "+AllTroops);

                if (Num > AllTroops)
                {
                    Num = 0;
                    AllCanAdd = 0;
                    SetNum();
                    return;
                }
            }
        }
        else
        {
            Num = Mathf.RoundToInt(ChoiceSlider.value * AllCanAdd);
        }
        
        if (Num > AllTroops)
        {
            SetNum();
            return;
        }
        
        // Within range, the labels update directly and the slider is left where the user dragged
        // it.
        ChoiceNumLabel.text = GameCoinUtil.ToQianFenHaoString(Num);
        TroopNum.text = GameCoinUtil.ToQianFenHaoString(AllTroops - Num);
    }

    /// <summary>
    /// In PVE rally mode the add button fills the slot only when available troops are at least
    /// the capacity. Otherwise it clears the slot.
    /// </summary>
    public void ClickAddBtn()
    {
        // Outside PVE this adds one troop; SetNum then caps it at capacity and availability.
        Num++;

        if (IsPveRally)
        {
            if (AllTroops>=AllCanAdd)
            {
                Num = AllCanAdd;
            }
            else
            {
                Num = 0;
            }
        }

        SetNum();
    }

    /// <summary>
    /// Removes one troop, with SetNum keeping it at 0 or more. In PVE mode the slot is always
    /// emptied.
    /// </summary>
    public void ClickCutBtn()
    {
        Num--;

        if (IsPveRally)
        {
            Num = 0;
        }

        SetNum();
    }

    /// <summary>
    /// Clamps in order to capacity, to availability, then to a floor of 0, giving max(0, min(Num,
    /// AllCanAdd, AllTroops)). For example, Num 600 with capacity 500 and 320 available becomes
    /// 320, leaving 0 remaining. A capacity of 0 pins the slider at 1 instead of dividing by zero.
    /// </summary>
    void SetNum()
    {
        if (Num > AllCanAdd)
        {
            Num = AllCanAdd;
        }
        if (Num > AllTroops)
        {
            Num = AllTroops;
        }
        if (Num<=0)
        {
            Num = 0;
        }

        ChoiceNumLabel.text = GameCoinUtil.ToQianFenHaoString(Num);
        TroopNum.text = GameCoinUtil.ToQianFenHaoString(AllTroops-Num);
        if (AllCanAdd != 0)
        {
            ChoiceSlider.value = (float)Num / AllCanAdd;
        }
        else
        {
            ChoiceSlider.value = 1;
        }
    }
    /// <summary>
    /// Writes the choice to the slot widget before the popup closes.
    /// </summary>
    public void ClickOk()
    {
        SupportShip.SetNum(Num, true);
        ClickClose();
    }

}
