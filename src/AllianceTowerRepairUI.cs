/*
 * Drives the alliance tower repair panel: it lists wounded ships (or the ships already marching to
 * the tower), works out how many can be repaired with the player's resources and the repair cap,
 * shows costs and times, and sends the repair march. The shared selection lives in
 * Game.AlliancesMgr.TroopToHeal, which AddAllRepairs rebuilds from the heal queue,
 * OnAllAddToQueueBtn refills, and the row components edit through MaxHeal, SetRes and CutDownRes.
 * AddAllRepairs is the main refresh; it runs on enable and on wound and march events.
 * OnAllAddToQueueBtn resets the running resource balances and the MaxHeal budget fields before it
 * fills the selection.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class AllianceTowerRepairUI : ComponentBase
{
    public GameObject FreeRepairPanel;
    public GameObject FreeRepairTable;
    public GameObject RepairBottomObj;

    public GameObject NoRepairObj;
    public GameObject NoRepairBottomObj;
    public UISlider KeepSlider;
    public GameObject KeepSliderFore;
    public GameObject WoundEffect;

    public UILabel ReqairNumLabel;
    public UILabel ResOil;
    public UILabel ResElectria;
    public UILabel ResUranium;
    public UILabel MoveTimeSpend;
    public UILabel TimeSpend;

    public UIButton QueueAllBtn;
    public UILabel QueueAllBtnLabel;
    public UIButton RepairBtn;
    public UILabel RepairBtnLabel;

    UIScrollView freeRepairPanelScoll;
    GameObject repairListPrefab;

    Color Yellow = new Color(255 / 255f, 208 / 255f, 83 / 255f, 1);
    Color Gray = new Color(142 / 255f, 142 / 255f, 142 / 255f, 1);

    /// <summary>
    /// NGUI colour tags put in front of label text; the colour lasts until the next tag, so a label
    /// shows two colours when a second tag follows the first number.
    /// </summary>
    const string Red = "[FF5353]";
    const string Green = "[9BFF7C]";
    const string LightBlue = "[CEE9FF]";

    /// <summary>
    /// Row components keyed by ship id. Rows are created once and reused on later refreshes:
    /// AddAllRepairs hides them all, then shows and re-inits only the ids it needs. Nothing is ever
    /// removed.
    /// </summary>
    Dictionary<int, AllianceTowerRepairList> RepairDic = new Dictionary<int, AllianceTowerRepairList>();

    /// <summary>
    /// Starts as an empty message. AddAllRepairs replaces it with the manager's current repair
    /// march, which may be null. A march-change event replaces it with the incoming march.
    /// </summary>
    net_pb.PBMarchInfo marchInfo = new net_pb.PBMarchInfo();

    /// <summary>
    /// Bottom bar for a running march. It is created lazily by AddMarchTime and reused after that.
    /// </summary>
    QueueTimeBuildList QueueTimeBottom;
    /// <summary>
    /// Running resource balances used by MaxHeal. ResetResouse loads them from the local resource
    /// manager. CutDownRes lowers them as ships are allotted, so they can drop below zero;
    /// CheckHealNum reads a negative value as "not enough".
    /// </summary>
    long haveOil;
    long haveEnergy;
    long haveAranium;

    /// <summary>
    /// Number shown against the repair cap on the slider. It is the troop total of the active march
    /// after AddAllRepairs, and the selected total after CheckHealNum finds a non-empty selection.
    /// </summary>
    int KeepNum;

    /// <summary>
    /// Set in Awake, so it points at the most recently awakened panel.
    /// </summary>
    static AllianceTowerRepairUI _instance;

    public static AllianceTowerRepairUI Instance
    {
        get
        {
            return _instance;
        }
    }


    /// <summary>
    /// True while the manager reports a repair march for this player. AddAllRepairs recomputes it
    /// on every refresh.
    /// </summary>
    bool isHaveMarch = false;

    public bool IsHaveMarch
    {
        get { return isHaveMarch; }
    }

    /// <summary>
    /// Each event subscribed here is removed again in OnDisable, so handlers only fire while the
    /// panel is visible.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.RoleBoostsUpdateTo += SliderUpdate;
        Game.AlliancesMgr.OnTroopHealChangeEvt += CheckHealNum;
        Singleton<Game>.Instance.S2CWoundEvt += AddAllRepairs;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += Instance_S2CPlayerMarchChangeEvt;
        Singleton<Game>.Instance.S2CWoundEvt += AddAllRepairs;
        // The refresh must run before the checks below, because it sets isHaveMarch and marchInfo.
        AddAllRepairs();
        if (isHaveMarch)
        {
            RepairBottomObj.SetActive(false);
            if (QueueTimeBottom != null)
                QueueTimeBottom.gameObject.SetActive(true);
        }
        else
        {
            RepairBottomObj.SetActive(true);
            if (QueueTimeBottom != null)
                QueueTimeBottom.Close();
        }

        // Row effects are turned on only when the march has reached the tower and is in the
        // repairing state; while travelling they stay off.
        if (marchInfo != null && marchInfo.marchType == (int)(WorldMarchEnum.AllianceTowerRepair) && marchInfo.state == (int)(WorldMarchStateEnum.AllianceRepairIng))
        {
            QueueTimeEffect = true;
            SetRepairEffect();
        }
        else
        {
            QueueTimeEffect = false;
            SetRepairEffect();
        }
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.RoleBoostsUpdateTo -= SliderUpdate;
        Game.AlliancesMgr.OnTroopHealChangeEvt -= CheckHealNum;
        Singleton<Game>.Instance.S2CWoundEvt -= AddAllRepairs;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= Instance_S2CPlayerMarchChangeEvt;
        Singleton<Game>.Instance.S2CWoundEvt -= AddAllRepairs;
    }

    /// <summary>
    /// Loads the row prefab once and caches the scroll view. AddAllRepairs needs both to build
    /// rows, so this must run first.
    /// </summary>
    void Awake()
    {
        _instance = this;
        repairListPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceTowerRepairList", false, true) as GameObject;
        if (freeRepairPanelScoll == null)
        {
            freeRepairPanelScoll = FreeRepairPanel.GetComponent<UIScrollView>();
        }

    }


    void Start()
    {
 
    }

    public void Init()
    {
    }

    /// <summary>
    /// Creates the timer bar as a child of this panel the first time it is needed. Every later call
    /// only re-inits it with the current marchInfo.
    /// </summary>
    void AddMarchTime()
    {
        if (QueueTimeBottom == null)
        {
            GameObject queueTimeBottomUIPrefab = GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/QueueTimeBottomUI",false,true) as GameObject;
            GameObject pbj = NGUITools.AddChild(this.gameObject,queueTimeBottomUIPrefab);
            QueueTimeBottom = pbj.GetComponent<QueueTimeBuildList>();
            QueueTimeBottom.InitMarchTimeBottomUI(marchInfo);
        }
        else
        {
            QueueTimeBottom.InitMarchTimeBottomUI(marchInfo);
        }
    }

    /// <summary>
    /// Handles march updates pushed from the server. Only this player's alliance tower repair
    /// marches matter here.
    /// </summary>
    void Instance_S2CPlayerMarchChangeEvt(net_pb.PBMarchInfo info)
    {
        if (info.marchType == (int)(WorldMarchEnum.AllianceTowerRepair))    //联盟塔修复
        {
            if (info.roleId != Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                return;
            }
            // Once the march is returning, the panel goes back to selection mode: effects off, the
            // list is rebuilt from the hospital, the timer bar is closed, and the repair bar is
            // shown again.
            if (info.state == (int)(WorldMarchStateEnum.Returning))
            {
                isHaveMarch = false;
                QueueTimeEffect = false;
                SetRepairEffect();
                // AddAllRepairs looks isHaveMarch up again from the march list, so the check below
                // uses that result rather than the false set just above.
                AddAllRepairs();
                if (QueueTimeBottom != null)
                    QueueTimeBottom.Close();
                if (isHaveMarch)
                {
                    RepairBottomObj.SetActive(false);
                }
                else
                {
                    RepairBottomObj.SetActive(true);
                }
            }
            else
            {
                // Any other state (outbound or repairing) keeps the march. The repair bar is
                // hidden and the timer bar is shown before the list is rebuilt with the marching
                // troops.
                marchInfo = info;
                isHaveMarch = true;
                if (info.state == (int)(WorldMarchStateEnum.AllianceRepairIng))
                {
                    QueueTimeEffect = true;
                    SetRepairEffect();
                }
                RepairBottomObj.SetActive(false);
                AddMarchTime();
                AddAllRepairs();
            }
        }
    }
    /// <summary>
    /// Full refresh. It resets the times, loads the current repair march, updates the slider and
    /// the resource balances, and rebuilds TroopToHeal from the heal queue. It then shows either
    /// the hospital's wounded ships (selectable) or the march's troops (read-only flag true), and
    /// finally lays out the table again.
    /// </summary>
    void AddAllRepairs()
    {
        TimeSpend.text = DateTimeExtend.ToSmartTimeFormatString(0);
        ShowTime();
        KeepNum = 0;
        isHaveMarch = false;
        // For example, a march carrying troops {5:10, 8:20} gives KeepNum 30.
        marchInfo = Game.MyMarchListMgr.GetBattleMarchByMarchType((int)(WorldMarchEnum.AllianceTowerRepair));
        if (marchInfo != null)   //说明有进行中的修复
        {
            isHaveMarch = true;
            AddMarchTime();
            for (int i = 0; i < marchInfo.troop.Count; i++)
            {
                KeepNum += marchInfo.troop[i].value;
            }
        }

        SliderUpdate();

        ResetResouse();

        // The selection is rebuilt from the first New_Heal queue entry only; the loop breaks after
        // it. If no such entry exists, the selection stays empty.
        Game.AlliancesMgr.TroopToHeal.Clear();
        foreach (net_pb.PBQueueTimeInfo info in Game.QueTimeMgr.QueueTimeList)
        {
            if (info.type == (int)net_pb.QueueTimeType.QueueTimeType_New_Heal)
            {
                AddToTroopToHeal(info.args);
                break;
            }
        }

        // Hides every existing row first, so ships that are no longer wounded or marching do not
        // stay on screen.
        foreach (var item in RepairDic)
        {
            RepairDic[item.Key].gameObject.SetActive(false);
        }
        TimeSpend.gameObject.SetActive(false);
        MoveTimeSpend.gameObject.SetActive(false);
        QueueAllBtn.isEnabled = false;
        QueueAllBtnLabel.color = Gray;
        RepairBtn.isEnabled = false;
        RepairBtnLabel.color = Gray;

        TimeSpend.gameObject.SetActive(true);
        MoveTimeSpend.gameObject.SetActive(true);
        TimeSpend.text = DateTimeExtend.ToMinuteSecondString(0);
        MoveTimeSpend.text = DateTimeExtend.ToMinuteSecondString(0);

        NoRepairObj.SetActive(true);
        NoRepairBottomObj.SetActive(true);
        int amout = 0;
        // Selection mode: one row per wounded ship, in the order returned by
        // SortHospitalRepairShip. The empty-state objects stay visible unless the total wounded
        // count is above zero.
        if (!isHaveMarch)
        {
            foreach (var item in Game.AlliancesMgr.SortHospitalRepairShip())
            {
                amout += item.count;
                if (RepairDic.ContainsKey(item.id))
                {
                    RepairDic[item.id].gameObject.SetActive(true);
                    RepairDic[item.id].Init(item, freeRepairPanelScoll, this, false);
                }
                else
                {
                    GameObject instance = NGUITools.AddChild(FreeRepairTable, repairListPrefab);
                    // The row name comes from the id. For example, id 7 gives "RepairList993".
                    instance.name = "RepairList" + (1000 - item.id);
                    UIDragScrollView dragScrollView = instance.GetComponent<UIDragScrollView>();
                    dragScrollView.scrollView = freeRepairPanelScoll;
                    AllianceTowerRepairList rl = instance.GetComponent<AllianceTowerRepairList>();
                    // Both the row and its photo need the scroll view so that dragging on either
                    // one scrolls the list.
                    rl.Photo.gameObject.GetComponent<UIDragScrollView>().scrollView = freeRepairPanelScoll;
                    rl.Init(item, freeRepairPanelScoll, this, false);
                    RepairDic.Add(item.id, rl);
                }
            }
            if (amout > 0)
            {
                NoRepairObj.SetActive(false);
                NoRepairBottomObj.SetActive(false);
            }
            // Queue-all is enabled, but the repair button stays disabled until CheckHealNum sees a
            // non-empty selection.
            QueueAllBtn.isEnabled = true;
            QueueAllBtnLabel.color = Color.white;
            RepairBtn.isEnabled = false;
            RepairBtnLabel.color = Gray;
        }
        else
        {
            // March mode: each march troop entry is wrapped in a troop message, so the same row
            // Init can show it with the read-only flag.
            NoRepairObj.SetActive(false);
            NoRepairBottomObj.SetActive(false);
            if (marchInfo == null)
                return;
            repairingNum = 0;
            for (int i = 0; i < marchInfo.troop.Count; i++)
            {
                repairingNum += marchInfo.troop[i].value;
                if (RepairDic.ContainsKey(marchInfo.troop[i].key))
                {
                    RepairDic[marchInfo.troop[i].key].gameObject.SetActive(true);
                    net_pb.S2CTroopInfo info=new net_pb.S2CTroopInfo();
                    info.id=marchInfo.troop[i].key;
                    info.count=marchInfo.troop[i].value;
                    RepairDic[marchInfo.troop[i].key].Init(info, FreeRepairPanel.GetComponent<UIScrollView>(), this, true);
                }
                else
                {
                    GameObject instance = NGUITools.AddChild(FreeRepairTable, repairListPrefab);
                    instance.name = "RepairList" + (1000 - marchInfo.troop[i].key);
                    UIDragScrollView dragScrollView = instance.GetComponent<UIDragScrollView>();
                    dragScrollView.scrollView = freeRepairPanelScoll;
                    AllianceTowerRepairList rl = instance.GetComponent<AllianceTowerRepairList>();
                    rl.Photo.gameObject.GetComponent<UIDragScrollView>().scrollView = freeRepairPanelScoll;

                    net_pb.S2CTroopInfo info = new net_pb.S2CTroopInfo();
                    info.id = marchInfo.troop[i].key;
                    info.count = marchInfo.troop[i].value;

                    rl.Init(info, freeRepairPanelScoll, this, true);
                    RepairDic.Add(marchInfo.troop[i].key, rl);
                }
            }
            QueueAllBtn.isEnabled = true;
            QueueAllBtnLabel.color = Color.white;
            RepairBtn.isEnabled = false;
            RepairBtnLabel.color = Gray;
            if (repairingNum > 0)
            {
                KeepSliderFore.gameObject.SetActive(true);
            }
            else
            {
                KeepSliderFore.gameObject.SetActive(false);
            }
        }

        // The table is repositioned after rows are shown or hidden, and only then is the scroll
        // view reset, so that it measures the new layout.
        FreeRepairTable.GetComponent<UITable>().Reposition();
        FreeRepairPanel.GetComponent<UIScrollView>().ResetPosition();
        FreeRepairPanel.GetComponent<UIScrollView>().RepositionLate();

    }

    /// <summary>
    /// Works out the travel time to the tower. The base speed is the smaller of the config speed
    /// and the slowest selected ship's speed, and id keeps the ship that set it (0 if the config
    /// value is the lowest). Boosts are then applied, and the config multiplier scales the result
    /// in GetMoveTotalTime.
    /// </summary>
    void ShowTime()
    {
        int minSpeed = 0;
        int temp = 0;

        int id = 0;
        minSpeed = int.Parse(ExlField_GameConfig.GetArg1((int)ConfigKeyGame.AllianceTowerRepairSpeed));
        for (int i = 0; i < Game.AlliancesMgr.TroopToHeal.Count; i++)
        {
            if (Game.AlliancesMgr.TroopToHeal[i].count > 0)
            {

                temp = ExlField_Ship.GetShipSpeed(Game.AlliancesMgr.TroopToHeal[i].id);
                if (minSpeed == 0)
                {
                    id = Game.AlliancesMgr.TroopToHeal[i].id;
                    minSpeed = temp;
                }
                else
                {
                    if (minSpeed > temp)
                    {
                        id = Game.AlliancesMgr.TroopToHeal[i].id;
                        minSpeed = temp;
                    }
                }
            }
        }

        // Flat additions first, then a multiplier in ten-thousandths. For example, base 100 plus
        // 20 flat and 5000 extra gives 120 * 15000 / 10000 = 180.
        float speed = (minSpeed + RallyDefendInfo.GetAddSpeedByShipID(id) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostType.BoostSpeed)) * (10000 + RallyDefendInfo.GetAddSpeedBufferByShipID(id) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostType.BoostRetrieveSpeed)) / 10000f;


        WorldUnit myunit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x,
            Singleton<Game>.Instance.ClientRoleInfo.point.y);
        WorldUnit targetunit = World.TransformLandToUnit(Game.AlliancesMgr.AllianceInfo.towerPoint.x,
            Game.AlliancesMgr.AllianceInfo.towerPoint.y);
        // The route runs from the player's own land point to the alliance tower point, both
        // converted to world units. The time is rounded to whole seconds for display.
        float time = WorldMarchMgr.GetMoveTotalTime(new Vector2(myunit.x, myunit.y), new Vector2(targetunit.x, targetunit.y), speed * (float.Parse(ExlField_GameConfig.GetArg2((int)ConfigKeyGame.AllianceTowerRepairSpeed))));

        MoveTimeSpend.text = DateTimeExtend.ToMinuteSecondString(Mathf.RoundToInt(time));
    }

    /// <summary>
    /// Recomputes the selected count and the total repair time after the selection changes. It
    /// enables the repair button only when the count is above zero and no running balance has gone
    /// negative.
    /// </summary>
    void CheckHealNum()
    {
        RepairCount = 0;
        float MaxRepairSpend = 0f;
        foreach (net_pb.C2SCureTroop troop in Game.AlliancesMgr.TroopToHeal)
        {
            ExlRow tmpRow = ExlDataMgr.Ship.GetRowById(troop.id);
            if (tmpRow == null)
            {
                continue;
            }
            RepairCount += troop.count;
            // Ships that have no table row are skipped, so they add neither count nor time.
            MaxRepairSpend += (float)(int)tmpRow.GetRowField(ExlField_Ship.CVPHealTime) * troop.count;
        }

        if (RepairCount > 0)
        {
            KeepNum = RepairCount;
            RepairBtn.isEnabled = true;
            RepairBtnLabel.color = Color.white;
            if (haveOil < 0 || haveEnergy < 0 || haveAranium < 0
                )
            {
                RepairBtn.isEnabled = false;
                RepairBtnLabel.color = Color.gray;
            }
        }
        else
        {
            RepairBtn.isEnabled = false;
            RepairBtnLabel.color = Gray;
        }
        // The repair speed boost is in ten-thousandths. For example, 500 s of base time with a
        // 2500 boost gives 500 / 12500 * 10000 = 400 s.
        MaxRepairSpend = MaxRepairSpend/ (10000f + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostType.BoostRepairSpeed)) * 10000f;
        TimeSpend.text = DateTimeExtend.ToSmartTimeFormatString((int)MaxRepairSpend);
        ShowTime();
        SliderUpdate();
    }

    /// <summary>
    /// The slider is hidden when nothing is selected. The label turns red once KeepNum reaches the
    /// cap, and the wound effect shows only when KeepNum equals the cap exactly.
    /// </summary>
    void SliderUpdate()
    {
        if (Game.AlliancesMgr.TroopToHeal.Count == 0)
        {
            KeepSliderFore.SetActive(false);
        }
        else
        {
            KeepSliderFore.SetActive(true);
        }

        if (KeepNum > Game.AlliancesMgr.MaxRepairCount)
        {
            ReqairNumLabel.text = Red + GameCoinUtil.ToQianFenHaoString(KeepNum) + LightBlue + "/" + GameCoinUtil.ToQianFenHaoString(Game.AlliancesMgr.MaxRepairCount);
            WoundEffect.SetActive(false);
        }
        else if (KeepNum == Game.AlliancesMgr.MaxRepairCount)
        {
            ReqairNumLabel.text = Red + GameCoinUtil.ToQianFenHaoString(KeepNum) + LightBlue + "/" + GameCoinUtil.ToQianFenHaoString(Game.AlliancesMgr.MaxRepairCount);
            WoundEffect.SetActive(true);
        }
        else
        {
            ReqairNumLabel.text = LightBlue + GameCoinUtil.ToQianFenHaoString(KeepNum) + "/" + GameCoinUtil.ToQianFenHaoString(Game.AlliancesMgr.MaxRepairCount);
            WoundEffect.SetActive(false);
        }

        // The fill is the fraction of the cap that is used. For example, 30 of 120 gives 0.25, and
        // anything over the cap gives a value above 1.
        KeepSlider.value = KeepNum * 1.0f / Game.AlliancesMgr.MaxRepairCount;

    }

    /// <summary>
    /// Parses "id:count;id:count" from the first string and clamps each count to the ship's wounded
    /// count. Entries that end up at zero are dropped. Parsing stops at the first piece that has no
    /// colon, such as the empty piece after a trailing ';'. For example, "7:5;9:3" with 4 wounded
    /// of ship 7 gives 7:4 and 9:3.
    /// </summary>
    void AddToTroopToHeal(net_pb.PBStrings strs)
    {
        if (Game.AlliancesMgr.TroopToHeal.Count > 0)
        {
            Game.AlliancesMgr.TroopToHeal.Clear();
        }
        string[] temp = strs.values[0].Split(';');

        for (int i = 0; i < temp.Length; i++)
        {
            string[] temp2 = temp[i].Split(':');
            if (temp2.Length < 2)
            {
                break;
            }
            else
            {
                net_pb.C2SCureTroop troop = new net_pb.C2SCureTroop();
                troop.id = int.Parse(temp2[0]);
                int count = int.Parse(temp2[1]);
                int tempcount = Game.AlliancesMgr.GetCountByShipId(troop.id);
                if (count < tempcount)
                {
                    troop.count = count;
                }
                else
                {
                    troop.count = tempcount;
                }
                if (troop.count > 0)
                {
                    Game.AlliancesMgr.TroopToHeal.Add(troop);
                }
            }
        }

    }

    /// <summary>
    /// The oil, energy and uranium balances are loaded from the manager's stone, wood and silver
    /// getters, in that order.
    /// </summary>
    void ResetResouse()
    {
        haveOil = Game.LocalResMgr.GetLocalStone();
        haveEnergy = Game.LocalResMgr.GetLocalWood();
        haveAranium = Game.LocalResMgr.GetLocalSilver();
    }

    /// <summary>
    /// Collapses every visible row that is open by calling its own click handler and tween.
    /// </summary>
    public void closeAllRepairs()
    {
        foreach (var item in RepairDic)
        {
            if (RepairDic[item.Key].gameObject.activeSelf && RepairDic[item.Key].Opend)
            {
                RepairDic[item.Key].OnClickOpenSprite();
                RepairDic[item.Key].Playtween();
            }
        }
    }

    #region Res  

    /// <summary>
    /// Subtracts a ship's per-unit heal costs times the count from the running balances. A missing
    /// table row leaves them unchanged. No floor is applied.
    /// </summary>
    public void CutDownRes(int id, long AllRepairNum)
    {
        ExlData data = ExlDataMgr.Ship;
        ExlRow row = data.GetRowById(id);
        if (row == null)
        {
            return;
        }
        int ResOil = (int)row.GetRowField(ExlField_Ship.CVPHealOil);
        int ResEnergy = (int)row.GetRowField(ExlField_Ship.CVPHealEnergy);
        int ResAranium = (int)row.GetRowField(ExlField_Ship.CVPHealUranium);

        haveOil = haveOil - AllRepairNum * ResOil;
        haveEnergy = haveEnergy - AllRepairNum * ResEnergy;
        haveAranium = haveAranium - AllRepairNum * ResAranium;
    }


    /// <summary>
    /// Fills the three cost labels as owned/needed, with the owned part in red when it is below the
    /// need. The ship being edited (ChooseID) is costed from its row's RepairNum instead of its
    /// TroopToHeal entry.
    /// </summary>
    public void SetRes(int ChooseID = 0)
    {
        int sumOil = GetUsedRes(RES_OIL, ChooseID);
        int sumEnergy = GetUsedRes(RES_ENERGY, ChooseID);
        int sumAranium = GetUsedRes(RES_ARANIUM, ChooseID);

        long localstone = Game.LocalResMgr.GetLocalStone();
        long localwood = Game.LocalResMgr.GetLocalWood();
        long localsilver = Game.LocalResMgr.GetLocalSilver();

        if (sumOil > localstone)
        {
            ResOil.text = Red + GameCoinUtil.CoinFormat(localstone) + Green + "/" + GameCoinUtil.CoinFormat(sumOil);
        }
        else
        {
            ResOil.text = Green + GameCoinUtil.CoinFormat(localstone) + "/" + GameCoinUtil.CoinFormat(sumOil);
        }
        if (sumEnergy > localwood)
        {
            ResElectria.text = Red + GameCoinUtil.CoinFormat(localwood) + Green + "/" + GameCoinUtil.CoinFormat(sumEnergy);
        }
        else
        {
            ResElectria.text = Green + GameCoinUtil.CoinFormat(localwood) + "/" + GameCoinUtil.CoinFormat(sumEnergy);
        }
        if (sumAranium > localsilver)
        {
            ResUranium.text = Red + GameCoinUtil.CoinFormat(localsilver) + Green + "/" + GameCoinUtil.CoinFormat(sumAranium);
        }
        else
        {
            ResUranium.text = Green + GameCoinUtil.CoinFormat(localsilver) + "/" + GameCoinUtil.CoinFormat(sumAranium);
        }
    }

    /// <summary>
    /// Sums one resource over the selection. The ChooseID entry is left out and then added back
    /// from its visible row's RepairNum, so an edit in progress is counted at its new value and not
    /// twice.
    /// </summary>
    int GetUsedRes(int index, int ChooseID = 0)
    {
        int sum = 0;
        //正在修复的内存
        for (int i = 0; i < Game.AlliancesMgr.TroopToHeal.Count; i++)
        {
            if (Game.AlliancesMgr.TroopToHeal[i].count != 0 && Game.AlliancesMgr.TroopToHeal[i].id != ChooseID)
            {
                sum += Game.AlliancesMgr.TroopToHeal[i].count * GetOneNeedRes(Game.AlliancesMgr.TroopToHeal[i].id, index);
            }
        }
        if (RepairDic.ContainsKey(ChooseID) && RepairDic[ChooseID].gameObject.activeSelf)
        {
            sum += RepairDic[ChooseID].RepairNum * GetOneNeedRes(ChooseID, index);
        }
        return sum;
    }

    /// <summary>
    /// Any index other than RES_OIL or RES_ENERGY reads the uranium column. A ship that is not in
    /// the table costs 0.
    /// </summary>
    public static int GetOneNeedRes(int id, int index)
    {
        int sum = 0;
        ExlData data = ExlDataMgr.Ship;
        ExlRow row = data.GetRowById(id);
        if (row == null)
        {
            return sum;
        }
        if (index == RES_OIL)
        {
            sum = (int)row.GetRowField(ExlField_Ship.CVPHealOil);
        }
        else if (index == RES_ENERGY)
        {
            sum = (int)row.GetRowField(ExlField_Ship.CVPHealEnergy);
        }
        else
        {
            sum = (int)row.GetRowField(ExlField_Ship.CVPHealUranium);
        }
        return sum;
    }

    #endregion   
    /// <summary>
    /// Shared flag that SetRepairEffect copies onto every row's effect, hidden ones included.
    /// </summary>
    bool QueueTimeEffect = false;
    void SetRepairEffect()
    {
        foreach (var item in RepairDic)
        {
            RepairDic[item.Key].SpecialEffect.SetActive(QueueTimeEffect);
        }
    }

    /// <summary>
    /// repairingNum is the troop total of the current march. RepairCount is the selected total set
    /// by CheckHealNum.
    /// </summary>
    int repairingNum = 0;
    int RepairCount = 0;

    /// <summary>
    /// Fills the selection with as many of each wounded ship as resources and the cap allow. Ships
    /// are taken in SortHospitalRepairShip order, so earlier ships get resources first.
    /// </summary>
    public void OnAllAddToQueueBtn()
    {
        ResetResouse();
        // The budget fields must be reset here, because MaxHeal in auto mode keeps using them up
        // across the loop below.
        canRepairNum = Game.AlliancesMgr.MaxRepairCount;
        tempCanRepairNum = 0;
        if (Game.AlliancesMgr.WoundNum == 0)
        {
            return;
        }
        Game.AlliancesMgr.TroopToHeal.Clear();
        foreach (var curship in Game.AlliancesMgr.SortHospitalRepairShip())
        {
            net_pb.C2SCureTroop troop = new net_pb.C2SCureTroop();
            troop.id = curship.id;
            troop.count = MaxHeal(curship.id, curship.count);
            // Taking the allotted cost off straight away means the next ship's MaxHeal only sees
            // what is left.
            CutDownRes(troop.id, troop.count);
            if (troop.count > 0)
            {
                Game.AlliancesMgr.TroopToHeal.Add(troop);
            }
        }
        // The manager is told the selection changed only after the whole list is built, and then
        // the rows are collapsed.
        Game.AlliancesMgr.MonitorTroopHealChange();
        closeAllRepairs();
    }

    /// <summary>
    /// The remaining cap and the amount handed out so far during one OnAllAddToQueueBtn pass.
    /// </summary>
    int canRepairNum;
    long tempCanRepairNum;

    /// <summary>
    /// Returns how many of a ship can be healed. This is the smallest of the wounded count and, for
    /// each resource the ship costs, the running balance divided by the unit cost. A balance at or
    /// below zero returns 0. Auto mode then limits the result by the shared budget; manual mode
    /// limits it by the cap minus the other ships' selections.
    /// </summary>
    public int MaxHeal(int id, int WoundNumber, bool ExceptThisRes = true, bool isAutoAll = true)
    {
        ExlData data = ExlDataMgr.Ship;
        ExlRow row = data.GetRowById(id);
        if (row == null)
        {
            return 0;
        }
        int ResOil = (int)row.GetRowField(ExlField_Ship.CVPHealOil);
        int ResEnergy = (int)row.GetRowField(ExlField_Ship.CVPHealEnergy);
        int ResAranium = (int)row.GetRowField(ExlField_Ship.CVPHealUranium);

        long numOil = WoundNumber;
        long numEnergy = WoundNumber;
        long numAranium = WoundNumber;
        long numMin = WoundNumber;
        int temptoHealByShipID = 0;
        // When this ship's own current selection is not excluded, its cost is added back, because
        // CutDownRes has already taken it out of the balances.
        if (!ExceptThisRes)
        {
            temptoHealByShipID = GetToHealNumByID(id);
        }

        if (ResOil > 0)
        {
            if (haveOil + temptoHealByShipID * ResOil > 0)
            {
                // Integer division rounds down. For example, a balance of 1000 at 30 per ship
                // gives 33.
                numOil = (haveOil + temptoHealByShipID * ResOil) / ResOil;
            }
            else
            {
                return 0;
            }
        }
        if (ResEnergy > 0)
        {
            if (haveEnergy + temptoHealByShipID * ResEnergy > 0)
            {
                numEnergy = (haveEnergy + temptoHealByShipID * ResEnergy) / ResEnergy;
            }
            else
            {
                return 0;
            }
        }
        if (ResAranium > 0)
        {
            if (haveAranium + temptoHealByShipID * ResAranium > 0)
            {
                numAranium = (haveAranium + temptoHealByShipID * ResAranium) / ResAranium;
            }
            else
            {
                return 0;
            }
        }
        List<long> temp = new List<long>();
        temp.Add(numOil);
        temp.Add(numEnergy);
        temp.Add(numAranium);

        temp.Sort();

        for (int i = 0; i < temp.Count; i++)
        {
            if (temp[i] < numMin)
            {
                numMin = temp[i];
            }
        }
        if (isAutoAll)
        {
            if (tempCanRepairNum >= Game.AlliancesMgr.MaxRepairCount)
            {
                return 0;
            }
            // For example, with a cap of 100, a first ship able to take 60 gets 60, leaving 40.
            // The next ship able to take 70 gets 40, which brings the handed-out total to 100, so
            // any later ship gets 0.
            if (canRepairNum >= numMin)
            {
                canRepairNum -= (int)numMin;
                tempCanRepairNum += numMin;
                return (int)numMin;
            }
            else
            {
                tempCanRepairNum += canRepairNum;
                return canRepairNum;
            }

        }
        else
        {
            // Manual mode caps the result at the free cap space left by the other selected ships.
            int maxCount = CheckTroopToHeal(id);

            if (maxCount > numMin)
            {
                return (int)numMin;
            }
            else
            {
                return maxCount;
            }
        }
    }


    /// <summary>
    /// The cap minus the counts of every other selected ship. For example, a cap of 100 with others
    /// at 30 and 20 gives 50. It can be negative if the others already go over the cap.
    /// </summary>
    public int CheckTroopToHeal(int id)
    {
        int temp = 0;
        temp = Game.AlliancesMgr.MaxRepairCount;
        for (int i = 0; i < Game.AlliancesMgr.TroopToHeal.Count; i++)
        {
            if (Game.AlliancesMgr.TroopToHeal[i].id != id)
            {
                temp -= Game.AlliancesMgr.TroopToHeal[i].count;
            }
        }
        return temp;
    }

    /// <summary>
    /// The count of the first selection entry with this id, or 0 if there is none.
    /// </summary>
    public static int GetToHealNumByID(int id)
    {
        foreach (var i in Game.AlliancesMgr.TroopToHeal)
        {
            if (i.id == id)
            {
                return i.count;
            }
        }
        return 0;
    }

    /// <summary>
    /// Column selectors passed to GetUsedRes and GetOneNeedRes.
    /// </summary>
    const int RES_OIL = 1;
    const int RES_ENERGY = 2;
    const int RES_ARANIUM = 3;

    /// <summary>
    /// Sends the current selection as a repair march to the alliance tower. It stops with an error
    /// message if the player is farther away than the configured limit.
    /// </summary>
    public void OnClickToTower()
    {

        WorldUnit centerUnit = World.TransformLandToUnit(Game.AlliancesMgr.AllianceInfo.towerPoint.x, Game.AlliancesMgr.AllianceInfo.towerPoint.y);

        WorldUnit myUnit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
        int distance = World.GetDistance(myUnit.x, myUnit.y, centerUnit.x, centerUnit.y);
        // The limit shown in the error is the same config value as the one used in the check.
        if (distance > int.Parse(ExlField_GameConfig.GetArg3((int)ConfigKeyGame.AllianceTowerRepairDistance)))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage((int)ErrorCode.AllianceRepairArmyFarestTransfer, false, new object[] { int.Parse(ExlField_GameConfig.GetArg3((int)ConfigKeyGame.AllianceTowerRepairDistance)) });
            return;
        }

        var strInfo = new List<net_pb.PBArg3>();
        for (int i = 0; i < Game.AlliancesMgr.TroopToHeal.Count; i++)
        {
            // Each selected ship is sent as arg2 = ship id and arg3 = count, with arg1 fixed at 0.
            net_pb.PBArg3 temp = new net_pb.PBArg3();
            temp.arg1 = 0;
            temp.arg2 = Game.AlliancesMgr.TroopToHeal[i].id;
            temp.arg3 = Game.AlliancesMgr.TroopToHeal[i].count;
            strInfo.Add(temp);
        }

        // After sending, all world UI panels are closed, the scene change is run and the camera
        // moves back to the player's own position.
        GameSendMsg.C2SMarch(WorldMarchEnum.AllianceTowerRepair, centerUnit.x, centerUnit.y, 0, 0, 0, 0, strInfo);
        WorldUIMain.Instance.CloseAllUIPanel();
        List<int> type = new List<int>();
        type.Add(1);
        type.Add(0);

        WorldUIMain.Instance.OnSceneChange(type, true);
        World.Instance.GotoMyPosition();
    }

}
