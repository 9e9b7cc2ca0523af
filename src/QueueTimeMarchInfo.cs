/*
 * Drives one row of the march queue UI by mapping a march record's state to a queue type, then
 * updating the countdown label and slider each frame. InitQueueTimeMarchInfo must be called first,
 * because Update reads MarchInfo and the mode flags it sets. Non-resource marches use the
 * per-frame countdown guarded by bol, and resource marches use the once-a-second refresh guarded
 * by bol1. March type 29 in state 5 also runs a points display. A click opens the item speed-up
 * window, queues a camera move that the next Update performs through ShowLoadRes, or requests
 * alliance marches and waits for the reply event.
 */
using System.Collections.Generic;
using UnityEngine;

public class QueueTimeMarchInfo : MonoBehaviour
{
    public UISlider queueSlider;
    public UILabel labName;
    public UILabel timeLab;
    public UIButton SpeedUpBtn;
    private int MarchKey;
    /// <summary>
    /// While true, Update redraws the countdown every frame and swaps the name text every three
    /// seconds; it is set for every queue type except resource and cleared once curTime reaches
    /// targetTime.
    /// </summary>
    private bool bol;
    /// <summary>
    /// While true, the once-a-second refresh shows the resource countdown; it is set only for the
    /// resource type and cleared when curTime passes targetTime, which also hides this object.
    /// </summary>
    private bool bol1;
    /// <summary>
    /// Set when a click sends the alliance marches request; until then the reply handler ignores
    /// the event.
    /// </summary>
    private bool isBtnClick;
    private net_pb.PBMarchInfo MarchInfo = new net_pb.PBMarchInfo();
    /// <summary>
    /// Land data at the gathering target, filled by a click in state 5; ifShowData tells the next
    /// Update to pass it to ShowLoadRes.
    /// </summary>
    private WorldLandData data;
    private bool ifShowData;
    private QueueTimeType QTimeType = QueueTimeType.QUEUE_NULL;
    /// <summary>
    /// Seconds until the next once-a-second refresh; it counts down with RealTime.deltaTime and is
    /// reset to 1.
    /// </summary>
    private double refreshCountTime;
    /// <summary>
    /// Seconds left before the name label switches between the detail text and the type name; it is
    /// reset to 3 on each switch.
    /// </summary>
    private float TICKT_TIME = 3f;
    /// <summary>
    /// Picks the text for the next switch: true gives InitShowInfo, false the type name.
    /// </summary>
    private bool changebol;
    /// <summary>
    /// Selects which of the three points texts the type 29 display shows, cycling 0, 1, 2 every
    /// three seconds of real time.
    /// </summary>
    private int showType;
    private int tempCurrentCount;
    private int tempMaxCount;
    private List<net_pb.PBMarchInfo> RallyMarchesList = new List<net_pb.PBMarchInfo>();
    /// <summary>
    /// Ratio of alliance to personal points per minute, used to scale the personal totals; defaults
    /// to 1.5.
    /// </summary>
    private float allianceRoleBiLi;
    /// <summary>
    /// Personal points earned per minute; totals are divided by it to get minutes, so it must not
    /// be zero when type 29 is set up.
    /// </summary>
    private int oneIntergal = 2;
    private int leagueRssCd;
    /// <summary>
    /// Server time in milliseconds at which the type 29 gathering reaches tempMaxCount.
    /// </summary>
    private long gatheringTargetTime;
    private long gatheringTime;
    private string leagueRssProgressStr;
    /// <summary>
    /// Real time after which showType advances next.
    /// </summary>
    private float startNextFrame;

    private void Awake()
    {
        this.queueSlider.value = 0f;
    }

    private void OnEnable()
    {
        // Subscribed only while enabled so a hidden row does not react to the reply; OnDisable can
        // remove it with a new delegate because delegates with the same target and method compare
        // equal.
        Singleton<Game>.Instance.HallWarAllianceMarches += new Game.OnHallWarAllianceMarches(this.Instance_HallWarAllianceMarches);
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.HallWarAllianceMarches -= new Game.OnHallWarAllianceMarches(this.Instance_HallWarAllianceMarches);
    }

    /// <summary>
    /// Acts only after a click has sent the request: it closes the loading overlay, enables the
    /// button again and keeps the rally marches list.
    /// </summary>
    private void Instance_HallWarAllianceMarches(net_pb.S2CAllianceMarches Marches)
    {
        if (this.isBtnClick)
        {
            LittleLoading.Close();
            this.SpeedUpBtn.isEnabled = true;
            this.RallyMarchesList = Marches.rally_marches;
        }
    }

