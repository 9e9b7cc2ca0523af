/*
 * Drives the pop-up menu over the world's miracle building. It shows the holding alliance and
 * player, the coordinates, and a set of action buttons whose layout depends on the building type,
 * its state and a hide/show setting. While enabled, it listens to three game events. InitMiracle
 * stores the building data and picks a layout and button count, then SetBt and SetBtPos place
 * pooled MiracleBtInfo instances into that layout's slots. MiracleBt handles a press by opening
 * the matching window or starting a march, then hides the menu. Closing plays a scale tween whose
 * finish message runs OnColler2.
 */
using net_pb;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable so that an array of slot arrays can be filled in the inspector. Each entry holds
/// one layout's slot objects.
/// </summary>
[System.Serializable]
public class BtType
{
   public GameObject[] btType;
}
public class WorldMiralceUI : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start; stays null until an instance has started.
    /// </summary>
    public static WorldMiralceUI Single = null;
    public GameObject InfoTitle;
    public UILabel AllianceName;
    public UILabel PlayerName;
    public UILabel MiraclePos;//坐标
    /// <summary>
    /// Indexed by ButtonCount - 3 in SetBtPos. SetBt also uses entry 2's length as the pool size
    /// and entry 0's first slot as the parent for new buttons.
    /// </summary>
    public BtType[] AllBtContrl;//所有按钮控制结构
    /// <summary>
    /// Layout roots. In each case that sets them, InitMiracle activates exactly one: index 0 with 3
    /// buttons, index 1 with 4, or index 2 with 5.
    /// </summary>
    public GameObject[] BtContrl;  //按钮控制器
    //一系列的预设按钮
    private List<MiracleBtInfo> BtList;
    //物体基础数据
    private PBRss _miracleInfo;
    //判断是否是同盟物体
    private bool _IsMyAlline;
    private int BtLenth;
    private int miracleX;
    private int miracleY;
    //是否是奇迹
    public bool MiracleStrct = false;
    //玩家自己的数据
    private PBMarchInfo myMarch;
    /// <summary>
    /// State recorded by the last InitMiracleQiuInfo. ChangeState hides the menu when an incoming
    /// state differs from it, and OnDisable resets it to 0.
    /// </summary>
    private int JustMiracleState=0;
    private const int UI_ID = 10000; // 隐藏显示的ID
    /// <summary>
    /// Static, so it is shared across instances and keeps the last layout's count across disable
    /// and enable. A value of 0 makes SetBtPos do nothing.
    /// </summary>
    private static int ButtonCount = 0;//按钮数量
    private bool ifShow = false;
    private Vector3 targetPos;
    /// <summary>
    /// Distance at which setPos reaches full scale. Nearer targets stay at scale 1, and farther
    /// ones shrink in proportion.
    /// </summary>
    private float m_sacle = 1000;
    #region 定义变量
    /// <summary>
    /// Resolved once in Start by GameObject.Find; if nothing exists at this path, _otherObjet stays
    /// null.
    /// </summary>
    private string OtherPath = "UI Root/UICamera/WorldMainUIObj/AnchorCenterCity";	// 我的联盟-建筑主UI

    private GameObject _otherObjet = null; // 联盟其他建筑 、野怪引用
    #endregion
    #region UI部分处理

    public GameObject _actionInfo;
    public GameObject _MiracleHistory;//历史战报
    public GameObject _MiracleAction;//军团出战
    public GameObject _MiracleName;//get长老名单
    public GameObject _stateInfo = null;

    //这个是按钮
    public GameObject miracleBtInfo = null;
    /// <summary>
    /// Forwards to MiracleBt.
    /// </summary>
    public void miracleBt( MiracleBtnType mType)
    {
        MiracleBt(mType);

    }
    #endregion

    void Start()
    {
        // Start runs only once, so this reference and the prefabs below are not reloaded on later
        // enables. The loads overwrite any inspector-assigned values.
        Single = this;
        _otherObjet = GameObject.Find(OtherPath);
        _MiracleHistory = GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleHistoryUI") as GameObject;
        _MiracleAction = GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleActioningUI") as GameObject;
    }

    public void MiracleBt(MiracleBtnType smType)
    {
        // Only the reward button is gated on total power. Falling below the table minimum shows a
        // message and returns before the hide at the end, so the menu stays open.
        if (smType == MiracleBtnType.Btn_Reward)
        {
            long minWisdom = ExlField_BermudaAward.GetMinPower();
            long wisdom = Game.Instance.GetTotalPower();
            if (wisdom < minWisdom)
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-16028, false, GameCoinUtil.ToQianFenHaoString(minWisdom));
                return;
            }
        }
        if (smType == MiracleBtnType.Btn_FightInfo)//历史战报 
        {
            // MiracleStrct is true for a legion miracle or a held miracle, which open the live
            // battle window. Otherwise the history window opens.
            if (MiracleStrct)
            {

                ComponentBase _MiraclAction = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Miracle/MiracleActioningUI");
                MiracleActioningUI miracleAction = _MiraclAction as MiracleActioningUI;

                miracleAction.InitMiracleRss(_miracleInfo);

            }
            else
            {
                ComponentBase _MiracleHistory = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Miracle/MiracleHistoryUI");
                (_MiracleHistory as MiracleHistoryUI).InitVideoRss(_miracleInfo);
            }
        }
        else if (smType == MiracleBtnType.Btn_Honhor)//长老名单 
        {
            Game.MiracleMgr.IsOtherInfo = 0;//非其他建筑长老
            WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Miracle/MiracleDesNameUI");
        }
        else if (smType == MiracleBtnType.Btn_Explanation)//规则说明 
        {
            //点击规则说明
            if (Game.LeagueMatchMgr.GetJoinState())
            {
                World.Instance.CloseLandInfoCircle();//关闭界面定位
                ComponentBase _miracleCenter = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/LeagueMatch/LeagueDetailPanel");
                (_miracleCenter as LeagueDetailPanel).SetDetail(_miracleInfo.wonderId);
            }
            else
            {
                string path = ExlDataMgr.GetText(7000);//奇迹英雄榜
                ComponentBase LastBattleReport = WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldUI/WorldHallofFamePanel");
                (LastBattleReport as WorldHallofFamePanel).Init(0, 0, path);
            }
        }
        else if (smType == MiracleBtnType.Btn_Defense)//驻守 
        {
            // The base level must be strictly above the Arg1 value of config row 53, so an equal
            // level is refused too. The attack branch repeats this check.
            if (Game.CityMgr.BuildLevel(BuildingType.CVBase) <= int.Parse(ExlDataMgr.GameConfig.GetRowById(53).GetRowField(ExlField_GameConfig.Arg1).ToString()))
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-16024, false);
                return;
            }
            // In league match mode, two more gates apply: the duel's battle start time must have
            // passed, and so must this building's own open time. For example, 125400 ms left
            // becomes 125 seconds in the tip.
            if (Game.LeagueMatchMgr.GetJoinState() && Game.LeagueMatchMgr.GetCurrentDuelBean() != null && Game.LeagueMatchMgr.GetCurrentDuelBean() != null)
            {
                long openBattleTime = Game.LeagueMatchMgr.GetCurrentDuelBean().GetOpenBattleTime();
                if (openBattleTime > Game.GetServerTimeMilliseconds())
                {
                    Game.LeagueMatchMgr.ErrorTip(5);
                    return;
                }

                long openTime = Game.LeagueMatchMgr.GetCurrentDuelBean().GetBuildingOpenTime((LeagueLandType)_miracleInfo.type);      //建筑开放时间
                int time = (int)((openTime - Game.GetServerTimeMilliseconds()) / 1000);
                if (time > 0)
                {
                    Game.LeagueMatchMgr.ErrorTip(8, time);
                    return;
                }
            }

            // Defending and attacking make the same OnWorldAttack call with the same arguments.
            // Only alliance membership is checked here.
            if (Game.AlliancesMgr.AllianceState)
                WorldUIMain.Instance.OnWorldAttack(_miracleInfo, miracleX, miracleY, false);
            else
                Singleton<MessageTotalMgr>.Instance.PushMessage(-15024, false);
            //驻守
        }
        else if (smType == MiracleBtnType.Btn_Attack)//进攻 
        {
            // Same level and league gates as the defense branch.
            if (Game.CityMgr.BuildLevel(BuildingType.CVBase) <= int.Parse(ExlDataMgr.GameConfig.GetRowById(53).GetRowField(ExlField_GameConfig.Arg1).ToString()))
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-16024, false);
                return;
            }
            if (Game.LeagueMatchMgr.GetJoinState() && Game.LeagueMatchMgr.GetCurrentDuelBean() != null && Game.LeagueMatchMgr.GetCurrentDuelBean() != null)
            {
                long openBattleTime = Game.LeagueMatchMgr.GetCurrentDuelBean().GetOpenBattleTime();
                if (openBattleTime > Game.GetServerTimeMilliseconds())
                {
                    Game.LeagueMatchMgr.ErrorTip(5);
                    return;
                }

                long openTime = Game.LeagueMatchMgr.GetCurrentDuelBean().GetBuildingOpenTime((LeagueLandType)_miracleInfo.type);      //建筑开放时间
                int time = (int)((openTime - Game.GetServerTimeMilliseconds()) / 1000);
                if (time > 0)
                {
                    Game.LeagueMatchMgr.ErrorTip(8, time);
                    return;
                }
            }
            if (Game.AlliancesMgr.AllianceState)
                WorldUIMain.Instance.OnWorldAttack(_miracleInfo, miracleX, miracleY, false);
            else
                Singleton<MessageTotalMgr>.Instance.PushMessage(-15024, false);
        }
        else if (smType == MiracleBtnType.Btn_Reward)//奖励
        {
            // The type flag is copied before StartInit so the reward window initialises for the
            // right kind of building.
            ComponentBase _miracldeReward = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Miracle/MiracleRewardUI");
            MiracleReward miracldeReward = _miracldeReward as MiracleReward;
            miracldeReward.MiracleStrct = MiracleStrct;//判断是否是奇迹
            miracldeReward.StartInit();

        }
        // Every path that reaches here hides the menu; the failed checks above return first and
        // leave it open.
        gameObject.SetActive(false);
    }
    void OnEnable()
    {
        // Coordinates are read again on every enable, so the label is correct before any building
        // data arrives.
        miracleX = World.QijiPositionUnit.x;
        miracleY = World.QijiPositionUnit.y;
        MiraclePos.text = "(" + miracleX + "," + miracleY + ")";
        // Subscribed here and removed in OnDisable. Keeping this pair balanced stops the handlers
        // from being added twice after repeated show and hide.
        Singleton<Game>.Instance.S2CLandResChangeEvt += InitMiracle;
        Singleton<Game>.Instance.OnS2CMiracleChangeStateEvt += ChangeState;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += MarchChangeEvt;
        if (miracleBtInfo == null)
        {
            miracleBtInfo = GameAssetCache.LoadPrefab("Prefabs/Miracle/MiracleBtInfo") as GameObject;

        }
        // Scales from 0 to 1 on every enable.
        var scale = UITweener.Begin<TweenScale>(gameObject);
        scale.callWhenFinished = string.Empty;
        scale.from = new Vector3(0, 0, 0);
        scale.to = new Vector3(1, 1, 1);
        scale.ResetToBeginning();
        scale.Play();
    }


    void OnDisable()
    {
        Singleton<Game>.Instance.S2CLandResChangeEvt -= InitMiracle;
        Singleton<Game>.Instance.OnS2CMiracleChangeStateEvt -= ChangeState;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= MarchChangeEvt;
        // Reset so that the next comparison in ChangeState starts from 0 until InitMiracleQiuInfo
        // records a state.
        JustMiracleState = 0;
        var scale = UITweener.Begin<TweenScale>(gameObject);
        scale.from = new Vector3(1, 1, 1);
        scale.to = new Vector3(0, 0, 0);
        scale.ResetToBeginning();
        scale.Play();
    }
    //状态变化
    void ChangeState(PBRss pb = null)
    {
        // A null payload is ignored. A state different from the one shown closes the menu, while
        // the same state refreshes the title info with the new data.
        if (pb != null)
        {
            _miracleInfo = pb;
            if (pb.state != JustMiracleState)
            {
                gameObject.SetActive(false);

            }
            else
            {
                InitMiracleQiuInfo();
            }
        }
    }
    void MarchChangeEvt(PBMarchInfo info)
    {
        // Replaces the stored march only when the update has the same march id. With no stored
        // march, nothing changes.
        if (myMarch != null && info.marchId == myMarch.marchId)
            myMarch = info;
    }
    void SetBt()
    {

        // Pool size is the slot count of layout entry 2. New buttons are parented under the first
        // slot of entry 0 and hidden until SetBtPos moves them.
        BtLenth = AllBtContrl[2].btType.Length;
        if (miracleBtInfo != null)
        {
            // The first call builds the whole pool, and later calls add only the shortfall. For
            // example, 3 existing and 5 needed adds 2; the pool never shrinks.
            if (BtList == null)
            {
                BtList = new List<MiracleBtInfo>();
                for (int i = 0; i < BtLenth; i++)
                {
                    MiracleBtInfo temp = NGUITools.AddChild(AllBtContrl[0].btType[0], miracleBtInfo).GetComponent<MiracleBtInfo>();
                    temp.InitRss(_miracleInfo);
                    temp.gameObject.SetActive(false);
                    BtList.Add(temp);
                }

            }
            else if (BtList.Count < BtLenth)
            {
                int addCount = BtLenth - BtList.Count;
                for (int j = 0; j < addCount; j++)
                {
                    MiracleBtInfo temp = NGUITools.AddChild(AllBtContrl[0].btType[0], miracleBtInfo).GetComponent<MiracleBtInfo>();
                    temp.InitRss(_miracleInfo);
                    temp.gameObject.SetActive(false);
                    BtList.Add(temp);
                }

            }
            //所有按钮禁用

            for (int k = 0; k < BtList.Count; k++)
            {
                // Clearing ifUse on every pooled button lets SetBtPos hide the ones it does not
                // place.
                BtList[k].InitRss(_miracleInfo);
                BtList[k].ifUse = false;

            }

            // Runs only when the button prefab is loaded.
            SetBtPos();
        }

    }
    public void InitMiracle(PBRss miracleInfo)
    {
        // Events for other building types are ignored; only types 4 and 200 reach the menu.
        if (miracleInfo == null)
            return;
        if (miracleInfo.type != 4 && miracleInfo.type != 200)
            return;
        this._miracleInfo = miracleInfo;
        // The title info is refreshed before the march and layout are chosen. SetBt runs last, so
        // the buttons receive the updated data, march and ButtonCount.
        InitMiracleQiuInfo();
        // Chooses between the larger and smaller layout for the held and unheld states.
        ifShow = Game.HideOrShowMgr.GetIfShowByID(UI_ID);
        //与后端修改过一下，拓展了军团奇迹type
        if (miracleInfo.type == 4)
            myMarch = Game.MyMarchListMgr.GetBattleMarchByMarchType(8);
        else if (miracleInfo.type == 200)
            myMarch = Game.MyMarchListMgr.GetBattleMarchByMarchType(28);          //军团奇迹为驻守的标志，比较特殊。

        // A type 4 miracle whose state is neither 3 nor 6 leaves MiracleStrct, the layout roots
        // and ButtonCount as they were.
        if (miracleInfo.type == 200)
        {
            //军团奇迹类型
            MiracleStrct = true;
            BtContrl[2].SetActive(false);
            BtContrl[0].SetActive(true);
            BtContrl[1].SetActive(false);
            ButtonCount = 3;
        }
        else if (this._miracleInfo.state == 3)
        {
            //已占领奇迹
            MiracleStrct = true;
            if (ifShow)
            {
                BtContrl[2].SetActive(true);
                BtContrl[0].SetActive(false);
                BtContrl[1].SetActive(false);
                ButtonCount = 5;
            }
            else
            {
                BtContrl[2].SetActive(false);
                BtContrl[0].SetActive(false);
                BtContrl[1].SetActive(true);
                ButtonCount = 4;
            }

        }
        else if (this._miracleInfo.state == 6)
        {
            //未占领奇迹
            MiracleStrct = false;
            if (ifShow)
            {
                BtContrl[2].SetActive(false);
                BtContrl[0].SetActive(false);
                BtContrl[1].SetActive(true);
                ButtonCount = 4;
            }
            else
            {
                BtContrl[2].SetActive(false);
                BtContrl[0].SetActive(true);
                BtContrl[1].SetActive(false);
                ButtonCount = 3;
            }
        }

        SetBt();


    }
    //设置问题
    void InitMiracleQiuInfo()
    {
        if (_miracleInfo == null)
            return;
        // This recorded state is what ChangeState compares incoming states against.
        JustMiracleState = _miracleInfo.state;

        // The title is hidden first and shown again only when the building has a holding alliance.
        if (InfoTitle.activeSelf)
            InfoTitle.SetActive(false);
        //无人侵占或者已被NPC侵占隐藏此界面
        if (_miracleInfo.allianceId == 0)
        {
            //军团奇迹的花再这块显示，因为没有军团
            if (InfoTitle.activeSelf)
                InfoTitle.SetActive(false);
        }
        else
        {
            if (!InfoTitle.activeSelf)
                InfoTitle.SetActive(true);
            // Color precedence: white by default, blue when the player's title is 1, and then, for
            // the player's own alliance, blue if the player is the holder and the third color
            // otherwise. The alliance rule overrides the title rule.
            AllianceName.color = MiracleMgr.whiteColor;
            PlayerName.color = MiracleMgr.whiteColor;
            if (Game.Instance.ClientRoleInfo.title == 1)
            {
                AllianceName.color = MiracleMgr.blueColor;
                PlayerName.color = MiracleMgr.blueColor;
            }
            if (_miracleInfo.allianceId == Game.AlliancesMgr.AllianceInfo.id)
            {
                if (_miracleInfo.roleId == Game.Instance.ClientRoleInfo.role_id)
                {
                    AllianceName.color = MiracleMgr.blueColor;
                    PlayerName.color = MiracleMgr.blueColor;
                }
                else
                {
                    AllianceName.color = MiracleMgr.qingseColor;
                    PlayerName.color = MiracleMgr.qingseColor;
                }

            }
            // A null tag shows the name alone, while an empty tag still gives "()name".
            if (_miracleInfo.allianceTag != null)
                AllianceName.text = "(" + _miracleInfo.allianceTag + ")" + _miracleInfo.allianceName;
            else
                AllianceName.text = _miracleInfo.allianceName;

            PlayerName.text = _miracleInfo.roleName;
        }


        // An alliance id of 0 means no holding alliance, so the building never counts as the
        // player's own.
        if (_miracleInfo.allianceId == 0)
        {
            _IsMyAlline = false;
        }
        else
        {
            if (Game.AlliancesMgr.AllianceInfo.id == _miracleInfo.allianceId)
            {
                _IsMyAlline = true;
            }
            else
            {
                _IsMyAlline = false;
            }
        }
    }

    #region 按钮方法

    public void SetBtPos()
    {
        // Nothing is placed when the pool is empty or when no layout has been chosen yet.
        if (BtList.Count == 0 || ButtonCount == 0)
            return;
        // ButtonCount 3, 4 or 5 selects entry 0, 1 or 2; for example, 4 uses AllBtContrl[1]. The
        // pool needs at least as many buttons as this layout has slots.
        GameObject[] BtControl = AllBtContrl[(ButtonCount - 3)].btType;
        for (int i = 0; i < BtControl.Length; i++)
        {
            // Each placed button is moved to the origin of its slot. Its flags are set before
            // SetBtnType(i) and SetIcon are called, and the slot index i is what is passed as the
            // type.
            BtList[i].ifShow = ifShow;
            BtList[i].gameObject.transform.parent = BtControl[i].transform;
            BtList[i].gameObject.transform.localPosition = Vector3.zero;
            BtList[i].gameObject.SetActive(true);
            BtList[i].MiraleType = MiracleStrct;
            BtList[i].IsMyAlline = _IsMyAlline;
            BtList[i].myMarchIfno = myMarch;
            BtList[i].SetBtnType(i);
            BtList[i].SetIcon();
            BtList[i].ifUse = true;
        }

        // Any pooled button not placed in this pass still has ifUse false from SetBt and is
        // hidden. For example, moving from the 5 layout to the 3 layout hides two buttons.
        for (int i = 0; i < BtList.Count; i++)
        {
            if (!BtList[i].ifUse)
            {
                BtList[i].gameObject.SetActive(false);
            }
        }

    }
    public static string GetBtSp(MiracleBtnType BtSp)
    {
        // Sprite name for each button type; any type not listed returns null.
        string sp = null;
        if (BtSp == MiracleBtnType.Btn_FightInfo)
        {
            sp = "SJ-buduixiangqing";
        }
        else if (BtSp == MiracleBtnType.Btn_Reward)
        {
            sp = "SJ-baimuda";
        }
        else if (BtSp == MiracleBtnType.Btn_Defense)
        {
            sp = "SJ-yuanjunzhiyuan";
        }
     
        else if (BtSp == MiracleBtnType.Btn_Attack)
        {
            sp = "SJ-gongji";
        }
        else if (BtSp == MiracleBtnType.Btn_Explanation)
        {
            sp = "SJ-shuoming";
        }
        else if (BtSp == MiracleBtnType.Btn_Honhor)
        {
            sp = "SJ-chenghao";
        }
        return sp;
    }

    //设置战报图标
    public static string GetBtIcon(MiracleBtnType BtSp)
    {
        // Texture path for each button type; any type not listed returns null.
        string sp = null;
        if (BtSp == MiracleBtnType.Btn_FightInfo)
        {
            sp = "Textures/NewCommonIcons/QJ-zhankuang";
        }
        else if (BtSp == MiracleBtnType.Btn_Reward)
        {
            sp = "Textures/NewCommonIcons/QJ-jiangli";
        }
        else if (BtSp == MiracleBtnType.Btn_Defense)
        {
            sp = "Textures/NewCommonIcons/QJ-yuanzhu";
        }
       
        else if (BtSp == MiracleBtnType.Btn_Attack)
        {
            sp = "Textures/NewCommonIcons/QJ-jingong";
        }
        else if (BtSp == MiracleBtnType.Btn_Explanation)
        {
            sp = "Textures/NewCommonIcons/QJ-baimuda";
        }
        else if (BtSp == MiracleBtnType.Btn_Honhor)
        {
            sp = "Textures/NewCommonIcons/QJ-chenghao";
        }
        return sp;
    }
    public static string GetBtName(MiracleBtnType BtName)
    {
        // Localised label for each button type from the text table; any type not listed returns
        // null.
        string BtNametext = null;
        if (BtName == MiracleBtnType.Btn_FightInfo)
        {
            BtNametext = ExlDataMgr.GetText(7001);
        }
        else if (BtName == MiracleBtnType.Btn_Reward)
        {
            BtNametext = ExlDataMgr.GetText(2000415);
        }
        else if (BtName == MiracleBtnType.Btn_Defense)
        {
            BtNametext = ExlDataMgr.GetText(7003);
        }
        
        else if (BtName == MiracleBtnType.Btn_Attack)
        {
            BtNametext = ExlDataMgr.GetText(7004);
        }
        else if (BtName == MiracleBtnType.Btn_Explanation)
        {
            BtNametext = ExlDataMgr.GetText(3914);
        }
        else if (BtName == MiracleBtnType.Btn_Honhor)
        {
            BtNametext = ExlDataMgr.GetText(2000214);
        }
        return BtNametext;
    }
    #endregion

    #region 外部方法

    public void OnColler()
    {
        // Starts the animated close rather than hiding at once.
        CloseWorldRes();
    }

    public void ShareLand()
    {
        // The menu hides before the league check, so in league mode it closes with an error tip
        // and nothing is shared.
        gameObject.SetActive(false);

        if (Game.LeagueMatchMgr.GetJoinState())
        {
            Game.LeagueMatchMgr.ErrorTip(1);
            return;
        }
        GameSendMsg.C2SShareLand(0, ExlDataMgr.GetText(2000163), 0, miracleX, miracleY);
    }



    #endregion
    public void  setPos(Vector3 goPos)
    {

        // Returns early when the target has not moved. Unity's Vector3 == compares approximately,
        // so very small moves are also skipped.
        if (targetPos == goPos)
        {
            return;
        }
        targetPos = goPos;
          // Casting to Vector2 drops the depth, so ScreenToWorldPoint is evaluated with z = 0 on
          // the UI camera.
          Vector2 screenPoint = World.Instance.WorldCamera.WorldToScreenPoint(goPos);
        Vector3 viewPoint = WorldInit.Instance.UIMainParent.GetComponent<Camera>().ScreenToWorldPoint(screenPoint);

        // For example, a camera 2000 units away gives 1000 / 2000 = 0.5, and 500 units away gives
        // 2, which is capped to 1.
        float disFactor = m_sacle / (Vector3.Distance(goPos, World.Instance.WorldCamera.transform.position));
        this.gameObject.transform.position = viewPoint;
        this.gameObject.transform.localScale = Vector3.one * Mathf.Min(1, disFactor);
    }

    //关闭
    public void CloseWorldRes()
    {
        var scale = UITweener.Begin<TweenScale>(gameObject);
        // callWhenFinished is cleared when the menu shows again, so any tween reused later does
        // not call OnColler2 again.
        scale.callWhenFinished = "OnColler2";
        // The finish message goes to this object, so OnColler2 runs here after the tween ends.
        scale.eventReceiver = this.gameObject;
        scale.PlayForward();
    }
    //关闭执行
    public void OnColler2()
    {
        var temp = string.Empty;
        if (_miracleInfo != null)
        {
            temp = _miracleInfo.roleName;

            if (_miracleInfo.allianceId != 0)
            {
                temp = "(" + _miracleInfo.allianceTag + ")" + temp;
            }

            if (temp == string.Empty)
            {
                temp = ExlField_WorldBuilding.GetBuildingNameByType(_miracleInfo.type) + ExlDataMgr.GetText(2147) + _miracleInfo.level;
            }
        }
        // Uses the coordinates stored at enable time together with a fixed text.
        WorldUIMain.Instance.OnCollect(miracleX, miracleY, ExlDataMgr.GetText(2000163));
    }

}
