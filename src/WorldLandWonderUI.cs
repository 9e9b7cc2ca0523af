/*
 * Shows the wonder tile popup. Init runs on each wonder info reply: it stores the wonder's PBRss
 * and alliance id and fills the king, alliance, occupier and state labels. It also rewires Btn1
 * and Btn2 by setting their UIButtonMessage function names, to OnViewArmy/OnReinforce for the
 * player's own alliance or OnScout/OnWonderRally otherwise. When a land change reports another
 * alliance id, a loading indicator opens and a new info request goes out, and the reply calls
 * Init, which closes the indicator. While flashTime is set, Update counts down to the wonder's
 * target time. Events are subscribed only while the window is enabled.
 */
using UnityEngine;

public class WorldLandWonderUI : ComponentBase
{
    public GameObject Btn1;
    public GameObject Btn2;
    public GameObject Btn3Wonder;
    public GameObject Btn4Info;

    public UITexture HeadingImg;

    public UILabel Owner;
    public UILabel Alliance;
    public UILabel Kingdom;
    public UILabel Occupy;

    public UILabel StateLab;
    public UILabel StateTime;

    public UILabel Title;

    net_pb.PBRss rss;

    /// <summary>
    /// Gates the countdown in Update. Init sets it, and it is cleared when the time has already run
    /// out or after the expiry request.
    /// </summary>
    bool flashTime;

    /// <summary>
    /// Alliance id from the last Init. Change events are compared with it to decide whether to
    /// refresh.
    /// </summary>
    long initAllicanceId = 0;

    /// <summary>
    /// King alliance name handed to WorldWonder. If later info has no name, the previous value is
    /// kept.
    /// </summary>
    string AllianceNameOut = string.Empty;

    void Start()
    {
    }

    void OnEnable()
    {
        Singleton<Game>.Instance.GetTitleInfo += S2CGetTitleInfo;
        Singleton<Game>.Instance.MoveInWorld += FinishWindow;
        Singleton<Game>.Instance.OnS2CShowWonderInfoEvt += Init;
        Singleton<Game>.Instance.S2CLandResChangeEvt += Instance_S2CLandResChangeEvt;
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.GetTitleInfo -= S2CGetTitleInfo;
        Singleton<Game>.Instance.MoveInWorld -= FinishWindow;
        Singleton<Game>.Instance.OnS2CShowWonderInfoEvt -= Init;
        Singleton<Game>.Instance.S2CLandResChangeEvt -= Instance_S2CLandResChangeEvt;
    }

    void Instance_S2CLandResChangeEvt(net_pb.PBRss info)
    {
        // Any land change event carrying a different alliance id triggers a refresh, whatever its
        // point. Storing the new id first means further events with that id send no more requests
        // while waiting.
        if (info.allianceId != initAllicanceId)
        {
            //刷新处理
            LittleLoading.Open(10.0f);
            initAllicanceId = info.allianceId;
            GameSendMsg.C2SShowWonderInfo();
        }
    }
    public void FinishWindow()
    {
        WorldUIMain.Instance.CloseUIWindow(1);
    }

