/*
 * Shows the world-map popup for a pirate tile. InitPirate looks up the pirate's level and index by
 * tile key, finds the matching world-building and pirate data rows, fills the title, location and
 * icon, and builds the PBRss target that the action buttons use. SetDetail picks which buttons
 * appear from the row's AttackType and lays out resource and drop columns from left to right. The
 * attack, sweep and rally handlers each refuse during cross-server or league-match state and check
 * any march already at the tile before opening the follow-up window. SetEnergy re-runs on the
 * attack-energy event so the energy label stays current.
 */
using System;
using UnityEngine;
using ProtoBuf;
using net_pb;
public class PirateUI : ComponentBase
{
    public UILabel Title;

    public UILabel HeroName;
    public UILabel HeroDec;
    public UITexture HeroIcon;
    public UILabel PirateLocation;

    public UIButton DetailBtn;
    public UIButton RallyBtn;
    public UILabel RallyBtnLabel;
    public UIButton AttactBtn;

    public UILabel EnergyLabel;

    public UILabel OilLabel;
    public UILabel EleLabel;
    public UILabel ULabel;

    #region 11-12-14
    public GameObject AttackBtn;
    public UILabel AttackBtnLabel;

    /// <summary>
    /// Shown and hidden together with RallyBtn.
    /// </summary>
    public GameObject IsRallyPVEObj;
    #endregion

    /// <summary>
    /// Pool of drop slots; an inactive slot counts as free for SetGetDetail.
    /// </summary>
    public PirateGetDetail[] GetDetail;

    public GameObject SweepBtn;//扫荡按钮
    public UITable BtnTable;


    #region Private Variable
    /// <summary>
    /// Target tile in land coordinates, built by InitPirate; OnAttack and OnSweep close the window
    /// while it is still null.
    /// </summary>
    private PBRss Res;
    private WorldLandData PirateLandData;
    /// <summary>
    /// Pirate data row passed on to the detail and sweep windows.
    /// </summary>
    private ExlRow PirateLine;

    private bool haveAttackEnergy;
    /// <summary>
    /// Number of visible reward columns, resources included; SetGetDetail stops at 6.
    /// </summary>
    private int ShowDragObjs;
    private Color Blue = new Color(75f / 255, 182f / 255, 241f / 255, 1f);
    private Color Red = new Color(255f / 255, 83f / 255, 83f / 255, 1f);
    private Vector3 position1 = new Vector3(-70, 0, 0);
    private Vector3 position2 = new Vector3(70, 0, 0);
    /// <summary>
    /// Item that is bought and used when rally energy has run out.
    /// </summary>
    private int EnergyItemID = 202;
    #endregion

    /// <summary>
    /// Name of the icon last requested, checked by the download callback.
    /// </summary>
    string _CurrHeroIcon = string.Empty;
    #region Private Function
    /// <summary>
    /// Hides the three resource columns; SetDetail shows again only those with a positive amount.
    /// </summary>
    void InitAwake()
    {
        OilLabel.transform.parent.gameObject.SetActive(false);
        EleLabel.transform.parent.gameObject.SetActive(false);
        ULabel.transform.parent.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        // Frees every drop slot so SetGetDetail can fill them from the first one.
        for (int i = 0; i < GetDetail.Length; i++)
        {
            GetDetail[i].gameObject.SetActive(false);
        }
        // Moving in the world closes this popup.
        Singleton<Game>.Instance.MoveInWorld += FinishWindow;
        Singleton<Game>.Instance.UpdateAttackPirateEvent += SetEnergy;
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.MoveInWorld -= FinishWindow;
        Singleton<Game>.Instance.UpdateAttackPirateEvent -= SetEnergy;
    }

    public void FinishWindow()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    #endregion

