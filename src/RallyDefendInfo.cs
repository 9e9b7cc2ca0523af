/*
 * Drives the panel where the player picks warships either to join an alliance rally (HallType 0,
 * including the rebel-attack PvE variant) or to reinforce an alliance member (HallType 1), then
 * sends the march. Init fills the labels and binds each grid in Ships to a ship id and to a
 * per-grid limit from GetMax. Afterwards auto-add changes the counts and calls the public
 * InitNums, which refreshes the total label and the OK button and, through ShowTime, MarchTime.
 * ClickAddOK checks the selection and leads to SendRallyArmy, which builds the shared troop list.
 * CancleProtect and the energy-purchase path reuse that list, so they depend on SendRallyArmy
 * having filled it first.
 */
using UnityEngine;
using System.Collections.Generic;

public class RallyDefendInfo : ComponentBase
{
    public UILabel TypeTitleLabel;          
	public UILabel RallyLabCount;
    public UILabel TimeLab;
    public UILabel NameLab;
    public UILabel PosLab;
    public UIButton OkBtn;
    public UITexture Icon;
    GameObject DockSelectShipPrefab;
    /// <summary>
    /// Set to the most recently awakened instance in Awake, so other code can reach the open panel
    /// through it.
    /// </summary>
    public static RallyDefendInfo CB;
    /// <summary>
    /// Format template built by Init: {0} receives the selected ship total plus JoinRallyLab, and
    /// the fixed capacity follows the slash.
    /// </summary>
    string RallyLabCountBack = "";
    public UILabel Tips;
    /// <summary>
    /// Troops already in the rally, added to the displayed total by InitNums; Init forces it to
    /// zero for PvE rallies.
    /// </summary>
    int JoinRallyLab = 0;
    /// <summary>
    /// Grid slots of the formation; each is matched to server data by its GridID, and its Count and
    /// All hold the selected and maximum numbers.
    /// </summary>
    public WorldsupportShip[] Ships;
    bool IsPvERally = false;
    /// <summary>
    /// Set from outside through SetCountDown and compared directly with MarchTime in ClickAddOK, so
    /// both must use the same unit.
    /// </summary>
    float CountDown = 0;
    /// <summary>
    /// Last travel time computed by ShowTime, unrounded.
    /// </summary>
    float MarchTime = 0;

    void Awake()
    {
        RallyDefendInfo.CB = this;
        DockSelectShipPrefab = GameAssetCache.LoadPrefab("Prefabs/Dock/DockSelectShip", false) as GameObject;
    }