    public void Init(net_pb.S2CWonderInfo info)
    {
        // Closes the loading indicator that the change handler opens before requesting this info.
        LittleLoading.Close();
        initAllicanceId = info.wonder.allianceId;
        rss = info.wonder;

        // 名字
        if (Title != null)
            Title.text = ExlDataMgr.GetText(179);

        // Reset to "-" so it stays that way when no alliance holds the wonder or when it is in
        // state 6.
        Occupy.text = "-";

        flashTime = true;

        // 国王
        if (!string.IsNullOrEmpty(info.king))
        {
            // With a tag the owner reads "(tag)king". Without a king name, Owner keeps its
            // previous text.
            if (string.IsNullOrEmpty(info.kingAllianceTag))
                Owner.text = info.king;
            else
                Owner.text = "(" + info.kingAllianceTag + ")" + info.king;
        }

        if (!string.IsNullOrEmpty(info.kingAllianceName))
        {
            Alliance.text = info.kingAllianceName;
            AllianceNameOut = info.kingAllianceName;
        }
        else
        {
            Alliance.text = ExlDataMgr.GetText(186);
        }

        if (rss.allianceId > 0 && rss.state != 6)
        {
            // A non-positive roleId shows the alliance name after the tag; otherwise the holder's
            // role name is shown.
            if (rss.roleId <= 0)
            {
                Occupy.text = "(" + rss.allianceTag + ")" + rss.allianceName;
            }
            else
            {
                Occupy.text = "(" + rss.allianceTag + ")" + rss.roleName;
            }
        }


        Kingdom.text = ExlDataMgr.GetText(1844);

        // 攻城时不能点击
        if (rss.state != 6)
        {
            // Btn2 is enabled only when the player has both a nonzero alliance id and a nonzero
            // alliance role id.
            if (Game.AlliancesMgr.AllianceInfo.id != 0 && Game.AlliancesMgr.AllianceInfo.role_id != 0)
                Btn2.GetComponent<UIButton>().isEnabled = true;
            else
                Btn2.GetComponent<UIButton>().isEnabled = false;//是否有联盟
            Btn1.GetComponent<UIButton>().isEnabled = true;
            StateLab.text = ExlDataMgr.GetText(1153);
        }
        else
        {
            // Whole seconds left until the target time, from milliseconds. For example, a target
            // of 1,000,000 and a server time of 940,000 give 60. If the time has already passed, 0
            // is shown and Update does not count down.
            int cost = (int)((World.Instance.GetTargetTimeForPBRss(rss) - Game.GetServerTimeMilliseconds()) / 1000L);
            if (cost <= 0)
            {
                flashTime = false;
                StateTime.text = DateTimeExtend.ToSmartTimeFormatString(0);
            }
            Btn1.GetComponent<UIButton>().isEnabled = false;
            Btn2.GetComponent<UIButton>().isEnabled = false;
            StateLab.text = ExlDataMgr.GetText(1152);
        }

        // 联盟城市
        if (rss.allianceId != 0 && rss.allianceId == Game.AlliancesMgr.AllianceInfo.id)
        {
            // UIButtonMessage calls by name, so these strings have to match method names in this
            // class. Own-alliance holders get view-army and reinforce; everyone else gets scout
            // and rally.
            Btn1.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(1063);
            Btn2.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(38);
            Btn1.GetComponent<UIButtonMessage>().functionName = "OnViewArmy";
            Btn2.GetComponent<UIButtonMessage>().functionName = "OnReinforce";
        }
        else
        {
            Btn1.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(1002);
            Btn2.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(1032);
            Btn1.GetComponent<UIButtonMessage>().functionName = "OnScout";
            Btn2.GetComponent<UIButtonMessage>().functionName = "OnWonderRally";
        }
    }

    void Update()
    {
        // flashTime is false until Init runs, so Update does nothing before the first reply.
        if (!flashTime) return;

        if (rss != null)
        {
            int cost = (int)((World.Instance.GetTargetTimeForPBRss(rss) - Game.GetServerTimeMilliseconds()) / 1000L);
            // The remaining seconds are shown; when it goes negative the
            // info is asked for once and the countdown stops.
            int curtime = cost;
            if (curtime < 0)
            {
                curtime = 0;
                GameSendMsg.C2SShowWonderInfo();
                flashTime = false;
            }
            StateTime.text = DateTimeExtend.ToSmartTimeFormatString(curtime);
        }
    }

    void S2CGetTitleInfo(net_pb.S2CTitles titleInfo)
    {
    }

    //------------------------------------------------------------------------------
    /// <summary>
    /// 军情界面
    /// </summary>
    void OnWonder()
    {
        // Opens the WorldWonder panel and gives it this popup's GameObject and the king alliance
        // name kept from Init.
        var windowUI = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/WorldUI/WorldWonderUI", 0);
        if (windowUI == null) return;
        (windowUI as WorldWonder).InitRoleTitlePanel(gameObject);
        (windowUI as WorldWonder).AllianceName = AllianceNameOut;
    }