    /// <summary>
    /// Chooses the click action by state. States other than 5, 7 and 11 open the item window for
    /// speed-up items on this march. State 5 loads the target land and leaves the camera move to
    /// Update. State 11 with march type 7 or 9 does nothing. The rest ask the server for alliance
    /// marches and lock the button until the reply.
    /// </summary>
    private void ClickQueueSpeedUp()
    {
        if (((this.MarchInfo.state != 7) && (this.MarchInfo.state != 5)) && (this.MarchInfo.state != 11))
        {
            ComponentBase itemWindow = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon", 0, 0);
            if (itemWindow == null)
            {
                return;
            }
            ((ItemCommon) itemWindow).InitItemCommon(7, new ItemCommon.ItemUseFunction(WorldUIMain.Instance.MarchSpeenUpProcess), this.MarchInfo.marchId);
            return;
        }
        if (this.MarchInfo.state == 5)
        {
            // The target is in land coordinates and is turned into a unit before the land lookup.
            WorldUnit unit = World.TransformLandToUnit(this.MarchInfo.target.x, this.MarchInfo.target.y);
            this.data = World.Instance.GetWorldLandData(unit.x, unit.y, false);
            if (this.data != null)
            {
                this.ifShowData = true;
            }
            return;
        }
        if ((this.MarchInfo.state == 11) && ((this.MarchInfo.marchType == 7) || (this.MarchInfo.marchType == 9)))
        {
            return;
        }
        // The overlay and the disabled button stay until Instance_HallWarAllianceMarches closes
        // and re-enables them.
        LittleLoading.Open(10f);
        GameSendMsg.HallOfWarAllianceMarches(Game.AlliancesMgr.GetWarCount());
        this.SpeedUpBtn.isEnabled = false;
        this.isBtnClick = true;
    }