    /// <summary>
    /// 0 means joining a rally led by march.roleId, 1 means reinforcing march.targetRoleId; it
    /// selects the name, icon, grid source, capacity and destination throughout the class.
    /// </summary>
    int HallType = 0;
    public void Init(net_pb.PBMarchInfo march, net_pb.S2CDefendWarshipFormation Defencer, List<net_pb.PBIntKeyValue> mCount, int type,int joinrally, List<net_pb.PBMarchInfo> allmarch = null)
    {
        // AllMarch, HallType, march and IsPvERally are all set before any InitShip call, because
        // GetMax reads them to compute each grid's limit.
        AllMarch = allmarch ?? new List<net_pb.PBMarchInfo>();
        if (type == 0)
        {
            NameLab.text = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + march.heroName;
        }
        else
        {
            NameLab.text = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + march.targetRoleName;
        }

        // The shown position is the rally origin; when reinforcing it is replaced by the target
        // member's current city point from the alliance list, and stays at the origin if that
        // member is not found.
        WorldUnit unit = World.TransformLandToUnit(march.origin.x, march.origin.y);
        HallType = type;
        this.march = march;
        this.Defencer = Defencer;
        if (HallType == 1)
        {
            foreach (net_pb.PBAllianceMember member in Game.AlliancesMgr.AllianceInfo.members)
            {
                if (member.role_id == this.march.targetRoleId)
                {
                    unit = World.TransformLandToUnit(member.point.x, member.point.y);
                    break;
                }
            }
        }
        WorldUnit viewunit = World.TransformUnitToViewUnit(unit.x, unit.y);
        PosLab.text = "[u]X:" + viewunit.x + " Y:" + viewunit.y + "[/u]";
        // The counter capacity is the per-grid capacity times 6, e.g. a rallyTroopCapacity of 500
        // shows /3000; the reinforce and PvE branches below overwrite it.
        int baseMax = march.rallyTroopCapacity * 6;
        JoinRallyLab = joinrally;
        IsPvERally = false;
        if (HallType == 0)
        {
            TypeTitleLabel.text = ExlDataMgr.GetText(2806);
            Icon.mainTexture = GameAssetCache.LoadTexture("Textures/HeadIcons/" + march.avatar);
            // A rebel-attack march is a PvE rally: the joined count is dropped and GetMax switches
            // to the march's first troop value.
            if (march.marchType == (int)MarchType.REBEL_ATTACK)
            {
                IsPvERally = true;
                JoinRallyLab = 0;
                TypeTitleLabel.text = ExlDataMgr.GetText(2000279);
            }
            // Grids whose GridID has no entry in march.ship keep their previous ship; matched
            // grids are rebound and reset to a count of zero.
            for (int i = 0; i < Ships.Length; i++)
            {
                foreach (net_pb.PBIntKeyValue TR in march.ship)
                {
                    if (Ships[i].GridID == TR.key)
                    {
                        Ships[i].ShipId = TR.value;
                        Ships[i].InitShip(null, TR.value, GetMax(TR.key), this,IsPvERally);
                        Ships[i].SetNum(0);
                    }
                }
            }
        }
        else
        {
            TypeTitleLabel.text = ExlDataMgr.GetText(2807);
            Icon.mainTexture = GameAssetCache.LoadTexture("Textures/HeadIcons/" + march.targetAvatar);
            // Without a defence formation the grids are left as they were.
            if (Defencer != null)
            {
                for (int i = 0; i < Ships.Length; i++)
                {
                    foreach (net_pb.S2CGridWarShip TR in Defencer.defendWarShipFormation.ship)
                    {
                        if (Ships[i].GridID == TR.gridId)
                        {
                            Ships[i].ShipId = TR.warShipId;
                            Ships[i].InitShip(null, TR.warShipId, GetMax(TR.gridId), this, false);
                            Ships[i].SetNum(0);
                        }
                    }
                }
            }
            baseMax = march.targetReinforceTroopCapacity * 6;
        }

        if (IsPvERally)
        {
            // In PvE GetMax ignores the grid id, so every grid shares one limit and grid 1 stands
            // for all six.
            baseMax = GetMax(1) * 6;
            Tips.text = ExlDataMgr.GetText(2000287);
        }
        else
        {
            Tips.text = ExlDataMgr.GetText(2825);
        }

        RallyLabCountBack = "[8EE8FF]{0}/[FFFFFF][8EE8FF]" + baseMax.ToString() + "";


        ShowTime();
        // Counts were just reset to zero, so this disables OK and shows only JoinRallyLab against
        // the capacity.
        InitNums();
    }

    public void SetCountDown(float countdown)
    {
        CountDown = countdown;
    }

    /// <summary>
    /// Per-grid ship limit. PvE: the march's first troop value, or 0 if it has none. Otherwise the
    /// rally or reinforce capacity minus what other marches in AllMarch already put in this grid,
    /// skipping the march owned by march.roleId, capped at march.command. Example: capacity 1000,
    /// two other marches with 300 and 200 in the grid, command 400: 1000-300-200 = 500, capped to
    /// 400.
    /// </summary>
    int GetMax(int gridid)
    {
        if (IsPvERally)
        {
            if (march.troop.Count == 0)
            {
                return 0;
            }

            return march.troop[0].value;
        }

        int allnum = march.rallyTroopCapacity;

        if (HallType == 1)
        {
            allnum = march.targetReinforceTroopCapacity;
        }

        foreach (net_pb.PBMarchInfo MarchInfo in AllMarch)
        {
            if (MarchInfo.roleId != march.roleId)
            {
                foreach (net_pb.PBIntKeyValue KeyValues in MarchInfo.troop)
                {
                    if (KeyValues.key == gridid)
                    {
                        allnum = allnum - KeyValues.value;
                    }
                }
            }
        }

        if (allnum > march.command)
        {
            allnum = march.command;
        }

        return allnum;
    }