    #region 海盗详细信息
    public void InitPirate(WorldLandData landdata)
    {
        PriateIsHere.HidePriateISHer();
        InitAwake();
        PriateFinger.ClosePirateFinger();
        PirateLandData = landdata;
        // The key is the two indices joined as text with a "_" between, so (1,23) and (12,3) give
        // keys of their own.
        PirateData data = Game.PirateMgr.GetADictionary("Pirate" + landdata.xIndex + "_" + landdata.yIndex);
        // A missing record or row returns early, before Res is rebuilt, so Res keeps whatever an
        // earlier call set.
        if (data == null)
            return;
        int Level = data.Level;
        int Num = data.num;
        // Picks the Num-th matching world-building row, counted from zero.
        ExlRow line = GetRowData(landdata.Data.landType, Level, Num);
        if (line == null)
            return;
        string Name = (line.GetRowField(ExlField_WorldBuilding.WorldBuildingName)).ToString();
        Name = ExlDataMgr.GetTranslation(Name);
        Title.text = ExlDataMgr.GetTranslation(ExlField_PirateData.GetPirateFactionByID(ExlField_PirateData.GetPirateID(Num, Level)));
        int Xindex = landdata.xIndex;
        int Yindex = landdata.yIndex;
        // View coordinates are only used for the location label; the PBPoint below uses land
        // coordinates, which OnAttack and OnRally convert back.
        WorldUnit point = World.TransformUnitToViewUnit(Xindex, Yindex);
        PirateLocation.text = "(" + point.x + "," + point.y + ")";


        // Rally is only usable while the player's alliance state is set.
        if (Game.AlliancesMgr.AllianceState)
        {
            RallyBtn.isEnabled = true;
            RallyBtnLabel.color = Color.white;
        }
        else
        {
            RallyBtn.isEnabled = false;
            RallyBtnLabel.color = Color.gray;
        }
        PirateLine = ExlField_PirateData.FindInfoLine(Num, Level);
        WorldUnit unit = World.TransformUnitToLand(Xindex, Yindex);
        _CurrHeroIcon = PirateLine.GetRowField(ExlField_PirateData.PirateHead).ToString();
        // If the texture is not yet local, the callback reloads it once the download of that asset
        // finishes.
        HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, DownLoadHeroIconCallback);
        Res = new PBRss();
        Res.type = (int)AssetType.PIRATE;
        PBPoint pro = new PBPoint();
        pro.x = unit.x;
        pro.y = unit.y;
        Res.point = pro;
        SetDetail(PirateLine);
    }
    void DownLoadHeroIconCallback(string assetName)
    {
        // The case-insensitive match drops callbacks for an icon that is no longer the current
        // one.
        if (!string.IsNullOrEmpty(_CurrHeroIcon) && _CurrHeroIcon.ToLower() == assetName.ToLower())
        {
            HeroIcon.mainTexture = GameAssetCache.LoadTexture(_CurrHeroIcon, true, true, true, true, true, null, DownLoadHeroIconCallback);
        }
    }
    void SetDetail(ExlRow line)
    {
        #region 11-12-14
        // Type 1 is checked first and gets the solo attack button, an energy cost and an optional
        // sweep. Types up to ARMYTYPE get the rally button with one label, and all other types get
        // rally with a different label.
        int AttackType = (int)line.GetRowField(ExlField_PirateData.AttackType);
        if (AttackType == 1)//攻击营
        {
            if (!AttactBtn.gameObject.activeSelf)
            {
                AttactBtn.gameObject.SetActive(true);
            }
            // costEnergy must be set before SetEnergy compares it with the player's energy.
            costEnergy = (int)line.GetRowField(ExlField_PirateData.Physique);
            SetEnergy();
            if (RallyBtn.gameObject.activeSelf)
            {
                RallyBtn.gameObject.SetActive(false);
                IsRallyPVEObj.SetActive(false);
            }

            // The sweep button only shows when the sweep module is switched on.
            if (Game.FunctionMgr.IsOpenModule(FunctionSwitchType.SweepsThePirates))
            {
                if (SweepBtn != null)//扫荡按钮
                {
                    SweepBtn.SetActive(true);
                }
            }
            else
            {
                if (SweepBtn != null)//扫荡按钮
                {
                    SweepBtn.SetActive(false);
                }
            }

        }
        else if (AttackType <= (int)PirateType.ARMYTYPE)//联盟军团
        {
            if (AttactBtn.gameObject.activeSelf)
            {
                AttactBtn.gameObject.SetActive(false);
            }
            if (!RallyBtn.gameObject.activeSelf)
            {
                RallyBtn.gameObject.SetActive(true);
                IsRallyPVEObj.SetActive(true);
            }
            RallyBtnLabel.text = ExlDataMgr.GetText(2000257);
            if (SweepBtn != null)//扫荡按钮
            {
                SweepBtn.SetActive(false);
            }
        }
        else//联盟总舵
        {
            if (AttactBtn.gameObject.activeSelf)
            {
                AttactBtn.gameObject.SetActive(false);
            }
            if (!RallyBtn.gameObject.activeSelf)
            {
                RallyBtn.gameObject.SetActive(true);
                IsRallyPVEObj.SetActive(true);
            }
            RallyBtnLabel.text = ExlDataMgr.GetText(2000258);
            if (SweepBtn != null)//扫荡按钮
            {
                SweepBtn.SetActive(false);
            }
        }
        // Re-lays out the buttons after their visibility changed.
        BtnTable.Reposition();
        #endregion



        HeroName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_PirateData.PirateName).ToString());
        int Quality = (int)line.GetRowField(ExlField_PirateData.PirateQua);
        HeroName.color = Color.white;
        HeroDec.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_PirateData.Description).ToString());

        int G_figureOut = (int)line.GetRowField(ExlField_PirateData.ResNum1);
        int Food = (int)line.GetRowField(ExlField_PirateData.ResNum2);
        int Oil = (int)line.GetRowField(ExlField_PirateData.ResNum3);
        int number = Game.VIPMgr.GetVIPLimit(VIPEnum.GetPirateRes);

        // The VIP value raises each amount in steps of one ten-thousandth, with integer division.
        // For example, 2000 with a value of 1500 gives 2000 × 11500 / 10000 = 2300.
        G_figureOut = G_figureOut * (10000 + number) / 10000;
        Food = Food * (10000 + number) / 10000;
        Oil = Oil * (10000 + number) / 10000;

        OilLabel.text = GameCoinUtil.ToQianFenHaoString(Oil);
        EleLabel.text = GameCoinUtil.ToQianFenHaoString(Food);
        ULabel.text = GameCoinUtil.ToQianFenHaoString(G_figureOut);
        //中用柱子的位置
        int Index = 0;
        ShowDragObjs = 0;
        if (Oil > 0)
        {
            ShowDragObjs++;
            OilLabel.transform.parent.gameObject.SetActive(true);
            // Columns are placed left to right in the order oil, food, then G_figureOut, at x = 80
            // × Index − 20: -20, 60, 140.
            OilLabel.transform.parent.transform.localPosition = new Vector3(80f * Index - 20, 0, 0);
            Index++;
        }
        else
        {
            OilLabel.transform.parent.gameObject.SetActive(false);
        }
        if (Food > 0)
        {
            ShowDragObjs++;
            EleLabel.transform.parent.gameObject.SetActive(true);
            EleLabel.transform.parent.transform.localPosition = new Vector3(80f * Index - 20, 0, 0);
            Index++;
        }
        else
        {
            EleLabel.transform.parent.gameObject.SetActive(false);
        }
        if (G_figureOut > 0)
        {
            ShowDragObjs++;
            ULabel.transform.parent.gameObject.SetActive(true);
            ULabel.transform.parent.transform.localPosition = new Vector3(80f * Index - 20, 0, 0);
            Index++;
        }
        else
        {
            ULabel.transform.parent.gameObject.SetActive(false);
        }
        string pro = string.Empty;
        string Dragitem = string.Empty;
        // DropComponent is a comma list of item ids; each one takes a drop slot, and ids of 0 or
        // less are skipped.
        AddAirItem((line.GetRowField(ExlField_PirateData.DropComponent)).ToString());
        for (int i = 0; i < ExlField_PirateData.DrapNum; i++)
        {
            pro = (line.GetRowField(ExlField_PirateData.Pro[i])).ToString();
            Dragitem = (line.GetRowField(ExlField_PirateData.DropItem[i])).ToString();
            JudgeAllPro(pro, Dragitem);
        }

        // Active drop slots continue the same x sequence after the resource columns.
        for (int i = 0; i < GetDetail.Length; i++)
        {
            if (GetDetail[i].gameObject.activeSelf)
            {
                GetDetail[i].transform.localPosition = new Vector3(80f * Index - 20, 0, 0);
                Index++;
            }
        }
    }
    int haveEnergy;
    int costEnergy;
    /// <summary>
    /// Shows have/cost, for example "3/5" in red with haveAttackEnergy false; OnAttack then opens
    /// the energy window instead of attacking.
    /// </summary>
    void SetEnergy()
    {
        haveEnergy = Game.PirateMgr.AttackEnergy;
        EnergyLabel.text = haveEnergy + "/" + costEnergy;
        if (haveEnergy >= costEnergy)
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

    void AddAirItem(string item)
    {
        // Each entry must parse as an int, or int.Parse throws.
        string[] items = item.Split(',');
        for (int i = 0; i < items.Length; i++)
        {
            SetGetDetail(int.Parse(items[i]));
        }
    }
    /// <summary>
    /// Sums the comma-separated weights and, only when they total at least 1000, shows the item at
    /// the last non-zero weight. For example, "0,600,400" with "11,12,13" shows 13, while "500,400"
    /// shows nothing.
    /// </summary>
    void JudgeAllPro(string pros, string DragItems)
    {
        int AllPro = 0;
        string[] Propri = pros.Split(',');
        string[] Item = DragItems.Split(',');
        for (int i = 0; i < Propri.Length; i++)
        {
            AllPro += int.Parse(Propri[i]);
        }
        if (AllPro >= 1000)
        {
            for (int i = Propri.Length - 1; i >= 0; i--)
            {
                if (int.Parse(Propri[i]) != 0)
                {
                    SetGetDetail(int.Parse(Item[i]));
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Fills the first free slot. The cap of 6 counts resource columns too, so with three resources
    /// at most three drops show.
    /// </summary>
    void SetGetDetail(int id)
    {
        if (id <= 0)
            return;
        for (int i = 0; i < GetDetail.Length; i++)
        {
            if (!GetDetail[i].gameObject.activeSelf)
            {
                if (ShowDragObjs >= 6)
                    return;
                GetDetail[i].gameObject.SetActive(true);
                GetDetail[i].InitPirateGetDetail(id);
                ShowDragObjs++;
                return;
            }
        }
    }
    /// <summary>
    /// Walks the WorldBuilding rows in table order and skips piratenum matches of the same type and
    /// level range; for example, piratenum 2 returns the third match, and null is returned when
    /// there are too few matches.
    /// </summary>
    ExlRow GetRowData(int type, int level, int piratenum)
    {
        for (int i = 0; i < ExlDataMgr.WorldBuilding.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.WorldBuilding.GetRowByIndex(i);
            int wType = (int)(line.GetRowField(ExlField_WorldBuilding.WorldBuildingType));
            int wLevel_Min = (int)(line.GetRowField(ExlField_WorldBuilding.WorldBuilding_Min));
            int wLevel_Max = (int)(line.GetRowField(ExlField_WorldBuilding.WorldBuilding_Max));
            if (wType == type && level <= wLevel_Max && level >= wLevel_Min)
            {
                if (piratenum == 0)
                {
                    return line;
                }
                else
                {
                    piratenum--;
                }
            }
        }
        return null;
    }
    #endregion

    #region Button Function

    public void Collect()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
        // PirateLandData is read after the close call to bookmark the tile under the current
        // title.
        WorldUIMain.Instance.OnCollect(PirateLandData.xIndex, PirateLandData.yIndex, Title.text);
    }
    public void ShareBtn()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
        // Shares view coordinates to the world chat channel with a fixed text entry.
        WorldUnit unit = World.TransformUnitToViewUnit(PirateLandData.xIndex, PirateLandData.yIndex);
        int sX = unit.x;
        int sY = unit.y;
        int type = (int)ChatTypeEnum.CHANNEL_WORLD;
        int linkType = 1;
        string detail = ExlDataMgr.GetText(3966);

        GameSendMsg.C2SShareLand(type, detail, linkType, sX, sY, string.Empty);
    }

    public void DeTail()
    {
        // Casts the window to PirateDetailUI and fills it from the same pirate row.
        ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pirate/PirateDetailUI");
        (window as PirateDetailUI).InitPirateDetailUI(PirateLine);
    }
    public void OnAttack()
    {
        if (Game.CrossServerMgr.IsCrossServer)
        {
            Game.CrossServerMgr.PushMessage();
            return;
        }
        if (Game.LeagueMatchMgr.GetJoinState())
        {
            Game.LeagueMatchMgr.ErrorTip(1);
            return;
        }
        if (Res == null)
        {
            WorldUIMain.Instance.CloseWindowsBase(null);
            return;
        }
        // A confederacy march at this tile that has started or already arrived blocks a solo
        // attack.
        PBMarchInfo NewerMarch = Game.MyMarchListMgr.GetBattleMarchByMarchType(Res.point.x, Res.point.y);
        if (NewerMarch != null)
        {
            if (NewerMarch.marchType == (int)BattleType.PVE_Confederacy)
            {
                if (NewerMarch.state == (int)MarchStateType.MARCH_REMOTE_START || NewerMarch.state == (int)MarchStateType.MARCH_SELF_START || NewerMarch.state == (int)MarchStateType.MARCH_AREADY_ARRIVE)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-120028, false);
                    return;
                }
            }
        }
        // Short on energy: opens the energy window instead of attacking.
        if (!haveAttackEnergy)
        {
            ClickAddEnergy();
            return;
        }
        // Converts the stored land point back to unit coordinates for the attack call.
        WorldUnit unit = World.TransformLandToUnit(Res.point.x, Res.point.y);
        WorldUIMain.Instance.CloseWindowsBase(null);
        WorldUIMain.Instance.OnWorldAttack(Res, unit.x, unit.y,false);
    }

    public void OnSweep()
    {
        if (Game.CrossServerMgr.IsCrossServer)
        {
            Game.CrossServerMgr.PushMessage();
            return;
        }
        if (Game.LeagueMatchMgr.GetJoinState())
        {
            Game.LeagueMatchMgr.ErrorTip(1);
            return;
        }
        if (Res == null)
        {
            WorldUIMain.Instance.CloseWindowsBase(null);
            return;
        }
        PBMarchInfo NewerMarch = Game.MyMarchListMgr.GetBattleMarchByMarchType(Res.point.x, Res.point.y);
        if (NewerMarch != null)
        {
            if (NewerMarch.marchType == (int)BattleType.PVE_Confederacy)
            {
                if (NewerMarch.state == (int)MarchStateType.MARCH_REMOTE_START || NewerMarch.state == (int)MarchStateType.MARCH_SELF_START || NewerMarch.state == (int)MarchStateType.MARCH_AREADY_ARRIVE)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-120028, false);
                    return;
                }
            }
        }
        // Unlike OnAttack, no energy check runs here; the sweep panel gets the target and the
        // pirate row.
        ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pirate/SweepsThePiratesPanel");
        if (window == null)
            return;
        window.GetComponent<SweepThePiratesUI>().Init(Res, PirateLine);
    }

    private void OnAttack2(object obj)
    {
        WorldUnit unit = World.TransformLandToUnit(Res.point.x, Res.point.y);
        WorldUIMain.Instance.CloseWindowsBase(null);
        WorldUIMain.Instance.OnWorldAttack(Res, unit.x, unit.y, false);
    }

    public void ClickAddEnergy()
    {
        ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pirate/PirateEnergyUI");
    }

    public void OnRally()
    {
        //连接AI国战服务器 不处理
        if (Game.CrossServerMgr.IsCrossServer)
        {
            Game.CrossServerMgr.PushMessage();
            return;
        }
        if (Game.LeagueMatchMgr.GetJoinState())
        {
            Game.LeagueMatchMgr.ErrorTip(1);
            return;
        }
        // A missing AllianceHall entry returns silently, while a value of 0 shows a message.
        if (!Singleton<Game>.Instance.RoleData.ContainsKey((int)FunctionSwitchType.AllianceHall))
        {
            return;
        }
        if (Singleton<Game>.Instance.RoleData[(int)FunctionSwitchType.AllianceHall] == 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127029);
            return;
        }
        WorldUnit CurLandPoint = World.TransformLandToUnit(Res.point.x, Res.point.y);
        // A running countdown at this tile blocks the rally.
        if (Game.PirateMgr.GetCountDown(CurLandPoint.x, CurLandPoint.y) > 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127031);
            return;
        }

        // A PVE march here that has started remotely or arrived blocks the rally, and so does a
        // confederacy march that has started.
        PBMarchInfo JudgeMarch = Game.MyMarchListMgr.GetBattleMarchByMarchType(Res.point.x, Res.point.y);
        if (JudgeMarch != null)
        {
            if (JudgeMarch.marchType == (int)BattleType.PVE)
            {
                if (JudgeMarch.state == (int)MarchStateType.MARCH_REMOTE_START || JudgeMarch.state == (int)MarchStateType.MARCH_AREADY_ARRIVE)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-120027, false);
                    return;
                }
            }
            if (JudgeMarch.marchType == (int)BattleType.PVE_Confederacy)
            {
                if (JudgeMarch.state == (int)MarchStateType.MARCH_REMOTE_START || JudgeMarch.state == (int)MarchStateType.MARCH_SELF_START)
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-127032, false);
                    return;
                }
            }
        }

        // With no rally energy, a confirm dialog shows the item's cost and calls DoBuyEnergyItem
        // on confirm.
        if (Game.ArmTowerMgr.GetEnergy() <= 0)
        {
            int itemCost = ExlField_Item.GetItemCost(EnergyItemID);
            MessageCase window = new MessageCase();
            string msg = string.Format(ExlDataMgr.GetText(2000278), GameCoinUtil.ToQianFenHaoString(itemCost));
            window.Show(msg, WorldUIMain.Instance.CenterCityUI, DoBuyEnergyItem, null);
        }
        else
        {
            DoRally(null);
        }
    }
    //公会军团集结、联盟总部集结时提示购买体力后集结联盟总舵或者军团集结时调用
    public void DoBuyEnergyItem(object obj)
    {
        int itemCost = ExlField_Item.GetItemCost(EnergyItemID);
        // Too little gold shows a message and closes the popup. Otherwise the buy-and-use request
        // is sent and the rally opens at once, without waiting for the server's reply.
        if (itemCost > Singleton<Game>.Instance.ClientRoleInfo.gold)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
            CloseUIWindow();
            return;
        }
        GameSendMsg.C2SItemBuyAndUse(EnergyItemID, 0);

        DoRally(null);
    }

    private void DoRally(object obj)
    {
        // Closes this popup first and then opens the rally window with the same target.
        WorldUIMain.Instance.CloseWindowsBase(null);
        ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldUI/WorldRallyUI");
        (window as WorldRallyUI).Init(Res, false, true);
    }
    #endregion
}
