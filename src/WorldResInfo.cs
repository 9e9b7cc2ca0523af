/*
 * Runs the pop-up of action buttons that appears over a selected world tile, a marching fleet or a
 * pirate (PVE) attack, and carries out the action a button picks. The entry points InitResInfo,
 * InitWonder, StartInitMarch and StartInitPVEAttack reset the shared state (Res, myData, myMarch,
 * OccupyType and the countdown flags). A Show* method or AddIconPrefab then activates chosen
 * ButtonTP entries and slides them into numbered slots. While a countdown is on, Update ticks it,
 * keeps the camera on the shown march or pirate and refreshes the gathered amount. Each button
 * handler plays the CloseTS closing tween and renames its finish callback to a matching "...2"
 * method, which hides the panel and then acts on the state saved at init time, while server events
 * subscribed in OnEnable and Awake rebuild or close the panel when its march, tile or
 * alliance-tower data changes.
 */
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class WorldResInfo : MonoBehaviour
{
    /// <summary>
    /// These subscriptions live only while the panel is active, and OnDisable removes the same six
    /// handlers, so a hidden panel ignores wonder, land, march, camera-move and tower kick-out
    /// events. SetFalseing is cleared here so that march updates are accepted again after an
    /// earlier close had blocked them.
    /// </summary>
    private void OnEnable()
    {
        Singleton<Game>.Instance.OnS2CShowWonderInfoEvt += this.InitWonder;
        Singleton<Game>.Instance.S2CLandResChangeEvt += this.Instance_S2CLandResChangeEvt;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += this.MarchChangeEvt;
        Singleton<Game>.Instance.MoveInWorld += this.FinishShow;
        Singleton<Game>.Instance.JudgeKickOutFromTowerEve += this.JudgeAllianceBtns;
        // S2CLandResChangeEvt gets a second handler here. Both run on each event, and this one
        // closes the panel when the changed tile is the one on show.
        Singleton<Game>.Instance.S2CLandResChangeEvt += this.RefreshOnBuildLandDataProcess;
        this.SetFalseing = false;
        // RepairFinger starts hidden on every enable; only ShowRepairFinger turns it on.
        this.RepairFinger.SetActive(false);
    }

    /// <summary>
    /// Removes exactly the OnEnable subscriptions. The Awake ones stay attached while the panel is
    /// hidden.
    /// </summary>
    private void OnDisable()
    {
        Singleton<Game>.Instance.OnS2CShowWonderInfoEvt -= this.InitWonder;
        Singleton<Game>.Instance.S2CLandResChangeEvt -= this.Instance_S2CLandResChangeEvt;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= this.MarchChangeEvt;
        Singleton<Game>.Instance.MoveInWorld -= this.FinishShow;
        Singleton<Game>.Instance.JudgeKickOutFromTowerEve -= this.JudgeAllianceBtns;
        Singleton<Game>.Instance.S2CLandResChangeEvt -= this.RefreshOnBuildLandDataProcess;
        // SetFalse deactivates the GameObject, so disabling the component also hides the whole
        // panel.
        this.SetFalse();
    }

    /// <summary>
    /// These two handlers are attached for the component's whole lifetime rather than while
    /// enabled, so they fire even when the panel is hidden. MaintenanceOfTheQueue guards against
    /// that with an activeSelf check. S2CShipHelpSuccess relies on AllianceMemberMore.AllianceHelp
    /// and the Game ship-help flags instead.
    /// </summary>
    private void Awake()
    {
        Singleton<Game>.Instance.DefendWarshipFormation += this.S2CShipHelpSuccess;
        Singleton<Game>.Instance.onAllianceTowerMarchEvt += this.MaintenanceOfTheQueue;
    }

    /// <summary>
    /// Removes exactly the Awake subscriptions, so the Game singleton no longer holds delegates
    /// into a destroyed component.
    /// </summary>
    private void OnDestroy()
    {
        Singleton<Game>.Instance.DefendWarshipFormation -= this.S2CShipHelpSuccess;
        Singleton<Game>.Instance.onAllianceTowerMarchEvt -= this.MaintenanceOfTheQueue;
    }

    /// <summary>
    /// Re-runs the alliance-boss handling only when the boss battle part id from AlliancesBossMgr
    /// equals the wonderId of the tile on show. When no tile is shown it does nothing.
    /// </summary>
    private void EventAllianceBossInfo()
    {
        if (this.Res != null && Game.AlliancesBossMgr.BossBattleInfo.partId == this.Res.wonderId)
        {
            this.ShowAllianceBoss(this.myData);
        }
    }

    /// <summary>
    /// Closes the panel with its tween when a land-change event arrives for the exact tile shown,
    /// matched on both point x and point y. Events for other tiles, null events, and events with no
    /// tile shown are ignored.
    /// </summary>
    private void RefreshOnBuildLandDataProcess(PBRss res)
    {
        if (this.Res != null && res != null && this.Res.point.x == res.point.x && this.Res.point.y == res.point.y)
        {
            this.CloseWorldResAndFalse();
        }
    }

    /// <summary>
    /// Entry point for a wonder tile, driven by the server wonder-info event. It stores the wonder
    /// and its resource record, lets ShowWonder place the buttons, clears any march or PVE state,
    /// and switches the panel to resource mode. OccupyType 0 with StartCountDown false means Update
    /// runs no countdown for a wonder.
    /// </summary>
    public void InitWonder(S2CWonderInfo info)
    {
        this.OutCircle.SetActive(true);
        this.OccupyType = 0;
        this.Wonder = info;
        this.Res = info.wonder;
        this.ShowWonder();
        this.myMarch = null;
        this.MarchInfoOb.SetActive(false);
        this.ResInfoOb.SetActive(true);
        this.StartCountDown = false;
        this.isMarchAnimation = false;
        this.ISPVE = false;
        this.MarchSeclectIcon.SetActive(false);
        // AllianceNameOut keeps its previous value when the event carries no king alliance name.
        // OnWonder2 hands it to the wonder window.
        if (!string.IsNullOrEmpty(info.kingAllianceName))
        {
            this.AllianceNameOut = info.kingAllianceName;
        }
    }

    private void Instance_S2CLandResChangeEvt(PBRss info)
    {
    }

    /// <summary>
    /// Rebuilds the march view only for updates to the march on show. SetFalseing stays true from
    /// the start of a close until the next OnEnable, so updates that arrive during the closing
    /// tween don't bring the march layout back.
    /// </summary>
    private void MarchChangeEvt(PBMarchInfo info)
    {
        if (this.SetFalseing)
        {
            return;
        }
        // A null myMarch means no march is on show, so every update is ignored. Matching is by
        // marchId only, so a fresh copy of the same march replaces the stored one through
        // InitMarch.
        if (this.myMarch != null && info.marchId == this.myMarch.marchId)
        {
            this.InitMarch(info);
        }
    }

    /// <summary>
    /// Runs when the world camera finishes a move. A PVE view, or any view with a march on show, is
    /// closed with the tween. A plain tile view (myMarch null and not PVE) stays open.
    /// </summary>
    private void FinishShow()
    {
        if (this.ISPVE)
        {
            this.StartCountDown = false;
            this.CloseWorldResAndFalse();
        }
        if (this.myMarch == null)
        {
            return;
        }
        this.StartCountDown = false;
        this.CloseWorldResAndFalse();
    }

    /// <summary>
    /// Places the panel over a world position by projecting it through the world camera into screen
    /// space and back out through the UI camera. The scale is m_sacle divided by the camera
    /// distance, capped at 1.1. With m_sacle 1100, a point 2000 units away gets 0.55, and one 500
    /// units away would get 2.2, so it is clamped to 1.1. The early return skips all of this when
    /// the same position is set twice in a row.
    /// </summary>
    public void setPos(Vector3 goPos)
    {
        if (this.targetPos == goPos)
        {
            return;
        }
        this.targetPos = goPos;
        // Assigning to a Vector2 drops z, so ScreenToWorldPoint gets a depth of 0 and returns the
        // point on the UI camera's own plane.
        Vector2 screenPoint = World.Instance.WorldCamera.WorldToScreenPoint(goPos);
        Vector3 position = WorldInit.Instance.UIMainParent.GetComponent<Camera>().ScreenToWorldPoint(screenPoint);
        // Distance is measured to the world camera's position, so zooming the camera out shrinks
        // the panel and zooming in grows it, up to the cap.
        float scaleFactor = this.m_sacle / Vector3.Distance(goPos, World.Instance.WorldCamera.transform.position);
        base.gameObject.transform.position = position;
        base.gameObject.transform.localScale = Vector3.one * Mathf.Min(1.1f, scaleFactor);
    }

    /// <summary>
    /// Ticks the countdown that the last init chose: PVE attack, march on show (isMarchAnimation),
    /// or the OccupyType 0 path that writes PowerAndKill. In each mode CountDown falls by
    /// RealTime.deltaTime. Once it goes below zero it is clamped to 0 and StartCountDown turns off,
    /// so later frames do nothing. Labels show the integer part, so 3.7 seconds left is shown as 3.
    /// </summary>
    private void Update()
    {
        if (this.StartCountDown)
        {
            // PVE mode returns before UpdateLeftCount, so resource progress is never refreshed in
            // this mode. The camera is also re-aimed at the panel's parent on every frame.
            if (this.ISPVE)
            {
                this.CountDownText = ExlDataMgr.GetText(3927);
                this.MarchLeftTime.text = this.CountDownText + " " + DateTimeExtend.ToSmartTimeFormatString((int)this.CountDown);
                if (this.CountDown > 0f)
                {
                    this.CountDown -= RealTime.deltaTime;
                }
                if (this.CountDown < 0f)
                {
                    this.CountDown = 0f;
                    this.StartCountDown = false;
                }
                this.UpdatePVEAnimation();
                return;
            }
            // UpdateMarchAnimation runs first and, while the march has time left, resets CountDown
            // from the server times each frame. The local decrement below only matters once the
            // march has reached its target time.
            if (this.isMarchAnimation)
            {
                this.UpdateMarchAnimation();
                this.MarchLeftTime.text = this.CountDownText + " " + DateTimeExtend.ToSmartTimeFormatString((int)this.CountDown);
                if (this.CountDown > 0f)
                {
                    this.CountDown -= RealTime.deltaTime;
                }
                if (this.CountDown < 0f)
                {
                    this.CountDown = 0f;
                    this.StartCountDown = false;
                }
            }
            else if (this.OccupyType == 0)
            {
                // This mode writes to PowerAndKill, with a trailing newline, instead of
                // MarchLeftTime.
                this.PowerAndKill.text = this.CountDownText + DateTimeExtend.ToSmartTimeFormatString((int)this.CountDown) + "\n";
                if (this.CountDown > 0f)
                {
                    this.CountDown -= RealTime.deltaTime;
                }
                if (this.CountDown < 0f)
                {
                    this.CountDown = 0f;
                    this.StartCountDown = false;
                }
            }
            // Called on every frame while a non-PVE countdown is on. For an occupied resource tile
            // (ShowRes or ShowLeagueResourcePoint with OccupyType 1 to 3), this is the only work
            // Update does, because isMarchAnimation is false and OccupyType is non-zero.
            this.UpdateLeftCount();
        }
    }

    /// <summary>
    /// Shows how much of the tile's remaining stock the gathering march has collected so far. It
    /// applies only when OccupyType is non-zero and the tile's resource is in state 2. Nothing is
    /// written unless the cached march is in state 5 with a non-zero getCount.
    /// </summary>
    private void UpdateLeftCount()
    {
        if (this.OccupyType == 0)
        {
            return;
        }
        if (this.myData != null && this.myData.res != null && this.myData.res.state == 2)
        {
            // The march is looked up once and cached in Resmarch; ShowRes and
            // ShowLeagueResourcePoint reset it to null for each new tile. OccupyType 1 (own tile)
            // searches the player's own battle marches. Alliance and foreign occupants are
            // searched in the world's march cache, in both cases by the tile point and state 5.
            if (this.Resmarch == null)
            {
                if (this.OccupyType == 1)
                {
                    this.Resmarch = Game.MyMarchListMgr.GetBattleMarchByIndex(this.myData.res.point.x, this.myData.res.point.y, 5);
                }
                else
                {
                    this.Resmarch = World.Instance.GetCachedMarchByIndex(this.myData.res.point.x, this.myData.res.point.y, 5);
                }
            }
            // If no march is found, Resmarch stays null and the lookup is retried on the next
            // frame.
            if (this.Resmarch != null)
            {
                if (this.Resmarch.state != 5)
                {
                    return;
                }
                if (this.Resmarch.getCount == 0f)
                {
                    return;
                }
                if (this.Resmarch.curTime <= this.Resmarch.targetTime)
                {
                    // The gathered amount is the share curTime / targetTime of getCount, truncated
                    // to a whole number and shown before a slash and Res.leftCount, both formatted
                    // by GameCoinUtil. Once curTime passes targetTime the label is no longer
                    // rewritten and keeps its last value.
                    this.ResNum.text = GameCoinUtil.ToQianFenHaoString((long)(this.Resmarch.curTime / this.Resmarch.targetTime * (float)this.Resmarch.getCount)) + "/" + GameCoinUtil.ToQianFenHaoString((long)this.Res.leftCount);
                }
            }
        }
    }

    /// <summary>
    /// Runs each frame in march mode. It refreshes myMarch from MyMarchListMgr by marchId, keeping
    /// the stored copy when the manager returns null. While time is left it recomputes CountDown
    /// and pans the camera toward the march's MarchGotoPosition. It returns at once if the manager
    /// itself is missing.
    /// </summary>
    private void UpdateMarchAnimation()
    {
        if (Game.MyMarchListMgr == null)
        {
            return;
        }
        PBMarchInfo pbmarchInfo = Game.MyMarchListMgr.GetBattleMarchById(this.myMarch.marchId);
        if (pbmarchInfo != null)
        {
            this.myMarch = pbmarchInfo;
        }
        if (this.myMarch.targetTime > this.myMarch.curTime)
        {
            // Truncated to whole seconds. For example, targetTime 160 and curTime 100 give a
            // CountDown of 60.
            this.CountDown = (float)((int)(this.myMarch.targetTime - this.myMarch.curTime));
            this.CountDownText = ExlDataMgr.GetText(3927);
            WorldMarchMgr worldMarchMgr = World.Instance.GetWorldMarchMgr(this.myMarch.marchId);
            if (worldMarchMgr != null)
            {
                Vector3 marchGotoPosition = worldMarchMgr.MarchGotoPosition;
                // The camera goes to a point 100 pixels above the march position over 0.3 s.
                // Because this is issued on every frame, the camera keeps tracking as the position
                // changes.
                World.Instance.GotoPixelPosition(marchGotoPosition.x, marchGotoPosition.y + 100f, false, false, false, false, 0.3f);
            }
        }
    }

    /// <summary>
    /// Keeps the camera on the panel's parent, offset 100 pixels up, re-issued on every frame while
    /// the PVE countdown runs.
    /// </summary>
    private void UpdatePVEAnimation()
    {
        Vector3 localPosition = base.gameObject.transform.parent.localPosition;
        World.Instance.GotoPixelPosition(localPosition.x, localPosition.y + 100f, false, false, false, false, 0.3f);
    }

    /// <summary>
    /// Replays the opening animation. The circle, power, button-fade and name tweens restart with a
    /// duration of 0.075 s each. It must run after the layout methods: buttons they activated are
    /// reset and replayed here, while buttons left inactive are not replayed and stay hidden.
    /// </summary>
    private void InitTweennAnimation()
    {
        this.CircleTA.ResetToBeginning();
        this.CircleTS.ResetToBeginning();
        this.PowerTA.ResetToBeginning();
        this.PowerTP.ResetToBeginning();
        this.ButtonTA.ResetToBeginning();
        float duration = 0.075f;
        // The duration is set for every ButtonTP entry, active or not, so a button that a later
        // SetTweenPosition call activates also slides in at 0.075 s.
        for (int i = 0; i < this.ButtonTP.Length; i++)
        {
            if (this.ButtonTP[i].gameObject.activeSelf)
            {
                this.ButtonTP[i].ResetToBeginning();
            }
            this.ButtonTP[i].duration = duration;
        }
        this.CircleTA.duration = duration;
        this.CircleTA.PlayForward();
        this.CircleTS.duration = duration;
        this.CircleTS.PlayForward();
        this.PowerTA.duration = duration;
        this.PowerTA.PlayForward();
        this.PowerTP.duration = duration;
        this.PowerTP.PlayForward();
        this.ButtonTA.duration = duration;
        this.ButtonTA.PlayForward();
        this.ResNameTA.ResetToBeginning();
        this.ResNameTP.ResetToBeginning();
        this.ResNameTA.duration = duration;
        this.ResNameTA.PlayForward();
        this.ResNameTP.duration = duration;
        this.ResNameTP.PlayForward();
        for (int j = 0; j < this.ButtonTP.Length; j++)
        {
            if (this.ButtonTP[j].gameObject.activeSelf)
            {
                this.ButtonTP[j].PlayForward();
            }
        }
    }

    /// <summary>
    /// Main entry for a tapped world tile. It resets every mode flag so no earlier march or PVE
    /// countdown survives, hides all buttons, and writes the tile coordinates. It then dispatches
    /// on myData.res.type to one Show* method, which activates and places the right buttons. Only
    /// after that does it start the opening tweens and move the panel over the tile.
    /// </summary>
    public void InitResInfo(WorldLandData data, PBRss info)
    {
        this.OccupyType = 0;
        // Set back to true on every tile selection. OnSuppotArmy2 clears it, and
        // S2CShipHelpSuccess opens the army window from a reply only while it is false or
        // IsClickShipHelpBtn is set.
        Singleton<Game>.Instance.IsAllianceShipHelp = true;
        this.OutCircle.SetActive(true);
        this.MarchInfoOb.SetActive(false);
        this.ResInfoOb.SetActive(true);
        this.StartCountDown = false;
        this.isMarchAnimation = false;
        this.ISPVE = false;
        this.MarchSeclectIcon.SetActive(false);
        this.myMarch = null;
        this.Res = info;
        // level is taken from the resource only when one is given. OnScout2 passes it along when
        // scouting targets other than types 4 and 5.
        if (this.Res != null)
        {
            this.level = this.Res.level;
        }
        // data must not be null: its indices and res are read just below, before the null check at
        // the end of this method.
        this.myData = data;
        this.PowerAndKill.text = string.Empty;
        this.PowerAndkillBG.SetActive(false);
        for (int i = 0; i < this.ButtonTP.Length; i++)
        {
            this.ButtonTP[i].gameObject.SetActive(false);
        }
        // The label shows view-unit coordinates converted from the tile's internal indices, for
        // example "(120,87)".
        WorldUnit worldUnit = World.TransformUnitToViewUnit(this.myData.xIndex, this.myData.yIndex);
        this.LocationLabel.text = string.Concat(new object[]
        {
            "(",
            worldUnit.x,
            ",",
            worldUnit.y,
            ")"
        });
        // A tile without a resource is empty land. A tile whose land data has landType -1 gets no
        // Show* call, so it keeps every button hidden and shows only its location.
        if (this.myData.res == null)
        {
            if (this.myData.Data == null || this.myData.Data.landType != -1)
            {
                this.ShowEmptyLand(this.myData);
            }
        }
        else if (this.myData.res.type == 5)
        {
            this.ShowCity();
        }
        else if (this.myData.res.type == 6)
        {
            this.Showstationed(this.myData);
        }
        else if (this.myData.res.type >= 7 && this.myData.res.type <= 10)
        {
            this.ShowRes(this.myData);
        }
        else if (this.myData.res.type == 100)
        {
            this.ShowAllianceBuilding(this.myData);
        }
        else if (this.myData.res.type == 101)
        {
            this.ShowLittleWonder(this.myData);
        }
        else if (this.myData.res.type == 102)
        {
            this.ShowWorldBoss(this.myData);
        }
        else if (this.myData.res.type == 105)
        {
            this.ShowAllianceBoss(this.myData);
        }
        else if (this.myData.res.type == 200)
        {
            this.ShowLeagueMiracleBig();
        }
        else if (this.myData.res.type == 201)
        {
            this.ShowLeagueBirthPoint();
        }
        else if (this.myData.res.type == 202)
        {
            this.ShowLeagueMiracleSmall();
        }
        else if (this.myData.res.type == 203)
        {
            this.ShowLeagueFortress();
        }
        else if (this.myData.res.type == 204)
        {
            this.ShowLeagueAttDefendTower();
        }
        else if (this.myData.res.type == 205)
        {
            this.ShowLeagueServingStation();
        }
        else if (this.myData.res.type == 206)
        {
            this.ShowLeagueTransferPoint();
        }
        else if (this.myData.res.type == 300)
        {
            this.ShowLeagueResourcePoint();
        }
        // The opening tweens start only after the dispatch, so they replay exactly the buttons the
        // chosen Show* method activated.
        this.InitTweennAnimation();
        PriateFinger.ClosePirateFinger();
        // The panel follows the tile only when the tile has a spawned world object. Otherwise it
        // stays wherever it was last placed.
        if (data != null && data.worldLandObj != null)
        {
            this.setPos(data.worldLandObj.gameObject.transform.position);
        }
    }

    /// <summary>
    /// League resource point (type 300). OccupyType becomes 1 for the player's own point, 2 for the
    /// player's alliance and 3 otherwise, and UpdateLeftCount uses it to decide where to find the
    /// gathering march. Every branch keeps ButtonTP[37] and colors the name the same way ShowRes
    /// does for that owner. Resmarch is cleared so that a march cached for an earlier tile is not
    /// reused.
    /// </summary>
    private void ShowLeagueResourcePoint()
    {
        PriateFinger.ClosePirateFinger();
        this.Resmarch = null;
        this.LocationBg.height = 82;
        this.OccupyType = 0;
        if (this.Res.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            this.OccupyType = 1;
            this.SetTweenPosition(this.ButtonTP[5], this.Position3_1);
            this.SetTweenPosition(this.ButtonTP[17], this.Position3_2);
            this.SetTweenPosition(this.ButtonTP[37], this.Position3_3);
            this.ResName.color = new Color(0.93333334f, 0.42352942f, 0.039215688f);
            this.SetAllarrows(3);
        }
        else if (this.Res.allianceId == Game.AlliancesMgr.AllianceInfo.id)
        {
            this.OccupyType = 2;
            this.SetTweenPosition(this.ButtonTP[10], this.Position2_1);
            this.SetTweenPosition(this.ButtonTP[37], this.Position2_2);
            this.ResName.color = new Color(0.3764706f, 0.6509804f, 0.17254902f);
            this.SetAllarrows(2);
        }
        else
        {
            this.OccupyType = 3;
            this.SetTweenPosition(this.ButtonTP[21], this.Position2_1);
            this.SetTweenPosition(this.ButtonTP[37], this.Position2_2);
            this.ResName.color = new Color(0.85882354f, 0.83137256f, 0.80784315f);
            this.SetAllarrows(2);
        }
        // The count starts without setting CountDown. As described in Update, the only work this
        // triggers per frame is UpdateLeftCount.
        this.StartCountDown = true;
        string ownerName = string.Empty;
        if (string.IsNullOrEmpty(this.Res.allianceTag))
        {
            ownerName = this.Res.roleName;
        }
        else
        {
            ownerName = "(" + this.Res.allianceTag + ")" + this.Res.roleName;
        }
        this.ResName.gameObject.SetActive(true);
        this.ResName.text = ownerName;
    }

    private void ShowLeagueTransferPoint()
    {
        this.ShowLeagueMiracleThreeBtn(true);
    }

    private void ShowLeagueServingStation()
    {
        this.ShowLeagueMiracleThreeBtn(true);
    }

    private void ShowLeagueAttDefendTower()
    {
        this.ShowLeagueMiracleThreeBtn(true);
    }

    private void ShowLeagueMiracleSmall()
    {
        this.ShowLeagueMiracleThreeBtn(true);
    }

    private void ShowLeagueFortress()
    {
        this.ShowLeagueMiracleThreeBtn(true);
    }

    private void ShowLeagueBirthPoint()
    {
        this.ShowLeagueMiracleThreeBtn(true);
    }

    private void ShowLeagueMiracleBig()
    {
        this.ShowLeagueMiracleThreeBtn(true);
    }

    /// <summary>
    /// Shared layout for the league building types 200 to 206, whose methods all pass true.
    /// ButtonTP[37] goes to the left slot, [36] goes to the top when hasWarSituation is set, and
    /// the right slot gets [39] for the player's own alliance or [38] otherwise. No arrow pieces
    /// are placed for this layout.
    /// </summary>
    private void ShowLeagueMiracleThreeBtn(bool hasWarSituation)
    {
        if (hasWarSituation)
        {
            this.SetTweenPosition(this.ButtonTP[36], this.Position3_2);
        }
        this.SetTweenPosition(this.ButtonTP[37], this.Position3_3);
        // Membership needs both AllianceState and a loaded AllianceInfo; without either, the tile
        // counts as belonging to another alliance.
        bool isOwnAlliance = false;
        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null)
        {
            isOwnAlliance = (this.Res.allianceId == Game.AlliancesMgr.AllianceInfo.id);
        }
        else
        {
            isOwnAlliance = false;
        }
        if (isOwnAlliance)
        {
            if (!this.ResName.gameObject.activeSelf)
            {
                this.ResName.gameObject.SetActive(true);
            }
            this.ResName.text = "(" + this.Res.allianceTag + ")" + this.Res.roleName;
        }
        else if (this.ResName.gameObject.activeSelf)
        {
            this.ResName.gameObject.SetActive(false);
        }
        // Only members see the owner's "(tag)name"; for everyone else the name label is hidden.
        if (!isOwnAlliance)
        {
            this.SetTweenPosition(this.ButtonTP[38], this.Position3_1);
            return;
        }
        this.SetTweenPosition(this.ButtonTP[39], this.Position3_1);
    }

    /// <summary>
    /// Entry for a tapped march. It hides every button, restarts the march and name tweens, and
    /// fills the march view through InitMarch. Then it replays the button tweens for whatever
    /// AddIconPrefab activated, which is why InitMarch has to run before InitTweennAnimation.
    /// </summary>
    public void StartInitMarch(PBMarchInfo marchinfo)
    {
        for (int i = 0; i < this.ButtonTP.Length; i++)
        {
            this.ButtonTP[i].gameObject.SetActive(false);
        }
        this.OutCircle.SetActive(true);
        this.MarchTA.ResetToBeginning();
        this.MarchTP.ResetToBeginning();
        this.MarchTP.PlayForward();
        this.MarchTA.PlayForward();
        this.ResNameTA.ResetToBeginning();
        this.ResNameTP.ResetToBeginning();
        this.ResNameTA.PlayForward();
        this.ResNameTP.PlayForward();
        this.InitMarch(marchinfo);
        this.InitTweennAnimation();
    }

    /// <summary>
    /// Entry for a pirate attack. It follows the same order as StartInitMarch, but InitPVEAttack
    /// activates no buttons, so InitTweennAnimation only replays the circle, power and name tweens.
    /// </summary>
    public void StartInitPVEAttack(S2CPirate PVEInfo)
    {
        for (int i = 0; i < this.ButtonTP.Length; i++)
        {
            this.ButtonTP[i].gameObject.SetActive(false);
        }
        this.OutCircle.SetActive(true);
        this.MarchTA.ResetToBeginning();
        this.MarchTP.ResetToBeginning();
        this.MarchTP.PlayForward();
        this.MarchTA.PlayForward();
        this.ResNameTA.ResetToBeginning();
        this.ResNameTP.ResetToBeginning();
        this.ResNameTA.PlayForward();
        this.ResNameTP.PlayForward();
        this.InitPVEAttack(PVEInfo);
        this.InitTweennAnimation();
    }

    /// <summary>
    /// Switches the panel to march mode: isMarchAnimation and StartCountDown on, PVE off,
    /// OccupyType 0, and the march stored for MarchChangeEvt to compare by marchId. MarchChangeEvt
    /// also calls it with fresh copies, so it rebuilds the whole view each time instead of patching
    /// it. The flags are set before the MarchInfoOb check, so Update counts down even if that early
    /// return is taken.
    /// </summary>
    private void InitMarch(PBMarchInfo marchinfo)
    {
        this.isMarchAnimation = true;
        this.OccupyType = 0;
        this.StartCountDown = true;
        this.ISPVE = false;
        this.myMarch = marchinfo;
        if (this.MarchInfoOb == null)
        {
            return;
        }
        this.MarchInfoOb.SetActive(true);
        this.ResInfoOb.SetActive(false);
        this.MarchSeclectIcon.SetActive(false);
        for (int i = 0; i < this.ButtonTP.Length; i++)
        {
            this.ButtonTP[i].gameObject.SetActive(false);
        }
        this.ResNumAll.SetActive(false);
        this.ResName.gameObject.SetActive(true);
        // The name is "(tag)heroName" when the march's origin alliance has a tag, otherwise just
        // heroName.
        if (!string.IsNullOrEmpty(marchinfo.originAllianceTag))
        {
            this.ResName.text = "(" + marchinfo.originAllianceTag + ")" + marchinfo.heroName;
        }
        else
        {
            this.ResName.text = marchinfo.heroName;
        }
        // The player's own marches get the selection circle, the icon row and action buttons.
        // Other players' marches keep every button hidden and only get a name colored by whether
        // the owner is in the player's alliance.
        if (this.myMarch.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            this.OutCircle.SetActive(true);
            this.ResName.color = new Color(0.93333334f, 0.42352942f, 0.039215688f);
            this.AddIconPrefab();
            // For an own march, exactly one effect is lit: AttackInfoBtnEffect in states 1 and 9,
            // AttackBtnEffect in any other state.
            if (this.myMarch.state == 1 || this.myMarch.state == 9)
            {
                this.AttackInfoBtnEffect.SetActive(true);
                this.AttackBtnEffect.SetActive(false);
                return;
            }
            this.AttackInfoBtnEffect.SetActive(false);
            this.AttackBtnEffect.SetActive(true);
            return;
        }
        else
        {
            // The name colors match those ShowRes uses: the first for alliance members and the
            // second for everyone else.
            this.OutCircle.SetActive(false);
            if (Game.AlliancesMgr.isInMyAlliance(marchinfo.roleId))
            {
                this.ResName.color = new Color(0.3764706f, 0.6509804f, 0.17254902f);
                return;
            }
            this.ResName.color = new Color(0.85882354f, 0.83137256f, 0.80784315f);
            return;
        }
    }

    /// <summary>
    /// Switches to PVE mode. ISPVE makes Update take the PVE branch, and no buttons are activated.
    /// The name is white and the selection circle stays off.
    /// </summary>
    private void InitPVEAttack(S2CPirate PVEInfo)
    {
        this.isMarchAnimation = false;
        this.ISPVE = true;
        this.StartCountDown = true;
        this.MarchInfoOb.SetActive(true);
        this.ResInfoOb.SetActive(false);
        this.MarchSeclectIcon.SetActive(false);
        for (int i = 0; i < this.ButtonTP.Length; i++)
        {
            this.ButtonTP[i].gameObject.SetActive(false);
        }
        this.ResNumAll.SetActive(false);
        this.ResName.gameObject.SetActive(true);
        // The pirate name key is num * 21 + level. For example, num 2 and level 5 give 47.
        this.ResName.text = ExlField_PirateData.GetPirateNameByID((int)(PVEInfo.num * 21U + PVEInfo.level));
        this.ResName.color = Color.white;
        this.OutCircle.SetActive(false);
        // CountDown comes from the PirateMgr entry with the same startTime. If several match, the
        // last one wins. If none match, CountDown keeps whatever value it had before.
        foreach (PirateAnimationData pirateAnimationData in Game.PirateMgr.PVEInforList)
        {
            if (pirateAnimationData.PVEInfo.startTime == PVEInfo.startTime)
            {
                this.CountDown = (float)pirateAnimationData.GetCountDown();
            }
        }
    }

    /// <summary>
    /// Builds the own-march controls. It restarts the selection-icon tweens and lays out action
    /// buttons by marchType, state and equipment skill. It then rebuilds the icon row from the
    /// MarchIcon table, adding an icon for each row whose IfAlliance rule fits this march, and each
    /// icon is initialised with myMarch.
    /// </summary>
    private void AddIconPrefab()
    {
        this.MarchSelectIconTA.ResetToBeginning();
        this.MarchSelectIconTS.ResetToBeginning();
        this.MarchSelectIconTA.PlayForward();
        this.MarchSelectIconTS.PlayForward();
        this.MarchSeclectIcon.SetActive(true);
        // March types 11 and 9 get [12] alone in state 6 and [9] with [12] otherwise. Every other
        // type gets [12] and [17] in state 6 and [9], [12] and [17] otherwise. [35] is added when
        // the formation's CV has an equipment skill, which moves the layout to the next larger
        // slot set, up to four buttons.
        if (this.myMarch.marchType != 11)
        {
            if (this.myMarch.marchType != 9)
            {
                if (this.myMarch.state == 6)
                {
                    int formationCVId = (this.myMarch == null) ? 0 : Game.DockMgr.GetFormationCVId(this.myMarch.formationId);
                    if (Game.CVMgr.haveEquipmentSkill(formationCVId))
                    {
                        this.SetTweenPosition(this.ButtonTP[12], this.Position3_1);
                        this.SetTweenPosition(this.ButtonTP[35], this.Position3_2);
                        this.SetTweenPosition(this.ButtonTP[17], this.Position3_3);
                        this.SetAllarrows(3);
                    }
                    else
                    {
                        this.SetTweenPosition(this.ButtonTP[12], this.Position2_1);
                        this.SetTweenPosition(this.ButtonTP[17], this.Position2_2);
                        this.SetAllarrows(2);
                    }
                }
                else
                {
                    int formationCVId2 = (this.myMarch == null) ? 0 : Game.DockMgr.GetFormationCVId(this.myMarch.formationId);
                    if (Game.CVMgr.haveEquipmentSkill(formationCVId2))
                    {
                        this.SetTweenPosition(this.ButtonTP[9], this.Position4_1);
                        this.SetTweenPosition(this.ButtonTP[12], this.Position4_2);
                        this.SetTweenPosition(this.ButtonTP[35], this.Position4_3);
                        this.SetTweenPosition(this.ButtonTP[17], this.Position4_4);
                        this.SetAllarrows(4);
                    }
                    else
                    {
                        this.SetTweenPosition(this.ButtonTP[9], this.Position3_1);
                        this.SetTweenPosition(this.ButtonTP[12], this.Position3_2);
                        this.SetTweenPosition(this.ButtonTP[17], this.Position3_3);
                        this.SetAllarrows(3);
                    }
                }
            }
            else if (this.myMarch.state == 6)
            {
                this.SetTweenPosition(this.ButtonTP[12], this.Position1_1);
                this.SetAllarrows(1);
            }
            else
            {
                this.SetTweenPosition(this.ButtonTP[9], this.Position2_1);
                this.SetTweenPosition(this.ButtonTP[12], this.Position2_2);
                this.SetAllarrows(2);
            }
        }
        else if (this.myMarch.state == 6)
        {
            this.SetTweenPosition(this.ButtonTP[12], this.Position1_1);
            this.SetAllarrows(1);
        }
        else
        {
            this.SetTweenPosition(this.ButtonTP[9], this.Position2_1);
            this.SetTweenPosition(this.ButtonTP[12], this.Position2_2);
            this.SetAllarrows(2);
        }
        // Icons from a previous build are cleared first, so repeated InitMarch calls from
        // MarchChangeEvt don't stack icons on top of each other.
        if (this.MarchSeclectIconParent.transform.childCount != 0)
        {
            NGUITools.ClearChildren(this.MarchSeclectIconParent.transform, false);
        }
        // The prefab is loaded once here and reused as the template for every icon added below.
        GameObject gameObject = GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldMyMarchSelectItem", false, true, true, null) as GameObject;
        bool hasAllianceTag = !string.IsNullOrEmpty(this.myMarch.originAllianceTag);
        int iconIndex = 0;
        // Rows with IfAlliance 0 are always added. Rows with IfAlliance 1 are added only when the
        // march carries an alliance tag. iconIndex counts only the rows added, so icon positions stay
        // contiguous.
        for (int i = 0; i < ExlDataMgr.MarchIcon.GetRowCount(); i++)
        {
            ExlRow rowByIndex = ExlDataMgr.MarchIcon.GetRowByIndex(i);
            if (rowByIndex != null)
            {
                if ((int)rowByIndex.GetRowField(ExlField_MarchIcon.IfAlliance) == 0)
                {
                    iconIndex++;
                    this.AddChildIcon(iconIndex, rowByIndex, gameObject, hasAllianceTag);
                }
                else if ((int)rowByIndex.GetRowField(ExlField_MarchIcon.IfAlliance) == 1 && hasAllianceTag)
                {
                    iconIndex++;
                    this.AddChildIcon(iconIndex, rowByIndex, gameObject, hasAllianceTag);
                }
            }
        }
    }

    /// <summary>
    /// Places icon number index, counted from 1, in a two-row grid with 80 units between icons.
    /// With an alliance tag the top row (y 40) holds 4 icons at x -120, -40, 40 and 120, from 80 *
    /// index - 200. Without a tag it holds 3 icons at x -80, 0 and 80. Later icons restart their
    /// count on the bottom row (y -40) at x -80, 0, 80 and so on. For example, the 5th icon with a
    /// tag becomes index 1 there and sits at (-80, -40).
    /// </summary>
    private void AddChildIcon(int index, ExlRow line, GameObject ChildObj, bool isalliance)
    {
        GameObject gameObject = null;
        gameObject = NGUITools.AddChild(this.MarchSeclectIconParent, ChildObj);
        WorldMyMarchSelectItem selectItem = gameObject.GetComponent<WorldMyMarchSelectItem>();
        if (isalliance && index <= 4)
        {
            gameObject.transform.localPosition = new Vector3((float)(80 * index - 200), 40f, 0f);
        }
        else if (!isalliance && index <= 3)
        {
            gameObject.transform.localPosition = new Vector3((float)(80 * index - 160), 40f, 0f);
        }
        else
        {
            if (isalliance)
            {
                index -= 4;
            }
            else
            {
                index -= 3;
            }
            gameObject.transform.localPosition = new Vector3((float)(80 * index - 160), -40f, 0f);
        }
        selectItem.Init(line, this.myMarch);
    }

    /// <summary>
    /// Public close for one point: the panel closes only if it currently shows a resource at
    /// exactly that point.
    /// </summary>
    public void CloseWorldResAndFalse(PBPoint point)
    {
        if (this.Res != null && this.Res.point.x == point.x && this.Res.point.y == point.y)
        {
            this.CloseWorldResAndFalse();
        }
    }

    /// <summary>
    /// Full close. It stops the countdown, sets SetFalseing so MarchChangeEvt stops rebuilding, and
    /// plays CloseTS for 0.18 s. SetFalse is the finish callback, called by name on this
    /// GameObject, so the panel deactivates when the tween ends.
    /// </summary>
    public void CloseWorldResAndFalse()
    {
        this.StartCountDown = false;
        this.SetFalseing = true;
        float duration = 0.18f;
        this.CloseTS.duration = duration;
        // CloseWorldRes, called next, assigns the same callback name and plays the tween again, so
        // the result is unchanged.
        this.CloseTS.callWhenFinished = "SetFalse";
        this.CloseTS.eventReceiver = base.gameObject;
        this.CloseTS.PlayForward();
        this.CloseWorldRes();
    }

    /// <summary>
    /// Plays the closing tween with SetFalse as the default finish callback. It sets neither the
    /// duration nor the eventReceiver, so both keep their earlier values. Button handlers that need
    /// an action after closing set their own callWhenFinished right after this call; a value set
    /// before it would be overwritten here.
    /// </summary>
    private void CloseWorldRes()
    {
        this.CloseTS.callWhenFinished = "SetFalse";
        this.CloseTS.PlayForward();
    }

    /// <summary>
    /// Called by name as the tween finish callback, and called directly at the start of the "...2"
    /// action methods, so the panel is hidden before the action opens another window.
    /// </summary>
    public void SetFalse()
    {
        base.gameObject.SetActive(false);
    }

    /// <summary>
    /// Layout for empty land. Landdata keeps the tile for OnOccupy2 and RemoveAllianceBuilding, and
    /// OcuubtnLabel gets its empty-land text.
    /// </summary>
    private void ShowEmptyLand(WorldLandData data)
    {
        this.Landdata = data;
        this.ResName.gameObject.SetActive(false);
        this.ResNumAll.SetActive(false);
        this.OcuubtnLabel.text = ExlDataMgr.GetText(3928);
        // On a cross-server map only ButtonTP[15] is shown, whatever the player's alliance role.
        if (Game.CrossServerMgr.IsCrossServer)
        {
            this.SetTweenPosition(this.ButtonTP[15], this.Position1_1);
            this.SetAllarrows(1);
            return;
        }
        // The alliance leader, identified by AllianceInfo.role_id matching the player, also gets
        // [22] on any tile whose land data is missing or has a landType other than 2.
        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id && ((data.Data != null && data.Data.landType != 2) || data.Data == null))
        {
            // [7] appears only at CVBase level 8 or higher. At level 7, a leader sees [22] and
            // [15], and anyone else sees [15] alone.
            if (Game.CityMgr.BuildLevel(BuildingType.CVBase) < 8)
            {
                this.SetTweenPosition(this.ButtonTP[22], this.Position2_1);
                this.SetTweenPosition(this.ButtonTP[15], this.Position2_2);
                this.SetAllarrows(2);
            }
            else
            {
                this.SetTweenPosition(this.ButtonTP[7], this.Position3_1);
                this.SetTweenPosition(this.ButtonTP[22], this.Position3_2);
                this.SetTweenPosition(this.ButtonTP[15], this.Position3_3);
                this.SetAllarrows(3);
            }
            // AllianceBuildingLabel shows one text when the alliance has no tower point yet and
            // another when it has one.
            if (Game.AlliancesMgr.AllianceInfo.towerPoint == null)
            {
                this.AllianceBuildingLabel.text = ExlDataMgr.GetText(3960);
                return;
            }
            this.AllianceBuildingLabel.text = ExlDataMgr.GetText(3961);
            return;
        }
        else
        {
            if (Game.CityMgr.BuildLevel(BuildingType.CVBase) < 8)
            {
                this.SetTweenPosition(this.ButtonTP[15], this.Position1_1);
                this.SetAllarrows(1);
                return;
            }
            this.SetTweenPosition(this.ButtonTP[7], this.Position2_1);
            this.SetTweenPosition(this.ButtonTP[15], this.Position2_2);
            this.SetAllarrows(2);
            return;
        }
    }

    /// <summary>
    /// Layout for a city tile (type 5). The player's own city gets only [4]. For another player's
    /// city, the kick-out buttons depend on ExlField_GameConfig.CanKickOut, given hours offline and
    /// power, and on the city lying inside the player's alliance tower range (IfInCVp).
    /// </summary>
    private void ShowCity()
    {
        this.ResName.gameObject.SetActive(false);
        this.ResNumAll.SetActive(false);
        // GetType always classifies type 5, so this is 1 for the player, 2 for an alliance member
        // and 3 for anyone else, never 0.
        int type = this.GetType(this.Res);
        if (type == 1)
        {
            this.SetTweenPosition(this.ButtonTP[4], this.Position1_1);
            this.SetAllarrows(1);
            return;
        }
        // Power and last-logout time come from alliance member data, falling back to the tile's
        // own power and wonderNextOpenTime when the lookup returns 0.
        long rolePower = Game.AlliancesMgr.GetPowerByRoleId(this.Res.roleId);
        if (rolePower == 0L)
        {
            rolePower = this.Res.power;
        }
        long logoutTime = Game.AlliancesMgr.GetlogoutTimeByRoleId(this.Res.roleId);
        if (logoutTime == 0L)
        {
            logoutTime = this.Res.wonderNextOpenTime;
        }
        bool inTowerRange = this.IfInCVp(this.Res.point);
        // When data is still missing for a city inside tower range, the server is asked instead
        // and the method returns with no buttons shown. The reply arrives as
        // JudgeKickOutFromTowerEve, and JudgeAllianceBtns lays out the buttons then. That handler
        // is subscribed only while the panel is enabled, so a reply arriving after a close is
        // ignored.
        if ((logoutTime == 0L || rolePower == 0L) && inTowerRange)
        {
            GameSendMsg.JudgeKickOutFromAllianceTower(this.Res.roleId);
            return;
        }
        // Whole hours since logout. For example, a server time of 1,000,000,000 ms is 1,000,000 s;
        // with a logout at 992,800 s the gap is 7,200 s, which is 2 hours. The gap is cast to int
        // before it is divided.
        int hoursOffline = (int)(Game.GetServerTimeMilliseconds() / 1000L - logoutTime) / 3600;
        if (ExlField_GameConfig.CanKickOut(hoursOffline, rolePower) && inTowerRange)
        {
            // For a city of the player's own alliance (type 2), the kick right needs
            // GetAllianceLimitRank(19, SelfRank) to equal 1 and a SelfRank strictly greater than
            // the target's rank. For another alliance (type 3), only the rank-table check is
            // needed.
            if (type == 2)
            {
                if (Game.AlliancesMgr.AllianceState && ExlField_AllianceLimit.GetAllianceLimitRank(19, Game.AlliancesMgr.SelfRank) == 1 && Game.AlliancesMgr.SelfRank > Game.AlliancesMgr.GetRankByRoleID(this.Res.roleId))
                {
                    this.JudgeOurAllianceRight(true);
                    return;
                }
                this.JudgeOurAllianceRight(false);
                return;
            }
            else if (type == 3)
            {
                if (Game.AlliancesMgr.AllianceState && ExlField_AllianceLimit.GetAllianceLimitRank(19, Game.AlliancesMgr.SelfRank) == 1)
                {
                    this.JudgeOtherAllianceRight(true);
                    return;
                }
                this.JudgeOtherAllianceRight(false);
                return;
            }
        }
        else
        {
            // When the city is out of range or can't be kicked, the same layouts are used without
            // the kick right. The player's own city never reaches here.
            if (type == 2)
            {
                this.JudgeOurAllianceRight(false);
                return;
            }
            if (type == 3)
            {
                this.JudgeOtherAllianceRight(false);
                return;
            }
        }
    }

    /// <summary>
    /// Handles the server's answer to the JudgeKickOutFromAllianceTower request that ShowCity
    /// sends. It closes the loading indicator and repeats ShowCity's hours-offline and tower-range
    /// test using the server's power and logout time. Whatever the owner's relation to the player,
    /// it only ever uses the JudgeOtherAllianceRight layouts.
    /// </summary>
    private void JudgeAllianceBtns(S2COtherForceTowerAttr info)
    {
        LittleLoading.Close();
        long power = info.power;
        long last_logout_time = info.last_logout_time;
        int hoursOffline = (int)(Game.GetServerTimeMilliseconds() / 1000L - last_logout_time) / 3600;
        if (ExlField_GameConfig.CanKickOut(hoursOffline, power) && this.IfInCVp(this.Res.point))
        {
            if (Game.AlliancesMgr.AllianceState && ExlField_AllianceLimit.GetAllianceLimitRank(19, Game.AlliancesMgr.SelfRank) == 1)
            {
                this.JudgeOtherAllianceRight(true);
                return;
            }
            this.JudgeOtherAllianceRight(false);
            return;
        }
        else
        {
            this.JudgeOtherAllianceRight(false);
        }
    }

    /// <summary>
    /// True when the city at point lies within the player's alliance tower range. It needs
    /// membership, loaded alliance info, and a tower point with positive x and y; if any of these
    /// is missing it returns false. The range in tiles comes from the alliance gift level.
    /// </summary>
    private bool IfInCVp(PBPoint point)
    {
        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo != null && Game.AlliancesMgr.AllianceInfo.towerPoint != null && Game.AlliancesMgr.AllianceInfo.towerPoint.x > 0 && Game.AlliancesMgr.AllianceInfo.towerPoint.y > 0)
        {
            return this.isInTower(new WorldUnit
            {
                x = Game.AlliancesMgr.AllianceInfo.towerPoint.x,
                y = Game.AlliancesMgr.AllianceInfo.towerPoint.y
            }, new WorldUnit
            {
                x = point.x,
                y = point.y
            }, ExlField_AllianceGiftLv.GetAllianceTowerRange(Game.AlliancesMgr.AllianceInfo.gift_level));
        }
        return false;
    }

    /// <summary>
    /// Expands a city anchor into its four tiles, the anchor plus the three from cityUsePoints, and
    /// tests them all. A null tower gives false.
    /// </summary>
    private bool isInTower(WorldUnit towerunit, WorldUnit playerunits, int towerRange)
    {
        if (towerunit == null)
        {
            return false;
        }
        List<WorldUnit> list = this.cityUsePoints(playerunits);
        list.Add(playerunits);
        return this.isInTower(towerunit, list, towerRange);
    }

    /// <summary>
    /// Returns the three other tiles a city covers, relative to its anchor in land coordinates: two
    /// on row y-1 and one on row y-2. Rows are staggered, so which neighbour shifts depends on
    /// parity. For (10,6) the tiles are (9,5), (10,5) and (10,4); for (10,7) they are (10,6),
    /// (11,6) and (10,5). The three WorldUnit objects are fields reused on every call, so a later
    /// call changes a list returned earlier; isInTower uses the list before that can happen.
    /// </summary>
    private List<WorldUnit> cityUsePoints(WorldUnit unit)
    {
        List<WorldUnit> list = new List<WorldUnit>();
        this.Leftland.x = unit.x;
        this.Leftland.y = unit.y;
        this.Rightland.x = unit.x;
        this.Rightland.y = unit.y;
        this.Upland.x = unit.x;
        this.Upland.y = unit.y;
        this.Leftland.y = this.Leftland.y - 1;
        this.Rightland.y = this.Rightland.y - 1;
        this.Upland.y = this.Upland.y - 2;
        // On an even row the left tile moves one column left; on an odd row the right tile moves
        // one column right.
        if (unit.y % 2 == 0)
        {
            this.Leftland.x = this.Leftland.x - 1;
        }
        else
        {
            this.Rightland.x = this.Rightland.x + 1;
        }
        list.Add(this.Leftland);
        list.Add(this.Rightland);
        list.Add(this.Upland);
        return list;
    }

    /// <summary>
    /// Converts the tower and each tile from land to unit coordinates and checks each tile against
    /// a diamond around the tower: both dx+dy and dx-dy must lie within range. One tile inside is
    /// enough to return true. An empty list gives false.
    /// </summary>
    private bool isInTower(WorldUnit towerpoint, List<WorldUnit> playepoints, int towerRange)
    {
        WorldUnit worldUnit = World.TransformLandToUnit(towerpoint.x, towerpoint.y);
        for (int i = 0; i < playepoints.Count; i++)
        {
            WorldUnit playerUnit = World.TransformLandToUnit(playepoints[i].x, playepoints[i].y);
            int dx = worldUnit.x - playerUnit.x;
            int dy = worldUnit.y - playerUnit.y;
            // The bounds are half-open and flip with the parity of the tower's land y. On an even
            // row -range < s <= range; on an odd row -range <= s < range. With range 3 on an even
            // row, dx 2 and dy 1 give sums 3 and 1 and are inside; dx 2 and dy 2 give a sum of 4
            // and are outside.
            if (towerpoint.y % 2 == 0)
            {
                if (dx + dy > -towerRange && dx + dy <= towerRange && dx - dy > -towerRange && dx - dy <= towerRange)
                {
                    return true;
                }
            }
            else if (dx + dy >= -towerRange && dx + dy < towerRange && dx - dy >= -towerRange && dx - dy < towerRange)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Buttons for a city in the player's alliance. [13], [14] and [10] are always shown. [30] is
    /// added only with haveright, and [34] is added when GiftgivingState is on. The count selects
    /// the 3-, 4- or 5-slot layout, so with both flags all five buttons appear.
    /// </summary>
    private void JudgeOurAllianceRight(bool haveright)
    {
        if (haveright)
        {
            if (Game.PayMsg.GiftgivingState)
            {
                this.SetTweenPosition(this.ButtonTP[13], this.Position5_1);
                this.SetTweenPosition(this.ButtonTP[30], this.Position5_2);
                this.SetTweenPosition(this.ButtonTP[34], this.Position5_3);
                this.SetTweenPosition(this.ButtonTP[14], this.Position5_4);
                this.SetTweenPosition(this.ButtonTP[10], this.Position5_5);
                this.SetAllarrows(5);
                return;
            }
            this.SetTweenPosition(this.ButtonTP[13], this.Position4_1);
            this.SetTweenPosition(this.ButtonTP[30], this.Position4_2);
            this.SetTweenPosition(this.ButtonTP[14], this.Position4_3);
            this.SetTweenPosition(this.ButtonTP[10], this.Position4_4);
            this.SetAllarrows(4);
            return;
        }
        else
        {
            if (Game.PayMsg.GiftgivingState)
            {
                this.SetTweenPosition(this.ButtonTP[13], this.Position4_1);
                this.SetTweenPosition(this.ButtonTP[14], this.Position4_2);
                this.SetTweenPosition(this.ButtonTP[34], this.Position4_3);
                this.SetTweenPosition(this.ButtonTP[10], this.Position4_4);
                this.SetAllarrows(4);
                return;
            }
            this.SetTweenPosition(this.ButtonTP[13], this.Position3_1);
            this.SetTweenPosition(this.ButtonTP[14], this.Position3_2);
            this.SetTweenPosition(this.ButtonTP[10], this.Position3_3);
            this.SetAllarrows(3);
            return;
        }
    }

    /// <summary>
    /// Buttons for a city outside the player's alliance. [21], [11] and [10] are always shown. [8]
    /// is added when GetAlliAnceState is 1 (both sides in alliances), [34] when GiftgivingState is
    /// on, and [30] with haveright. With haveright and state 1, [8] takes the place of [34]
    /// whatever the gifting state, so no set ever has more than five buttons.
    /// </summary>
    private void JudgeOtherAllianceRight(bool haveright)
    {
        if (haveright)
        {
            int alliAnceState = this.GetAlliAnceState(this.Res);
            if (alliAnceState == 1)
            {
                this.SetTweenPosition(this.ButtonTP[21], this.Position5_1);
                this.SetTweenPosition(this.ButtonTP[11], this.Position5_2);
                this.SetTweenPosition(this.ButtonTP[30], this.Position5_3);
                this.SetTweenPosition(this.ButtonTP[8], this.Position5_4);
                this.SetTweenPosition(this.ButtonTP[10], this.Position5_5);
                this.SetAllarrows(5);
                return;
            }
            if (Game.PayMsg.GiftgivingState)
            {
                this.SetTweenPosition(this.ButtonTP[21], this.Position5_1);
                this.SetTweenPosition(this.ButtonTP[30], this.Position5_2);
                this.SetTweenPosition(this.ButtonTP[34], this.Position5_3);
                this.SetTweenPosition(this.ButtonTP[11], this.Position5_4);
                this.SetTweenPosition(this.ButtonTP[10], this.Position5_5);
                this.SetAllarrows(5);
                return;
            }
            this.SetTweenPosition(this.ButtonTP[21], this.Position4_1);
            this.SetTweenPosition(this.ButtonTP[30], this.Position4_2);
            this.SetTweenPosition(this.ButtonTP[11], this.Position4_3);
            this.SetTweenPosition(this.ButtonTP[10], this.Position4_4);
            this.SetAllarrows(4);
            return;
        }
        else
        {
            int alliAnceState2 = this.GetAlliAnceState(this.Res);
            if (alliAnceState2 == 1)
            {
                if (Game.PayMsg.GiftgivingState)
                {
                    this.SetTweenPosition(this.ButtonTP[21], this.Position5_1);
                    this.SetTweenPosition(this.ButtonTP[11], this.Position5_2);
                    this.SetTweenPosition(this.ButtonTP[34], this.Position5_3);
                    this.SetTweenPosition(this.ButtonTP[8], this.Position5_4);
                    this.SetTweenPosition(this.ButtonTP[10], this.Position5_5);
                    this.SetAllarrows(5);
                    return;
                }
                this.SetTweenPosition(this.ButtonTP[21], this.Position4_1);
                this.SetTweenPosition(this.ButtonTP[11], this.Position4_2);
                this.SetTweenPosition(this.ButtonTP[8], this.Position4_3);
                this.SetTweenPosition(this.ButtonTP[10], this.Position4_4);
                this.SetAllarrows(4);
                return;
            }
            else
            {
                if (Game.PayMsg.GiftgivingState)
                {
                    this.SetTweenPosition(this.ButtonTP[21], this.Position4_1);
                    this.SetTweenPosition(this.ButtonTP[11], this.Position4_2);
                    this.SetTweenPosition(this.ButtonTP[34], this.Position4_3);
                    this.SetTweenPosition(this.ButtonTP[10], this.Position4_4);
                    this.SetAllarrows(4);
                    return;
                }
                this.SetTweenPosition(this.ButtonTP[21], this.Position3_1);
                this.SetTweenPosition(this.ButtonTP[11], this.Position3_2);
                this.SetTweenPosition(this.ButtonTP[10], this.Position3_3);
                this.SetAllarrows(3);
                return;
            }
        }
    }

    /// <summary>
    /// Layout for a type 6 tile. The owner is shown as "(tag)name", or just the name when there is
    /// no tag. It is colored and given buttons by GetType: the player gets [5] and [17], an
    /// alliance member gets [10], and anyone else gets [21], [11] and [10]. GetType always
    /// classifies type 6, so a 0 never reaches this method.
    /// </summary>
    private void Showstationed(WorldLandData data)
    {
        this.ResNumAll.SetActive(false);
        string ownerName = string.Empty;
        if (string.IsNullOrEmpty(this.Res.allianceTag))
        {
            ownerName = this.Res.roleName;
        }
        else
        {
            ownerName = "(" + this.Res.allianceTag + ")" + this.Res.roleName;
        }
        this.ResName.gameObject.SetActive(true);
        this.ResName.text = ownerName;
        // The three colors match ShowRes: the first for the player, the second for alliance
        // members and the third for others.
        int type = this.GetType(this.Res);
        if (type == 1)
        {
            this.ResName.color = new Color(0.93333334f, 0.42352942f, 0.039215688f);
            this.SetTweenPosition(this.ButtonTP[5], this.Position2_1);
            this.SetTweenPosition(this.ButtonTP[17], this.Position2_2);
            this.SetAllarrows(2);
            return;
        }
        if (type == 2)
        {
            this.ResName.color = new Color(0.3764706f, 0.6509804f, 0.17254902f);
            this.SetTweenPosition(this.ButtonTP[10], this.Position1_1);
            this.SetAllarrows(1);
            return;
        }
        if (type == 3)
        {
            this.ResName.color = new Color(0.85882354f, 0.83137256f, 0.80784315f);
            this.SetTweenPosition(this.ButtonTP[21], this.Position3_1);
            this.SetTweenPosition(this.ButtonTP[11], this.Position3_2);
            this.SetTweenPosition(this.ButtonTP[10], this.Position3_3);
            this.SetAllarrows(3);
        }
    }

    /// <summary>
    /// Layout for the wonder set by InitWonder; it does nothing before any wonder event has
    /// arrived. The holder's alliance and everyone else get different sets. A wonder in state 6
    /// drops [13] for the holder's alliance, and [11] and [19] for everyone else.
    /// </summary>
    private void ShowWonder()
    {
        if (this.Wonder == null)
        {
            return;
        }
        this.ResNumAll.SetActive(false);
        // The allianceId != 0 test keeps a wonder with no holder from matching a player whose
        // alliance id is 0.
        if (this.Res.allianceId != 0L && this.Res.allianceId == Game.AlliancesMgr.AllianceInfo.id)
        {
            if (this.Res.state != 6)
            {
                this.SetTweenPosition(this.ButtonTP[13], this.Position4_1);
                this.SetTweenPosition(this.ButtonTP[18], this.Position4_2);
                this.SetTweenPosition(this.ButtonTP[17], this.Position4_3);
                this.SetTweenPosition(this.ButtonTP[20], this.Position4_4);
                this.SetAllarrows(4);
                return;
            }
            this.SetTweenPosition(this.ButtonTP[18], this.Position3_1);
            this.SetTweenPosition(this.ButtonTP[17], this.Position3_2);
            this.SetTweenPosition(this.ButtonTP[20], this.Position3_3);
            this.SetAllarrows(3);
            return;
        }
        else
        {
            if (this.Res.state != 6)
            {
                this.SetTweenPosition(this.ButtonTP[11], this.Position4_1);
                this.SetTweenPosition(this.ButtonTP[18], this.Position4_2);
                this.SetTweenPosition(this.ButtonTP[19], this.Position4_3);
                this.SetTweenPosition(this.ButtonTP[20], this.Position4_4);
                this.SetAllarrows(4);
                return;
            }
            this.SetTweenPosition(this.ButtonTP[18], this.Position2_1);
            this.SetTweenPosition(this.ButtonTP[20], this.Position2_2);
            this.SetAllarrows(2);
            return;
        }
    }

    /// <summary>
    /// Layout for resource tiles (types 7 to 10). ResNum starts at the full leftCount, and for an
    /// occupied tile UpdateLeftCount later rewrites it as gathered/left. OccupyType is copied from
    /// GetType: 0 free, 1 own, 2 alliance, 3 other. Every layout places [16] last.
    /// </summary>
    private void ShowRes(WorldLandData data)
    {
        PriateFinger.ClosePirateFinger();
        this.Resmarch = null;
        this.ResNumAll.SetActive(true);
        ExlRow worldBuildingRowData = this.GetWorldBuildingRowData(this.Res.type);
        // Types 7, 8 and 9 get their own sprites; type 10, and any other value, uses the fallback
        // sprite.
        switch (this.Res.type)
        {
            case 7:
                this.ResSprite.spriteName = "ZY-electric";
                break;
            case 8:
                this.ResSprite.spriteName = "ZY-oil";
                break;
            case 9:
                this.ResSprite.spriteName = "ZY-uranium";
                break;
            default:
                this.ResSprite.spriteName = "TY-goldsmall";
                break;
        }
        this.ResNum.text = GameCoinUtil.ToQianFenHaoString((long)this.Res.leftCount);
        // Because GetType needs state 2 for resource types, an unoccupied resource tile gets 0 and
        // its countdown stays off.
        int type = this.GetType(this.Res);
        if (type == 0)
        {
            this.StartCountDown = false;
            this.OccupyType = 0;
            this.ResName.gameObject.SetActive(false);
            this.SetTweenPosition(this.ButtonTP[7], this.Position2_1);
            this.OcuubtnLabel.text = ExlDataMgr.GetText(3922);
            this.SetTweenPosition(this.ButtonTP[16], this.Position2_2);
            this.SetAllarrows(2);
        }
        else if (type == 1)
        {
            this.StartCountDown = true;
            this.OccupyType = 1;
            this.SetTweenPosition(this.ButtonTP[5], this.Position3_1);
            this.SetTweenPosition(this.ButtonTP[17], this.Position3_2);
            this.SetTweenPosition(this.ButtonTP[16], this.Position3_3);
            this.SetAllarrows(3);
            string ownerName = string.Empty;
            if (string.IsNullOrEmpty(this.Res.allianceTag))
            {
                ownerName = this.Res.roleName;
            }
            else
            {
                ownerName = "(" + this.Res.allianceTag + ")" + this.Res.roleName;
            }
            this.ResName.gameObject.SetActive(true);
            this.ResName.text = ownerName;
            this.ResName.color = new Color(0.93333334f, 0.42352942f, 0.039215688f);
        }
        else if (type == 2)
        {
            this.StartCountDown = true;
            this.OccupyType = 2;
            this.SetTweenPosition(this.ButtonTP[10], this.Position2_1);
            this.SetTweenPosition(this.ButtonTP[16], this.Position2_2);
            this.SetAllarrows(2);
            string ownerName = string.Empty;
            if (string.IsNullOrEmpty(this.Res.allianceTag))
            {
                ownerName = this.Res.roleName;
            }
            else
            {
                ownerName = "(" + this.Res.allianceTag + ")" + this.Res.roleName;
            }
            this.ResName.gameObject.SetActive(true);
            this.ResName.text = ownerName;
            this.ResName.color = new Color(0.3764706f, 0.6509804f, 0.17254902f);
        }
        else if (type == 3)
        {
            this.StartCountDown = true;
            this.OccupyType = 3;
            this.SetTweenPosition(this.ButtonTP[21], this.Position4_1);
            this.SetTweenPosition(this.ButtonTP[11], this.Position4_2);
            this.SetTweenPosition(this.ButtonTP[10], this.Position4_3);
            this.SetTweenPosition(this.ButtonTP[16], this.Position4_4);
            this.SetAllarrows(4);
            string ownerName = string.Empty;
            if (string.IsNullOrEmpty(this.Res.allianceTag))
            {
                ownerName = this.Res.roleName;
            }
            else
            {
                ownerName = "(" + this.Res.allianceTag + ")" + this.Res.roleName;
            }
            this.ResName.gameObject.SetActive(true);
            this.ResName.text = ownerName;
            this.ResName.color = new Color(0.85882354f, 0.83137256f, 0.80784315f);
        }
        Game.C2CGuide();
    }

    /// <summary>
    /// Alliance building (type 100). Only members of the owning alliance get buttons ([25], [23],
    /// [24] and [16]); everyone else sees the panel with no buttons.
    /// </summary>
    private void ShowAllianceBuilding(WorldLandData data)
    {
        this.ResName.gameObject.SetActive(false);
        this.ResNumAll.SetActive(false);
        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo.id == this.Res.allianceId)
        {
            this.SetTweenPosition(this.ButtonTP[25], this.Position4_1);
            this.SetTweenPosition(this.ButtonTP[23], this.Position4_2);
            this.SetTweenPosition(this.ButtonTP[24], this.Position4_3);
            this.SetTweenPosition(this.ButtonTP[16], this.Position4_4);
            this.SetAllarrows(4);
        }
    }

    /// <summary>
    /// Small wonder (type 101). The name label's text and color are set by ownership, but the label
    /// stays hidden. Buttons depend on the tile state: state 8 shows [26] alone at the top, state 3
    /// shows five buttons and sets MinMiracleStrct, and any other state shows four. MinMiracleStrct
    /// is later passed to the reward window by OnLittleWonderPointReward2.
    /// </summary>
    private void ShowLittleWonder(WorldLandData data)
    {
        this.ResName.gameObject.SetActive(false);
        this.ResNumAll.SetActive(false);
        if (this.Res.allianceId > 0L)
        {
            this.ResName.gameObject.SetActive(false);
            this.ResName.text = "(" + this.Res.allianceTag + ")" + this.Res.roleName;
            if (this.Res.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                this.ResName.color = new Color(0.93333334f, 0.42352942f, 0.039215688f);
            }
            else if (Game.AlliancesMgr.AllianceState && this.Res.allianceId == Game.AlliancesMgr.AllianceInfo.id)
            {
                this.ResName.color = new Color(0.3764706f, 0.6509804f, 0.17254902f);
            }
            else
            {
                this.ResName.color = new Color(0.85882354f, 0.83137256f, 0.80784315f);
            }
        }
        if (data == null || data.res == null)
        {
            return;
        }
        this.AttackInfoBtnEffect.SetActive(false);
        this.AttackBtnEffect.SetActive(false);
        // Each state branch sets MinMiracleStrct, so a value left from an earlier tile never
        // survives.
        if (data.res.state == 8)
        {
            this.MinMiracleStrct = false;
            this.SetTweenPosition(this.ButtonTP[26], this.Position3_2);
        }
        else if (data.res.state == 3)
        {
            this.MinMiracleStrct = true;
            this.SetTweenPosition(this.ButtonTP[26], this.Position5_1);
            this.SetTweenPosition(this.ButtonTP[27], this.Position5_2);
            this.SetTweenPosition(this.ButtonTP[28], this.Position5_3);
            this.SetTweenPosition(this.ButtonTP[29], this.Position5_4);
            this.SetTweenPosition(this.ButtonTP[33], this.Position5_5);
            this.SetAllarrows(4);
            // This overwrites myMarch, which InitResInfo had cleared, so handlers such as
            // OnEquipmentSkillBtn2 then act on the player's type 25 march. With no such march, or
            // one in state 6, AttackBtnEffect lights up; in states 1 and 9 AttackInfoBtnEffect
            // lights up instead.
            this.myMarch = Game.MyMarchListMgr.GetBattleMarchByMarchType(25);
            if (this.myMarch == null)
            {
                this.AttackBtnEffect.SetActive(true);
            }
            if (this.myMarch != null && (this.myMarch.state == 1 || this.myMarch.state == 9))
            {
                this.AttackInfoBtnEffect.SetActive(true);
            }
            else if (this.myMarch != null && this.myMarch.state == 6)
            {
                this.AttackBtnEffect.SetActive(true);
            }
        }
        else
        {
            this.MinMiracleStrct = false;
            this.SetTweenPosition(this.ButtonTP[26], this.Position4_1);
            this.SetTweenPosition(this.ButtonTP[28], this.Position4_2);
            this.SetTweenPosition(this.ButtonTP[29], this.Position4_3);
            this.SetTweenPosition(this.ButtonTP[33], this.Position4_4);
            this.SetAllarrows(3);
            this.AttackInfoBtnEffect.SetActive(false);
            this.AttackBtnEffect.SetActive(false);
        }
        // The icon and label texts switch between the own-alliance pair and the pair for other
        // alliances.
        if (Game.AlliancesMgr.AllianceState && Game.AlliancesMgr.AllianceInfo.id == data.res.allianceId)
        {
            this.LittleWonderIcon.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/QJ-yuanzhu", true, true, true, true, true, null, null);
            this.LittleWonderAttackLabel.text = ExlDataMgr.GetText(7003);
            return;
        }
        this.LittleWonderIcon.mainTexture = GameAssetCache.LoadTexture("Textures/NewCommonIcons/QJ-jingong", true, true, true, true, true, null, null);
        this.LittleWonderAttackLabel.text = ExlDataMgr.GetText(7004);
    }

    /// <summary>
    /// World boss (type 102). [32] is always shown, at the top when it is alone. [21] is added when
    /// the boss activity for this wonderId is in state 0. A missing activity gives the one-button
    /// layout.
    /// </summary>
    private void ShowWorldBoss(WorldLandData data)
    {
        this.ResName.gameObject.SetActive(false);
        this.ResNumAll.SetActive(false);
        PBWorldBoss worldBossActivity = Game.WorldBossMgr.GetWorldBossActivity(this.Res.wonderId);
        if (worldBossActivity != null && worldBossActivity.state == 0)
        {
            this.SetTweenPosition(this.ButtonTP[21], this.Position2_1);
            this.SetTweenPosition(this.ButtonTP[32], this.Position2_2);
            this.SetAllarrows(2);
            return;
        }
        this.SetTweenPosition(this.ButtonTP[32], this.Position1_1);
        this.SetAllarrows(1);
    }

    /// <summary>
    /// An alliance boss (type 105) never keeps the button panel open. If AlliancesBossMgr allows
    /// selecting it, the monster is handed to SelectWorldMonster; either way the panel then closes
    /// through CloseWorldRes.
    /// </summary>
    private void ShowAllianceBoss(WorldLandData data)
    {
        // When selection is refused, the panel closes without changing LocationBg or the labels.
        if (!Game.AlliancesBossMgr.CanSelectWorldMonster(data.res))
        {
            this.CloseWorldRes();
            return;
        }
        if (this.LocationBg != null)
        {
            this.LocationBg.height = 55;
        }
        if (this.ResName != null)
        {
            this.ResName.gameObject.SetActive(false);
        }
        this.ResNumAll.SetActive(false);
        Game.AlliancesBossMgr.SelectWorldMonster(this.Res);
        this.CloseWorldRes();
    }

    /// <summary>
    /// Linear scan of the WorldBuilding table that returns the first row whose WorldBuildingType
    /// equals type, or null when none matches.
    /// </summary>
    private ExlRow GetWorldBuildingRowData(int type)
    {
        for (int i = 0; i < ExlDataMgr.WorldBuilding.GetRowCount(); i++)
        {
            ExlRow rowByIndex = ExlDataMgr.WorldBuilding.GetRowByIndex(i);
            int buildingType = (int)rowByIndex.GetRowField(ExlField_WorldBuilding.WorldBuildingType);
            if (buildingType == type)
            {
                return rowByIndex;
            }
        }
        return null;
    }

    /// <summary>
    /// Places the arrow pieces that sit between the buttons; they live in ButtonTP[0] to [3] and
    /// [31]. Count 1 uses [2] only, 2 uses [0] and [1], 3 adds [2], 4 uses [0] to [3], and 5 adds
    /// [31], each with its own rotation. Counts outside 1 to 5 change nothing. Pieces that aren't
    /// used stay in the state InitResInfo or StartInit* left them, which is hidden.
    /// </summary>
    private void SetAllarrows(int count)
    {
        switch (count)
        {
            case 1:
                this.ButtonTP[2].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
                this.SetTweenPosition(this.ButtonTP[2], this.PositionArrows3);
                return;
            case 2:
                this.ButtonTP[0].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                this.ButtonTP[1].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                this.SetTweenPosition(this.ButtonTP[0], this.PositionArrows1);
                this.SetTweenPosition(this.ButtonTP[1], this.PositionArrows2);
                return;
            case 3:
                this.ButtonTP[0].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                this.ButtonTP[1].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                this.ButtonTP[2].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
                this.SetTweenPosition(this.ButtonTP[0], this.PositionArrows1);
                this.SetTweenPosition(this.ButtonTP[1], this.PositionArrows2);
                this.SetTweenPosition(this.ButtonTP[2], this.PositionArrows3);
                return;
            case 4:
                this.ButtonTP[0].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 8f);
                this.ButtonTP[1].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, -8f);
                this.ButtonTP[2].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 45f);
                this.ButtonTP[3].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 315f);
                this.SetTweenPosition(this.ButtonTP[0], this.PositionArrows4_1);
                this.SetTweenPosition(this.ButtonTP[1], this.PositionArrows4_2);
                this.SetTweenPosition(this.ButtonTP[2], this.PositionArrows4_3);
                this.SetTweenPosition(this.ButtonTP[3], this.PositionArrows4_4);
                return;
            case 5:
                this.ButtonTP[0].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, -40f);
                this.ButtonTP[1].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 40f);
                this.ButtonTP[2].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
                this.ButtonTP[3].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                this.ButtonTP[31].gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 180f);
                this.SetTweenPosition(this.ButtonTP[0], this.PositionArrows5_1);
                this.SetTweenPosition(this.ButtonTP[1], this.PositionArrows5_2);
                this.SetTweenPosition(this.ButtonTP[2], this.PositionArrows5_3);
                this.SetTweenPosition(this.ButtonTP[3], this.PositionArrows5_4);
                this.SetTweenPosition(this.ButtonTP[31], this.PositionArrows5_5);
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Shows one button and slides it from its tween's start value to temp. The target is set
    /// before ResetToBeginning, so the replay that follows heads to the new slot instead of the
    /// previous one.
    /// </summary>
    private void SetTweenPosition(TweenPosition tp, Vector3 temp)
    {
        tp.to = temp;
        tp.gameObject.SetActive(true);
        tp.ResetToBeginning();
        tp.PlayForward();
    }

    /// <summary>
    /// Fills the power/kill line and shows its background. InitResInfo empties and hides both for
    /// each new tile.
    /// </summary>
    private void SetPowerAndKillLabel(string temp)
    {
        this.PowerAndKill.text = temp;
        this.PowerAndkillBG.SetActive(true);
    }

    /// <summary>
    /// Classifies a tile's owner: 1 the player, 2 a member of the player's alliance, 3 anyone else,
    /// and 0 when the tile counts as unowned. Types 5 and 6 are always classified. Other types are
    /// classified only when state is 2 and type is above 4, so a resource tile in any other state
    /// returns 0.
    /// </summary>
    private int GetType(PBRss rss)
    {
        int result = 0;
        if ((rss.state == 2 && rss.type > 4) || rss.type == 5 || rss.type == 6)
        {
            if (rss.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                result = 1;
            }
            else if (Game.AlliancesMgr.isInMyAlliance(rss.roleId))
            {
                result = 2;
            }
            else
            {
                result = 3;
            }
        }
        return result;
    }

    /// <summary>
    /// Combines whether the player is in an alliance with whether the tile owner has an
    /// allianceName: 1 both, 2 only the player, 3 only the owner, 4 neither. The three tests
    /// exclude one another, so at most one of them replaces the default of 1.
    /// </summary>
    private int GetAlliAnceState(PBRss rss)
    {
        int result = 1;
        if (Game.AlliancesMgr.AllianceState && string.IsNullOrEmpty(rss.allianceName))
        {
            result = 2;
        }
        if (!Game.AlliancesMgr.AllianceState && !string.IsNullOrEmpty(rss.allianceName))
        {
            result = 3;
        }
        if (!Game.AlliancesMgr.AllianceState && string.IsNullOrEmpty(rss.allianceName))
        {
            result = 4;
        }
        return result;
    }

    /// <summary>
    /// This handler shows the pattern shared by the On*, Click*, Join* and KickOut* methods below:
    /// start the closing tween, then point its finish callback at the matching "...2" method, which
    /// does the real work once the fade ends. The "...2" names are passed as strings, so renaming
    /// one of those methods leaves its button with no action and no compile error. This handler
    /// also sets the world info button state off and closes the pirate hint.
    /// </summary>
    public void OnOccupy()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnOccupy2";
        this.CloseTS.eventReceiver = base.gameObject;
        World.Instance.SetWorldRseInfoObjBtn(false);
        PriateFinger.ClosePirateFinger();
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Occupy checks, in order: an empty tile of landType 2 is refused with a message; the target
    /// must be within the range limit; a tile with a resource goes straight to OnOccupy3; an empty
    /// tile first asks for confirmation, with OnOccupy3 as the OK callback.
    /// </summary>
    public void OnOccupy2()
    {
        this.SetFalse();
        // Landdata starts as a blank WorldLandData, so this test runs without a null error even
        // before any empty tile has been shown.
        if (this.Landdata != null && this.Res == null && this.Landdata.Data != null && this.Landdata.Data.landType == 2)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127012, false, new object[0]);
            return;
        }
        // The range limit is ExlField_GameConfig.GetArg1(10) parsed with int.Parse, which throws
        // if the value is not an integer. The same limit guards OnAttack2, OnRally2, OnScout2 and
        // the support actions.
        if (this.GetDistance() > int.Parse(ExlField_GameConfig.GetArg1(10)))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-16017, false, new object[]
            {
                int.Parse(ExlField_GameConfig.GetArg1(10))
            });
            return;
        }
        // A non-null Res means the tile holds something, so the confirmation is only needed for
        // empty land.
        if (this.Res != null)
        {
            this.OnOccupy3(null);
            return;
        }
        MessageCase messageCase = new MessageCase();
        messageCase.Show(ExlDataMgr.GetText(2000174), WorldUIMain.Instance.CenterCityUI, new MessageCase.OnOK(this.OnOccupy3), null, null, null, string.Empty, 0);
    }

    /// <summary>
    /// Shared OK callback; the argument is ignored, and the occupy request uses myData.
    /// </summary>
    private void OnOccupy3(object obj)
    {
        WorldUIMain.Instance.OnOccupy(this.myData);
    }

    public void OnTeleport()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnTeleport2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Converts the tile indices to a land point, then refuses when MyMarchListMgr.CanTeleport
    /// fails. It also refuses when the target has landType 2 and the player carries the
    /// OTHER_UNABLEIN buff. Otherwise the teleport window opens on that land point.
    /// </summary>
    public void OnTeleport2()
    {
        this.SetFalse();
        WorldUnit worldUnit = World.TransformUnitToLand(this.myData.xIndex, this.myData.yIndex);
        if (!Game.MyMarchListMgr.CanTeleport())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127013, false, new object[0]);
            return;
        }
        // The refusal text is formatted with the buff's remaining time. Mathf.Abs keeps the value
        // positive if end_time has already passed.
        if (this.myData.Data != null && this.myData.Data.landType == 2 && Game.BufferMgr.IsContainsBuff(BoostsEnum.OTHER_UNABLEIN))
        {
            PBBoostsLimitCount bufferByID = BufferMgr.GetBufferByID((int)BoostsEnum.OTHER_UNABLEIN, BufferEnums.ITEM_USE);
            string message = ExlDataMgr.GetText(183);
            if (bufferByID != null)
            {
                // end_time is in seconds, so server milliseconds are divided by 1000 first. For
                // example, an end_time of 1,003,600 at server second 1,000,000 leaves 3,600
                // seconds.
                int secondsLeft = (int)Mathf.Abs((float)(bufferByID.end_time - Game.GetServerTimeMilliseconds() / 1000L));
                string arg = DateTimeExtend.ToSmartTimeFormatString(secondsLeft);
                message = string.Format(message, arg);
            }
            ErrorBox.InitErrorBox(message, false, false, -500);
            return;
        }
        this.OnTeleportGo(worldUnit);
    }

    /// <summary>
    /// Creates the Worldteleport window under WorldNameParent the first time, and on later calls
    /// reactivates the existing instance. Either way it is initialised with the target point.
    /// </summary>
    private void OnTeleportGo(object obj)
    {
        if (Worldteleport.Instance == null)
        {
            GameObject original = GameAssetCache.LoadPrefab("Prefabs/World/Worldteleport", false, true, true, null) as GameObject;
            GameObject gameObject = NGUITools.AddChild(World.Instance.WorldNameParent, original);
            Worldteleport teleport = gameObject.GetComponent<Worldteleport>();
            teleport.InitWorldteleport(obj);
            return;
        }
        Worldteleport.Instance.gameObject.SetActive(true);
        Worldteleport.Instance.InitWorldteleport(obj);
    }

    public void OnAttack()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnAttack2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Attack checks. The target must be in range. A shielded target (see IsCityInProtect) can
    /// still be attacked when an enabled break-shield skill exists; that sets isenForcementAttack,
    /// which is passed with the attack request. Without such a skill, a single-button message is
    /// shown, and its text depends on whether the player has any break-shield skill.
    /// </summary>
    public void OnAttack2()
    {
        this.SetFalse();
        if (this.GetDistance() > int.Parse(ExlField_GameConfig.GetArg1(10)))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-16017, false, new object[]
            {
                int.Parse(ExlField_GameConfig.GetArg1(10))
            });
            return;
        }
        this.isenForcementAttack = false;
        // isenForcementAttack is reset just above, so a value left by an earlier attack never
        // carries over.
        if (this.IsCityInProtect())
        {
            if (this.IsHaveEquipmentSkill())
            {
                this.isenForcementAttack = true;
            }
            else
            {
                string message;
                if (Game.CVMgr.IsHaveBreakShieldSkill())
                {
                    message = ExlDataMgr.GetText(2000696);
                }
                else
                {
                    message = ExlDataMgr.GetText(1203);
                }
                MessageCase messageCase = new MessageCase();
                messageCase.ShowSingleBtn(message, WorldUIMain.Instance.CenterCityUI);
                return;
            }
        }
        WorldUIMain.Instance.OnWorldAttack(this.Res, this.myData.xIndex, this.myData.yIndex, this.isenForcementAttack, 0);
    }

    /// <summary>
    /// Returns true when one more march can be sent, meaning the count of active marches is below
    /// the OTHER_MARCH_SLOTS boost total. For example, 2 active marches with 3 slots give true, and
    /// 3 with 3 give false. Alliance bosses (type 105) always return true.
    /// </summary>
    private bool ifMaxMarchSlots()
    {
        if (this.Res != null && this.Res.type == 105)
        {
            return true;
        }
        int maxMarchSlots = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.OTHER_MARCH_SLOTS);
        int marchCount = this.GetMarchCount();
        return marchCount < maxMarchSlots;
    }

    /// <summary>
    /// Counts the player's battle marches in states 1, 2, 3, 5, 6 and 7; marches in any other state
    /// don't take a slot.
    /// </summary>
    private int GetMarchCount()
    {
        int marchCount = 0;
        foreach (KeyValuePair<int, PBMarchInfo> keyValuePair in Game.MyMarchListMgr.MyBattleMarchInfoList)
        {
            if (keyValuePair.Value.state == 1 || keyValuePair.Value.state == 2 || keyValuePair.Value.state == 3 || keyValuePair.Value.state == 5 || keyValuePair.Value.state == 6 || keyValuePair.Value.state == 7)
            {
                marchCount++;
            }
        }
        return marchCount;
    }

    public void OnRally()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnRally2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Rally checks, in order, each ending with a message. The ArtiDock level must reach
    /// GetArg1(118), the target must be in range, and no rally may already exist. A player in an
    /// alliance can't rally an owner without one (GetAlliAnceState 2), and the player must be in an
    /// alliance. A player target must not be in the player's alliance; a target without a role
    /// needs a free march slot. Finally ArtiDock must be unlocked, and the shield checks shared
    /// with OnAttack2 apply.
    /// </summary>
    public void OnRally2()
    {
        this.SetFalse();
        int artiDockLevel = Game.CityMgr.BuildLevel(BuildingType.ArtiDock);
        int requiredLevel = int.Parse(ExlField_GameConfig.GetArg1(118));
        this.isenForcementAttack = false;
        if (artiDockLevel < requiredLevel)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120001, false, new object[]
            {
                requiredLevel
            });
            return;
        }
        if (this.GetDistance() > int.Parse(ExlField_GameConfig.GetArg1(10)))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-16017, false, new object[]
            {
                int.Parse(ExlField_GameConfig.GetArg1(10))
            });
            return;
        }
        if (Game.MyMarchListMgr.HaveRally(false))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120030, false, new object[0]);
            return;
        }
        // State 2 is tested before AllianceState, so this message wins over the generic
        // no-alliance message only when the player is in an alliance.
        int alliAnceState = this.GetAlliAnceState(this.Res);
        if (alliAnceState == 2)
        {
            MessageCase noAllianceBox = new MessageCase();
            noAllianceBox.ShowSingleBtn(ExlDataMgr.GetText(3931), WorldUIMain.Instance.CenterCityUI);
            return;
        }
        if (!Game.AlliancesMgr.AllianceState)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-15024, false, new object[0]);
            return;
        }
        // A positive roleId marks a player target and skips the march-slot check; targets without
        // a role are checked against ifMaxMarchSlots instead.
        if (this.Res.roleId > 0L)
        {
            if (Game.AlliancesMgr.isInMyAlliance(this.Res.roleId))
            {
                MessageCase ownAllianceBox = new MessageCase();
                ownAllianceBox.ShowSingleBtn(ExlDataMgr.GetText(199), WorldUIMain.Instance.CenterCityUI);
                return;
            }
        }
        else if (!this.ifMaxMarchSlots())
        {
            MessageCase marchSlotsBox = new MessageCase();
            marchSlotsBox.ShowSingleBtn(ExlDataMgr.GetText(1231), WorldUIMain.Instance.CenterCityUI);
            return;
        }
        if (!Game.CityMgr.IfUnlock(BuildingType.ArtiDock))
        {
            MessageCase noTradeDockBox = new MessageCase();
            noTradeDockBox.ShowSingleBtn(ExlDataMgr.GetText(1204), WorldUIMain.Instance.CenterCityUI);
            return;
        }
        if (this.IsCityInProtect())
        {
            if (this.IsHaveEquipmentSkill())
            {
                this.isenForcementAttack = true;
            }
            else
            {
                string message;
                if (Game.CVMgr.IsHaveBreakShieldSkill())
                {
                    message = ExlDataMgr.GetText(2000696);
                }
                else
                {
                    message = ExlDataMgr.GetText(1203);
                }
                MessageCase shieldedTargetBox = new MessageCase();
                shieldedTargetBox.ShowSingleBtn(message, WorldUIMain.Instance.CenterCityUI);
                return;
            }
        }
        else if (Game.BufferMgr.IsMyCityInProtect())
        {
            // This runs only when the target is not shielded. If the player's own city is
            // shielded, the rally asks for confirmation first and runs DoRally on OK.
            MessageCase breakShieldBox = new MessageCase();
            breakShieldBox.Show(ExlDataMgr.GetText(1224), WorldUIMain.Instance.CenterCityUI, new MessageCase.OnOK(this.DoRally), null, null, null, string.Empty, 0);
            return;
        }
        this.DoRally(null);
    }

    /// <summary>
    /// Opens the rally window for Res. Its second Init argument is false, while DoWonderRally
    /// passes true.
    /// </summary>
    private void DoRally(object obj)
    {
        ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldUI/WorldRallyUI", 0);
        if (componentBase == null)
        {
            return;
        }
        WorldRallyUI rallyUI = componentBase.GetComponent<WorldRallyUI>();
        rallyUI.Init(this.Res, false, false, false);
    }

    /// <summary>
    /// True when Res carries buff id 58 with an end_time, in seconds, still in the future. It is
    /// always false on a cross-server map, and also when Res has no buff list.
    /// </summary>
    private bool IsCityInProtect()
    {
        if (Game.CrossServerMgr.IsCrossServer)
        {
            return false;
        }
        if (this.Res.buffs != null)
        {
            foreach (PBBoostsLimitCount pbboostsLimitCount in this.Res.buffs)
            {
                if (pbboostsLimitCount.id == 58)
                {
                    long nowSeconds = Game.GetServerTimeMilliseconds() / 1000L;
                    if (nowSeconds < (long)pbboostsLimitCount.end_time)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// OnAttack2 and OnRally2 use this check to let an attack go ahead against a shielded target.
    /// </summary>
    public bool IsHaveEquipmentSkill()
    {
        return Game.CVMgr.IsHaveEnableBreakShieldSkill();
    }

    public void OnRoleInfo()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnRoleInfo2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Opens the profile of the tile's owner using the role and user ids from myData.res.
    /// </summary>
    public void OnRoleInfo2()
    {
        this.SetFalse();
        WorldUIMain.Instance.OnProfile(this.myData.res.roleId, this.myData.res.userId, this.myData);
    }

    public void OnGoHome()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnGoHome2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Looks up the player's battle march at the tile's point. An id of -1 means there is none, and
    /// nothing is sent.
    /// </summary>
    public void OnGoHome2()
    {
        this.SetFalse();
        if (this.myData == null || this.myData.res == null)
        {
            return;
        }
        int battleMarchIdByIndex = Game.MyMarchListMgr.GetBattleMarchIdByIndex(this.myData.res.point.x, this.myData.res.point.y);
        if (battleMarchIdByIndex == -1)
        {
            return;
        }
        GameSendMsg.C2SMarchGoHome(battleMarchIdByIndex);
    }

    public void OnScout()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnScout2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Scouting requires an unlocked Radar and the target in range. What happens next depends on
    /// the target; the branches are explained below.
    /// </summary>
    public void OnScout2()
    {
        this.SetFalse();
        if (!Game.CityMgr.IfUnlock(BuildingType.Radar))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120036, false, new object[0]);
            return;
        }
        if (this.GetDistance() > int.Parse(ExlField_GameConfig.GetArg1(10)))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-16017, false, new object[]
            {
                int.Parse(ExlField_GameConfig.GetArg1(10))
            });
            return;
        }
        // The unit coordinates of the resource point are used by the first and last scout calls
        // below.
        WorldUnit worldUnit = World.TransformLandToUnit(this.Res.point.x, this.Res.point.y);
        if ((this.myData.Data != null && this.myData.Data.landType == 4) || this.Res.type == 4)
        {
            WorldUIMain.Instance.OnWorldScout(worldUnit.x, worldUnit.y, true, this.Res.level, this.Res.roleId);
            return;
        }
        // Any type other than 4 or 5 is scouted by the tile indices with the level saved in
        // InitResInfo.
        if (this.Res.type != 4 && this.Res.type != 5)
        {
            WorldUIMain.Instance.OnWorldScout(this.myData.xIndex, this.myData.yIndex, false, this.level, this.Res.roleId);
            return;
        }
        // Only a city (type 5) reaches here. A shielded city shows a message; otherwise it is
        // scouted by unit coordinates.
        if (this.IsCityInProtect())
        {
            MessageCase messageCase = new MessageCase();
            messageCase.ShowSingleBtn(ExlDataMgr.GetText(1203), WorldUIMain.Instance.CenterCityUI);
            return;
        }
        WorldUIMain.Instance.OnWorldScout(worldUnit.x, worldUnit.y, false, this.Res.level, this.Res.roleId);
    }

    public void OnCollect()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnCollect2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(2);
    }

    /// <summary>
    /// Builds a display name and passes it, with the tile indices, to WorldUIMain.OnCollect. For a
    /// tile with a resource the checks run in sequence and each later match overwrites the name. It
    /// starts with the owner name plus alliance tag; empty names and resource types 7 to 10 then
    /// become the building name plus level text. Types 100, 101, 102 and 105 finally get their own
    /// fixed names.
    /// </summary>
    public void OnCollect2()
    {
        this.SetFalse();
        string resName = string.Empty;
        if (this.Res != null)
        {
            resName = this.Res.roleName;
            if (this.Res.allianceId != 0L)
            {
                resName = "(" + this.Res.allianceTag + ")" + resName;
            }
            // For example, a level 3 tile of type 8 gets the type's building name, a space, the
            // level text and 3, whatever owner name came before.
            if (resName == string.Empty || (this.Res.type >= 7 && this.Res.type <= 10))
            {
                resName = ExlField_WorldBuilding.GetBuildingNameByType(this.Res.type) + " " + ExlDataMgr.GetText(2147) + this.Res.level;
            }
            if (this.Res.type == 100)
            {
                resName = "(" + this.Res.allianceTag + ")" + ExlField_WorldBuilding.GetBuildingNameByType(this.Res.type);
            }
            if (this.Res.type == 101)
            {
                resName = ExlField_WorldBuilding.GetBuildingNameById(this.Res.wonderId);
            }
            if (this.Res.type == 102)
            {
                int gdid = Game.WorldBossMgr.GetGDId(this.Res.wonderId);
                int bossIDById = ExlField_WorldBoss.GetBossIDById(gdid);
                int iDByBossID = ExlField_WorldBuilding.GetIDByBossID(bossIDById);
                ExlRow rowById = ExlDataMgr.WorldBuilding.GetRowById(iDByBossID);
                if (rowById != null)
                {
                    resName = ExlDataMgr.GetTranslation(rowById.GetRowField(ExlField_WorldBoss.BossName).ToString());
                }
            }
            if (this.Res.type == 105)
            {
                int bossIdForBossPartId = AllianceBossMgr.GetBossIdForBossPartId(this.Res.wonderId);
                int iDByBossID2 = ExlField_WorldBuilding.GetIDByBossID(bossIdForBossPartId);
                ExlRow rowById2 = ExlDataMgr.WorldBuilding.GetRowById(iDByBossID2);
                resName = ExlDataMgr.GetTranslation(rowById2.GetRowField(ExlField_WorldBoss.BossName).ToString());
            }
        }
        else if (this.myData.Data != null)
        {
            // Without a resource, landType 41 to 60 uses WorldLand row 1 for its name, and any
            // other land uses the row for its waterType. A tile with no land data also falls back
            // to row 1.
            if (this.myData.Data.landType >= 41 && this.myData.Data.landType <= 60)
            {
                resName = ExlDataMgr.GetTranslation(ExlDataMgr.WorldLand.GetField(1, ExlField_WorldLand.LandName).ToString());
            }
            else
            {
                resName = ExlDataMgr.GetTranslation(ExlDataMgr.WorldLand.GetField((int)this.myData.Data.waterType, ExlField_WorldLand.LandName).ToString());
            }
        }
        else
        {
            resName = ExlDataMgr.GetTranslation(ExlDataMgr.GetTranslation(ExlDataMgr.WorldLand.GetField(1, ExlField_WorldLand.LandName).ToString()));
        }
        WorldUIMain.Instance.OnCollect(this.myData.xIndex, this.myData.yIndex, resName);
    }

    public void OnShare()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnShare2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(2);
    }

    /// <summary>
    /// Sends a share message for the tile with a type code and name. On a cross-server map it only
    /// pushes the cross-server message. Codes: 4 for an alliance building, 2 for resource tiles or
    /// any tile whose name came out empty, 3 for empty land, 0 otherwise. x and y are the view
    /// coordinates shown in LocationLabel.
    /// </summary>
    public void OnShare2()
    {
        this.SetFalse();
        if (Game.CrossServerMgr.IsCrossServer)
        {
            Game.CrossServerMgr.PushMessage();
            return;
        }
        WorldUnit worldUnit = World.TransformUnitToViewUnit(this.myData.xIndex, this.myData.yIndex);
        int x = worldUnit.x;
        int y = worldUnit.y;
        int type = 0;
        int level = 1;
        string arg = string.Empty;
        string arg2 = string.Empty;
        // The name is worked out twice; the second chain decides, and it adds the owner's alliance
        // tag only to types it doesn't name itself (100, 101, 102 and 105 get fixed names).
        if (this.Res != null)
        {
            arg = this.Res.roleName;
            if (this.Res.type == 100)
            {
                arg = ExlDataMgr.GetText(3965);
                type = 4;
            }
            else if (this.Res.type == 101)
            {
                arg = ExlField_WorldBuilding.GetBuildingNameById(this.Res.wonderId);
            }
            else if (this.Res.type == 102)
            {
                int gdid = Game.WorldBossMgr.GetGDId(this.Res.wonderId);
                int bossIDById = ExlField_WorldBoss.GetBossIDById(gdid);
                arg = ExlField_WorldBoss.GetWorldBossName(bossIDById);
            }
            if (this.Res.type == 100)
            {
                arg = ExlDataMgr.GetText(3965);
                // For an alliance building, arg2 carries "(tag)allianceName" in quotes, wrapped in
                // an NGUI color tag.
                arg2 = "[fe5d5d]“(" + this.Res.allianceTag + ")" + this.Res.allianceName + "”[-]";
                type = 4;
            }
            else if (this.Res.type == 101)
            {
                arg = ExlField_WorldBuilding.GetBuildingNameById(this.Res.wonderId);
            }
            else if (this.Res.type == 102)
            {
                int bossIDById2 = ExlField_WorldBoss.GetBossIDById(Game.WorldBossMgr.GetGDId(this.Res.wonderId));
                arg = ExlField_WorldBoss.GetWorldBossName(bossIDById2);
            }
            else if (this.Res.type == 105)
            {
                int bossIdForBossPartId = AllianceBossMgr.GetBossIdForBossPartId(this.Res.wonderId);
                arg = ExlField_AllianceBoss.GetAllianceBossName(bossIdForBossPartId);
            }
            else if (this.Res.allianceId != 0L)
            {
                arg = "(" + this.Res.allianceTag + ")" + arg;
            }
            // Resource tiles are shared as their type number in text form with their level. For
            // example, a level 4 tile of type 9 sends "9", code 2 and level 4.
            if (arg == string.Empty || (this.Res.type >= 7 && this.Res.type <= 10))
            {
                arg = this.Res.type.ToString();
                type = 2;
                level = this.Res.level;
            }
        }
        else
        {
            // Empty land is sent as a WorldLand row number in text form, following the same row
            // choice as OnCollect2.
            type = 3;
            if (this.myData.Data != null)
            {
                if (this.myData.Data.landType >= 41 && this.myData.Data.landType <= 60)
                {
                    arg = "1";
                }
                else
                {
                    arg = this.myData.Data.waterType.ToString();
                }
            }
            else
            {
                arg = "1";
            }
        }
        GameSendMsg.C2SShareLand(type, arg, level, x, y, arg2);
    }

    public void OnEnterCity()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnEnterCity2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Hides the panel, switches the world UI view on if it isn't already, and plays the cloud
    /// transition.
    /// </summary>
    public void OnEnterCity2()
    {
        this.SetFalse();
        base.gameObject.SetActive(false);
        if (!WorldUIMain.Instance.isWorldUIView)
        {
            WorldUIMain.Instance.OnView();
        }
        WorldUIMain.Instance.MoveCloud();
    }

    public void ClickAllianceBtn()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "ClickAllianceBtn2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Acts on the alliance relationship between the player and the tile's owner. A player in an
    /// alliance sends operation 2 for an owner without one, with the owner's details copied into a
    /// PBPlayerInfo. A player without an alliance applies to join the owner's alliance behind a 10
    /// s loading indicator. When both or neither are in alliances, nothing is sent.
    /// </summary>
    public void ClickAllianceBtn2()
    {
        this.SetFalse();
        if (Game.AlliancesMgr.AllianceState && string.IsNullOrEmpty(this.Res.allianceName))
        {
            PBPlayerInfo pbplayerInfo = new PBPlayerInfo();
            pbplayerInfo.user_id = this.Res.userId;
            pbplayerInfo.role_id = this.Res.roleId;
            pbplayerInfo.role_name = this.Res.roleName;
            pbplayerInfo.avatar = this.Res.avatar;
            pbplayerInfo.avatarCustom = this.Res.avatarCustom;
            pbplayerInfo.power = this.Res.power;
            pbplayerInfo.alliance_id = this.Res.allianceId;
            pbplayerInfo.alliance_name = this.Res.allianceName;
            pbplayerInfo.alliance_tag = this.Res.allianceTag;
            pbplayerInfo.kills = this.Res.kills;
            GameSendMsg.C2SAllianceOperate(2, this.Res.roleId, "0", string.Empty, pbplayerInfo, pbplayerInfo.role_name, null);
        }
        // This test excludes the one above, so at most one request goes out.
        if (!Game.AlliancesMgr.AllianceState && !string.IsNullOrEmpty(this.Res.allianceName))
        {
            LittleLoading.Open(10f);
            GameSendMsg.C2SAllianceJoin(this.Res.allianceId);
        }
    }

    public void ClickAllianceBuildingBtn()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "ClickAllianceBuildingBtn2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Without an alliance tower, the player confirms first and RemoveAllianceBuilding then sends
    /// the request for the empty tile. With a tower, operation 22 is sent and a 10 s loading
    /// indicator opens.
    /// </summary>
    public void ClickAllianceBuildingBtn2()
    {
        if (Game.AlliancesMgr.AllianceInfo.towerPoint == null)
        {
            this.SetFalse();
            MessageCase messageCase = new MessageCase();
            messageCase.Show(ExlDataMgr.GetText(3962), WorldUIMain.Instance.CenterCityUI, new MessageCase.OnOK(this.RemoveAllianceBuilding), null, null, null, string.Empty, 0);
            return;
        }
        GameSendMsg.C2SAllianceOperate(22, 0L, string.Empty, string.Empty, null, string.Empty, null);
        LittleLoading.Open(10f);
    }

    /// <summary>
    /// Converts the saved empty tile (Landdata) to a land point and sends operation 17 when the
    /// alliance has no tower yet, or 18 when it has one, then shows a 5 s loading indicator.
    /// OpenItemSingle also uses it as the item's callback; the argument is ignored in both uses.
    /// </summary>
    public void RemoveAllianceBuilding(object obj)
    {
        WorldUIMain.Instance.CloseUIWindow(0);
        WorldUnit worldUnit = World.TransformUnitToLand(this.Landdata.xIndex, this.Landdata.yIndex);
        PBPoint res = new PBPoint();
        res.x = worldUnit.x;
        res.y = worldUnit.y;
        if (Game.AlliancesMgr.AllianceInfo.towerPoint == null)
        {
            GameSendMsg.C2SAllianceOperate(17, 0L, string.Empty, string.Empty, null, string.Empty, res);
        }
        else
        {
            GameSendMsg.C2SAllianceOperate(18, 0L, string.Empty, string.Empty, null, string.Empty, res);
        }
        LittleLoading.Open(5f);
    }

    public void JoinAllianceBuildingBufferBtn()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "JoinAllianceBuildingBufferBtn2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Opens the tower panel only for members of the owning alliance; anyone else just sees the
    /// panel close.
    /// </summary>
    public void JoinAllianceBuildingBufferBtn2()
    {
        this.SetFalse();
        if (Game.AlliancesMgr.AllianceState && this.Res.allianceId == Game.AlliancesMgr.AllianceInfo.id)
        {
            ComponentBase componentBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceTowerTechUI", 0);
        }
    }

    public void JoinAllianceBuildingRepairBtn()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "JoinAllianceBuildingRepairBtn2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Same membership gate as the other tower panels. After opening, the repair window is
    /// initialised; a null window stops here.
    /// </summary>
    public void JoinAllianceBuildingRepairBtn2()
    {
        this.SetFalse();
        if (Game.AlliancesMgr.AllianceState && this.Res.allianceId == Game.AlliancesMgr.AllianceInfo.id)
        {
            ComponentBase componentBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceTowerRepairUI", 0);
            if (componentBase == null)
            {
                return;
            }
            AllianceTowerRepairUI towerRepairUI = componentBase.GetComponent<AllianceTowerRepairUI>();
            towerRepairUI.Init();
        }
    }

    public void JoinAllianceBuildingStorageBtn()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "JoinAllianceBuildingStorageBtn2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Same membership gate; this opens the tower resource window.
    /// </summary>
    public void JoinAllianceBuildingStorageBtn2()
    {
        this.SetFalse();
        if (Game.AlliancesMgr.AllianceState && this.Res.allianceId == Game.AlliancesMgr.AllianceInfo.id)
        {
            ComponentBase componentBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceTowerResUI", 0);
            if (componentBase == null)
            {
                return;
            }
            AllianceTowerResUI towerResUI = componentBase.GetComponent<AllianceTowerResUI>();
        }
    }

    public void OnTrack()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnTrack2";
        this.CloseTS.eventReceiver = base.gameObject;
    }

    /// <summary>
    /// Sends a tracking request for the tile's point; on a cross-server map it pushes the
    /// cross-server message instead.
    /// </summary>
    public void OnTrack2()
    {
        this.SetFalse();
        if (Game.CrossServerMgr.IsCrossServer)
        {
            Game.CrossServerMgr.PushMessage();
            return;
        }
        GameSendMsg.C2SAddTrackingPosRoleId(1, this.Res.point.x, this.Res.point.y, 0L);
    }

    public void OnRecall()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnRecall2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Works on the march on show. March types 7 and 22 get a single-button message instead of the
    /// item window. For other marches, if the march is still drawn on the map, the item window
    /// opens for item 108 with that march.
    /// </summary>
    public void OnRecall2()
    {
        this.SetFalse();
        if (this.myMarch.marchType == 7 || this.myMarch.marchType == 22)
        {
            MessageCase messageCase = new MessageCase();
            messageCase.ShowSingleBtn(ExlDataMgr.GetText(3933), WorldUIMain.Instance.CenterCityUI);
            return;
        }
        WorldMarchMgr worldMarchMgr = World.Instance.GetWorldMarchMgr(this.myMarch.marchId);
        if (worldMarchMgr == null)
        {
            return;
        }
        Vector3 marchCurrPosition = worldMarchMgr.MarchCurrPosition;
        WorldUnit worldUnit = World.TransformPixelToLand((int)marchCurrPosition.x, (int)marchCurrPosition.y);
        ComponentBase componentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle", 0, 0);
        if (componentBase == null)
        {
            return;
        }
        ItemSingle itemSingle = componentBase.GetComponent<ItemSingle>();
        itemSingle.InitItemSingleByRecall(108, null, this.myMarch, null, "Use Item", 0, "Target");
        // The march id is stored in WorldMarchItemUI.MarchID along with the open window.
        WorldMarchItemUI.MarchID = this.myMarch.marchId;
    }

    public void OnSpeedUp()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnSpeedUp2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Opens item list 7 with WorldUIMain.MarchSpeenUpProcess as the use callback, passing the id
    /// of the march on show.
    /// </summary>
    public void OnSpeedUp2()
    {
        this.SetFalse();
        ComponentBase componentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon", 0, 0);
        if (componentBase == null)
        {
            return;
        }
        ItemCommon itemCommon = componentBase.GetComponent<ItemCommon>();
        itemCommon.InitItemCommon(7, new ItemCommon.ItemUseFunction(WorldUIMain.Instance.MarchSpeenUpProcess), this.myMarch.marchId);
    }

    /// <summary>
    /// Unlike the other handlers, this checks the ArtiDock level before closing. Below GetArg1(118)
    /// the panel stays open, a message with the required level is pushed, and the callback is not
    /// changed.
    /// </summary>
    public void OnSuppotRes()
    {
        int artiDockLevel = Game.CityMgr.BuildLevel(BuildingType.ArtiDock);
        int requiredLevel = int.Parse(ExlField_GameConfig.GetArg1(118));
        if (artiDockLevel >= requiredLevel)
        {
            this.CloseWorldRes();
            this.CloseTS.callWhenFinished = "OnSuppotRes2";
            this.CloseTS.eventReceiver = base.gameObject;
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120004, false, new object[]
            {
                requiredLevel
            });
        }
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Needs an unlocked ArtiDock and the target in range, then opens the resource-help window for
    /// the tile's owner.
    /// </summary>
    public void OnSuppotRes2()
    {
        this.SetFalse();
        if (Game.CityMgr.IfUnlock(BuildingType.ArtiDock))
        {
            if (this.GetDistance() > int.Parse(ExlField_GameConfig.GetArg1(10)))
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-16017, false, new object[]
                {
                    int.Parse(ExlField_GameConfig.GetArg1(10))
                });
                return;
            }
            ComponentBase componentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/DockArti/TrafficResouHelp", 0, 0);
            if (componentBase == null)
            {
                return;
            }
            componentBase.GetComponent<TrafficResouHelp>().InitMarket(this.Res.userId, this.Res.roleId, false);
            return;
        }
        else
        {
            MessageCase messageCase = new MessageCase();
            messageCase.ShowSingleBtn(ExlDataMgr.GetText(3934), WorldUIMain.Instance.CenterCityUI);
        }
    }

    /// <summary>
    /// Same level gate as OnSuppotRes, keeping the panel open when the ArtiDock is too low.
    /// </summary>
    public void OnSuppotArmy()
    {
        int artiDockLevel = Game.CityMgr.BuildLevel(BuildingType.ArtiDock);
        int requiredLevel = int.Parse(ExlField_GameConfig.GetArg1(118));
        if (artiDockLevel >= requiredLevel)
        {
            this.CloseWorldRes();
            this.CloseTS.callWhenFinished = "OnSuppotArmy2";
            this.CloseTS.eventReceiver = base.gameObject;
        }
        else
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120004, false, new object[]
            {
                requiredLevel
            });
        }
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// After the range check, the target's unit coordinates go into the static SupportArmyX and
    /// SupportArmyY. An existing type 12 march to this point blocks a new one unless it is in state
    /// 6. Otherwise the flags are set so that S2CShipHelpSuccess opens the army window for this
    /// owner, and the reinforcement details are requested behind a 5 s loading indicator.
    /// </summary>
    public void OnSuppotArmy2()
    {
        this.SetFalse();
        if (this.GetDistance() > int.Parse(ExlField_GameConfig.GetArg1(10)))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-16017, false, new object[]
            {
                int.Parse(ExlField_GameConfig.GetArg1(10))
            });
            return;
        }
        WorldUnit worldUnit = World.TransformLandToUnit(this.Res.point.x, this.Res.point.y);
        WorldResInfo.SupportArmyX = (float)worldUnit.x;
        WorldResInfo.SupportArmyY = (float)worldUnit.y;
        if (Game.MyMarchListMgr.GetBattleMarchByMarchType(this.Res.point.x, this.Res.point.y, 12, true) != null && Game.MyMarchListMgr.GetBattleMarchByMarchType(this.Res.point.x, this.Res.point.y, 12, true).state != 6)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120033, false, new object[0]);
            return;
        }
        // Both flags are set before the request goes out, so even a reply that arrives immediately
        // opens the window.
        Singleton<Game>.Instance.IsAllianceShipHelp = false;
        Singleton<Game>.Instance.IsClickShipHelpBtn = true;
        LittleLoading.Open(5f);
        GameSendMsg.AllianceReinforceDetail(this.Res.roleId);
        AllianceMemberMore.AllianceHelp = false;
    }

    /// <summary>
    /// Reply to the reinforcement-detail request, subscribed for the component's lifetime, so it
    /// also runs while the panel is hidden and then uses the last tile's Res. It is ignored while
    /// AllianceMemberMore.AllianceHelp is true. Otherwise it closes the loading indicator and opens
    /// WorldAllianceArmyUI for Res's owner when IsClickShipHelpBtn is set, or when
    /// IsAllianceShipHelp is false. With Res null, no window opens.
    /// </summary>
    private void S2CShipHelpSuccess(S2CDefendWarshipFormation defencer)
    {
        if (AllianceMemberMore.AllianceHelp)
        {
            return;
        }
        LittleLoading.Close();
        // IsClickShipHelpBtn takes priority: when it is set and Res is null, the
        // IsAllianceShipHelp branch is not tried.
        if (Singleton<Game>.Instance.IsClickShipHelpBtn)
        {
            if (this.Res != null)
            {
                string arg = "(" + this.Res.allianceTag + ")" + this.Res.roleName;
                ComponentBase allianceArmyWindow = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/WorldUI/WorldAllianceArmyUI", 0, 0);
                if (allianceArmyWindow == null)
                {
                    return;
                }
                allianceArmyWindow.GetComponent<WorldAllianceArmyUI>().InitWorldAllianceArmy(this.Res.roleId, this.Res.userId, arg, defencer);
                GameDebug.Log("Res.roleId" + this.Res.roleId);
                return;
            }
        }
        else if (!Singleton<Game>.Instance.IsAllianceShipHelp && this.Res != null)
        {
            string arg2 = "(" + this.Res.allianceTag + ")" + this.Res.roleName;
            ComponentBase allianceArmyWindow = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/WorldUI/WorldAllianceArmyUI", 0, 0);
            if (allianceArmyWindow == null)
            {
                return;
            }
            allianceArmyWindow.GetComponent<WorldAllianceArmyUI>().InitWorldAllianceArmy(this.Res.roleId, this.Res.userId, arg2, defencer);
        }
    }

    public void OnWonderTipsInfo()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnWonderTipsInfo2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Hides the panel and opens the common info window with the wonder tips text.
    /// </summary>
    public void OnWonderTipsInfo2()
    {
        this.SetFalse();
        CommonMoreInfoUI.OpenCommonMoreInfoUI(ExlDataMgr.GetText(1576), ExlDataMgr.GetText(1064));
    }

    /// <summary>
    /// Unlike the other buttons, this does not close the panel. An alliance building (type 100)
    /// shows the tower tips, with radius, repair count and storage wrapped in Green and Colorend.
    /// Other tiles get tips from Exlfield_RssData for their type and level.
    /// </summary>
    public void OnTipsInfo()
    {
        if (this.myData != null && this.myData.res != null && this.myData.res.type == 100)
        {
            string arg = string.Format(ExlDataMgr.GetText(2000290), new object[]
            {
                this.Green + Game.AlliancesMgr.MaxCVPRadius + this.Colorend,
                this.Green + Game.AlliancesMgr.MaxRepairCount + this.Colorend,
                this.Green + Game.AlliancesMgr.MaxStorageNum + this.Colorend
            });
            AllianceTowerTips.OpenCommonMoreInfoUI(ExlDataMgr.GetText(2000311), arg);
            return;
        }
        // Types 101 and 4 show these tips in the hall-of-fame panel in mode 0; every other type
        // uses the common info window.
        string tips = Exlfield_RssData.GetTips(this.Res.type, this.Res.level);
        if (this.myData.res.type == 101 || this.myData.res.type == 4)
        {
            ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldUI/WorldHallofFamePanel", 0);
            componentBase.GetComponent<WorldHallofFamePanel>().Init(0, this.Res.wonderId, tips);
            return;
        }
        CommonMoreInfoUI.OpenCommonMoreInfoUI(tips, ExlDataMgr.GetText(1064));
    }

    public void OnWarShipDetail()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnWarShipDetail2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Picks a detail window by what the panel shows. In march view (isMarchAnimation with
    /// OccupyType 0), march types 10, 23 and 24 open the support-resource window, and types 7, 9,
    /// 12, 15 and 22 open the support-army window. Any other march type opens the formation window
    /// for the march's formationId, flagged for pirates when marchType is 20.
    /// </summary>
    public void OnWarShipDetail2()
    {
        this.SetFalse();
        if (this.isMarchAnimation && this.OccupyType == 0)
        {
            if (this.myMarch.marchType == 10)
            {
                ComponentBase supportResWindow = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/WorldUI/WorldSupportRes", 0, 0);
                if (supportResWindow == null)
                {
                    return;
                }
                supportResWindow.GetComponent<WorldSupportRes>().InitSupportRes(this.myMarch);
                return;
            }
            else if (this.myMarch.marchType == 7 || this.myMarch.marchType == 9 || this.myMarch.marchType == 12 || this.myMarch.marchType == 15 || this.myMarch.marchType == 22)
            {
                ComponentBase supportArmyWindow = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/WorldUI/WorldSupportArmy", 0, 0);
                supportArmyWindow.GetComponent<WorldSupportArmy>().InitSupportArmy(this.myMarch);
                return;
            }
            else if (this.myMarch.marchType == 23 || this.myMarch.marchType == 24)
            {
                ComponentBase supportResWindow = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/WorldUI/WorldSupportRes", 0, 0);
                supportResWindow.GetComponent<WorldSupportRes>().InitSupportRes(this.myMarch);
                return;
            }
            // Every formation with the same id opens its own window. The formation list is
            // expected to hold at most one entry per id.
            foreach (S2CWarShipFormation s2CWarShipFormation in Game.DockMgr.WarShipFormation)
            {
                if (s2CWarShipFormation.formationId == this.myMarch.formationId)
                {
                    ComponentBase formationWindow = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Dock/DockFormationInfo", 0);
                    DockFormationInfo formationInfo = formationWindow.GetComponent<DockFormationInfo>();
                    if (this.myMarch.marchType == 20)
                    {
                        formationInfo.IsAttackingPirates = true;
                    }
                    formationInfo.InitFormationInfo(s2CWarShipFormation, s2CWarShipFormation.formationId, false, true, -1, false, 0);
                    formationInfo.SetBtnsFalse();
                    if (this.myMarch != null)
                    {
                        formationInfo.setSpeedNum(this.myMarch.speed);
                    }
                }
            }
            return;
        }
        // On the player's own occupied tile, the formation of the gathering march cached by
        // UpdateLeftCount is shown. If no march has been cached yet, it falls through to the
        // lookup below.
        if (this.OccupyType == 1 && this.Resmarch != null)
        {
            foreach (S2CWarShipFormation s2CWarShipFormation2 in Game.DockMgr.WarShipFormation)
            {
                if (s2CWarShipFormation2.formationId == this.Resmarch.formationId)
                {
                    ComponentBase formationWindow = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Dock/DockFormationInfo", 0);
                    DockFormationInfo formationInfo = formationWindow.GetComponent<DockFormationInfo>();
                    formationInfo.InitFormationInfo(s2CWarShipFormation2, s2CWarShipFormation2.formationId, false, true, -1, false, 0);
                    formationInfo.SetBtnsFalse();
                }
            }
            return;
        }
        // Otherwise it looks up the player's march at the tile's point and shows that march's
        // formation; finding none does nothing.
        if (this.myData == null || this.myData.res == null)
        {
            return;
        }
        PBMarchInfo battleMarchByMarchType = Game.MyMarchListMgr.GetBattleMarchByMarchType(this.myData.res.point.x, this.myData.res.point.y, 0, true);
        if (battleMarchByMarchType != null)
        {
            foreach (S2CWarShipFormation s2CWarShipFormation3 in Game.DockMgr.WarShipFormation)
            {
                if (s2CWarShipFormation3.formationId == battleMarchByMarchType.formationId)
                {
                    ComponentBase formationWindow = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Dock/DockFormationInfo", 0);
                    DockFormationInfo formationInfo = formationWindow.GetComponent<DockFormationInfo>();
                    formationInfo.InitFormationInfo(s2CWarShipFormation3, s2CWarShipFormation3.formationId, false, true, -1, false, 0);
                    formationInfo.SetBtnsFalse();
                    if (this.myMarch != null)
                    {
                        formationInfo.setSpeedNum(this.myMarch.speed);
                    }
                }
            }
        }
    }

    public void KickOutFromCVP()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "KickOutFromCVP2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Private, but reached through the tween callback by name. Sends the kick request for the
    /// tile's owner.
    /// </summary>
    private void KickOutFromCVP2()
    {
        this.SetFalse();
        if (this.Res != null)
        {
            GameSendMsg.KickOutFromAllianceTower(this.Res.roleId);
        }
    }

    public void OnWonder()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnWonder2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Opens the wonder window and gives it this panel's GameObject and the alliance name saved by
    /// InitWonder.
    /// </summary>
    public void OnWonder2()
    {
        this.SetFalse();
        ComponentBase componentBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/WorldUI/WorldWonderUI", 0);
        if (componentBase == null)
        {
            return;
        }
        WorldWonder wonder = componentBase.GetComponent<WorldWonder>();
        wonder.InitRoleTitlePanel(base.gameObject);
        wonder.AllianceName = this.AllianceNameOut;
    }

    public void OnLittleWonderDetail()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnLittleWonderDetail2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Opens the hall-of-fame panel in mode 1 for the small wonder, while OnTipsInfo uses mode 0.
    /// </summary>
    private void OnLittleWonderDetail2()
    {
        this.SetFalse();
        string tips = ExlDataMgr.GetText(2000188);
        ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldUI/WorldHallofFamePanel", 0);
        componentBase.GetComponent<WorldHallofFamePanel>().Init(1, this.Res.wonderId, tips);
    }

    public void OnLittleWonderAttack()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnLittleWonderAttack2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Checks before attacking a small wonder, each with its own message. The player must be in an
    /// alliance, CVBase must be strictly above GetArg1(53), the alliance's create_time must be at
    /// least GetArg1(164) seconds ago, and the player's SelfJoinTime at least GetArg2(164) seconds
    /// ago. While the NumberOfFormation module is closed, there must also be no existing wonder
    /// march. The request sent is the same for the player's own alliance and for others.
    /// </summary>
    private void OnLittleWonderAttack2()
    {
        this.SetFalse();
        if (!Game.AlliancesMgr.AllianceState)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-15024, false, new object[0]);
            return;
        }
        if (Game.CityMgr.BuildLevel(BuildingType.CVBase) <= int.Parse(ExlField_GameConfig.GetArg1(53)))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-16108, false, new object[0]);
            return;
        }
        // For example, an alliance created at 1,000,000 s with a 86,400 s wait is ready at
        // 1,086,400 s. At server second 1,050,000 the message shows the 36,400 s still to wait.
        int allianceWait = int.Parse(ExlField_GameConfig.GetArg1(164));
        int allianceReadyTime = Game.AlliancesMgr.AllianceInfo.create_time + allianceWait;
        if (Game.GetServerTimeMilliseconds() / 1000L < (long)allianceReadyTime)
        {
            int allianceSecondsLeft = (int)((long)allianceReadyTime - Game.GetServerTimeMilliseconds() / 1000L);
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127052, false, new object[]
            {
                DateTimeExtend.ToHourMinuteSecondString(allianceSecondsLeft)
            });
            return;
        }
        int joinWait = int.Parse(ExlField_GameConfig.GetArg2(164));
        int joinReadyTime = Game.AlliancesMgr.SelfJoinTime + joinWait;
        if (Game.GetServerTimeMilliseconds() / 1000L < (long)joinReadyTime)
        {
            int joinSecondsLeft = (int)((long)joinReadyTime - Game.GetServerTimeMilliseconds() / 1000L);
            Singleton<MessageTotalMgr>.Instance.PushMessage(-127052, false, new object[]
            {
                DateTimeExtend.ToHourMinuteSecondString(joinSecondsLeft)
            });
            return;
        }
        // When the module is open, several wonder marches are allowed and this check is skipped.
        if (!Game.FunctionMgr.IsOpenModule(FunctionSwitchType.NumberOfFormation) && Game.MyMarchListMgr.IfHaveWonderMarch())
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-16106, false, new object[0]);
            return;
        }
        if (this.Res.allianceId == Game.AlliancesMgr.AllianceInfo.id)
        {
            WorldUIMain.Instance.OnWorldAttack(this.Res, this.myData.xIndex, this.myData.yIndex, false, 0);
            return;
        }
        WorldUIMain.Instance.OnWorldAttack(this.Res, this.myData.xIndex, this.myData.yIndex, false, 0);
    }

    public void OnLittleWonder()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnLittleWonder2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Opens the small-wonder reward window for Res; a null window stops here.
    /// </summary>
    private void OnLittleWonder2()
    {
        this.SetFalse();
        ComponentBase componentBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/MinMiracle/MinMiracleReward", 0);
        if (componentBase == null)
        {
            return;
        }
        MinMiracleReward minMiracleReward = componentBase.GetComponent<MinMiracleReward>();
        minMiracleReward.InitMiracleRewardRss(this.Res);
    }

    public void OnLittleWonderPointReward()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnLittleWonderPointReward2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Passes MinMiracleStrct from ShowLittleWonder (true only in state 3) to the reward window
    /// before StartInit.
    /// </summary>
    private void OnLittleWonderPointReward2()
    {
        this.SetFalse();
        ComponentBase componentBase = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Miracle/MiracleRewardUI", 0);
        MiracleReward miracleReward = componentBase as MiracleReward;
        miracleReward.MinMiracleStrct = this.MinMiracleStrct;
        miracleReward.StartInit(1, this.Res.wonderId);
    }

    public void OnLittleWonderBattleProgress()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnLittleWonderBattleProgress2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// A small wonder in state 3 opens the live battle view; any other state opens the battle
    /// history.
    /// </summary>
    private void OnLittleWonderBattleProgress2()
    {
        this.SetFalse();
        if (this.Res.state == 3)
        {
            ComponentBase actioningPanel = null;
            actioningPanel = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Miracle/MiracleActioningUI", 0);
            MiracleActioningUI actioningUI = actioningPanel.GetComponent<MiracleActioningUI>();
            actioningUI.InitMiracleRss(this.Res);
            return;
        }
        ComponentBase historyWindow = null;
        historyWindow = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Miracle/MiracleHistoryUI", 0);
        MiracleHistoryUI historyUI = historyWindow.GetComponent<MiracleHistoryUI>();
        historyUI.InitVideoRss(this.Res, null);
    }

    public void OnWonderRally()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnWonderRally2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Checks for an existing rally and for alliance membership. For a wonder held by the player's
    /// own alliance it sends AllianceWonderReinforceMax instead of starting a rally. Otherwise
    /// ArtiDock must be unlocked, and a shielded own city asks for confirmation before
    /// DoWonderRally.
    /// </summary>
    public void OnWonderRally2()
    {
        this.SetFalse();
        if (Game.MyMarchListMgr.HaveRally(false))
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120030, false, new object[0]);
            return;
        }
        if (!Game.AlliancesMgr.AllianceState)
        {
            ErrorBox.InitErrorBox(ExlDataMgr.GetText(204), false, false, -500);
            return;
        }
        // allianceId 0 means no holder, so a wonder without a holder never counts as the player's
        // own.
        if (this.Res.allianceId != 0L && this.Res.allianceId == Game.AlliancesMgr.AllianceInfo.id)
        {
            GameSendMsg.AllianceWonderReinforceMax(this.Res.roleId, this.Res.userId);
            return;
        }
        if (!Game.CityMgr.IfUnlock(BuildingType.ArtiDock))
        {
            MessageCase noTradeDockBox = new MessageCase();
            noTradeDockBox.ShowSingleBtn(ExlDataMgr.GetText(1204), WorldUIMain.Instance.CenterCityUI);
            return;
        }
        if (Game.BufferMgr.IsMyCityInProtect())
        {
            MessageCase breakShieldBox = new MessageCase();
            breakShieldBox.Show(ExlDataMgr.GetText(1224), WorldUIMain.Instance.CenterCityUI, new MessageCase.OnOK(this.DoWonderRally), null, null, null, string.Empty, 0);
            return;
        }
        this.DoWonderRally(null);
    }

    public void OnGoto()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnGoto2";
        this.CloseTS.eventReceiver = base.gameObject;
    }

    /// <summary>
    /// Moves the camera to the march's target: land point, then unit, then view unit, over 0.3 s.
    /// It needs myMarch set, so it only works from march views.
    /// </summary>
    public void OnGoto2()
    {
        this.SetFalse();
        Vector2 viewVector = this.GetViewVector((float)this.myMarch.target.x, (float)this.myMarch.target.y);
        World.Instance.GotoPositionByUnit((int)viewVector.x, (int)viewVector.y, false, false, 0.3f);
    }

    public void OnWorldBossTips()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnWorldBossTips2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    /// <summary>
    /// Alliance bosses (type 105) are skipped. A GD id of 0 means the boss activity isn't known, so
    /// nothing is opened; otherwise the world boss view opens at the tile's point.
    /// </summary>
    private void OnWorldBossTips2()
    {
        this.SetFalse();
        if (this.Res == null)
        {
            return;
        }
        if (this.Res.type == 105)
        {
            return;
        }
        int gdid = Game.WorldBossMgr.GetGDId(this.Res.wonderId);
        if (gdid == 0)
        {
            return;
        }
        Game.WorldBossMgr.ClickWorldBossFromWorld(gdid, this.Res.point);
    }

    public void OnSpecialLimitEvetnBtn()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnSpecialLimitEvetnBtn2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    private void OnSpecialLimitEvetnBtn2()
    {
    }

    public void OnEquipmentSkillBtn()
    {
        this.CloseWorldRes();
        this.CloseTS.callWhenFinished = "OnEquipmentSkillBtn2";
        this.CloseTS.eventReceiver = base.gameObject;
        this.OnclickSoundEffect(1);
    }

    private void OnEquipmentSkillBtn2()
    {
        this.SetFalse();
        ComponentBase componentBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Equipment/EquipmentSkillChoosePanel", 0);
        int formationCVId = Game.DockMgr.GetFormationCVId((this.myMarch == null) ? 0 : this.myMarch.formationId);
        componentBase.GetComponent<EquipmentSkillChoosePanel>().Init(formationCVId, this.myMarch);
    }

    /// <summary>
    /// Distance from the player's city to the tile in unit coordinates. It measures to the resource
    /// point when the tile has one, and otherwise to the tile's indices, which are already units.
    /// With no tile it returns 0, which passes any non-negative range limit.
    /// </summary>
    public int GetDistance()
    {
        if (this.myData == null)
        {
            return 0;
        }
        int distance = 0;
        if (this.myData.res != null)
        {
            WorldUnit worldUnit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
            WorldUnit tileUnit = World.TransformLandToUnit(this.myData.res.point.x, this.myData.res.point.y);
            distance = World.GetDistance(worldUnit.x, worldUnit.y, tileUnit.x, tileUnit.y);
        }
        else
        {
            WorldUnit cityUnit = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
            distance = World.GetDistance(cityUnit.x, cityUnit.y, this.myData.xIndex, this.myData.yIndex);
        }
        return distance;
    }

    /// <summary>
    /// Converts a land point to the view coordinates used by the camera: land to unit, then unit to
    /// view unit.
    /// </summary>
    private Vector2 GetViewVector(float x, float y)
    {
        WorldUnit worldUnit = World.TransformLandToUnit((int)x, (int)y);
        WorldUnit viewUnit = World.TransformUnitToViewUnit(worldUnit.x, worldUnit.y);
        return new Vector2((float)viewUnit.x, (float)viewUnit.y);
    }

    /// <summary>
    /// Opens the rally window with the second Init flag set to true, the wonder variant of DoRally.
    /// </summary>
    private void DoWonderRally(object obj)
    {
        ComponentBase componentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/WorldUI/WorldRallyUI", 0, 0);
        if (componentBase == null)
        {
            return;
        }
        componentBase.GetComponent<WorldRallyUI>().Init(this.Res, true, false, false);
    }

    /// <summary>
    /// The only way RepairFinger is shown; the next OnEnable hides it again.
    /// </summary>
    public void ShowRepairFinger()
    {
        this.RepairFinger.SetActive(true);
    }

    /// <summary>
    /// Handles onAllianceTowerMarchEvt, which stays subscribed while the panel is hidden, so it
    /// returns at once unless the panel is active. A value of 1 asks for confirmation before
    /// OpenItemSingle, and -1 opens it directly. Any other value only closes the loading indicator
    /// and the panel.
    /// </summary>
    public void MaintenanceOfTheQueue(PBInt isExist)
    {
        if (!base.gameObject.activeSelf)
        {
            return;
        }
        LittleLoading.Close();
        this.SetFalse();
        if (isExist.value == 1)
        {
            MessageCase messageCase = new MessageCase();
            string confirmText = ExlDataMgr.GetTranslation("{1712545}");
            messageCase.ShowWithTitle(ExlDataMgr.GetText(2000833), confirmText, WorldUIMain.Instance.CenterCityUI, new MessageCase.OnOK(this.OpenItemSingle), null, null, null, string.Empty);
            return;
        }
        if (isExist.value == -1)
        {
            this.OpenItemSingle(null);
        }
    }

    /// <summary>
    /// Opens the single-item window for item 3000 with RemoveAllianceBuilding as the use callback,
    /// so using the item sends the tower operation for the tile in Landdata.
    /// </summary>
    public void OpenItemSingle(object obj)
    {
        ComponentBase componentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle", 0, 0);
        if (componentBase == null)
        {
            return;
        }
        ItemSingle itemSingle = componentBase.GetComponent<ItemSingle>();
        int itemId = 3000;
        itemSingle.InitItemSingle(itemId, new ItemSingle.ItemUseFunction(this.RemoveAllianceBuilding), null, "Use Item", 0, "Target");
    }

    /// <summary>
    /// Only sets the tween receiver; no callback name is assigned here.
    /// </summary>
    public void WarSituationClick()
    {
        this.CloseTS.eventReceiver = base.gameObject;
    }

    private void OnclickSoundEffect(int type)
    {
    }

    /// <summary>
    /// Returns the march on show, or the type 25 march ShowLittleWonder found; null for plain
    /// tiles.
    /// </summary>
    public PBMarchInfo GetMarchInfo()
    {
        return this.myMarch;
    }

    /// <summary>
    /// Replaces the stored march without rebuilding the view. MarchChangeEvt then compares updates
    /// against this march's marchId.
    /// </summary>
    public void SetMarchInfo(PBMarchInfo march)
    {
        this.myMarch = march;
    }

    public GameObject AllObj;

    /// <summary>
    /// Closing tween. Every button handler rewrites its callWhenFinished string to choose which
    /// method runs after the fade.
    /// </summary>
    public TweenScale CloseTS;

    public TweenAlpha CircleTA;

    public TweenScale CircleTS;

    public TweenAlpha PowerTA;

    public TweenPosition PowerTP;

    public TweenAlpha ButtonTA;

    public TweenAlpha MarchTA;

    public TweenPosition MarchTP;

    public TweenAlpha ResNameTA;

    public TweenPosition ResNameTP;

    public TweenAlpha MarchSelectIconTA;

    public TweenScale MarchSelectIconTS;

    /// <summary>
    /// Position tweens for every button and arrow piece, addressed by fixed index: [0] to [3] and
    /// [31] are arrow pieces (see SetAllarrows), and the other indices are action buttons whose
    /// meaning is set in the prefab. The order must match the prefab, because inserting an entry
    /// shifts every index used in this class.
    /// </summary>
    public TweenPosition[] ButtonTP;

    private const int Speed = 50;

    public UILabel ResName;

    public UISprite LocationBg;

    public GameObject ResNumAll;

    public UILabel ResNum;

    public UISprite ResSprite;

    public UILabel LocationLabel;

    public UILabel PowerAndKill;

    public GameObject PowerAndkillBG;

    public GameObject MarchInfoOb;

    public GameObject ResInfoOb;

    public UILabel MarchLeftTime;

    public GameObject OutCircle;

    public GameObject MarchSeclectIcon;

    public GameObject MarchSeclectIconParent;

    /// <summary>
    /// Static, so the last support-army target is shared by every instance; OnSuppotArmy2 sets it
    /// together with SupportArmyY.
    /// </summary>
    public static float SupportArmyX;

    public static float SupportArmyY;

    public UILabel OcuubtnLabel;

    public UILabel AllianceBuildingLabel;

    public UITexture LittleWonderIcon;

    public UILabel LittleWonderAttackLabel;

    public GameObject RepairFinger;

    public GameObject AttackBtnEffect;

    public GameObject AttackInfoBtnEffect;

    /// <summary>
    /// Tile from the last InitResInfo. The "...2" actions read it after the panel has closed, so it
    /// must stay valid until they run.
    /// </summary>
    private WorldLandData myData;

    /// <summary>
    /// Resource record of the shown tile, or the wonder's record from InitWonder; null for empty
    /// land.
    /// </summary>
    private PBRss Res;

    /// <summary>
    /// Wonder data from the last InitWonder; ShowWonder does nothing while it is null.
    /// </summary>
    private S2CWonderInfo Wonder;

    /// <summary>
    /// March on show, or the player's type 25 march set by ShowLittleWonder. MarchChangeEvt
    /// compares it by marchId.
    /// </summary>
    private PBMarchInfo myMarch;

    /// <summary>
    /// Tile level saved by InitResInfo for OnScout2.
    /// </summary>
    private int level;

    /// <summary>
    /// True in march view; it makes Update refresh and follow the march.
    /// </summary>
    private bool isMarchAnimation;

    /// <summary>
    /// Turned off when the countdown reaches zero or when the panel closes.
    /// </summary>
    private bool StartCountDown;

    /// <summary>
    /// Seconds remaining, reduced each frame by RealTime.deltaTime.
    /// </summary>
    private float CountDown;

    private string CountDownText;

    /// <summary>
    /// Wonder holder name from InitWonder, handed to the wonder window by OnWonder2.
    /// </summary>
    private string AllianceNameOut = string.Empty;

    /// <summary>
    /// 0 for no occupant, a march view or a wonder; 1 for the player's own occupied tile, 2 for the
    /// player's alliance, 3 for anyone else. UpdateLeftCount and OnWarShipDetail2 branch on it.
    /// </summary>
    private int OccupyType;

    /// <summary>
    /// Gathering march cached by UpdateLeftCount, and cleared for each resource tile by ShowRes and
    /// ShowLeagueResourcePoint.
    /// </summary>
    private PBMarchInfo Resmarch;

    /// <summary>
    /// True from the start of a full close until the next OnEnable. While set, MarchChangeEvt
    /// ignores updates.
    /// </summary>
    private bool SetFalseing;

    /// <summary>
    /// Empty tile saved by ShowEmptyLand. It starts as a blank WorldLandData, so OnOccupy2 and
    /// RemoveAllianceBuilding never see null.
    /// </summary>
    private WorldLandData Landdata = new WorldLandData();

    /// <summary>
    /// True in pirate view; it makes Update take the PVE branch and FinishShow close the panel.
    /// </summary>
    private bool ISPVE;

    /// <summary>
    /// Last position given to setPos, which skips the projection when it is passed the same
    /// position again.
    /// </summary>
    private Vector3 targetPos;

    /// <summary>
    /// Button slots in local UI units. PositionN_k is slot k of an N-slot layout, running from
    /// right (positive x) to left. Position1_1, Position3_2 and Position5_3 share the top point (0,
    /// 115).
    /// </summary>
    private Vector3 Position5_1 = new Vector3(140f, -40f, 0f);

    private Vector3 Position5_2 = new Vector3(120f, 60f, 0f);

    private Vector3 Position5_3 = new Vector3(0f, 115f, 0f);

    private Vector3 Position5_4 = new Vector3(-120f, 60f, 0f);

    private Vector3 Position5_5 = new Vector3(-140f, -40f, 0f);

    private Vector3 Position4_1 = new Vector3(125f, -15f, 0f);

    private Vector3 Position4_2 = new Vector3(85f, 85f, 0f);

    private Vector3 Position4_3 = new Vector3(-85f, 85f, 0f);

    private Vector3 Position4_4 = new Vector3(-125f, -15f, 0f);

    private Vector3 Position3_1 = new Vector3(120f, 0f, 0f);

    private Vector3 Position3_2 = new Vector3(0f, 115f, 0f);

    private Vector3 Position3_3 = new Vector3(-120f, 0f, 0f);

    private Vector3 Position2_1 = new Vector3(120f, 0f, 0f);

    private Vector3 Position2_2 = new Vector3(-120f, 0f, 0f);

    private Vector3 Position1_1 = new Vector3(0f, 115f, 0f);

    /// <summary>
    /// Arrow-piece positions: PositionArrows1 to 3 for layouts of up to 3 buttons, then the 4_ and
    /// 5_ sets, picked by SetAllarrows.
    /// </summary>
    private Vector3 PositionArrows1 = new Vector3(-70f, 0f, 0f);

    private Vector3 PositionArrows2 = new Vector3(70f, 0f, 0f);

    private Vector3 PositionArrows3 = new Vector3(0f, 50f, 0f);

    private Vector3 PositionArrows4_1 = new Vector3(-75f, -10f, 0f);

    private Vector3 PositionArrows4_2 = new Vector3(75f, -10f, 0f);

    private Vector3 PositionArrows4_3 = new Vector3(50f, 40f, 0f);

    private Vector3 PositionArrows4_4 = new Vector3(-50f, 40f, 0f);

    /// <summary>
    /// These are Vector2 fields filled from Vector3 values, so the z of 0 is dropped and comes back
    /// as 0 when they are passed on as Vector3.
    /// </summary>
    private Vector2 PositionArrows5_1 = new Vector3(-72f, 30f, 0f);

    private Vector2 PositionArrows5_2 = new Vector3(72f, 30f, 0f);

    private Vector2 PositionArrows5_3 = new Vector3(0f, 50f, 0f);

    private Vector2 PositionArrows5_4 = new Vector3(-85f, -35f, 0f);

    private Vector2 PositionArrows5_5 = new Vector3(85f, -35f, 0f);

    /// <summary>
    /// Numerator of the distance scale in setPos; 1100 gives scale 1 at 1100 units from the camera.
    /// </summary>
    private float m_sacle = 1100f;

    /// <summary>
    /// Scratch tiles filled by cityUsePoints on every call and returned inside its list.
    /// </summary>
    private WorldUnit Upland = new WorldUnit();

    private WorldUnit Leftland = new WorldUnit();

    private WorldUnit Rightland = new WorldUnit();

    /// <summary>
    /// Opening NGUI color tag for the numbers in OnTipsInfo; Colorend closes it.
    /// </summary>
    private string Green = "[9BFF7C]";

    private string Colorend = "[-]";

    /// <summary>
    /// Set by ShowLittleWonder (true only in state 3) and passed to the reward window.
    /// </summary>
    private bool MinMiracleStrct;

    /// <summary>
    /// Set by OnAttack2 and OnRally2 when a shielded target can still be attacked through an
    /// enabled break-shield skill.
    /// </summary>
    private bool isenForcementAttack;
}