    /// <summary>
    /// Computes the travel time of the slowest selected ship type from the player's city to the
    /// rally or reinforce point and stores it in MarchTime.
    /// </summary>
    void ShowTime()
    {
        int TR = 0;
        int currShipID = 0;
        int shipID = 0;
        // Only grids with a positive Count are considered and the lowest speed wins, so the march
        // moves at its slowest ship; with nothing selected TR and currShipID stay 0.
        for (int i = 0; i < Ships.Length; i++)
        {
            if (Ships[i].Count > 0)
            {
                shipID = ExlField_Ship.GetShipSpeed(Ships[i].ShipId);
                if (TR == 0)
                {
                    currShipID = Ships[i].ShipId;
                    TR = shipID;
                }
                else
                {
                    if (TR > shipID)
                    {
                        currShipID = Ships[i].ShipId;
                        TR = shipID;
                    }
                }
            }
        }

        // Flat bonuses are added to the base speed, then rate bonuses in units of 1/10000 are
        // applied. Example: speed 100, flat 20 + 10, rates 500 + 1000: 130 * 11500 / 10000 =
        // 149.5.
        float resultspeed = (TR + GetAddSpeedByShipID(currShipID) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ALL_SPEED_ADD)) * (10000 + GetAddSpeedBufferByShipID(currShipID) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ALL_SPEED_ECONOMICS)) / 10000.0f;

        WorldUnit MyC = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
        WorldUnit TargetC = World.TransformLandToUnit(march.origin.x, march.origin.y);
        // For reinforcement the destination is the march target, replaced by the member's current
        // city point when found, matching the position Init shows.
        if (HallType == 1)
        {
            TargetC = World.TransformLandToUnit(march.target.x, march.target.y);
            foreach (net_pb.PBAllianceMember member in Game.AlliancesMgr.AllianceInfo.members)
            {
                if (member.role_id == march.targetRoleId)
                {
                    TargetC = World.TransformLandToUnit(member.point.x, member.point.y);
                    break;
                }
            }
        }
        // The distance is taken from the player's city to the march destination.
        float time = WorldMarchMgr.GetMoveTotalTime(new Vector2(MyC.x, MyC.y), new Vector2(TargetC.x, TargetC.y), resultspeed * float.Parse(ExlField_GameConfig.GetArg2(17)));
        MarchTime = time;
        // Shown rounded to whole units; MarchTime keeps the unrounded value.
        TimeLab.text = Mathf.RoundToInt(time).ToMinuteSecondString();
    }

    /// <summary>
    /// Flat speed boost chosen by ship id modulo 3: remainders 1, 2 and 0 pick the BB, CC and DD
    /// families, e.g. id 7 → BB, 8 → CC, 9 → DD; id 0, used by ShowTime when nothing is selected,
    /// falls to DD.
    /// </summary>
    public static int GetAddSpeedByShipID(int id)
    {
        if (id % 3 == 1)
        {
            return Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.BB_SPEED_ADD);
        }
        else if (id % 3 == 2)
        {
            return Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.CC_SPEED_ADD);
        }
        else
        {
            return Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.DD_SPEED_ADD);
        }
    }

    /// <summary>
    /// Rate speed boost, chosen by the same modulo-3 rule as GetAddSpeedByShipID.
    /// </summary>
    public static int GetAddSpeedBufferByShipID(int id)
    {
        if (id % 3 == 1)
        {
            return Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.BB_SPEED_ECONOMICS);
        }
        else if (id % 3 == 2)
        {
            return Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.CC_SPEED_ECONOMICS);
        }
        else
        {
            return Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.DD_SPEED_ECONOMICS);
        }
    }

    /// <summary>
    /// Fills the grids from the player's available ships; both paths end in InitNums and ShowTip.
    /// </summary>
    public void ClickAutoAdd()
    {
        if (IsPvERally)
        {
            AutoAddInPvE();
        }
        else
        {
            AutoAddInPvP();
        }
    }

    /// <summary>
    /// Stock per ship id 1..18, rebuilt on each PvE auto-add and drawn down as grids claim ships.
    /// </summary>
    Dictionary<int, int> AllCanAddShipsInPVE = new Dictionary<int, int>();
    private void AutoAddInPvE()
    {
        int TR = 0;
        for (int i = 1; i <= 18; ++i)
        {
            TR = 0;
            foreach (net_pb.S2CTroopInfo troopInfo in Game.BarrackMgr.BarrackInfo)
            {
                if (troopInfo.id == i)
                {
                    TR = troopInfo.count;
                    break;
                }
            }
            // Dock ships are counted unless going all out, being attacked and having the alert
            // formation at home all hold at once.
            if (!Game.DockMgr.GetGoAllOut() || (!Game.DockMgr.SomeoneAttackMe || !Game.DockMgr.IfAlertFormationAtHome()))
            {
                TR += Game.DockMgr.GetAllPrepare(i);
            }

            if (AllCanAddShipsInPVE.ContainsKey(i))
            {
                AllCanAddShipsInPVE[i] = TR;
            }
            else
            {
                AllCanAddShipsInPVE.Add(i, TR);
            }
            
        }

        int availableCount = 0;
        // A grid takes its full All only when the remaining stock exceeds it, and that amount
        // leaves the stock so a later grid with the same ship cannot reuse it; otherwise the grid
        // gets nothing. Example: stock 250, two grids of 100 → 100 and 100, with 50 left.
        for (int i = 0; i < Ships.Length; i++)
        {
            availableCount = 0;
            if(AllCanAddShipsInPVE.ContainsKey(Ships[i].ShipId))
            {
                availableCount = AllCanAddShipsInPVE[Ships[i].ShipId];
                if(availableCount > Ships[i].All)
                {
                    AllCanAddShipsInPVE[Ships[i].ShipId] -= Ships[i].All;
                    Ships[i].SetNum(Ships[i].All);
                }
                else
                {
                    //不足
                    Ships[i].SetNum(0);
                }
            }
            else
            {
                //不足
                Ships[i].SetNum(0);
            }
        }
        InitNums();
        ShowTip();
    }

    /// <summary>
    /// Per ship id, fills every grid that holds it; when stock is short the shortfall is spread
    /// evenly across those grids, and any remainder is taken one ship at a time from grids 6, 5, 4,
    /// 9, 8, 7 in that order.
    /// </summary>
    private void AutoAddInPvP()
    {
        int TR = 0;
        for (int i = 1; i <= 18; ++i)
        {
            TR = 0;
            foreach (net_pb.S2CTroopInfo troopInfo in Game.BarrackMgr.BarrackInfo)
            {
                if (troopInfo.id == i)
                {
                    TR = troopInfo.count;
                    break;
                }
            }
            if (!Game.DockMgr.GetGoAllOut() || (!Game.DockMgr.SomeoneAttackMe || !Game.DockMgr.IfAlertFormationAtHome()))
            {
                TR += Game.DockMgr.GetAllPrepare(i);
            }
            else
            {

            }
            // tempships collects, by GridID, the grids holding ship id i; a Count written through
            // it lands on the Ships elements themselves.
            tempships.Clear();

            int AllDest = 0;
            for (int j = 0; j < Ships.Length; j++)
            {
                if (Ships[j].ShipId == i)
                {
                    AllDest += Ships[j].All;
                    tempships.Add(Ships[j].GridID, Ships[j]);
                }
            }
            // A ship id held by no grid changes nothing.
            if (tempships.Count == 0)
            {

            }
            else
            {
                if (TR >= AllDest)
                {
                    //足
                    foreach (KeyValuePair<int, WorldsupportShip> TempWar in tempships)
                    {
                        tempships[TempWar.Key].Count = tempships[TempWar.Key].All;
                    }
                }
                else
                {
                    //不足
                    Lessnum = AllDest - TR;

                    // Up to six rounds: each takes AVG = shortfall / grid count from every grid; a
                    // grid that would drop below zero is zeroed, its whole All is deducted from
                    // the shortfall and it leaves the set. The break exits the foreach right after
                    // Remove so enumeration never continues over the changed dictionary, and the
                    // next round recomputes AVG.
                    int AVG = 0;
                    for (int k = 0; k < 6 && tempships.Count > 0; k++)
                    {
                        AVG = Lessnum / tempships.Count;

                        foreach (KeyValuePair<int, WorldsupportShip> TempWar in tempships)
                        {
                            tempships[TempWar.Key].Count = tempships[TempWar.Key].All - AVG;

                            //如果小于0则去掉
                            if (tempships[TempWar.Key].Count < 0)
                            {
                                tempships[TempWar.Key].Count = 0;
                                Lessnum -= tempships[TempWar.Key].All;
                                tempships.Remove(TempWar.Key);
                                break;
                            }
                        }
                    }
                    // Remainder of the integer division. Example: stock 9, two grids of 8 →
                    // shortfall 7, AVG 3, counts 5 and 5, remainder 1, so the first present grid
                    // in the order below loses one more, total 9.
                    int pignum = Lessnum - (AVG * tempships.Count);

                    // At most one ship is taken per grid here, and only grids with these six ids
                    // take part.
                    if (tempships.ContainsKey(6) && pignum > 0)
                    {
                        tempships[6].Count = tempships[6].Count - 1;
                        pignum--;
                    }
                    if (tempships.ContainsKey(5) && pignum > 0)
                    {
                        tempships[5].Count = tempships[5].Count - 1;
                        pignum--;
                    }
                    if (tempships.ContainsKey(4) && pignum > 0)
                    {
                        tempships[4].Count = tempships[4].Count - 1;
                        pignum--;
                    }
                    if (tempships.ContainsKey(9) && pignum > 0)
                    {
                        tempships[9].Count = tempships[9].Count - 1;
                        pignum--;
                    }
                    if (tempships.ContainsKey(8) && pignum > 0)
                    {
                        tempships[8].Count = tempships[8].Count - 1;
                        pignum--;
                    }
                    if (tempships.ContainsKey(7) && pignum > 0)
                    {
                        tempships[7].Count = tempships[7].Count - 1;
                        pignum--;
                    }
                }
            }
            
        }
        // Grids holding no ship id in 1..18 keep the Count they had.
        for (int k = 0; k < Ships.Length; k++)
        {
            Ships[k].SetNum(Ships[k].Count);
        }
        InitNums();
        ShowTip();
    }

    /// <summary>
    /// Warns when auto-add placed no ship at all.
    /// </summary>
    void ShowTip()
    {
        int All = 0;
        for (int i = 0; i < Ships.Length; i++)
        {
            All += Ships[i].Count;
        }
        if (All == 0)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120023);
        }
    }

    /// <summary>
    /// Called after count changes; OK is usable only with at least one ship selected, and the
    /// counter shows the selection plus JoinRallyLab.
    /// </summary>
    public void InitNums()
    {
        int alllab = 0;
        for (int i = 0; i < Ships.Length; i++)
        {
            alllab += Ships[i].Count;
        }
        if (alllab > 0)
        {
            OkBtn.isEnabled = true;
            OkBtn.gameObject.GetComponentInChildren<UILabel>().color = Color.white;
        }
        else
        {
            OkBtn.gameObject.GetComponentInChildren<UILabel>().color = Color.gray;
            OkBtn.isEnabled = false;
        }
        alllab += JoinRallyLab;
        RallyLabCount.text = string.Format(RallyLabCountBack, alllab);
        // Recomputes MarchTime, since the slowest selected ship may have changed.
        ShowTime();
    }
    
    public void ClickAddOK()
    {
        if (Game.AlliancesMgr.AllianceState== false)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-15006);
        }

        // A PvE rally needs at least three grids filled to their full All before it can be sent.
        if (IsPvERally)
        {
            int OkGridCount = 0;
            for (int i = 0; i < Ships.Length; ++i)
            {
                if (Ships[i].All == Ships[i].Count)
                {
                    OkGridCount++;
                }
            }

            if (OkGridCount < 3)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127034);
                return;
            }

            // When the rally countdown is shorter than MarchTime, a confirm box runs
            // SendRallyArmy on OK instead of the direct call below.
            if (CountDown < MarchTime)
            {
                MessageCase mc = new MessageCase();
                mc.Show(ExlDataMgr.GetText(2000283), WorldUIMain.Instance.CenterCityUI, new MessageCase.OnOK(SendRallyArmy));
                return;
            }
        }

        SendRallyArmy(null);
    }

    /// <summary>
    /// Sends the join or reinforce march; the object parameter lets it serve as a MessageCase OK
    /// callback.
    /// </summary>
    void SendRallyArmy(object obj)
    {
        WorldMarchEnum type;
        if (march.marchType == (int)MarchType.REBEL_ATTACK)
        {
            type = WorldMarchEnum.PVERallyJoin;
        }
        else
        {
            type = WorldMarchEnum.CityRallyJoin;
        }

        // Rally joins head to the rally origin; reinforcements to the target member's current city
        // when found, otherwise march.target.
        WorldUnit unit = World.TransformLandToUnit(march.origin.x, march.origin.y);
        if (HallType == 1)
        {
            type = WorldMarchEnum.Reinforce;
            unit = World.TransformLandToUnit(march.target.x, march.target.y);
            foreach (net_pb.PBAllianceMember member in Game.AlliancesMgr.AllianceInfo.members)
            {
                if (member.role_id == march.targetRoleId)
                {
                    unit = World.TransformLandToUnit(member.point.x, member.point.y);
                    break;
                }
            }
        }

        // troop holds one entry per grid (grid id, ship id, count), zero counts included;
        // CancleProtect and ClickReinforceBtnForPirate send this same list later.
        troop.Clear();
        for (int i = 0; i < Ships.Length; i++)
        {
            net_pb.PBArg3 tempireload = new net_pb.PBArg3();
            tempireload.arg1 = Ships[i].GridID;
            tempireload.arg2 = Ships[i].ShipId;
            tempireload.arg3 = Ships[i].Count;

            troop.Add(tempireload);
        }

        // A PvP rally join while the city is protected asks first; on OK, CancleProtect sends the
        // march.
        if (IsCityInProtect() && (march.marchType != (int)MarchType.REBEL_ATTACK) && (HallType==0))
        {
            MessageCase mc = new MessageCase();
            mc.Show(ExlDataMgr.GetText(2000069), WorldUIMain.Instance.CenterCityUI, new MessageCase.OnOK(CancleProtect));
            return;
        }
        // PvE with no energy left offers to buy the energy item; the march is then sent by
        // DoBuyEnergyItem.
        if (march.marchType == (int)MarchType.REBEL_ATTACK && Game.ArmTowerMgr.GetEnergy() <= 0)
        {
            int itemcost = ExlField_Item.GetItemCost(EnergyItemID);
            MessageCase mc = new MessageCase();
            mc.Show(string.Format(ExlDataMgr.GetText(2000278), GameCoinUtil.ToQianFenHaoString(itemcost)), WorldUIMain.Instance.CenterCityUI, DoBuyEnergyItem);
            return;
        }

        // Rally joins address the leader (march.roleId) and pass the pirate id; reinforcements
        // address march.targetRoleId with pirate id 0.
        if (HallType == 0)
        {
            GameSendMsg.C2SMarch(type, unit.x, unit.y, march.roleId, -1, 0, march.pirateId, troop, 0, march.rallyId);
        }
        else
        {
            GameSendMsg.C2SMarch(type, unit.x, unit.y, march.targetRoleId, -1, 0, 0, troop, 0, march.rallyId);
        }

        WorldUIMain.Instance.CloseAllUIPanel();
        List<int> aa = new List<int>();
        aa.Add(unit.x);
        aa.Add(unit.y);
        // Outside the world map the scene switches with the destination coordinates; on the map
        // the camera returns to the player's position.
        if (WorldUIMain.Instance.isInWorld == false)
        {
            WorldUIMain.Instance.OnSceneChange(aa, true);
        }
        else
        {
            World.Instance.GotoMyPosition();
        }
    }

    /// <summary>
    /// True while a city-protection buff is still running; server milliseconds are turned into
    /// seconds before the comparison with end_time.
    /// </summary>
    bool IsCityInProtect()
    {
        foreach (net_pb.PBBoostsLimitCount buff in Game.BufferMgr.BuffList)
        {
            if (buff.id == (int)BufferType.CITY_PROTECT)
            {
                long NowTime = Game.GetServerTimeMilliseconds() / 1000;
                if (NowTime < buff.end_time)
                {
                    return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// OK callback of the protection prompt: repeats the energy check and destination choice of
    /// SendRallyArmy and sends the troop list it built.
    /// </summary>
    void CancleProtect(object objs)
    {
        if (march.marchType == (int)MarchType.REBEL_ATTACK && Game.ArmTowerMgr.GetEnergy() <= 0)
        {
            int itemcost = ExlField_Item.GetItemCost(EnergyItemID);
            MessageCase mc = new MessageCase();
            mc.Show(string.Format(ExlDataMgr.GetText(2000278), GameCoinUtil.ToQianFenHaoString(itemcost)), WorldUIMain.Instance.CenterCityUI, DoBuyEnergyItem);
            return;
        }

        WorldMarchEnum type;
        if (march.marchType == (int)MarchType.REBEL_ATTACK)
        {
            type = WorldMarchEnum.PVERallyJoin;
        }
        else
        {
            type = WorldMarchEnum.CityRallyJoin;
        }

        WorldUnit unit = World.TransformLandToUnit(march.origin.x, march.origin.y);
        if (HallType == 1)
        {
            type = WorldMarchEnum.Reinforce;
            unit = World.TransformLandToUnit(march.target.x, march.target.y);
            foreach (net_pb.PBAllianceMember member in Game.AlliancesMgr.AllianceInfo.members)
            {
                if (member.role_id == march.targetRoleId)
                {
                    unit = World.TransformLandToUnit(member.point.x, member.point.y);
                    break;
                }
            }
        }

        if (HallType == 0)
        {
            GameSendMsg.C2SMarch(type, unit.x, unit.y, march.roleId, -1, 0, march.pirateId, troop, 0, march.rallyId);
        }
        else
        {
            GameSendMsg.C2SMarch(type, unit.x, unit.y, march.targetRoleId, -1, 0, 0, troop, 0, march.rallyId);
        }

        WorldUIMain.Instance.CloseAllUIPanel();
        List<int> aa = new List<int>();
        aa.Add(unit.x);
        aa.Add(unit.y);
        if (WorldUIMain.Instance.isInWorld == false)
        {
            WorldUIMain.Instance.OnSceneChange(aa, true);
        }
        else
        {
            World.Instance.GotoMyPosition();
        }
    }


    /// <summary>
    /// Energy-purchase follow-up: records the pirate at march.target, redraws that tile when it is
    /// loaded on the map, then sends a PvE rally join to the rally origin.
    /// </summary>
    void ClickReinforceBtnForPirate(object objs)
    {
        WorldUnit pirateunit = World.TransformLandToUnit(march.target.x, march.target.y);
        if (march.pirateId != 0)
        {
            int lv = ExlField_PirateData.GetLvByID(march.pirateId);
            int Priname = ExlField_PirateData.GetPrivateNum(march.pirateId);
            Game.PirateMgr.SavePirateInfo(pirateunit.x, pirateunit.y, lv, Priname, true);
        }
        WorldLandData WorldLand = World.Instance.GetWorldLandData(pirateunit.x, pirateunit.y);
        if (WorldUIMain.Instance.isInWorld &&WorldLand != null && WorldLand.worldLandObj != null)
        {
            WorldLand.worldLandObj.SetTexture(WorldLand);
        }
        WorldUnit unit = World.TransformLandToUnit(march.origin.x, march.origin.y);
        GameSendMsg.C2SMarch(WorldMarchEnum.PVERallyJoin, unit.x, unit.y, march.roleId, -1, 0, march.pirateId, troop, 0, march.rallyId);
        WorldUIMain.Instance.CloseAllUIPanel();

        List<int> aa = new List<int>();
        aa.Add(unit.x);
        aa.Add(unit.y);
        if (WorldUIMain.Instance.isInWorld == false)
        {
            WorldUIMain.Instance.OnSceneChange(aa, true);
        }
        else
        {
            World.Instance.GotoMyPosition();
        }
        Singleton<MessageTotalMgr>.Instance.PushMessage(231);
    }
 
    public void CloseBtn()
    {
        WorldUIMain.Instance.CloseUIWindow((int)WorldUIID.WorldInfoUI);
    }

    /// <summary>
    /// Closes panels and moves the camera to the rally origin, or to the reinforce target's city
    /// when found.
    /// </summary>
    public void ClickViewPosition()
    {
        WorldUnit unit = World.TransformLandToUnit(march.origin.x, march.origin.y);
        if (HallType == 1)
        {
            foreach (net_pb.PBAllianceMember member in Game.AlliancesMgr.AllianceInfo.members)
            {
                if (member.role_id == march.targetRoleId)
                {
                    unit = World.TransformLandToUnit(member.point.x, member.point.y);
                    break;
                }
            }
        }
        WorldUIMain.Instance.CloseAllUIPanel();
        if (WorldUIMain.Instance.isInWorld == false)
        {
            WorldUIMain.Instance.OnSceneChange(null, true);
        }
        World.Instance.GotoPositionByUnit(unit.x, unit.y, false, false, 0.3f);
    }

    /// <summary>
    /// Buys and uses the energy item, then sends the march right away without waiting for a reply.
    /// </summary>
    public void DoBuyEnergyItem(object obj)
    {
        GameSendMsg.C2SItemBuyAndUse(EnergyItemID);

        ClickReinforceBtnForPirate(null);
    }

    /// <summary>
    /// Other marches in the rally or reinforcement; GetMax subtracts their troops from each grid's
    /// capacity.
    /// </summary>
    List<net_pb.PBMarchInfo> AllMarch = new List<net_pb.PBMarchInfo>();

    int EnergyItemID = 202;
    net_pb.PBMarchInfo march = new net_pb.PBMarchInfo();
    net_pb.S2CDefendWarshipFormation Defencer = new net_pb.S2CDefendWarshipFormation();
    List<net_pb.PBArg3> troop = new List<net_pb.PBArg3>();
    Dictionary<int, WorldsupportShip> tempships = new Dictionary<int, WorldsupportShip>();

    /// <summary>
    /// Shortfall still to be spread in AutoAddInPvP.
    /// </summary>
    int Lessnum = 0;
}
