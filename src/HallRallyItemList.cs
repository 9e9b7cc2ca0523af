/*
 * Fills one fleet row of an alliance list: the owner's name and rank, the total ship count, a ship
 * icon and count per grid slot and, when the fleet has a carrier, its HP bar, name, level, quality
 * tint, 3D model and plane slots. The caller picks an Init method to match the data it holds: a
 * march, a defended formation, a prepared formation or a supported march. The first four of these
 * sum the ship counts into TroopNum and pass the data to one of two ShowGirdInfo overloads, which
 * match each GridID label's number against the keys in the data. InitWorldWonderList only stores
 * ids and sets the name. The defended-formation overload can start a carrier HP refill: Update
 * then calls ResetBlood about once a second until the bar is full. The button handlers send
 * messages keyed by the MarchId an Init method stored earlier.
 */
using System;
using System.Collections.Generic;

public class HallRallyItemList : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Used as an expand/collapse arrow: OnClickOpenSprite turns it between 0 and 180 degrees
    /// around z.
    /// </summary>
    public UISprite OpenSprite;
    public UITexture RankIcon;
    public UILabel Name;
    public UILabel TroopNum;
    /// <summary>
    /// AllShipsNum is set by the march and defender Init methods and PrepareNum only by
    /// InitPrepare. ContainAC is set to true when a carrier row is found and nothing shown here
    /// sets it back to false.
    /// </summary>
    [UnityEngine.HideInInspector] public int AllShipsNum;
    [UnityEngine.HideInInspector] public int PrepareNum;
    [UnityEngine.HideInInspector] public bool ContainAC;

    /// <summary>
    /// The grid arrays run in parallel with GridID and use the same index, so each must hold at
    /// least GridID.Length entries.
    /// </summary>
    public UITexture[] GridIcon;
    public ShiporAirDes[] ShipsDes;
    public UITexture[] GridBG;
    public UILabel[] GridNum;//编制的值和驻扎的值
    /// <summary>
    /// Each label's text must parse as an int, because that number is the grid key matched against
    /// the data; int.Parse throws if it does not.
    /// </summary>
    public UILabel[] GridID;
    public UnityEngine.GameObject BaseObj;
    public UILabel AircraftMame;
    public UILabel CVLevel;
    public UnityEngine.GameObject CVHeadObj;
    public UISprite AircraftQuality;
    public UISprite CVPinZhiDi;
    public UISlider BoodSider;
    public UISprite ForeGround;
    /// <summary>
    /// OnClickOpenSprite compares the arrow's angles against these two values, so changing either
    /// one changes which state counts as "down".
    /// </summary>
    private UnityEngine.Vector3 SelectUp = new UnityEngine.Vector3(0,0,0);
    private UnityEngine.Vector3 SelectDown=new UnityEngine.Vector3(0, 0, 180);

    /// <summary>
    /// The plane arrays are indexed by gridId - 1, so plane grid ids start at 1 and must not exceed
    /// the array lengths.
    /// </summary>
    public UITexture[] planeIcon;
    public ShiporAirDes[] planeDes;
    public UnityEngine.GameObject[] NoplaneIcon;
    public UILabel[] planeNum; 
    public UISprite[] QualityBg;
    public UnityEngine.GameObject[] NumBg;
    public UISprite[] Quality;
        
    public CVBasicInfoUI BasicInfoUI;

    /// <summary>
    /// Stored by the Init methods and read by the send-home and go-home handlers, so an Init method
    /// must run before any of those buttons is clicked.
    /// </summary>
    int MarchId;

    int MarchTypeId;
    long OccupyRoleId;
    /// <summary>
    /// Used for the counts of prepared ships, which set it on TroopNum and GridNum.
    /// </summary>
    UnityEngine.Color Green=new UnityEngine.Color(69f/255f,247f/255f,46f/255f,1);

    void Start()
    {
    }
    /// <summary>
    /// Flipped on each call to EmbassyListFinish.
    /// </summary>
    bool bol = true;
    /// <summary>
    /// Unity compares Vector3 values approximately, so any angle that is not close to SelectDown is
    /// switched to down and only the down angle is switched back to up.
    /// </summary>
    public void OnClickOpenSprite()
    {
        if (OpenSprite.transform.localEulerAngles == SelectDown)
        {
            OpenSprite.transform.localEulerAngles = SelectUp;
        }
        else
        {
            OpenSprite.transform.localEulerAngles = SelectDown;
        }
    }

    /// <summary>
    /// Set only by the defender overload of ShowGirdInfo and cleared by ResetBlood once the bar is
    /// full. CountDown starts at 0, so the first refill happens on the first frame after it is
    /// armed.
    /// </summary>
    bool isAutoAddBlood = false;
    float CountDown;

    int CurrentHP;
    int AllHP;

    /// <summary>
    /// Counts down on RealTime.deltaTime and resets to 1 after each refill, so ResetBlood runs
    /// about once per second while isAutoAddBlood is true.
    /// </summary>
    void Update()
    {
        if(isAutoAddBlood)
        {
            if(CountDown <= 0)
            {
                CountDown = 1;
                ResetBlood();
            }
            else
            {
                CountDown -= RealTime.deltaTime;
            }
        }
    }

    /// <summary>
    /// Adds a config amount to CurrentHP and shows the new ratio. For example, with CurrentHP 500,
    /// AllHP 1000 and an amount of 100, the bar reads 0.6; after five ticks it reaches 1.0, the
    /// refill stops and the foreground sprite is swapped.
    /// </summary>
    void ResetBlood()
    {
        // int.Parse throws if this config value is not an integer.
        CurrentHP += int.Parse(ExlField_GameConfig.GetArg1(73));
        BoodSider.value = (float)CurrentHP / AllHP;
        if (BoodSider.value >= 1)
        {
            isAutoAddBlood = false;
            ForeGround.spriteName = "MT-hangmuxuetiao_lv";
        }
    }

    void ClickSendHomeBtn()
    {
        GameSendMsg.EmbassySendOneHome(MarchId);
    }

    /// <summary>
    /// Scans the local player's alliance member list in order. When roleId is found, it sets the
    /// name with the alliance tag and replaces the rank icon; when it is not found, Name and
    /// RankIcon keep what they already show.
    /// </summary>
    void AllianceMember(long roleId)
    {
        foreach (net_pb.PBAllianceMember member in Game.AlliancesMgr.AllianceInfo.members)
        {
            if (member.role_id == roleId)
            {
                Name.text = "("+Game.AlliancesMgr.AllianceInfo.tag+") "+member.role_name;
                AllianceUI.SelectRankIcon(RankIcon,member.rank);
                break;
            }
        }
    }

    /// <summary>
    /// Sums the troop values into the count. The "+ " prefix is added only when there is no carrier
    /// (airCraftId not above 0); troop values of 120 and 30 therefore show "+ 150" in the
    /// thousands-separated format.
    /// </summary>
    public void InitEmbassyList(net_pb.PBMarchInfo march, List<net_pb.PBIntKeyValue> mCount, int index = 0, net_pb.S2CAllianceMarches marches = null)
    {
        MarchId = march.marchId;
        // The rank icon is set from the march first, so it stays correct when the owner is not in
        // the local alliance; AllianceMember then replaces it if the member is found.
        AllianceUI.SelectRankIcon(RankIcon,march.originAllianceRank);
        AllianceMember(march.roleId);
        var shipTotal = 0;
        foreach (net_pb.PBIntKeyValue I in march.troop)
        {
            shipTotal += I.value;
        }
        if (march.airCraftId>0)
        {
            TroopNum.text = GameCoinUtil.ToQianFenHaoString(shipTotal);
        }
        else
        {
           TroopNum.text = "+ " + GameCoinUtil.ToQianFenHaoString(shipTotal);
        }
        AllShipsNum = shipTotal;
        ShowGirdInfo(march,mCount);
    }


    //驻守部队
    public void InitDefender(net_pb.S2CDefendWarshipFormation Defencer)
    {
        // The count comes from the ship entries of the formation (ship.num), not from any troop
        // list, and is shown without a prefix.
        AllianceMember(Defencer.roleId);
        var shipTotal = 0;
        foreach (net_pb.S2CGridWarShip ship in Defencer.defendWarShipFormation.ship)  
        {
            shipTotal += ship.num;
        }
        TroopNum.text =GameCoinUtil.ToQianFenHaoString(shipTotal);
        AllShipsNum = shipTotal;
        ShowGirdInfo(Defencer);
    }

    //待命舰队
    public void InitPrepare(net_pb.S2CDefendWarshipFormation Defencer)
    {
        // The count comes from the prepare key/value list, is shown green with a "+ " prefix and
        // is kept in PrepareNum, not AllShipsNum.
        AllianceMember(Defencer.roleId);
        var shipTotal = 0;
        foreach (net_pb.PBIntKeyValue ship in Defencer.prepare)
        {
            shipTotal += ship.value;
        }
        TroopNum.text = "+ " +GameCoinUtil.ToQianFenHaoString(shipTotal);
        TroopNum.color = Green;
        PrepareNum = shipTotal;
        ShowGirdInfo(Defencer,true);
    }

    /// <summary>
    /// Does the same as InitEmbassyList, but it has no extra count list to pass on to ShowGirdInfo.
    /// </summary>
    public void InitSupportedMarch(net_pb.PBMarchInfo march)
    {
        MarchId = march.marchId;
        AllianceUI.SelectRankIcon(RankIcon,march.originAllianceRank);
        AllianceMember(march.roleId);
        var shipTotal = 0;
        foreach (net_pb.PBIntKeyValue I in march.troop)
        {
            shipTotal += I.value;
        }
        if (march.airCraftId > 0)
        {
            TroopNum.text = GameCoinUtil.ToQianFenHaoString(shipTotal);
        }
        else
        {
            TroopNum.text = "+ " + GameCoinUtil.ToQianFenHaoString(shipTotal);
        }
        AllShipsNum = shipTotal;
        ShowGirdInfo(march);
    }



    void ClickWonderTroopsSendHome()
    {
        // The loading overlay opens before the request is sent.
        LittleLoading.Open(10);
        GameSendMsg.C2SWonderSendHome(MarchId);
    }

    void ClickWonderTroopsGoHome()
    {
        // If the local player is the occupier, a confirmation box is shown on the camera of the
        // "MyUI" layer and the message is sent only from its callback; any other player sends it
        // at once.
        if (OccupyRoleId == Game.Instance.ClientRoleInfo.role_id)
        {
            var msg = new MessageCase();
            var obj = NGUITools.FindCameraForLayer(UnityEngine.LayerMask.NameToLayer("MyUI")).gameObject;
            if (obj != null)
            {
                msg.Show(ExlDataMgr.GetText(1578),
                obj,
                    delegate(System.Object a) {
                        LittleLoading.Open(10);
                        GameSendMsg.C2SMarchGoHome(MarchId);
                    });
            }
        }
        else
        {
            LittleLoading.Open(10);
            GameSendMsg.C2SMarchGoHome(MarchId);
        }
    }
    //--世界奇迹

    public void InitWorldWonderList(net_pb.PBMarchInfo march, long occupyRoleId)
    {
        // Unlike the other Init methods, this one sets no counts and no grid, and only records the
        // type, the occupier and the march id.
        MarchTypeId = 1;
        OccupyRoleId = occupyRoleId;
        MarchId = march.marchId;
        AllianceMember(march.roleId);
        if (occupyRoleId == Game.Instance.ClientRoleInfo.role_id)
        {
        }
        if (march.roleId == Game.Instance.ClientRoleInfo.role_id)
        {
        }

    }

    public void EmbassyListFinish()
    {
        bol = !bol;

    }

    /// <summary>
    /// Runs once per GridID slot. A ship entry whose key equals the slot's number sets that slot's
    /// name, icon and background, and its value is used as the ship id.
    /// </summary>
    private void ShowGirdInfo(net_pb.PBMarchInfo march,List<net_pb.PBIntKeyValue> mCount=null)
    {
        //设置舰船状态
        for (var i = 0; i < GridID.Length; i++)
        {
            foreach (net_pb.PBIntKeyValue ship in march.ship)
            {
                if (int.Parse(GridID[i].text) == ship.key)
                {
                    ShipsDes[i].des = ExlField_Ship.GetShipName(ship.value);
                    var Icon = ExlField_Ship.GetResPhotoIcon(ship.value);
                    GridIcon[i].mainTexture = (GameAssetCache.LoadTexture(Icon, true, true, true, true));
                    SetShipBg(ship.value, GridBG[i]);
                }
            }

            // GridNum is reset to "0" before each comparison and the loop breaks on a match, so
            // the slot shows either the matching troop value or "0". For example, slot text "3"
            // with troop {3:40} shows "40". If the troop list is empty, the label keeps its
            // earlier text.
            foreach (net_pb.PBIntKeyValue I in march.troop)
            {
                GridNum[i].text = "0";
                if (int.Parse(GridID[i].text) == I.key)
                {
                    GridNum[i].text = I.value.ToString();
                    break;
                }
            }
            
        }
        // BaseObj is hidden first, so a march with no matching carrier row shows no carrier panel;
        // the rest of this block only runs when the row exists.
        var aircraftdata = ExlDataMgr.CVData.GetRowById(march.airCraftId);
        BaseObj.SetActive(false);
        if (aircraftdata != null)
        {
            BoodSider.value = (float)march.currentHp / march.maxHp;
            for (var i = 0; i < GridID.Length; i++)
            {
                GridNum[i].color = UnityEngine.Color.white;
            }
            // When a carrier is present, the counts turn white and override any green set earlier.
            TroopNum.color = UnityEngine.Color.white;
            BaseObj.SetActive(true);
            ContainAC = true;
            AircraftMame.text = ExlDataMgr.GetTranslation(aircraftdata.GetRowField(ExlField_CVData.CVName).ToString());
            CVLevel.text = ExlDataMgr.GetText(2000051) + march.level;
            if (BasicInfoUI != null)
            {
                BasicInfoUI.SetStarByQualityOld((int)aircraftdata.GetRowField(ExlField_CVData.CVQuality));
            }
            AircraftMame.color = Game.DockMgr.GetQualityColor(march.colorQuality);
            CVLevel.color = Game.DockMgr.GetQualityColor(march.colorQuality);
            var ResId = aircraftdata.GetRowField(ExlField_CVData.BodyRes).ToString();
            setShipShowModel(ResId);//--3D
            //--设置航母状态
            var quality = march.colorQuality;
            // The quality sprite is hidden, but its name is still kept up to date.
            AircraftQuality.gameObject.SetActive(false);
            AircraftQuality.spriteName = Game.DockMgr.GetqualityIcon(quality);
            SetQualityColor(quality);
            //--设置飞机状态
            foreach (net_pb.PBIntPlaneInfo item in march.plane)
            {
                var planeId = item.info.plane_id;
                var airplanerow = ExlDataMgr.AirPlane.GetRowById(planeId);
                if (airplanerow != null)
                {

                    NumBg[item.gridId - 1].SetActive(true);

                    planeNum[item.gridId - 1].gameObject.SetActive(true);
                    Quality[item.gridId - 1].gameObject.SetActive(true);
                    var TexId = ExlField_AirPlane.GetRes((int)airplanerow.GetRowField(ExlField_AirPlane.PlaneID));
                    planeIcon[item.gridId - 1].mainTexture = (GameAssetCache.LoadTexture(TexId, true, true, true, true));
                    planeIcon[item.gridId - 1].MakePixelPerfect();
                    planeIcon[item.gridId - 1].gameObject.transform.localScale = new UnityEngine.Vector3(0.45f, 0.45f, 0.45f);
                    planeDes[item.gridId - 1].des =
                    ExlDataMgr.GetTranslation(airplanerow.GetRowField(ExlField_AirPlane.PlaneName).ToString());//去读表 
                    var quality2 = (int)airplanerow.GetRowField(ExlField_AirPlane.PlaneQuality);
                    QualityBg[item.gridId - 1].color = AirItemList.GetqualityLineIcon(quality2);
                    //--设置飞机品质等级 -范围
                    Quality[item.gridId - 1].spriteName = Game.DockMgr.GetqualityIcon(quality2);
                    NoplaneIcon[item.gridId - 1].SetActive(false);
                    planeNum[item.gridId - 1].text = ExlDataMgr.GetText(2000173) + item.info.level;

                }
                else
                {
                    NoplaneIcon[item.gridId - 1].SetActive(true);

                    NumBg[item.gridId - 1].SetActive(false);

                    QualityBg[item.gridId - 1].gameObject.SetActive(false);
                    planeNum[item.gridId - 1].gameObject.SetActive(false);

                    Quality[item.gridId - 1].gameObject.SetActive(false);
                    QualityBg[item.gridId - 1].color = UnityEngine.Color.white;
                }
            }
        }
    }

    /// <summary>
    /// For prepared ships (Isprepare), each slot that holds a ship in the formation is drawn and
    /// its count is taken from the prepare entry with the same gridId; slots with no matching entry
    /// show "0". The method then returns before the carrier part, so prepared rows never show a
    /// carrier.
    /// </summary>
    private void ShowGirdInfo(net_pb.S2CDefendWarshipFormation Defencer,bool Isprepare=false)
    {
        if (Isprepare)
        {
            //备战的服役中的船只状态
            BaseObj.SetActive(false);
            for (var i = 0; i < GridID.Length; i++)
            {
                GridNum[i].text = "0";
                GridNum[i].color = Green;
                foreach (net_pb.S2CGridWarShip ship in Defencer.defendWarShipFormation.ship)
                {
                    if (int.Parse(GridID[i].text) == ship.gridId)
                    {
                        ShipsDes[i].des = ExlField_Ship.GetShipName(ship.warShipId);
                        var Icon = ExlField_Ship.GetResPhotoIcon(ship.warShipId);
                        GridIcon[i].mainTexture = (GameAssetCache.LoadTexture(Icon, true, true, true, true));
                        SetShipBg(ship.warShipId, GridBG[i]);
                        foreach (net_pb.PBIntKeyValue Ked in Defencer.prepare)
                        {
                            if (Ked.key == ship.gridId)
                            {
                                GridNum[i].text = Ked.value.ToString();
                                break;
                            }
                        }
                    }
                }
            }
            return;
        }
        else
        {

            // For defending ships, the count is the formation's own ship.num in each matched slot.
            for (var i = 0; i < GridID.Length; i++)
            {
                GridNum[i].text = "0";
                foreach (net_pb.S2CGridWarShip ship in Defencer.defendWarShipFormation.ship)
                {
                    if (int.Parse(GridID[i].text) == ship.gridId)
                    {
                        ShipsDes[i].des = ExlField_Ship.GetShipName(ship.warShipId);
                        var Icon = ExlField_Ship.GetResPhotoIcon(ship.warShipId);
                        GridIcon[i].mainTexture = (GameAssetCache.LoadTexture(Icon, true, true, true, true));
                        SetShipBg(ship.warShipId, GridBG[i]);
                        GridNum[i].text = ship.num.ToString();
                    }
                }
            }
            // When the formation state is 3, the HP bar's foreground sprite is swapped.
            if(Defencer.defendWarShipFormation.state == 3)
                {
                    ForeGround.spriteName = "MT-hangmuxuetiao";
                }
        }

        var aircraftdata = ExlDataMgr.CVData.GetRowById(Defencer.aircraftCarrier.infoId);//航母Id
        BaseObj.SetActive(false);//默认不设置
        if (aircraftdata != null)
        {
            BoodSider.value = (float)Defencer.aircraftCarrier.currentHp / Defencer.aircraftCarrier.maxHp;
            // The refill is armed only when the bar is below full and the formation state is 2 or
            // 3. It is seeded with the carrier's current and max HP, which ResetBlood then adds
            // to.
            if(BoodSider.value<1)
                {
                    if(Defencer.defendWarShipFormation.state == 2 || Defencer.defendWarShipFormation.state == 3)
                    {
                        isAutoAddBlood = true;
                        CurrentHP = Defencer.aircraftCarrier.currentHp;
                        AllHP = Defencer.aircraftCarrier.maxHp;
                    }
                }
            for (var i = 0; i < GridID.Length; i++)//设置编制和驻扎剩余的颜色为白色
            {
                GridNum[i].color = UnityEngine.Color.white;
            }
            TroopNum.color = UnityEngine.Color.white;//设置为白色
            BaseObj.SetActive(true);
            ContainAC = true;
            AircraftMame.text = ExlDataMgr.GetTranslation(aircraftdata.GetRowField(ExlField_CVData.CVName).ToString());
            CVLevel.text = ExlDataMgr.GetText(2000051) + Defencer.aircraftCarrier.level;
            AircraftMame.color = Game.DockMgr.GetQualityColor(Defencer.aircraftCarrier.colorQuality);
            CVLevel.color = Game.DockMgr.GetQualityColor(Defencer.aircraftCarrier.colorQuality);
            var ResId = aircraftdata.GetRowField(ExlField_CVData.BodyRes).ToString();
            setShipShowModel(ResId);//--3D
            if (BasicInfoUI != null)
            {
                BasicInfoUI.SetStarByQualityOld((int)aircraftdata.GetRowField(ExlField_CVData.CVQuality));
            }
            //--设置航母状态
            var quality = Defencer.aircraftCarrier.colorQuality;
            AircraftQuality.gameObject.SetActive(false);
            AircraftQuality.spriteName = Game.DockMgr.GetqualityIcon(quality);
            SetQualityColor(quality);
            //--设置飞机状态
            foreach (net_pb.PBIntPlaneInfo item in Defencer.aircraftCarrier.battlePlane)
            {
                var planeId = item.info.plane_id;
                var airplanerow = ExlDataMgr.AirPlane.GetRowById(planeId);
                if (airplanerow != null)
                {

                    NumBg[item.gridId - 1].SetActive(true);

                    planeNum[item.gridId - 1].gameObject.SetActive(true);
                    Quality[item.gridId - 1].gameObject.SetActive(true);
                    var TexId = ExlField_AirPlane.GetRes((int)airplanerow.GetRowField(ExlField_AirPlane.PlaneID));
                    planeIcon[item.gridId - 1].mainTexture = (GameAssetCache.LoadTexture(TexId, true, true, true, true));
                    planeIcon[item.gridId - 1].MakePixelPerfect();
                    planeIcon[item.gridId - 1].gameObject.transform.localScale = new UnityEngine.Vector3(0.45f, 0.45f, 0.45f);
                    planeDes[item.gridId - 1].des =
                    ExlDataMgr.GetTranslation(airplanerow.GetRowField(ExlField_AirPlane.PlaneName).ToString());//去读表 
                    var quality2 = (int)airplanerow.GetRowField(ExlField_AirPlane.PlaneQuality);
                    QualityBg[item.gridId - 1].color = AirItemList.GetqualityLineIcon(quality2);
                    //--设置飞机品质等级 -范围
                    Quality[item.gridId - 1].spriteName = Game.DockMgr.GetqualityIcon(quality2);
                    NoplaneIcon[item.gridId - 1].SetActive(false);
                     planeNum[item.gridId - 1].text = ExlDataMgr.GetText(2000173) + item.info.level;

                }
                else
                {
                    NoplaneIcon[item.gridId - 1].SetActive(true);

                    NumBg[item.gridId - 1].SetActive(false);
              
                    planeNum[item.gridId - 1].gameObject.SetActive(false);
                    Quality[item.gridId - 1].gameObject.SetActive(false);
                    QualityBg[item.gridId - 1].color = UnityEngine.Color.white;
                }
            }
        }
    }

    /// <summary>
    /// Created on the first model request and reused, so later rows with a different model only
    /// call SetRes on the same manager.
    /// </summary>
    ResourceMgr _shipResMgr;

    void setShipShowModel(string resId)
    {
        //创建3d模型
        if (_shipResMgr == null)
        {
            // On the first call the manager is created and SetRes below is called with the same id
            // as well.
            _shipResMgr = ResourceAddMgr.AddRes(CVHeadObj, int.Parse(resId), 0, 2);
        }

        if (_shipResMgr != null)
        {
            _shipResMgr.SetRes(int.Parse(resId), 0, 2,EResourceState.E_Normal);
        }
    }
    /// <summary>
    /// Chooses one of three background textures by ShipId % 3. Id 7 gives 1, so it gets the second
    /// texture. A negative id gives a negative remainder and falls to the last branch.
    /// </summary>
    void SetShipBg(int ShipId, UITexture sprite)
    {
        if (ShipId % 3 == 0)
        {

            sprite.mainTexture = GameAssetCache.LoadPrefab("Textures/NewCommonIcons/TY_jianchuan_huang", false, true, true) as UnityEngine.Texture;

        }
        else if (ShipId % 3 == 1)
        {
            sprite.mainTexture = GameAssetCache.LoadPrefab("Textures/NewCommonIcons/TY_jianchuan_hong", false, true, true) as UnityEngine.Texture;

        }
        else
        {
            sprite.mainTexture = GameAssetCache.LoadPrefab("Textures/NewCommonIcons/TY_jianchuan_lv", false, true, true) as UnityEngine.Texture;
        }
    }

    /// <summary>
    /// Quality values 1 to 6 each set their own tint at alpha 200/255. Any other value leaves
    /// CVPinZhiDi's earlier color as it is.
    /// </summary>
    void SetQualityColor(int quality)
    {
        if (quality == 1)
        {
            CVPinZhiDi.color = new UnityEngine.Color(1, 1, 1, 200f / 255f);//白
        }
        else if (quality == 2)
        {
            CVPinZhiDi.color = new UnityEngine.Color(160f / 255f, 1, 131f / 255f, 200f / 255f);//绿
        }
        else if (quality == 3)
        {
            CVPinZhiDi.color = new UnityEngine.Color(132f / 255f, 248f / 255f, 1, 200f / 255f);//蓝

        }
        else if (quality == 4)
        {
            CVPinZhiDi.color = new UnityEngine.Color(223f / 255f, 153f / 255f, 1, 200f / 255f);//紫
        }
        else if (quality == 5)
        {
            CVPinZhiDi.color = new UnityEngine.Color(1, 239f / 255f, 107f / 255f, 200f / 255f);//黄
        }
        else if (quality == 6)
        {
            CVPinZhiDi.color = new UnityEngine.Color(1, 93f / 255f, 93f / 255f, 200f / 255f);//红
        }

    }


}