    //------------------------------------------------------------------------------
    void OnScout()
    {
        // 被打中不能侦查
        if (IsCityInProtect())
        {
            // Shows a single-button message and stops while the wonder has an active protection
            // buff.
            MessageCase messageCase = new MessageCase();
            messageCase.ShowSingleBtn(ExlDataMgr.GetText(1203), WorldUIMain.Instance.CenterCityUI);
            return;
        }

        // The wonder's land point is converted to world units before scouting, passing true and
        // the wonder level.
        var uint2 = World.TransformLandToUnit(rss.point.x, rss.point.y);
        WorldUIMain.Instance.OnWorldScout(uint2.x, uint2.y, true, rss.level);
    }

    //------------------------------------------------------------------------------
    bool IsCityInProtect()
    {
        // Returns true only for a BufferProtect buff whose end_time, in seconds, is later than the
        // server time. Milliseconds are divided by 1000 first, so 90,500 ms counts as 90 s and a
        // buff ending at 100 still protects.
        if (rss.buffs != null)
        {
            foreach (var item in rss.buffs)
            {
                // 3级免战
                if (item.id == (int)BufferType.BufferProtect)
                {
                    long curTime = Game.GetServerTimeMilliseconds() / 1000;
                    if (curTime < item.end_time)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    //------------------------------------------------------------------------------
    void OnCollect()
    {
        WorldUIMain.Instance.CloseUIWindow(0);

        var uint2 = World.TransformLandToUnit(rss.point.x, rss.point.y);

        // Type 4 uses text 179, the same as the title, as the target name; otherwise the holder's
        // role name is used.
        if (rss.type == 4)
        {
            WorldUIMain.Instance.OnCollect(uint2.x, uint2.y, ExlDataMgr.GetText(179));
        }
        else
        {
            WorldUIMain.Instance.OnCollect(uint2.x, uint2.y, rss.roleName);
        }
    }

    //------------------------------------------------------------------------------
    void OnWonderRally()
    {
        // 攻城车荣誉坞为解锁
        if (!Game.CityMgr.IfUnlock(BuildingType.ArtiDock))
        {
            // Rally checks run in order: the ArtiDock must be unlocked, then a hero must be in the
            // city, and each failure shows its own message and stops.
            MessageCase messageCase = new MessageCase();
            messageCase.ShowSingleBtn(ExlDataMgr.GetText(1204), WorldUIMain.Instance.CenterCityUI);
            return;
        }
        // 玩家没有英雄在城中
        if (!Game.MyMarchListMgr.isHeroInCity())
        {
            MessageCase messageCase = new MessageCase();
            messageCase.ShowSingleBtn(ExlDataMgr.GetText(1205), WorldUIMain.Instance.CenterCityUI);
            return;
        }

        // If the player's own city is protected, the rally opens only after the prompt is
        // confirmed, with DoWonderRally as the callback. Otherwise it opens at once.
        if (Game.BufferMgr.IsMyCityInProtect())
        {
            MessageCase message = new MessageCase();
            message.Show(ExlDataMgr.GetText(1224), WorldUIMain.Instance.CenterCityUI,
                    DoWonderRally, null, null, null, string.Empty);
        }
        else
        {
            DoWonderRally(null);
        }
    }

    /// <summary>
    /// The argument is not read, which lets this method act as the message-box callback and also be
    /// called directly with null.
    /// </summary>
    void DoWonderRally(object obj)
    {
        var windowUI = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/WorldUI/WorldRallyUI", 0);
        if (windowUI == null) return;
        (windowUI as WorldRallyUI).Init(rss, true);
    }

    //------------------------------------------------------------------------------
    void OnInformation()
    {
        // Both the title and the body come from fixed text ids, independent of the wonder's state.
        CommonMoreInfoUI.OpenCommonMoreInfoUI(ExlDataMgr.GetText(1576), ExlDataMgr.GetText(1064));
    }

    void OnViewArmy()
    {
        // Only sends the request, and the window stays open.
        GameSendMsg.C2SGetWonderMarchs();
    }

    void OnReinforce()
    {
        WorldUIMain.Instance.CloseUIWindow(0);
        // Closes the window, then sends the reinforce request with the holder's role and user ids.
        GameSendMsg.AllianceWonderReinforceMax(rss.roleId, rss.userId);
    }
}
