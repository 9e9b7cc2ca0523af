/*
 * A NGUI list row for the war hall that shows one rally or march: who leads it, its target, its
 * troop totals, a countdown and an action button. InitHallOfWarList fills the row from a march
 * record. HallType 0 shows an outgoing rally and HallType 1 shows a march against a defended
 * target. While the row is enabled it listens for game events: march changes throttle a refresh
 * request, defence formation data refills the troop label, and uploaded avatars replace the head
 * icons. Update runs the countdown. OnClick opens the detail window, and ClickCancle runs the
 * button action after a confirmation where one is needed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WarItemList : MonoBehaviour
{
    public int MarchId = 0;
    public UILabel RallyOwnerLab;
    public UILabel TargetLab;
    public UILabel RallyCountLab;
    public UISlider TimeSlider;
    public UILabel TimeUntilLab;
    public UILabel TimeLab;
    public GameObject Effect;
    public UITexture AttackIcon;
    public UITexture DefenceIcon;
    public UIButton CancleBtn;
    public UILabel CancleBtnLabel;
    public GameObject AttackObj;
    public GameObject DefenceObj;
    public UILabel StateLabel;
    public UILabel ZoneLabel;
    int MarchState = 0;//打开战术的状态1可以打开，2返回，3已加入，4时间不够，5已摧毁
    /// <summary>
    /// Turns the Update countdown on; InitHallOfWarList sets it and Update clears it once the time
    /// reaches zero.
    /// </summary>
    bool bol = false;
    /// <summary>
    /// Seconds left on the countdown. Update lowers it each frame, and SetState and OnClick read
    /// it.
    /// </summary>
    float TimeSecond = 0;
    /// <summary>
    /// Divisor for the slider fill; InitHallOfWarList sets it to the march's targetTime.
    /// </summary>
    float AllTimeSecond = 0;
    /// <summary>
    /// RealTime.time taken when the row was set up, so OnEnable can subtract the time that passed
    /// while the row was disabled.
    /// </summary>
    float InitRealTime = 0;
    /// <summary>
    /// Starts as an empty record so OnEnable, the event handlers and OnClick can read fields before
    /// InitHallOfWarList runs.
    /// </summary>
    net_pb.PBMarchInfo MarchInfos = new net_pb.PBMarchInfo();
    /// <summary>
    /// Defence formation last received for this row's target; it stays null until AddDefenceForces
    /// matches one, and OnClick passes it on.
    /// </summary>
    net_pb.S2CDefendWarshipFormation Defencer;
    List<net_pb.PBIntKeyValue> mCount = new List<net_pb.PBIntKeyValue>();
    int RallyCount = 0;
    int PrepareCount = 0;
    int JoinRally = 0;
    int AllLimit = 0;
    int RallyTotal = 0;
    int HallType = 0;
    /// <summary>
    /// NGUI colour tags placed in front of label text; each colours the text that follows it.
    /// </summary>
    string Blue = "[0F87DA]";
    string Green = "[45F72E]";
    string Red = "[FF5353]";
    string AlreadyJoin = string.Empty;
    string AlreadyDestroy = string.Empty;
    string LackOfTime = string.Empty;
    string CanJoin = string.Empty;
    bool IsPVERally = false; //判断是否为pve集结
    /// <summary>
    /// Last march change seen per marchId, used by SendToGetRallyList to skip repeat requests;
    /// OnDisable empties it.
    /// </summary>
    Dictionary<int, net_pb.PBMarchInfo> CachChangeMarches = new Dictionary<int, net_pb.PBMarchInfo>();
    net_pb.S2CAllianceMarches marches = new net_pb.S2CAllianceMarches();
    List<net_pb.PBIntKeyValue> warcount = new List<net_pb.PBIntKeyValue>();

    /// <summary>
    /// Resets the counters, hides the urgency effect and builds the four coloured state texts that
    /// SetState puts on StateLabel.
    /// </summary>
    void Awake()
    {
        JoinRally = 0;
        RallyCount = 0;
        AllLimit = 0;
        RallyTotal = 0;
        PrepareCount = 0;
        Effect.SetActive(false);
        AlreadyJoin = Red + ExlDataMgr.GetText(2000294);
        AlreadyDestroy = Red + ExlDataMgr.GetText(2000292);
        LackOfTime = Red + ExlDataMgr.GetText(2000293);
        CanJoin = Green + ExlDataMgr.GetText(2000291);
    }

    void OnEnable()
    {
        // The countdown is rebuilt from the stored target and current times, less the time passed
        // since setup. A march that was never set up has targetTime 0 and keeps the current value.
        if (MarchInfos.targetTime != 0.0f)
        {
            TimeSecond = MarchInfos.targetTime - MarchInfos.curTime - (RealTime.time - InitRealTime);
        }

        // Each of these three subscriptions has a matching removal in OnDisable, so a disabled row
        // gets no events and the singleton holds no handler for it.
        Singleton<Game>.Instance.DefendWarshipFormation += AddDefenceForces;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += Instance_S2CPlayerMarchChangeEvt;
        Singleton<Game>.Instance.OnS2CGetUploadPhotoEvent += new Game.OnS2CGetUploadPhoto(s2cGetUploadPhotoDSuccess);
    } 

    void OnDisable()
    {
        Singleton<Game>.Instance.DefendWarshipFormation -= AddDefenceForces;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= Instance_S2CPlayerMarchChangeEvt;
        Singleton<Game>.Instance.OnS2CGetUploadPhotoEvent -= s2cGetUploadPhotoDSuccess;
        // Emptying the cache means the first change seen after the row is enabled again always
        // sends a request.
        CachChangeMarches.Clear();
    }

    /// <summary>
    /// Decides whether a march change belongs to this row, refreshes the alliance march list if it
    /// does, and then rebuilds the button state in every case.
    /// </summary>
    private void Instance_S2CPlayerMarchChangeEvt(net_pb.PBMarchInfo info)
    {
        // In the rally hall a change matches by rallyId; it refreshes when a march enters state 7
        // or moves from state 7 to state 1.
        if (info.rallyId.Equals(MarchInfos.rallyId) && HallType == 0)
        {
            if (info.state == 7 || (info.state == 1 && info.oldState == 7))
            {
              SendToGetRallyList(info);
            }
        }
        else if (HallType == 1)
        {
            // In the other hall a change matches by target coordinates and marchType 12; it
            // refreshes on entering or leaving state 8.
            if (info.target.x == MarchInfos.target.x && info.target.y == MarchInfos.target.y && info.marchType == 12)
            {
                if (info.state == 8 || info.oldState == 8)
                {
                    SendToGetRallyList(info);
                }
            }
        }
        SetBtn();
    }

    /// <summary>
    /// Sends the alliance march list request unless the same state and targetTime were already seen
    /// for this marchId.
    /// </summary>
    void SendToGetRallyList(net_pb.PBMarchInfo info)
    {
        //防止发协议过于频繁
        if (CachChangeMarches.ContainsKey(info.marchId))
        {
            // A repeat with the same state and targetTime only replaces the cached record and
            // sends nothing. The first change for a marchId is cached and sent.
            if (CachChangeMarches[info.marchId].state == info.state && CachChangeMarches[info.marchId].targetTime == info.targetTime)
            {
                CachChangeMarches[info.marchId] = info;
                return;
            }
        }
        else
        {
            CachChangeMarches.Add(info.marchId, info);
        }

        // Opens a blocking loader with a 10 second limit while the reply is awaited.
        LittleLoading.Open(10.0f);
        GameSendMsg.HallOfWarAllianceMarches(Game.AlliancesMgr.GetWarCount());
    }

    /// <summary>
    /// Handles defence formation data for this row's target only. It totals the ships in the
    /// formation and the prepared troops, then rewrites the troop label.
    /// </summary>
    void AddDefenceForces(net_pb.S2CDefendWarshipFormation Defencer)
    {
        if (Defencer.roleId == MarchInfos.targetRoleId)
        {
            RallyCount = 0;
            PrepareCount = 0;
            this.Defencer = Defencer;
            if (Defencer.defendWarShipFormation.ship != null)
            {
                for (int i = 0; i < Defencer.defendWarShipFormation.ship.Count; i++)
                {
                    // The count is rebuilt from zero on each call, so repeated events replace the
                    // total instead of adding to it.
                    RallyCount += Defencer.defendWarShipFormation.ship[i].num;
                }
            }

            for (int p = 0; p < Defencer.prepare.Count; p++)
            {
                PrepareCount += Defencer.prepare[p].value;
            }
 

            // The limit is (command value + flat buff 119) scaled by (10000 + buff 54) / 10000 in
            // integer maths, then times 6. For example, command 1000, flat 0 and buff 2000 give
            // 1000*12000/10000 = 1200, then 7200.
            AllLimit = ((ExlField_CVData.GetCommandRealValue(Defencer.aircraftCarrier.infoId, Defencer.aircraftCarrier.level) + ExlField_CVData.GetAddBuffer(Defencer.aircraftCarrier.infoId, 119)) * (10000 + ExlField_CVData.GetAddBuffer(Defencer.aircraftCarrier.infoId, 54)) / 10000) * 6;

            if (IsPVERally)
            {
                // For a pirate rally the extra capacity is the limit times one less than the
                // pirate's rally count; a limit of 7200 with a rally count of 4 gives 21600.
                RallyTotal = AllLimit * (ExlField_PirateData.GetRallyCountByID(MarchInfos.pirateId) - 1);
                // Label layout: own ships, green prepared, blue joined, white slash, limit, green
                // prepare capacity times 6, blue rally total.
                RallyCountLab.text = RallyCount.ToString() + Green + "+" + PrepareCount.ToString() + Blue + "+" + JoinRally.ToString() + "[FFFFFF]/" + AllLimit.ToString() + Green + "+" + Defencer.prepareCapacity * 6 + Blue + "+" + RallyTotal.ToString();
            }
            else
            {
                RallyCountLab.text = RallyCount.ToString() + Green + "+" + PrepareCount.ToString() + Blue + "+" + JoinRally.ToString() + "[FFFFFF]/" + AllLimit.ToString() + Green + "+" + Defencer.prepareCapacity * 6 + Blue + "+" + RallyTotal.ToString();
            }
           
           

           
        }
    }

    /// <summary>
    /// Counts down in unscaled real time, writes the time label and fills the slider.
    /// </summary>
    void Update()
    {
        if (bol)
        {
            // At zero the countdown stops and the label keeps its last value; the row does not
            // request fresh data here.
            if (TimeSecond <= 0.0f)
            {
                bol = false;
                GameDebug.Log("时间到了网服务器同步消息");
                return;
            }
            TimeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)TimeSecond);
            // Below 900 seconds the effect is turned on. Nothing in this class turns it off
            // afterwards, apart from Awake.
            if (TimeSecond < 900.0f)
            {
                if (!Effect.activeSelf)
                {
                    Effect.SetActive(true);
                }
            }
            // The label shows the value from before this frame's decrement, so it can lag by one
            // frame.
            TimeSecond -= RealTime.deltaTime;
            // With targetTime 1000 and curTime 400 the countdown starts at 600, so the slider
            // starts at 0.4 and fills toward 1.
            TimeSlider.value = 1.0f - (TimeSecond / AllTimeSecond);
        }
    }
    /// <summary>
    /// 初始化战术大厅列表
    /// </summary>
    /// <param name="Info"></param>
    public void InitHallOfWarList(net_pb.PBMarchInfo Info, int Type, List<net_pb.PBIntKeyValue> marchCount,net_pb.S2CAllianceMarches marches)
    {
        // Sets up the row from a march record. Type 0 is the rally hall and 1 is the defence hall.
        // marchCount holds joined troop counts keyed by marchId.
        SetZoneLabel(Info.country);
        this.marches = marches;
        HallType = Type;
        // SetRallyType needs only HallType, so it can run before MarchInfos is assigned.
        SetRallyType();
        MarchInfos = Info;
        if (MarchInfos.marchType == 21)
        {
            IsPVERally = true;
        }
        else
        { IsPVERally = false; }

        // State 7 gets a white countdown and text 2837. Any other state gets red and text 2838.
        if (MarchInfos.state == 7)
        {
            TimeUntilLab.text = ExlDataMgr.GetText(2837);
            TimeLab.color = Color.white;
        }
        else
        {
            TimeUntilLab.text = ExlDataMgr.GetText(2838);
            TimeLab.color = new Color(194f / 255f, 14f / 255f, 16f / 255f);
        }
        MarchId = Info.marchId;
        // In the rally hall the rally owner is the attack icon. In the defence hall the roles swap
        // and the target is the attack icon. Each photo request is answered through
        // s2cGetUploadPhotoDSuccess.
        if (Type == 0)
        {
            AttackIcon.mainTexture = GameAssetCache.LoadTexture("Textures/HeadIcons/" + MarchInfos.avatar);


            GameSendMsg.C2SGetUploadPhoto(MarchInfos.roleId);


            // A pirate rally has no target player, so the defence icon comes from the pirate's
            // table row and no photo is requested.
            if (Info.marchType == 21)
            {
                ExlRow row = ExlDataMgr.PirateData.GetRowById(Info.pirateId);
                DefenceIcon.mainTexture = GameAssetCache.LoadTexture(row.GetRowField(ExlField_PirateData.PirateHead).ToString());

            }
            else
            {
                DefenceIcon.mainTexture = GameAssetCache.LoadTexture("Textures/HeadIcons/" + MarchInfos.targetAvatar);


                GameSendMsg.C2SGetUploadPhoto(MarchInfos.targetRoleId);
            }
        }
        else
        {
            AttackIcon.mainTexture = GameAssetCache.LoadTexture("Textures/HeadIcons/" + MarchInfos.targetAvatar);


            GameSendMsg.C2SGetUploadPhoto(MarchInfos.targetRoleId);

            DefenceIcon.mainTexture = GameAssetCache.LoadTexture("Textures/HeadIcons/" + MarchInfos.avatar);


            GameSendMsg.C2SGetUploadPhoto(MarchInfos.roleId);
        }

        warcount = marchCount;
        mCount = Info.troop;

        RallyCount = 0;
        JoinRally = 0;
        foreach (var item in Info.troop)
        {
            RallyCount += item.value;
        }        

        // AllLimit is set here only for the rally hall. In the defence hall it keeps its earlier
        // value until AddDefenceForces computes it.
        if (Type == 0)
        {
            AllLimit = Info.command * 6;
        }
        RallyTotal = Info.rallyTroopCapacity * 6;
        JoinRally = 0;
        // Joined troops add up every marchCount entry whose key is this marchId; entries with keys
        // 5 and 5 and values 300 and 200 give 500 for marchId 5.
        for (int index = 0; index < marchCount.Count; index++)
        {
            if (marchCount[index].key == Info.marchId)
            {
                JoinRally += marchCount[index].value;
            }
        }
        // The defence hall clears the troop label here; AddDefenceForces fills it in when the
        // formation data arrives.
        if (Type == 1)
        {
            RallyTotal = Info.targetReinforceTroopCapacity * 6;
            RallyCountLab.text = string.Empty;
        }
        else
        {
            if (IsPVERally)
            {
                // Same pirate capacity rule as in AddDefenceForces; a command of 500 gives a limit
                // of 3000, and a rally count of 3 gives 6000.
                RallyTotal = AllLimit * (ExlField_PirateData.GetRallyCountByID(MarchInfos.pirateId) - 1);
                RallyCountLab.text = RallyCount.ToString() + Blue + "+" + JoinRally.ToString() + "[FFFFFF]/" + AllLimit.ToString() + Blue + "+" + RallyTotal.ToString();
            }
            else
            {
                RallyCountLab.text = RallyCount.ToString() + Blue + "+" + JoinRally.ToString() + "[FFFFFF]/" + AllLimit.ToString() + Blue + "+" + RallyTotal.ToString();
            }
        }
        

        RallyOwnerLab.text = "(" + Info.originAllianceTag + ")" + Info.heroName;

        if (Info.marchType == 21)//如果是出征pve的集结队列
        {
            TargetLab.text = ExlField_PirateData.GetPirateFactionByID(Info.pirateId);
        }
        else if (Info.targetAllianceId == 0)
        {
            TargetLab.text = Info.targetRoleName;
        }
        else
        {
            TargetLab.text = "(" + Info.targetAllianceTag + ")" + Info.targetRoleName;
        }
        // The countdown starts from targetTime minus curTime, and InitRealTime marks the moment so
        // OnEnable can take off the time spent disabled.
        AllTimeSecond = MarchInfos.targetTime;
        InitRealTime = RealTime.time;
        TimeSecond = MarchInfos.targetTime - MarchInfos.curTime;
        bol = true;
        // SetBtn must run first, because it sets MarchState and SetOrderByName puts that value
        // into the object name.
        SetBtn();
        SetOrderByName();
    }


    /// <summary>
    /// Applies a custom avatar to whichever icon shows the role in the reply, using the same icon
    /// layout as InitHallOfWarList for each hall type.
    /// </summary>
    void s2cGetUploadPhotoDSuccess(net_pb.S2CRoleAvatar info)
    {
        if (HallType == 0)
        {
            if (info.roleId == MarchInfos.roleId)
            {
                Game.HeadImageDownAndLoadMgr.SetImage(AttackIcon, "Textures/HeadIcons/" + MarchInfos.avatar, info.avatarCustom);
            }
            else
            {
                //如果是出征pve就不判断准备进攻方的头像
                if (MarchInfos.marchType != 21 && info.roleId == MarchInfos.targetRoleId)
                {
                    Game.HeadImageDownAndLoadMgr.SetImage(DefenceIcon, "Textures/HeadIcons/" + MarchInfos.targetAvatar, info.avatarCustom);
                }
            }
        }
        else
        {
            if (info.roleId == MarchInfos.targetRoleId)
            {
                Game.HeadImageDownAndLoadMgr.SetImage(AttackIcon, "Textures/HeadIcons/" + MarchInfos.targetAvatar, info.avatarCustom); 
            }
            else if (info.roleId == MarchInfos.roleId)
            {
                Game.HeadImageDownAndLoadMgr.SetImage(DefenceIcon, "Textures/HeadIcons/" + MarchInfos.avatar, info.avatarCustom); 
            }
        }
    }

    /// <summary>
    /// Picks the button's label and sprite for the current hall and player; in the rally hall it
    /// also sets MarchState.
    /// </summary>
    private void SetBtn()
    {
        StateLabel.gameObject.SetActive(false);
        if (HallType == 0)
        {
            // The local player's own rally always shows the red button with MarchState 2. Other
            // players' rallies hide the button, and SetState works out the join state.
            if (MarchInfos.roleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                if (MarchInfos.state == 7)
                {
                    CancleBtn.gameObject.SetActive(true);
                    CancleBtn.normalSprite = "TY_anniu2_hong"; CancleBtn.hoverSprite = "TY_anniu2_hong"; CancleBtn.pressedSprite = "TY_anniu2_hong"; CancleBtn.disabledSprite = "TY_anniu2_hong";
                    CancleBtnLabel.text = ExlDataMgr.GetText(1571); 	//解散
                }
                else
                {
                    CancleBtn.gameObject.SetActive(true);
                    CancleBtn.normalSprite = "TY_anniu2_hong"; CancleBtn.hoverSprite = "TY_anniu2_hong"; CancleBtn.pressedSprite = "TY_anniu2_hong"; CancleBtn.disabledSprite = "TY_anniu2_hong";
                    CancleBtnLabel.text = ExlDataMgr.GetText(3810); 	//返回
                }
                MarchState = 2;

            }
            else
            {
                CancleBtn.gameObject.SetActive(false);
                SetState();
            }
        }
        else
        {

            // In the defence hall, the target player with joined troops gets a recall button.
            // Otherwise the button depends on the player's own marchType 12 march to the same
            // target.
            if (MarchInfos.targetRoleId == Singleton<Game>.Instance.ClientRoleInfo.role_id && JoinRally > 0)
            {
                
                CancleBtn.gameObject.SetActive(true);
                CancleBtn.normalSprite = "TY_anniu2_hong"; CancleBtn.hoverSprite = "TY_anniu2_hong"; CancleBtn.pressedSprite = "TY_anniu2_hong"; CancleBtn.disabledSprite = "TY_anniu2_hong";
                CancleBtnLabel.text = ExlDataMgr.GetText(2829); 	//召回
            }
            else
            {
                if (Game.MyMarchListMgr.GetBattleMarchByMarchType(MarchInfos.target.x, MarchInfos.target.y, 12, true) != null)
                {
                    // That march in state 6 hides the button; in any other state the button shows
                    // a blue go-to label.
                    if (Game.MyMarchListMgr.GetBattleMarchByMarchType(MarchInfos.target.x, MarchInfos.target.y, 12, true).state == 6)
                    {
                        CancleBtn.gameObject.SetActive(false);
                    }
                    else
                    {
                        CancleBtn.gameObject.SetActive(true);
                        CancleBtn.normalSprite = "TY_anniu2_lan"; CancleBtn.hoverSprite = "TY_anniu2_lan"; CancleBtn.pressedSprite = "TY_anniu2_lan"; CancleBtn.disabledSprite = "TY_anniu2_lan";
                        CancleBtnLabel.text = ExlDataMgr.GetText(3006); 	//前往
                    }
                }
                else
                {
                    CancleBtn.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Works out the join state for another player's rally. The checks run in a fixed order and the
    /// first one that matches sets the label and MarchState.
    /// </summary>
    private void SetState()
    {
        // A rally with no pirateId gets no join state and an empty label.
        if (MarchInfos.pirateId == 0)
        {
            MarchState = 0;
            StateLabel.text = string.Empty;
            return;
        }
        // The rally counts as joined when the player already has a marchType 22 march at the
        // target or a march under this rallyId.
        if (Game.MyMarchListMgr.GetBattleMarchByMarchType(MarchInfos.target.x, MarchInfos.target.y, 22, false) != null || 
            Game.MyMarchListMgr.GetByRallyID(MarchInfos.rallyId) != null)
        {
            StateLabel.gameObject.SetActive(true);
            StateLabel.text = AlreadyJoin;
            MarchState = 3;
            return;
        }
        // A countdown above zero on the pirate at the target cell shows the destroyed text.
        WorldUnit unit = World.TransformLandToUnit(MarchInfos.target.x, MarchInfos.target.y);
        if (Game.PirateMgr.GetCountDown(unit.x, unit.y) > 0)
        {
            StateLabel.gameObject.SetActive(true);
            StateLabel.text = AlreadyDestroy;
            MarchState = 5;
            return;
        }
        // Too little time means the remaining countdown is shorter than the player's own travel
        // time to the rally origin from GetMarchTime.
        if (TimeSecond < GetMarchTime())
        {
            StateLabel.gameObject.SetActive(true);
            StateLabel.text = LackOfTime;
            MarchState = 4;
            return;
        }
        if (MarchInfos.state == 7)
        {
            StateLabel.gameObject.SetActive(true);
            StateLabel.text = CanJoin;
            MarchState = 1;
        }
        else
        {
            MarchState = 0;
        }
    }

    /// <summary>
    /// Estimates the local player's travel time to the rally origin, based on the slowest ship
    /// type.
    /// </summary>
    private float GetMarchTime()
    {
        int speed = 0;
        int kind = 0;
        int speedStandard = 0;
        // Reads the first six ship entries and keeps the lowest speed and its ship id; speed 0 is
        // the starting value, so the first entry is always taken.
        for (int i = 0; i < 6; ++i)
        {
            speedStandard = ExlField_Ship.GetShipSpeed (MarchInfos.ship[i].value);
            if (speed == 0 || speed > speedStandard)
            {               
                kind = MarchInfos.ship[i].value;
                speed = speedStandard;   
            }

        }

        // Flat bonuses are added first, then percentage bonuses scale the sum over 10000. Base
        // 100, no flat bonus and 5000 in percentages give 100*15000/10000 = 150.
        float moveSpeed = (speed + RallyDefendInfo.GetAddSpeedByShipID(kind) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ALL_SPEED_ADD))
          * (10000 + RallyDefendInfo.GetAddSpeedBufferByShipID(kind) + Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ALL_SPEED_ECONOMICS)) / 10000f;

        WorldUnit UP = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
        WorldUnit OP = World.TransformLandToUnit(MarchInfos.origin.x, MarchInfos.origin.y);
        // The speed is multiplied by a parsed game config value before the travel time from the
        // player's point to the origin is computed.
        float MarchTime = WorldMarchMgr.GetMoveTotalTime(new Vector2(UP.x, UP.y), new Vector2(OP.x, OP.y), moveSpeed * float.Parse(ExlField_GameConfig.GetArg2(17)));
        return MarchTime;
    }

    /// <summary>
    /// Builds the object name from MarchState and the level band code, so the name reflects the
    /// row's join state and its pirate level.
    /// </summary>
    private void SetOrderByName()
    {
        gameObject.name = "WarItemList" + MarchState.ToString();
        gameObject.name = gameObject.name + SetLvName();
    }

    /// <summary>
    /// Config text 131 holds level groups split by '|'. Each group is either one level or a
    /// "min,max" range, and the code returns the group number followed by the levels left to the
    /// top of its range.
    /// </summary>
    string SetLvName()
    {
        int pirateID = ExlField_PirateData.GetLvByID(MarchInfos.pirateId);
        string str = ExlField_GameConfig.GetArg1(131);
        string[] Lv = str.Split('|');
        for (int i = 0; i < Lv.Length; i++)
        {
            string[] lv = Lv[i].Split(',');
            for (int k = 0; k < lv.Length; k++)
            {
                if (lv.Length == 1)
                {
                    if (pirateID == int.Parse(lv[0]))
                    {
                        // With a config text of "1,5|6", level 6 matches the second group as a
                        // single value and returns "20".
                        return ((i + 1) + string.Empty + 0);
                    }
                }
                else
                {
                    if (pirateID >= int.Parse(lv[0]) && pirateID <= int.Parse(lv[1]))
                    {
                        // With the same text, level 3 falls in 1..5 and returns "1" followed by
                        // 5-3, giving "12".
                        return ((i + 1) + string.Empty + (int.Parse(lv[1]) - pirateID));
                    }
                }
            }
        }
        // A level in no group adds nothing to the name.
        return string.Empty;
    }

    /// <summary>
    /// NGUI click on the row. A rally from a different world server only shows message -127063;
    /// otherwise the row opens the rally detail window.
    /// </summary>
    void OnClick()
    {
        if (MarchInfos != null)
        {
            int tiger = ExlField_MeleeWorldNum.GetTigerByMeleeWorldID(MarchInfos.country);
            int selfTiger = Game.CrossServerMgr.CurrentWorldServer;
            if (tiger != selfTiger)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127063, false);
                return;
            }
        }

        ComponentBase UI = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/DockArti/WarMassUI");
        if (null == UI)
            return;
        WarMassUI WarUI = (WarMassUI)UI;
        // Both branches open the window with the same data and the current countdown; only the
        // defence formation argument differs, and it is null when no formation has arrived.
        if (Defencer != null)
        {
            WarUI.InitRallyInfo(MarchInfos, HallType, mCount, warcount, null, Defencer);
            WarUI.InitTime(TimeSecond);
        }
        else
        {
            WarUI.InitRallyInfo(MarchInfos, HallType, mCount, warcount, null, null);
            WarUI.InitTime(TimeSecond);
        }
    }

    /// <summary>
    /// Button action. The rally hall asks for confirmation before CancleRally. The defence hall
    /// recalls joined troops or handles the player's own march to the target.
    /// </summary>
    public void ClickCancle()
    {
        if (HallType == 0)
        {
            MessageCase mc = new MessageCase();
            mc.Show(ExlDataMgr.GetText(2839), WorldUIMain.Instance.CenterCityUI, CancleRally, null);
        }
        else
        {//战术大厅中心按钮的处理
            //出征界面召回
            if (MarchInfos.targetRoleId == Singleton<Game>.Instance.ClientRoleInfo.role_id && JoinRally > 0)
            { 
                MessageCase mc = new MessageCase();
                mc.Show(ExlDataMgr.GetText(2840), WorldUIMain.Instance.CenterCityUI, SendAllBack, null);
            }
            else
            {//某人出征的队列
                // The player's own marchType 12 march to the target is looked up again here. In
                // state 1 it opens the recall item window with 108; in any other state it sends
                // the march home and moves the world view to the target.
                if (Game.MyMarchListMgr.GetBattleMarchByMarchType(MarchInfos.target.x, MarchInfos.target.y, 12, true) != null)
                {
                    if (Game.MyMarchListMgr.GetBattleMarchByMarchType(MarchInfos.target.x, MarchInfos.target.y, 12, true).state == 1)
                    {
                        WorldUIMain.Instance.CloseUIWindow();
                        ComponentBase baseUI = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle");
                        if (null == baseUI)
                            return;
                        ItemSingle single = (ItemSingle)baseUI;
                        single.InitItemSingleByRecall(108, null, Game.MyMarchListMgr.GetBattleMarchByMarchType(MarchInfos.target.x, MarchInfos.target.y, 12, true));
                    }
                    else
                    {
                        // The world scene is entered first if the player is not in it, so
                        // GotoPositionByLand can centre on the target.
                        GameSendMsg.C2SMarchGoHome(Game.MyMarchListMgr.GetBattleMarchByMarchType(MarchInfos.target.x, MarchInfos.target.y, 12, true).marchId);
                        WorldUIMain.Instance.CloseUIWindow();
                        WorldUIMain.Instance.CloseAllUIPanel();
                        if (!WorldUIMain.Instance.isInWorld)
                        {
                            WorldUIMain.Instance.OnSceneChange(null);
                        }
                        World.Instance.GotoPositionByLand(MarchInfos.target.x, MarchInfos.target.y);
                    }
                }
            }
        }


    }

    /// <summary>
    /// Runs after confirmation. It reads MarchInfos.state at that time: state 7 cancels the rally,
    /// and any other state opens the recall item window for this march.
    /// </summary>
    void CancleRally(object obj)
    {
        if (MarchInfos.state == 7)
        {
            GameSendMsg.C2SRallyCancel(MarchInfos.marchId);
            WorldUIMain.Instance.CloseUIWindow();
        }
        else
        {
            WorldUIMain.Instance.CloseUIWindow();
            ComponentBase baseUI = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle");
            // The window is used without a null check here, unlike the same call in ClickCancle.
            ItemSingle single = baseUI.GetComponent<ItemSingle>();
            single.InitItemSingleByRecall(108, null, MarchInfos);
        }
    }

    /// <summary>
    /// Runs after confirmation; it calls EmbassySendAllHome with no arguments and closes the
    /// window.
    /// </summary>
    void SendAllBack(object obj)
    {
        GameSendMsg.EmbassySendAllHome();
        WorldUIMain.Instance.CloseUIWindow();
    }

    /// <summary>
    /// Shows the attack block for the rally hall and the defence block for any other hall type.
    /// </summary>
    private void SetRallyType()
    {
        if (HallType == 0)
        {
            AttackObj.gameObject.SetActive(true);
            DefenceObj.gameObject.SetActive(false);
        }
        else
        {
            AttackObj.gameObject.SetActive(false);
            DefenceObj.gameObject.SetActive(true);
        }
    }

    private void SetZoneLabel(int country)
    {
        ZoneLabel.text = string.Empty;
        int tiger = ExlField_MeleeWorldNum.GetTigerByMeleeWorldID(country);
        // World number 0 hides the zone label.
        if (tiger == 0)
        {
            ZoneLabel.gameObject.SetActive(false);
        }
        else
        {
            ZoneLabel.gameObject.SetActive(true);
            // Only values 3, 4 and 5 have texts; any other nonzero value shows the label with
            // empty text.
            switch (tiger)
            {
                case 3://鼠战区
                    ZoneLabel.text = ExlDataMgr.GetText(2000428);
                    break;
                case 4://牛战区
                    ZoneLabel.text = ExlDataMgr.GetText(2000429);
                    break;
                case 5://虎战区
                    ZoneLabel.text = ExlDataMgr.GetText(2000430);
                    break;
            }
        }
    }
}
