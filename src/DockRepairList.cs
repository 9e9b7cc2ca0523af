/*
 * Drives one row of the dock repair list for a single damaged ship type. Init reads that ship's
 * resource costs and per-unit repair time from the ship table, choosing cross-server, league-match
 * or ordinary heal columns, and caps the default selection at DockUI.MaxHeal. The player moves
 * RepairNum with the buttons or the slider, and ClickAddToQueue writes it into the hospital
 * manager's heal list and reserves resources through DockUI. Heal-list change events then refresh
 * the counts through CheckHealNum, and the choice button stays disabled while a healing queue
 * timer exists.
 */
using UnityEngine;
public class DockRepairList : MonoBehaviour
{
    public UISprite TypeGun;
    public UILabel TypeLabel;
    public UILabel nameLabel;
    public UILabel AllNum;
    public UILabel SelectNum;
    public UITexture Photo;
    public UIButton AddQueueBtn;
    public UISlider slider;
    public UILabel SelectTime;

    public UILabel SelectRepairNum;

    public UISprite OpenSprite;

    public UIButton ChoiceBtn;

    public UIPlayTween playtween;

    public GameObject SpecialEffect;

    Color Zhanlie = new Color(0xff / 255f, 0x53 / 255f, 0x53 / 255f, 1f);
    Color Xunyang = new Color(0x9b / 255f, 0xff / 255f, 0x7c / 255f, 1f);
    Color Quzhu = new Color(0xff / 255f, 0xd8 / 255f, 0x63 / 255f, 1f);

    int NeedOil;
    int NeedEnergy;
    int NeedAranium;
    /// <summary>
    /// True while this row is expanded; it is set together with the flip of OpenSprite's vertical
    /// scale.
    /// </summary>
    [HideInInspector]
    public bool Opend = false;



    float needtime;
    float RepairSpeed;
    net_pb.S2CTroopInfo MInfo;
    bool CantMove = false;
    /// <summary>
    /// Count already queued for healing, as shown in SelectNum.
    /// </summary>
    int AddedNum = 0;

    /// <summary>
    /// Count currently selected for repair; the buttons and slider keep it between 0 and
    /// AllRepairNum.
    /// </summary>
    [HideInInspector]
    public int RepairNum;
    int AllRepairNum;
    /// <summary>
    /// Count in the pending heal list for this ship, copied there by CheckHealNum.
    /// </summary>
    int AllToRepairNum;

    const string Red = "[FF5353]";
    const string Green = "[9BFF7C]";
    DockUI Dockui;
    UIScrollView SV;
    int ShipID;

    /// <summary>
    /// OpenSprite's scale doubles as the open flag: the normal scale means closed and the
    /// vertically flipped scale means open.
    /// </summary>
    Vector3 ChangeUp = new Vector3(1, 1, 1);
    Vector3 ChangeDown = new Vector3(1, -1, 1);
    bool Isrepairing = false;
    void OnEnable()
    {
        Game.HospitalMgr.OnTroopHealChangeEvt += CheckHealNum;
        Singleton<Game>.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish += OnQueueTimeFinish;
        InitChoiceBtn();
    }
    void OnDisable()
    {
        Game.HospitalMgr.OnTroopHealChangeEvt -= CheckHealNum;
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish -= OnQueueTimeFinish;
    }

    void QueueTimeUpdate(net_pb.PBQueueTimeInfo qInfo)
    {
        if (qInfo.type == (int)QueueTimeType.QUEUE_HEALING)
        {
            ChoiceBtn.isEnabled = false;
        }
    }
    /// <summary>
    /// Disables the choice button if any healing queue timer is running and enables it otherwise;
    /// the two queue events keep it current afterwards.
    /// </summary>
    void InitChoiceBtn()
    {
        foreach (net_pb.PBQueueTimeInfo info in Game.QueTimeMgr.QueueTimeList)
        {
            if (info.type == (int)QueueTimeType.QUEUE_HEALING)
            {
                ChoiceBtn.isEnabled = false;
                return;
            }
        }
        ChoiceBtn.isEnabled = true;
    }

