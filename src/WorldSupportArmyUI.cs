/*
 * Drives the panel where the player picks ships to send as reinforcement to another player's
 * position. InitSupportArmyUI stores the defender's formation, the marches already heading there
 * and the target point. It then gives each slot widget a capacity reduced by the troops those
 * marches already bring to that grid. InitNums adds up the current selection, enables or disables
 * the send button and refreshes the march time through ShowTime. ClickAutoAddOK fills the slots
 * from barracks stock, and ClickAddOK checks the distance and sends one C2SMarch that carries
 * every slot.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class WorldSupportArmyUI : ComponentBase
{
    public UILabel Name;           //城池名字“国王 XX的 国王城”
    public UILabel Num;            //驾驶舰数量/指挥上限数量
    public UIButton AutoAddBtn;    //自动填入按钮
    public UIButton OkBtn;         //出发按钮
    public UILabel TimeLabel;      //行军时间
    public WorldsupportShip[] Ships;

    /// <summary>
    /// Holds the defended formation and reinforceCapacity. InitNums and InitShip dereference it, so
    /// InitSupportArmyUI must assign it before either runs.
    /// </summary>
    private net_pb.S2CDefendWarshipFormation Defencer;
    /// <summary>
    /// These are the marches already bound for the target. OtherSupportShipNunm sums their troop
    /// entries.
    /// </summary>
    private List<net_pb.PBMarchInfo> MarchInfo = new List<net_pb.PBMarchInfo>();
    private long RoleID;
    private long UserID;

    /// <summary>
    /// NGUI colour prefixes of the form [RRGGBB], closed again by [-] in the label text.
    /// </summary>
    private string Green = "[45F72E]";
    private string Red = "[C20E10]";
    private string Blue = "[84F8FF]";
    private PBPoint Point = new PBPoint();

    /// <summary>
    /// Shortfall between the total capacity of one ship type's slots and the available stock. It is
    /// recomputed for each ship type inside ClickAutoAddOK.
    /// </summary>
    private int Lessnum = 0;
   

    /// <summary>
    /// Scratch map from GridID to slot for the ship type currently being processed. It is cleared
    /// at the start of each type.
    /// </summary>
    Dictionary<int, WorldsupportShip> tempships = new Dictionary<int, WorldsupportShip>();

    void Start()
    {
        
    }

    /// <summary>
    /// InitShip assigns each slot its ship type and capacity. Every count is then forced to 0, and
    /// InitNums runs again so the label, the button and the march time reflect an empty selection.
    /// </summary>
    public void InitSupportArmyUI(net_pb.S2CDefendWarshipFormation Defencer, List<net_pb.PBMarchInfo> MarchInfo,
        string name, long roleid, long userid, PBPoint Point)
    {
        this.Defencer = Defencer;
        this.MarchInfo = MarchInfo;
        this.RoleID = roleid;
        this.UserID = userid;
        this.Point = Point;
        Name.text = name;

        InitNums();
        InitShip(Defencer.defendWarShipFormation.ship);
        ShowTime();
        for (int i = 0; i < Ships.Length; i++)
        {
            Ships[i].SetNum(0, false);
        }
        InitNums();
    }

    /// <summary>
    /// Uses the slowest base speed among slots with Count &gt; 0; a sucha of 0 means no speed has
    /// been taken yet. With nothing selected, sucha and tempid stay 0. The formula adds the flat
    /// bonuses to the base, then scales by (10000 + percentage bonuses) / 10000. For example, base
    /// 100, flat bonuses 20 and percentage bonuses 500 give 120 * 10500 / 10000 = 126.
    /// </summary>
    void ShowTime()
    {
        int sucha = 0;
        int tempspeed = 0;
        int tempid = 0;

        for (int i = 0; i < Ships.Length; i++)
        {
            if (Ships[i].Count > 0)
            {
                tempspeed = ExlField_Ship.GetShipSpeed(Ships[i].ShipId);
                if (sucha == 0)
                {
                    tempid = Ships[i].ShipId;
                    sucha = tempspeed;
                }
                else if (sucha > tempspeed)
                {
                    tempid = Ships[i].ShipId;
                    sucha = tempspeed;
                }
            }
        }

        //行军速度公式
        float SpeedSecond = (sucha + RallyDefendInfo.GetAddSpeedByShipID(tempid) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ALL_SPEED_ADD))
            * (10000 + RallyDefendInfo.GetAddSpeedBufferByShipID(tempid) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ALL_SPEED_ECONOMICS)) / 10000f;
        // Travel runs from the player's own position to the target Point. Both are converted from
        // land coordinates to unit coordinates, and the speed is multiplied by a config factor
        // before GetMoveTotalTime.
        WorldUnit unit = World.TransformLandToUnit(Game.Instance.ClientRoleInfo.point.x, Game.Instance.ClientRoleInfo.point.y);
        WorldUnit myUnit = World.TransformLandToUnit(Point.x, Point.y);

        float time = WorldMarchMgr.GetMoveTotalTime(
            new Vector2(unit.x, unit.y),
            new Vector2(myUnit.x, myUnit.y),
            SpeedSecond * float.Parse(ExlField_GameConfig.GetArg2(17)));
        TimeLabel.text = DateTimeExtend.ToMinuteSecondString(Mathf.RoundToInt(time));
    }

    /// <summary>
    /// Matches slots to server grid entries by gridId. Each matched slot's capacity is
    /// reinforceCapacity minus what other marches already send to that grid; for example, 1000 -
    /// 300 = 700. Slots with no matching entry are left uninitialised.
    /// </summary>
    void InitShip(List<net_pb.S2CGridWarShip> ships)
    {
        GameDebug.Log("Ships.Length "+Ships.Length);
        GameDebug.Log("ships Count "+ships.Count);
        for (int i = 0; i < Ships.Length; i++)
        {
            foreach (var item in ships)
            {
                GameDebug.Log("ship.gridId "+item.gridId);
                if (Ships[i].GridID == item.gridId)
                {
                    Ships[i].InitShip(this,
                        item.warShipId,
                        Defencer.reinforceCapacity - OtherSupportShipNunm(item.gridId),
                        null);
                }
            }
        }
    }

    /// <summary>
    /// With the default GridID of 0, the troops of every march on every grid are summed. Any other
    /// value sums only entries whose key equals it, so grid 0 cannot be queried on its own.
    /// </summary>
    int OtherSupportShipNunm(int GridID = 0)
    {
        int result = 0;
        foreach (var marchinfo in MarchInfo)
        {
            if (GridID == 0)
            {
                foreach (var troop in marchinfo.troop)
                {
                    result += troop.value;
                }
            }
            else
            {
                foreach (var troop in marchinfo.troop)
                {
                    if (troop.key == GridID)
                    {
                        result += troop.value;
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// The label shows this selection plus other marches' troops, over reinforceCapacity * 6. For
    /// example, 400 selected and 300 incoming with capacity 1000 show "700/6000". The send button
    /// is enabled only when this selection is above zero.
    /// </summary>
    public void InitNums()
    {
        int ShipNum = 0;
        for (int i = 0; i < Ships.Length; i++)
        {
            ShipNum += Ships[i].Count;
        }

        if (ShipNum > 0)
        {
            OkBtn.isEnabled = true;
            OkBtn.gameObject.GetComponentInChildren<UILabel>().color = Color.white;
        }
        else
        {
            OkBtn.gameObject.GetComponentInChildren<UILabel>().color = Color.gray;
            OkBtn.isEnabled = false;
        }
        Num.text = Blue + (ShipNum + OtherSupportShipNunm()) + "/" + Defencer.reinforceCapacity * 6 + "[-]";
        ShowTime();
    }

    /// <summary>
    /// Pushes a message when auto-fill leaves every slot at zero.
    /// </summary>
    void ShowTip()
    {
        int ShipNum = 0;
        for (int i = 0; i < Ships.Length; i++)
        {
            ShipNum += Ships[i].Count;
        }

        if (ShipNum == 0)
        {
            MessageTotalMgr.Instance.PushMessage(-120023,false);
        }
    }

    /// <summary>
    /// If the distance to the target exceeds the config limit, a message quoting the limit is
    /// shown, the window closes and no march is sent. Otherwise the march is sent, all panels
    /// close, the scene list {1, 0} is passed to OnSceneChange and GotoMyPosition is called.
    /// </summary>
    public void ClickAddOK()
    {
        WorldUnit myUnit = World.TransformLandToUnit(Point.x, Point.y);
        WorldUnit heUnit = World.TransformLandToUnit(Game.Instance.ClientRoleInfo.point.x, Game.Instance.ClientRoleInfo.point.y);
        int distance = World.GetDistance(heUnit.x, heUnit.y, myUnit.x, myUnit.y);
        if (distance > int.Parse(ExlField_GameConfig.GetArg1(10)))
        {
            MessageTotalMgr.Instance.PushMessage(-16017, false, int.Parse(ExlField_GameConfig.GetArg1(10)));
            CloseUiWindow();
            return;
        } 

        // Every slot is packed as grid, ship type and count, including slots whose count is 0.
        var args3 = new List<net_pb.PBArg3>();
        for (int i = 0; i < Ships.Length; i++)
        {
            var args = new net_pb.PBArg3();
            args.arg1 = Ships[i].GridID;
            args.arg2 = Ships[i].ShipId;
            args.arg3 = Ships[i].Count;
            args3.Add(args);
        }
        GameSendMsg.C2SMarch(WorldMarchEnum.Reinforce, myUnit.x, myUnit.y, RoleID, UserID, 0, 0, args3);
        WorldUIMain.Instance.CloseAllUIPanel();
        List<int> allscenes = new List<int>();
        allscenes.Add(1);
        allscenes.Add(0);
        WorldUIMain.Instance.OnSceneChange(allscenes, true);
        World.Instance.GotoMyPosition();
    }

    /// <summary>
    /// For each ship id from 1 to 18, available stock x is the barracks count plus, in some dock
    /// states, the prepared count. All is the combined capacity of the slots holding that ship id.
    /// If x covers All, each slot is filled to its capacity; otherwise the shortfall is spread
    /// across the slots.
    /// </summary>
    public void ClickAutoAddOK()
    {
        int x = 0;
        for (int i = 1; i <= 18; i++)
        {
            x = 0;
            foreach (var item in Game.BarrackMgr.BarrackInfo)
            {
                if (item.id == i)
                {
                    x = item.count;
                    break;
                }
            }
            // The prepared count is added unless GetGoAllOut, SomeoneAttackMe and
            // IfAlertFormationAtHome(0) are all true.
            if (!Game.DockMgr.GetGoAllOut() || !Game.DockMgr.SomeoneAttackMe || !Game.DockMgr.IfAlertFormationAtHome(0))
            {
                x += Game.DockMgr.GetAllPrepare(i);
            }
            
            tempships.Clear();
             int All = 0;
            for (int j = 0; j < Ships.Length; j++)
            {
                if (Ships[j].ShipId == i)
                {
                    All += Ships[j].All;
                    tempships.Add(Ships[j].GridID, Ships[j]);
                }
            }
            if (tempships.Count != 0)
            {
                if (x >= All)
                {
                    foreach (var item in tempships)
                    {
                        tempships[item.Key].Count = tempships[item.Key].All;
                    }
                }

                else
                {
                    // Each pass splits Lessnum evenly as dd and sets every slot to All - dd. A
                    // slot whose capacity is below dd drops to 0, its capacity leaves Lessnum, it
                    // is removed, and the pass restarts. There are at most six passes. For
                    // example, two slots of 500 with x = 700 give Lessnum 300, dd 150, and 350
                    // each.
                    Lessnum = All - x;
                    int dd = 0;
                    for (int j = 0; j < 6; j++)
                    {
                        dd = Lessnum / tempships.Count;

                        foreach (var item in tempships)
                        {
                            tempships[item.Key].Count = tempships[item.Key].All - dd;
                            if (tempships[item.Key].Count < 0)
                            {
                                tempships[item.Key].Count = 0;
                                Lessnum -= tempships[item.Key].All;
                                tempships.Remove(item.Key);
                                break;
                            }
                        }
                    } 

                    // e is the remainder of the even split. It is taken one unit at a time from
                    // grids 6, 5, 4, 9, 8 and 7 in that order, at most one per slot. With x = 701,
                    // both slots get 351 and e = 1, so one drops to 350 for a total of 701.
                    int e = Lessnum - dd * tempships.Count;
                    if (tempships.ContainsKey(6))
                    {
                        if (e > 0)
                        {
                            tempships[6].Count = tempships[6].Count - 1;
                            e--;
                        }
                    }
                    if (tempships.ContainsKey(5))
                    {
                        if (e > 0)
                        {
                            tempships[5].Count = tempships[5].Count - 1;
                            e--;
                        }
                    }
                    if (tempships.ContainsKey(4))
                    {
                        if (e > 0)
                        {
                            tempships[4].Count = tempships[4].Count - 1;
                            e--;
                        }
                    }
                    if (tempships.ContainsKey(9))
                    {
                        if (e > 0)
                        {
                            tempships[9].Count = tempships[9].Count - 1;
                            e--;
                        }
                    }
                    if (tempships.ContainsKey(8))
                    {
                        if (e > 0)
                        {
                            tempships[8].Count = tempships[8].Count - 1;
                            e--;
                        }
                    }
                    if (tempships.ContainsKey(7))
                    {
                        if (e > 0)
                        {
                            tempships[7].Count = tempships[7].Count - 1;
                            e--;
                        }
                    }
                }
            }
        }
        // Pushes the computed counts to each slot's display before the totals and the
        // empty-selection tip are refreshed.
        for (int i = 0; i < Ships.Length; i++)
        {
            Ships[i].SetNum(Ships[i].Count, false);
        }
        InitNums();
        ShowTip();
    }

    public void CloseUiWindow()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
    }
}