    /// <summary>
    /// Removes the first type 1 watch tower entry whose target point equals (x, y), then turns off
    /// the red frame and red light. The inner loop stops at the first type 1 entry without a target
    /// point. The break right after Remove is needed because continuing a foreach over a changed
    /// list throws.
    /// </summary>
    private void FindTargetPoint(int x, int y)
    {
        for (int k = 0; k < Game.MyMarchListMgr.WatchTowerInfoList.Count; k++)
        {
            foreach (net_pb.S2CWatchInfo info in Game.MyMarchListMgr.WatchTowerInfoList)
            {
                if (info.type == 1)
                {
                    if ((info.hint.target == null) || (info.hint.target.point == null))
                    {
                        break;
                    }
                    if ((x == info.hint.target.point.x) && (info.hint.target.point.y == y))
                    {
                        Game.MyMarchListMgr.WatchTowerInfoList.Remove(info);
                        if (WorldUIMain.Instance.RedKuang.gameObject.activeSelf)
                        {
                            WorldUIMain.Instance.RedKuang.gameObject.SetActive(false);
                        }
                        WorldUIMain.Instance.SetRedLight(false);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Closes all panels and stores this march's id as WorldMarchMgr.CurrentMarchID; when not in
    /// the world it also calls MoveCloud twice.
    /// </summary>
    public void GotoWorld()
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        WorldMarchMgr.CurrentMarchID = this.MarchInfo.marchId;
        if (!WorldUIMain.Instance.isInWorld)
        {
            WorldUIMain.Instance.MoveCloud();
            WorldUIMain.Instance.MoveCloud();
        }
    }

    public void InitQueueTimeMarchInfo(int key, net_pb.PBMarchInfo info)
    {
        this.MarchKey = key;
        // Gives each row's button a per-key name, for example key 3 gives marchTime3.
        this.SpeedUpBtn.name = "marchTime" + key;
        this.QTimeMarchInfo(info);
    }

    /// <summary>
    /// Builds the detail text from the slot type's format string. States 1 to 3 fill it with the
    /// target's view coordinates, state 6 with the origin's, and state 5 with 0 and getCount.
    /// States 7 and 12 use the string as is, and any other state leaves the label empty.
    /// </summary>
    private void InitShowInfo()
    {
        string slotsShowInfo = ExlField_SlotsType.GetSlotsShowInfo((int) this.QTimeType);
        string showText = string.Empty;
        WorldUnit unit = World.TransformLandToUnit(this.MarchInfo.target.x, this.MarchInfo.target.y);
        if (this.MarchInfo.state == 6)
        {
            // A returning march shows where it came from, so the origin replaces the target.
            unit = World.TransformLandToUnit(this.MarchInfo.origin.x, this.MarchInfo.origin.y);
        }
        WorldUnit viewUnit = World.TransformUnitToViewUnit(unit.x, unit.y);
        if (((this.MarchInfo.state == 1) || (this.MarchInfo.state == 2)) || (this.MarchInfo.state == 3))
        {
            showText = string.Format(slotsShowInfo, viewUnit.x, viewUnit.y);
        }
        else if (this.MarchInfo.state == 5)
        {
            showText = string.Format(slotsShowInfo, 0, this.MarchInfo.getCount);
        }
        else if (this.MarchInfo.state == 6)
        {
            showText = string.Format(slotsShowInfo, viewUnit.x, viewUnit.y);
        }
        else if ((this.MarchInfo.state == 7) || (this.MarchInfo.state == 12))
        {
            showText = slotsShowInfo;
        }
        this.labName.text = showText;
    }

    private void InitShowTypeInfo()
    {
        this.labName.text = ExlField_SlotsType.GetSlotsShowType((int) this.QTimeType);
    }

    /// <summary>
    /// Stores the march and maps its state to a queue type: 1 to 3 marching, 5 resource, 6
    /// returning, 7 and 11 war, 12 alliance repair. A state outside these keeps the previous
    /// QTimeType. Resource, war and repair hide the speed-up button. The method ends by showing the
    /// type name and choosing the update mode.
    /// </summary>
    private void QTimeMarchInfo(net_pb.PBMarchInfo info)
    {
        this.MarchInfo = info;
        // The button is shown by default; the branches below hide it where no speed-up applies.
        this.SpeedUpBtn.gameObject.SetActive(true);
        if (((this.MarchInfo.state == 1) || (this.MarchInfo.state == 2)) || (this.MarchInfo.state == 3))
        {
            this.QTimeType = QueueTimeType.QUEUE_MARING;
        }
        else if (this.MarchInfo.state == 5)
        {
            this.SpeedUpBtn.gameObject.SetActive(false);
            this.QTimeType = QueueTimeType.QUEUE_RESOURCE;
            if (this.SpeedUpBtn.GetComponentInChildren<UILabel>() != null)
            {
                this.SpeedUpBtn.GetComponentInChildren<UILabel>().GetComponent<UIWidget>().color = Color.black;
            }
            // For march type 29, the gathering totals are worked out from the server clock.
            // scoutType holds the start time in seconds, stored here as milliseconds. For example,
            // getCount 10, 7 minutes elapsed and 2 points a minute give tempMaxCount 24 and a
            // target of start + 12 minutes.
            if (this.MarchInfo.marchType == 29)
            {
                // Defaults kept when building row 300 is missing.
                this.allianceRoleBiLi = 1.5f;
                this.oneIntergal = 2;
                ExlRow rowById = ExlDataMgr.BattleBuilding.GetRowById(300);
                if (rowById != null)
                {
                    this.oneIntergal = int.Parse(rowById.GetRowField(ExlField_BattleBuilding.PerMinPersonalPoint).ToString());
                    // For example, 2 personal and 3 alliance points a minute give oneIntergal 2
                    // and allianceRoleBiLi 1.5.
                    this.allianceRoleBiLi = ((float) int.Parse(rowById.GetRowField(ExlField_BattleBuilding.PerMinAlliancePoint).ToString())) / this.oneIntergal;
                }
                this.gatheringTime = this.MarchInfo.scoutType * 1000L;
                // Integer division floors the minutes, so 7 minutes 50 seconds count as 7.
                int elapsedMinutes = Mathf.FloorToInt((int)((Game.GetServerTimeMilliseconds() - this.gatheringTime) / 1000L) / 60);
                this.tempMaxCount = (int) (this.MarchInfo.getCount + (elapsedMinutes * this.oneIntergal));
                // tempMaxCount / oneIntergal is integer division, so with 2 points a minute a
                // total of 25 gives 12 minutes.
                this.gatheringTargetTime = this.gatheringTime + ((this.tempMaxCount / this.oneIntergal) * 60000);
            }
        }
        else if (this.MarchInfo.state == 6)
        {
            this.QTimeType = QueueTimeType.QUEUE_RETURNING;
            // Clears the watch tower alert aimed at this march's target.
            this.FindTargetPoint(info.target.x, info.target.y);
        }
        else if ((this.MarchInfo.state == 7) || (this.MarchInfo.state == 11))
        {
            this.QTimeType = QueueTimeType.QUEUE_WAR;
            this.SpeedUpBtn.gameObject.SetActive(false);
            if (this.SpeedUpBtn.GetComponentInChildren<UILabel>() != null)
            {
                this.SpeedUpBtn.GetComponentInChildren<UILabel>().GetComponent<UIWidget>().color = Color.black;
            }
        }
        else if (this.MarchInfo.state == 12)
        {
            this.QTimeType = QueueTimeType.QUEUE_ALLIANCEREPAIR;
            this.SpeedUpBtn.gameObject.SetActive(false);
            if (this.SpeedUpBtn.GetComponentInChildren<UILabel>() != null)
            {
                this.SpeedUpBtn.GetComponentInChildren<UILabel>().GetComponent<UIWidget>().color = Color.black;
            }
        }
        else if (this.MarchInfo.marchType == 29)
        {
            this.allianceRoleBiLi = 1.5f;
            this.oneIntergal = 2;
            ExlRow buildingRow = ExlDataMgr.BattleBuilding.GetRowById(300);
            if (buildingRow != null)
            {
                this.oneIntergal = int.Parse(buildingRow.GetRowField(ExlField_BattleBuilding.PerMinPersonalPoint).ToString());
                this.allianceRoleBiLi = ((float) int.Parse(buildingRow.GetRowField(ExlField_BattleBuilding.PerMinAlliancePoint).ToString())) / this.oneIntergal;
            }
            this.gatheringTime = this.MarchInfo.scoutType * 1000L;
            int passedMinutes = Mathf.FloorToInt((int)((Game.GetServerTimeMilliseconds() - this.gatheringTime) / 1000L) / 60);
            this.tempMaxCount = (int) (this.MarchInfo.getCount + (passedMinutes * this.oneIntergal));
            this.gatheringTargetTime = this.gatheringTime + ((this.tempMaxCount / this.oneIntergal) * 60000);
        }
        this.InitShowTypeInfo();
        // Only one of the two update modes runs: resource marches use the one-second refresh, and
        // every other type uses the per-frame countdown.
        if (this.QTimeType != QueueTimeType.QUEUE_RESOURCE)
        {
            this.bol = true;
            this.bol1 = false;
        }
        else
        {
            this.bol = false;
            this.bol1 = true;
        }
    }

    /// <summary>
    /// Writes the text into the button's child label when the button has one.
    /// </summary>
    private void SetText(string temp)
    {
        if (this.SpeedUpBtn.GetComponentInChildren<UILabel>() != null)
        {
            this.SpeedUpBtn.GetComponentInChildren<UILabel>().text = temp;
        }
    }

    /// <summary>
    /// Moves the camera to the march, or enters the world if outside it. Resource types 7 to 10
    /// also open the resource info panel. Every type clears the pending flag, so this runs
    /// once per click.
    /// </summary>
    private void ShowLoadRes()
    {
        if (((this.data.res != null) && (this.data.res.type >= 7)) && (this.data.res.type <= 10))
        {
            if (!WorldUIMain.Instance.isInWorld)
            {
                this.GotoWorld();
            }
            else
            {
                Vector3 marchGotoPosition = World.Instance.GetWorldMarchMgr(this.MarchInfo.marchId).MarchGotoPosition;
                World.Instance.GotoPixelPosition(marchGotoPosition.x, marchGotoPosition.y, true, false, false, false, 0.3f);
                WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();
            }
            WorldUIMain.Instance.WorldResInfoLocal(this.data);
            this.ifShowData = false;
        }
        else if ((this.data.res == null) || (((this.data.res.type != 7) && (this.data.res.type != 8)) && ((this.data.res.type != 9) && (this.data.res.type != 10))))
        {
            if (WorldUIMain.Instance.isInWorld)
            {
                Vector3 marchGotoPosition = World.Instance.GetWorldMarchMgr(this.MarchInfo.marchId).MarchGotoPosition;
                World.Instance.GotoPixelPosition(marchGotoPosition.x, marchGotoPosition.y, true, false, false, false, 0.3f);
                WorldInit.Instance.WorldUpdateWaterControl.SetWaterPosByCamera();
            }
            else
            {
                this.GotoWorld();
            }
            this.ifShowData = false;
        }
    }

    private void Start()
    {
    }

    /// <summary>
    /// Runs four independent steps each frame: the type 29 points progress, the deferred
    /// ShowLoadRes call, the per-frame countdown while bol is set, and the once-a-second resource
    /// refresh while bol1 is set. This method only reads curTime and targetTime.
    /// </summary>
    private void Update()
    {
        // Points are shown only for a type 29 march in state 5 while the league join state is
        // true.
        if ((((this.MarchInfo != null) && (this.MarchInfo.marchType == 29)) && ((Game.LeagueMatchMgr != null) && Game.LeagueMatchMgr.GetJoinState())) && (this.MarchInfo.state == 5))
        {
            if (Time.realtimeSinceStartup > this.startNextFrame)
            {
                this.startNextFrame = Time.realtimeSinceStartup + 3f;
                this.showType++;
                this.showType = this.showType % 3;
            }
            // For example, 150 seconds left at 2 points a minute give ceil(2.5) * 2 = 6 points
            // still to come; with tempMaxCount 24 the slider reads 18 / 24 = 0.75.
            this.leagueRssCd = (int) ((this.gatheringTargetTime - Game.GetServerTimeMilliseconds()) / 1000L);
            this.tempCurrentCount = Mathf.CeilToInt(this.leagueRssCd / 60f) * this.oneIntergal;
            switch (this.showType)
            {
                case 0:
                    // Case 0 shows alliance points by scaling with allianceRoleBiLi, so 18/24 with
                    // 1.5 reads 27/36; case 1 shows personal points and case 2 the time left.
                    this.leagueRssProgressStr = string.Format("{0}{1}/{2}", ExlDataMgr.GetText(2000919), (this.tempMaxCount - this.tempCurrentCount) * this.allianceRoleBiLi, this.tempMaxCount * this.allianceRoleBiLi);
                    break;

                case 1:
                    this.leagueRssProgressStr = string.Format("{0}{1}/{2}", ExlDataMgr.GetText(2000920), this.tempMaxCount - this.tempCurrentCount, this.tempMaxCount);
                    break;

                case 2:
                    this.leagueRssProgressStr = string.Format("{0}{1}", ExlDataMgr.GetText(2000961), DateTimeExtend.ToHourMinuteSecondString(this.leagueRssCd));
                    break;
            }
            this.timeLab.text = this.leagueRssProgressStr;
            this.queueSlider.value = (this.tempMaxCount - this.tempCurrentCount) / ((float) this.tempMaxCount);
        }
        if (this.ifShowData)
        {
            this.ShowLoadRes();
        }
        if (this.bol)
        {
            // For example, curTime 30 and targetTime 120 show 90 formatted as time and put the
            // slider at 0.25.
            this.timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int) (this.MarchInfo.targetTime - this.MarchInfo.curTime));
            this.queueSlider.value = ((float) this.MarchInfo.curTime) / ((float) this.MarchInfo.targetTime);
            if (this.MarchInfo.curTime >= this.MarchInfo.targetTime)
            {
                this.bol = false;
            }
            // Every three seconds of real time, the name label flips between the detail text and
            // the type name.
            this.TICKT_TIME -= RealTime.deltaTime;
            if (this.TICKT_TIME <= 0f)
            {
                if (this.changebol)
                {
                    this.InitShowInfo();
                    this.TICKT_TIME = 3f;
                    this.changebol = false;
                }
                else
                {
                    this.InitShowTypeInfo();
                    this.TICKT_TIME = 3f;
                    this.changebol = true;
                }
            }
        }
        // The wait counts down by RealTime.deltaTime; when it reaches zero the block runs and
        // resets the wait to one second.
        if (this.refreshCountTime > 0.0)
        {
            this.refreshCountTime -= RealTime.deltaTime;
        }
        else
        {
            this.refreshCountTime = 1.0;
            if (this.bol1)
            {
                // Shows label text 1030 and the time left; once curTime passes targetTime, the row
                // hides itself.
                if (this.MarchInfo.curTime <= this.MarchInfo.targetTime)
                {
                    this.timeLab.text = string.Empty;
                    this.labName.text = ExlDataMgr.GetText(1030);
                    this.timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int) (this.MarchInfo.targetTime - this.MarchInfo.curTime));
                    this.queueSlider.value = ((float) this.MarchInfo.curTime) / ((float) this.MarchInfo.targetTime);
                }
                else
                {
                    this.bol1 = false;
                    base.gameObject.SetActive(false);
                }
            }
        }
    }
}