    void OnQueueTimeFinish(QueueTimeType type)
    {
        if (type == QueueTimeType.QUEUE_HEALING)
        {
            ChoiceBtn.isEnabled = true;
        }
    }
    public void Init(net_pb.S2CTroopInfo info, UIScrollView sv, DockUI dockui,bool isrepair)
    {
        Isrepairing = isrepair;
        SV = sv;
        Dockui = dockui;

        ExlData shipData = ExlDataMgr.Ship;
        ShipID = info.id;
        ExlRow shipRow = shipData.GetRowById(info.id);
        if(shipRow==null)
        {
            return;
        }
        // Cross-server takes precedence over league match, and ordinary heal costs apply only when
        // neither does; the time calculation below uses the same order.
        if (Game.CrossServerMgr.IsCrossServer)
        {
            NeedOil = (int)shipRow.GetRowField(ExlField_Ship.MeleeOil);
            NeedEnergy = (int)shipRow.GetRowField(ExlField_Ship.MeleeEnergy);
            NeedAranium = (int)shipRow.GetRowField(ExlField_Ship.MeleeUranium);
        }
        else if (Game.LeagueMatchMgr.GetJoinState())
        {
            NeedOil = (int)shipRow.GetRowField(ExlField_Ship.BattleOil);
            NeedEnergy = (int)shipRow.GetRowField(ExlField_Ship.BattleEnergy);
            NeedAranium = (int)shipRow.GetRowField(ExlField_Ship.BattleUranium);
        }
        else
        {
            NeedOil = (int)shipRow.GetRowField(ExlField_Ship.HealOil);
            NeedEnergy = (int)shipRow.GetRowField(ExlField_Ship.HealEnergy);
            NeedAranium = (int)shipRow.GetRowField(ExlField_Ship.HealUranium);
        }

        nameLabel.text = ExlDataMgr.GetTranslation((string)shipRow.GetRowField(ExlField_Ship.ShipName));
        TypeLabel.text = ExlDataMgr.GetTranslation((string)shipRow.GetRowField(ExlField_Ship.ShipTypeName));
        SetTypeBg(info.id);
        if (Game.CrossServerMgr.IsCrossServer)
        {
            // Per-unit time is the table time divided by one plus the training speed boost in
            // ten-thousandths. Example: table time 30 with boost 2000 gives 30 × 10000 / 12000 =
            // 25.
            needtime = (int)shipRow.GetRowField(ExlField_Ship.MeleeTime) * 10000f / (10000 + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ECONOMICS_TRAINING_SPEED));
        }
        else if (Game.LeagueMatchMgr.GetJoinState())
        {
            needtime = (int)shipRow.GetRowField(ExlField_Ship.BattleTime) * 10000f / (10000 + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ECONOMICS_TRAINING_SPEED));
        }
        else
        {
            needtime = (int)shipRow.GetRowField(ExlField_Ship.HealTime) * 10000f / (10000 + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ECONOMICS_TRAINING_SPEED));
        }
        
        SelectNum.text = "0";
        AddedNum = 0;
        SelectNum.gameObject.SetActive(false);
        AllNum.text = GameCoinUtil.CoinFormat(info.count);
        MInfo = info;

        string phototxt = shipRow.GetRowField(ExlField_Ship.ResPhoto).ToString();
        Photo.mainTexture = GameAssetCache.LoadTexture(phototxt);
        // CheckHealNum reads MInfo, so it must come after the assignment above; ResetDate then
        // sets the default selection.
        CheckHealNum();
        ResetDate();
    }

    void SetTypeBg(int id)
    {
        // The type sprite and label colour follow id modulo 3, with remainders 2, 1 and 0 each
        // picking their own pair. Example: id 7 leaves remainder 1.
        if (id % 3 == 2)
        {
            TypeGun.spriteName = "TY-xunyangjianpao";
            TypeLabel.color = Xunyang;
        }
        else if (id % 3 == 1)
        {
            TypeGun.spriteName = "TY-zhanliejianpao";
            TypeLabel.color = Zhanlie;
        }
        else
        {
            TypeGun.spriteName = "TY-quzhujianpao";
            TypeLabel.color = Quzhu;
        }
    }
    void CheckHealNum()
    {
        // Looks up this ship in the pending heal list. A match shows its count and, while
        // repairing, adds it to the displayed total; with no match, the selection counters reset
        // to zero.
        foreach (net_pb.C2SCureTroop tobelP2c in Game.HospitalMgr.TroopToHeal)
        {
            if (tobelP2c.id == MInfo.id)
            {
                if (tobelP2c.count != 0)
                {
                    AddedNum = tobelP2c.count;
                    SelectNum.text = GameCoinUtil.CoinFormat(tobelP2c.count);
                    SelectNum.gameObject.SetActive(true);
                }
                else
                {
                    SelectNum.gameObject.SetActive(false);
                }
                if (Isrepairing)
                {
                    AllNum.text = GameCoinUtil.CoinFormat(MInfo.count + tobelP2c.count);
                }
                else
                {
                    AllNum.text = GameCoinUtil.CoinFormat(MInfo.count);
                }
                AllToRepairNum = tobelP2c.count;
                return;
            }
        }
        AllToRepairNum = 0;
        SelectNum.text = "0";
        AddedNum = 0;
        SelectNum.gameObject.SetActive(false);
    }

    public void OnClickOpenSprite()
    {
        CantMove = false;
        // Opening calls DockUI.closeAllRepairs first, then flips the scale, resets the selection
        // and shows resources for ShipID; closing passes 0 to SetRes.
        if (OpenSprite.transform.localScale == ChangeUp)
        {
            Dockui.closeAllRepairs();
            OpenSprite.transform.localScale = ChangeDown;
            Opend = true;
            ResetDate();
            Dockui.SetRes(ShipID);
        }
        else
        {
            OpenSprite.transform.localScale = ChangeUp;
            Opend = false;
            Dockui.SetRes(0);
        }
    }
    /// <summary>
    /// Flips the open state without calling DockUI or resetting the selection.
    /// </summary>
    public void ChangeOpenSprite()
    {
        if (OpenSprite.transform.localScale == ChangeUp)
        {
            OpenSprite.transform.localScale = ChangeDown;
            Opend = true;
        }
        else
        {
            OpenSprite.transform.localScale = ChangeUp;
            Opend = false;
        }
    }

    public void Playtween()
    {
        playtween.Play(true);
    }

    public void TweenFinish()
    {
        // After the expand tween, the scroll view's clipping is reset, and the view is
        // repositioned when its content no longer needs vertical scrolling.
        SV.ResetClipping();
        if (!SV.shouldMoveVertically)
        {
            SV.RepositionLate();
        }
    }

    void ResetDate()
    {
        // The default selection is DockUI.MaxHeal capped at the ship's count, while the slider's
        // range stays the full count.
        RepairNum = DockUI.MaxHeal(MInfo.id, MInfo.count);
        AllRepairNum = MInfo.count;
        if (RepairNum > MInfo.count)
        {
            RepairNum = MInfo.count;
        }
        SetSelectRepairNum();
        setSlider();
    }

    public void ClickAddToQueue()
    {
        int before = 0;
        // Removes any earlier entry for this ship and keeps its count; breaking right after Remove
        // stops the enumeration before it continues over the changed collection.
        foreach (net_pb.C2SCureTroop tobelP2c in Game.HospitalMgr.TroopToHeal)
        {
            if (tobelP2c.id == MInfo.id)
            {
                Game.HospitalMgr.TroopToHeal.Remove(tobelP2c);
                before = tobelP2c.count;
                break;
            }
        }
        if (RepairNum != 0)
        {
            net_pb.C2SCureTroop cure = new net_pb.C2SCureTroop();
            cure.id = MInfo.id;
            cure.count = RepairNum;
            Game.HospitalMgr.TroopToHeal.Add(cure);
        }
        // Only the difference is reserved. Example: with 5 queued before and 8 selected, 3 more
        // are reserved; selecting 0 removes the entry and passes -5.
        DockUI.CutDownRes(MInfo.id, RepairNum - before);

        Game.HospitalMgr.MonitorTroopHealChange();
    }

    public void AddBtn()
    {
        // The plus and minus buttons keep RepairNum between 0 and the full count, which may be
        // more than the MaxHeal default.
        RepairNum++;
        if (RepairNum > AllRepairNum)
        {
            RepairNum = AllRepairNum;
        }  
        SetSelectRepairNum();
        setSlider();
    }

    public void CutBtn()
    {
        RepairNum--;
        if (RepairNum < 0)
        {
            RepairNum = 0;
        }
        SetSelectRepairNum();
        setSlider();
    }
    public void SliderChange()
    {
        // The slider position maps to a whole count. Example: 0.4 on a count of 7 gives 2.8, which
        // rounds to 3.
        RepairNum = Mathf.RoundToInt(slider.value * AllRepairNum);
        SetSelectRepairNum();
        Dockui.SetRes(ShipID);
    }

    void setSlider()
    {
        // A zero count leaves the slider at 0 instead of dividing by zero.
        if (AllRepairNum != 0)
        {
            slider.value = RepairNum / (float)AllRepairNum;
        }
        else
        {
            slider.value = 0;
        }
    }
    void SetSelectRepairNum()
    {
        SelectRepairNum.text = GameCoinUtil.ToQianFenHaoString(RepairNum);
        // Total time is the per-unit time multiplied by the selection, truncated to an int.
        // Example: 25 per unit with 3 selected shows 75.
        SelectTime.text = DateTimeExtend.ToSmartTimeFormatString((int)(needtime * RepairNum));
    }


    public void ClickPhoto()
    {
        // Opens the shared ship detail view for this ship, and does nothing when the ship table
        // has no row for it.
        ExlRow shipRow = ExlDataMgr.Ship.GetRowById(MInfo.id);
        if (shipRow == null)
        {
            return;
        }
        int country = (int)shipRow.GetRowField(ExlField_Ship.ShipCountry);
        CommonShipInfo.InitWarShipInfo(shipRow.GetRowField(ExlField_Ship.ShipDetail).ToString(), null);
    }
}
