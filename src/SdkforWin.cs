/*
 * Holds the client's log, server-state and notice URLs, and routes store purchases, purchase-limit
 * updates and reward-state updates from the game server into the pay data. InitBaseInfo picks the
 * URL set for the client environment and sets the test-buy flag from the platform. That flag then
 * splits each purchase, limit and reward handler between local test lists and the Product_Pay
 * items. init subscribes the charge-update and reward handlers, ThroughArgs subscribes the
 * purchase handlers on the first buy, and Destroy unsubscribes them all. The Post coroutines send
 * form, raw or header-tagged bodies, and the form Post stops sending once its failure count passes
 * a limit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SdkforWin
{
	/// <summary>
	/// Set by InitBaseInfo; when true, the purchase, limit and reward handlers keep their state in
	/// testBuyList and testReward instead of updating Product_Pay items.
	/// </summary>
	public static bool isTestBuy = false;
    public static bool isPoped = false;
    /// <summary>
    /// Set by init and cleared by Destroy; Destroy returns early while this is false, so it only
    /// unsubscribes after init has run.
    /// </summary>
    static bool _Inited = false;
    /// <summary>
    /// True while buyGold and orderInfo are not subscribed; ThroughArgs clears it after
    /// subscribing, and Destroy sets it back so the next ThroughArgs subscribes again.
    /// </summary>
    public static bool isNull = true;
    public static string InitURL_ = "http://203.0.113.10:8888/ClientLog/";
    /// <summary>
    /// InitBaseInfo replaces this together with homePostURL with the environment's home log URL.
    /// </summary>
    public static string InithomePostURL = URL_ + "home";
    /// <summary>
    /// Base for the derived post URLs below; InitPostURL rebuilds the start, fps, TimeBtn and log
    /// URLs from it, while homePostURL is assigned directly by InitBaseInfo.
    /// </summary>
    public static string URL_ = "http://203.0.113.10:8888/ClientLog/";
    public static string logPostURL = URL_ + "start";
    public static string homePostURL = URL_ + "home";
    public static string pfsPostURL = URL_ + "fps";
    public static string timeBtnPostURL = URL_ + "TimeBtn";
    public static string logAllURL = URL_ + "log";

    public static string GoodsID = null;
    /// <summary>
    /// Post returns without sending once _CurrPostErrorCount is above this value, so with 20 it
    /// stops after the 21st counted failure.
    /// </summary>
    public const int MAX_POST_ERROR_COUNT = 20;        // 最大连续提交失败的次数
    private static int _CurrPostErrorCount = 0;    // 当前连续提交失败的次数
    /// <summary>
    /// InitBaseInfo assigns the environment's player log server to this and to logPlayerUrl in one
    /// statement.
    /// </summary>
    public static string InitLogPlayerUrl = "http://192.168.88.52:8080/logserver/";
    public static string logPlayerUrl = "http://192.168.88.52:8080/logserver/";

    public static string uploadPhotoUrl = "http://192.168.88.97/uploadServer/uploadHeadIcon/";
    public static string downloadPhotoUrl = "http://192.168.88.97/headIcons/";
    /// <summary>
    /// InitBaseInfo replaces this and ServersSateNotice for the chosen environment; the photo
    /// upload and download URLs above are left as declared.
    /// </summary>
    public static string downloadServerStateXmlUrl = "http://192.168.88.232:8080/serverState/serverState.xml";
    public static string ServersSateNotice = "http://10.0.99.251:8080/notice.xml";

    /// <summary>
    /// Removes the handlers added by init and ThroughArgs and resets both flags, so later init and
    /// ThroughArgs calls subscribe once again instead of doubling up. Removing buyGold and
    /// orderInfo does nothing harmful if ThroughArgs never added them, because removing an absent
    /// delegate is a no-op.
    /// </summary>
    public static void Destroy()
    {
        //注销订阅服务器支付事件
        if (!_Inited)
            return;
        Game.Instance.S2CThroughArgEvent -= buyGold;
        Game.Instance.OnS2CGetChannelOrderEvent -= orderInfo;//sp
        Game.Instance.S2CchargeUpdateEvent -= updateInfo;
        Game.Instance.OnsetRewardCNDSingle -= SetRewardCNDSingle;
        Game.Instance.OnsetRewardCNDALL -= SetRewardCNDALL;
        _Inited = false;
        isNull = true;
        GameDebug.Log("=====SdkforWin==== ");
    }

    /// <summary>
    /// Call this before any post URL is used: it sets test-buy mode from the platform, copies the
    /// environment's URLs from GameHttpUrlConfig, and then derives the rest through InitPostURL. An
    /// environment value outside the three cases leaves the copied URLs unchanged but still
    /// rebuilds the derived ones.
    /// </summary>
    public static void InitBaseInfo()
    {
        GameDebug.Log("GamePlayerConfig.ClientEnvironment : " + GamePlayerConfig.ClientEnvironment);
        // The PC platform and the value -1 both select test-buy; every other platform takes the
        // real payment paths in buyGold.
        if (GamePlayerConfig.Platform == (long)EM_Platform.PC || GamePlayerConfig.Platform == -1)
        {
            isTestBuy = true;
        }
        else
        {
            isTestBuy = false;
        }

        // Each case sets the base URL and the player-log URL together with their Init copies, so
        // each pair holds the same environment value afterwards.
        switch ((GamePlayerConfig.EClientEnvironment)GamePlayerConfig.ClientEnvironment)
        {
            case GamePlayerConfig.EClientEnvironment.EDevelop:
                URL_ = InitURL_ = GameHttpUrlConfig.LogUrlDevelop;
                logPlayerUrl = InitLogPlayerUrl = GameHttpUrlConfig.LogPlayerUrlDevelop;
                downloadServerStateXmlUrl = GameHttpUrlConfig.DownloadXmlUrlDevelop;
                ServersSateNotice = GameHttpUrlConfig.ServerStateXmlUrlDevelop;
                homePostURL = InithomePostURL = GameHttpUrlConfig.LogHomeUrlDevelop;
                break;
            case GamePlayerConfig.EClientEnvironment.ETest:
                URL_ = InitURL_ = GameHttpUrlConfig.LogUrlTest;
                logPlayerUrl = InitLogPlayerUrl = GameHttpUrlConfig.LogPlayerUrlTest;
                downloadServerStateXmlUrl = GameHttpUrlConfig.DownloadXmlUrlTest;
                ServersSateNotice = GameHttpUrlConfig.ServerStateXmlUrlTest;
                homePostURL = InithomePostURL = GameHttpUrlConfig.LogHomeUrlTest;
                break;
            case GamePlayerConfig.EClientEnvironment.EProduction:
                URL_ = InitURL_ = GameHttpUrlConfig.LogUrl;
                logPlayerUrl = InitLogPlayerUrl = GameHttpUrlConfig.LogPlayerUrl;
                downloadServerStateXmlUrl = GameHttpUrlConfig.DownloadXmlUrl;
                ServersSateNotice = GameHttpUrlConfig.ServerStateXmlUrl;
                homePostURL = InithomePostURL = GameHttpUrlConfig.LogHomeUrl;
                break;
        }
        // Runs after the switch so that the start, fps, TimeBtn and log URLs are rebuilt from the
        // new URL_.
        InitPostURL();
    }
    /// <summary>
    /// 初始化网址
    /// </summary>
    public static void InitPostURL()
    {
        logPostURL = URL_ + "start";
        pfsPostURL = URL_ + "fps";
        timeBtnPostURL = URL_ + "TimeBtn";
        logAllURL = URL_ + "log";
        GameDebug.Log("=====logPlayerUrl : " + logPlayerUrl);
    }
    /// <summary>
    /// Subscribes only the charge-update and reward handlers; ThroughArgs adds the purchase
    /// handlers lazily. Calling init a second time without Destroy adds each handler again, and
    /// each event would then run it twice.
    /// </summary>
    public static void init()
    {
        GameDebug.Log("-------------SdkforWin .................init : ");
        Game.Instance.S2CchargeUpdateEvent += updateInfo;
        Game.Instance.OnsetRewardCNDSingle += SetRewardCNDSingle;
        Game.Instance.OnsetRewardCNDALL += SetRewardCNDALL;
        _Inited = true;
        GameDebug.Log("=====SdkforWin Init===== ");
    }

    /// <summary>
    /// Starts a purchase: it stores the goods ID for buyGold, asks the server for the pass-through
    /// argument, and opens a loading overlay that buyGold or orderInfo closes. The server's reply
    /// comes back through S2CThroughArgEvent into buyGold.
    /// </summary>
    public static void ThroughArgs(string goodsID)
    {
        if (isNull)                        //只订阅一次
        {
            Game.Instance.S2CThroughArgEvent += buyGold;
            Game.Instance.OnS2CGetChannelOrderEvent += orderInfo;//sp
            isNull = false;
        }
        // GoodsID is shared static state, so a second ThroughArgs before the first reply arrives
        // replaces it, and buyGold then uses the newer ID.
        GoodsID = goodsID;
        GameSendMsg.C2SThroughArgs();
        LittleLoading.Open(10);
    }

    /// <summary>
    /// Coroutine that posts postData as a form to the URL mapped by GetTransUrl. Entries with a
    /// null key or value are skipped, and a null dictionary sends an empty form. Failures raise
    /// _CurrPostErrorCount and call RemoveCurrentIp. Once the request has been awaited,
    /// GameFps.CurrPostCount is decremented on the error path, the success path and the exception
    /// path alike.
    /// </summary>
    public static IEnumerator Post(string url, Dictionary<string, string> postData)
    {
        //如果向此IP地址提交失败的次数大于某次数，则不再进行提交。
        if (_CurrPostErrorCount > MAX_POST_ERROR_COUNT)
        {
            // Reached when the count is 21 or more; the coroutine ends without building or sending
            // a request.
            yield break;
        }

        WWWForm form = new WWWForm();
        if (postData != null)
            foreach (KeyValuePair<string, string> post_arg in postData)
            {
                if (post_arg.Value != null && post_arg.Key != null)
                {
                    form.AddField(post_arg.Key, post_arg.Value);
                }
            }
        WWW www = null;

        try
        {
            www = new WWW(Game.Instance.GetTransUrl(url), form);
        }
        catch (Exception ex)
        {
            // A failure to create the request counts toward the limit and asks Global to drop the
            // current IP; the coroutine still goes on to the yield below.
            _CurrPostErrorCount++;
            GameDebug.Log("sdkforWin.Post try catch 1 error is :" + ex.ToString());
            if (Global.Instance != null)
                Global.Instance.RemoveCurrentIp();
        }

        // Suspends the coroutine until the WWW request completes.
        yield return www;

        try
        {
            // A non-null error means the request failed. The code counts it, decrements
            // CurrPostCount, lets Game handle the next step for this URL, and drops the current
            // IP.
            if (www.error != null)
            {
                _CurrPostErrorCount++;
                GameDebug.Log("sdkforWin.Post 136 url : " + url + "    error is :" + www.error + "    _CurrPostErrorCount : " + _CurrPostErrorCount);
                if (GameFps.GetInstance() != null)
                    GameFps.GetInstance().CurrPostCount = GameFps.GetInstance().CurrPostCount - 1;
                if (Game.Instance != null)
                {
                    Game.Instance.ProcessHttpdnslogNext(url);
                }

                if (Global.Instance != null)
                {
                    GameDebug.Log("上传到这个网址失败 " + url + " | " + Game.Instance.GetTransUrl(url));
                    Global.Instance.RemoveCurrentIp();
                }
            }
            else
            {
                GameDebug.Log("sdkforWin.Post request result :" + www.text);
                if (GameFps.GetInstance() != null)
                    GameFps.GetInstance().CurrPostCount = GameFps.GetInstance().CurrPostCount - 1;
                www.Dispose();
            }
        }
        catch (Exception ex)
        {
            _CurrPostErrorCount++;
            GameDebug.Log("sdkforWin.Post try catch 2 url : " + url + "   error is :" + ex.ToString());

            if (GameFps.GetInstance() != null)
                GameFps.GetInstance().CurrPostCount = GameFps.GetInstance().CurrPostCount - 1;
        }

        www = null;
    }

    /// <summary>
    /// json
    /// </summary>
    public static IEnumerator Post(string url, string postData)
    {
        WWWForm form = new WWWForm();

        WWW www = new WWW(url, System.Text.Encoding.UTF8.GetBytes(postData));

        yield return www;
        if (www.error != null)
        {
        }
    }
    //添加　头部
    public static IEnumerator PostHead(string url, string postData, string headstr)
    {
        WWWForm form = new WWWForm();
        Dictionary<string, string> headers = form.headers;
        headers["Content-Type"] = headstr;

        byte[] rawData = System.Text.Encoding.UTF8.GetBytes(postData);

        WWW www = new WWW(Game.Instance.GetTransUrl(url), rawData, headers);

        yield return www;
        if (www.error != null)
        {
            if (Global.Instance != null)
                Global.Instance.RemoveCurrentIp();
        }
    }

    /// <summary>
    /// Receives the server's pass-through argument after ThroughArgs, closes its loading overlay
    /// and starts payment for GoodsID. The client channel chooses the route: the Korean channel
    /// opens the pay-channel panel, and Simplified Chinese requests order info, whose reply reaches
    /// orderInfo. Other channels call C2STestBuy in test mode, or SendGooglePay otherwise.
    /// </summary>
    public static void buyGold(string throughArg)
    {
        LittleLoading.Close();
        if (isTestBuy)
        {
            if (GamePlayerConfig.ClientChannel == (int)LanguageManager.LanguageType.KOREAN)
            {
                var com = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayChannelChoosePanel", 0);
				(com as PayChannelChoosePanel).Init(GoodsID, throughArg);
            }
            else if (GamePlayerConfig.ClientChannel == (int)LanguageManager.LanguageType.SImple_CHINESE)
            {
                LittleLoading.Open(3f);
                GameSendMsg.RequestPayOrderInfo(2, GoodsID, throughArg);
            }
            else
            {
                GameSendMsg.C2STestBuy(GoodsID, throughArg);
            }

        }
        else
        {
            // Outside test mode the checkout is reported to SpecialWarShips_SDK and MonitorSDK
            // before the channel branch, so each real purchase attempt is reported whichever route
            // follows.
            if (SpecialWarShips_SDK.Instance != null)
                SpecialWarShips_SDK.Instance.logPayState(GoodsID, "0", throughArg, string.Empty, SpecialWarShips_SDK.Instance.IsV3IAB ? "true" : "false");

            MonitorSDK.MonitorSDKManager.PushCheckout(GoodsID, throughArg, (int)GamePlayerConfig.Platform);

            if (GamePlayerConfig.ClientChannel == (int)LanguageManager.LanguageType.KOREAN)
            {
                var com = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayChannelChoosePanel", 0);
				(com as PayChannelChoosePanel).Init(GoodsID, throughArg);
            }
            else if (GamePlayerConfig.ClientChannel == (int)LanguageManager.LanguageType.SImple_CHINESE)
            {
                LittleLoading.Open(3f);
                GameSendMsg.RequestPayOrderInfo(2, GoodsID, throughArg);
            }
            else
            {
                string rmb = "1";
                if (SpecialWarShips_SDK.Instance != null)
                    SpecialWarShips_SDK.Instance.SendGooglePay(GoodsID, throughArg, rmb);
            }
        }
    }

    /// <summary>
    /// SP数据
    /// </summary>
    /// <returns></returns>
    private static void orderInfo(net_pb.S2CPayChannelOrder info)
    {
        LittleLoading.Close();
        if (info.channel != GamePlayerConfig.ClientChannel)
            return;
        if (info.type != (int)ChannelPayType.OPPOPay)
            return;
        if (info.resutl == 1)
        {
            if (info.type == (int)ChannelPayType.OPPOPay)
            {
                GameDebug.Log("======sdkforwin orderInfo success :  " + info.order);
                if (SpecialWarShips_SDK.Instance != null)
                    SpecialWarShips_SDK.Instance.OPPO_Pay(info.order);

            }
        }
        else
        {
            GameDebug.Log("======sdkforwin orderInfo fail=======");
            return;
        }
    }
    /// <summary>
    /// Test-mode reward states: each key is a reward id and each value is its state, read through
    /// testRewardGetItem.
    /// </summary>
    static public List<net_pb.PBIntKeyValue> testReward = new List<net_pb.PBIntKeyValue>();
    /// <summary>
    /// The last reward-state list that SetRewardCNDALL received outside test mode.
    /// </summary>
    static public List<net_pb.PBIntKeyValue> argList = new List<net_pb.PBIntKeyValue>();

    /// <summary>
    /// id 奖励状态  1 发送 0未发 2 stuteID
    /// </summary>
    public static int testRewardGetItem(int id)
    {
        for (int i = 0; i < testReward.Count; i++)
        {
            if (id == testReward[i].key)
            {
                return testReward[i].value;
            }
        }
        return -1;
    }
    /// <summary>
    /// 设置首冲奖励  发奖状态
    /// </summary>
    /// <param name="arg"></param>
    public static void SetRewardCNDSingle(net_pb.PBIntKeyValue arg)
    {
        if (isTestBuy)
        {
            for (int i = 0; i < testReward.Count; i++)
            {
                if (arg.key == testReward[i].key)
                {
                    testReward[i].value = arg.value;
                }
            }
        }
        else
        {
            List<net_pb.PBIntKeyValue> tempList = new List<net_pb.PBIntKeyValue>();
            tempList.Add(arg);
            SetRewardCNDALL(tempList);
        }
        int key = arg.key;
        bool isFirstVip = false;
        // Stops at the first PayRewardList entry whose id matches, so only that entry's effect
        // decides isFirstVip.
        for (int i = 0; i < Game.PayMsg.PayRewardList.Count; i++)
        {
            net_pb.S2CPayReward item = Game.PayMsg.PayRewardList[i];
            if (item != null)
            {
                if (item.id == key)
                {
                    if (item.effect == 1)
                        isFirstVip = true;
                    break;
                }
            }
        }
        if (isFirstVip)
        {
            JudgeIsRewardSpecial();
        }
        if (arg != null)
        {
            Game.PayMsg.InitRewardByQuest();
            Game.PayMsg.JudgeRewardByQuest(arg.key);
        }
    }
    /// <summary>
    /// Looks for any reward with rewardSpecial 1. In test mode it checks the ids in testReward;
    /// otherwise it checks PayRewardList entries whose goods ID has a Product_Pay item. If it finds
    /// one and the full-screen reward instance exists, it sends C2SFullScreenGet.
    /// </summary>
    private static void JudgeIsRewardSpecial()
    {
        GUIDebugger.AddDebugString("------JudgeIsRewardSpecial--------");
        bool isRewardSpecial = false;
        if (isTestBuy)
        {
            if (testReward == null)
                return;
            net_pb.S2CPayReward tempS2CPayReward = null;
            for (int i = 0; i < testReward.Count; i++)
            {
                tempS2CPayReward = Game.PayMsg.GetPayRewardById(testReward[i].key);
                if (tempS2CPayReward != null && tempS2CPayReward.rewardSpecial == 1)
                {
                    isRewardSpecial = true;
                    break;
                }
            }
        }
        else
        {
            net_pb.S2CPayReward tempS2CPayReward = null;
            Product_Pay pay = null;
            for (int i = 0; i < Game.PayMsg.PayRewardList.Count; i++)
            {
                tempS2CPayReward = Game.PayMsg.PayRewardList[i];
                if (tempS2CPayReward != null && tempS2CPayReward.rewardSpecial == 1)
                {
                    pay = Game.PayMsg.getProductItem(tempS2CPayReward.goodsId);
                    if (pay != null)
                    {
                        isRewardSpecial = true;
                        break;
                    }
                }
            }
        }
        GUIDebugger.AddDebugString("------JudgeIsRewardSpecial-----isRewardSpecial---" + isRewardSpecial);
        if (isRewardSpecial == true && FullScreenReward._instance != null)
            GameSendMsg.C2SFullScreenGet();
    }

    /// <summary>
    /// Stores the list by reference, in testReward in test mode and in argList otherwise. Outside
    /// test mode it also passes each value to the matching Product_Pay through setCND_Start_time.
    /// Ids with a row in the Pay table map straight to that row's Goods_ID. Other ids are matched
    /// against PayRewardList and applied only inside the reward's time window.
    /// </summary>
    public static void SetRewardCNDALL(List<net_pb.PBIntKeyValue> arg)//KEY =ID value=数量
    {
        if (isTestBuy)
        {
            testReward = arg;
        }
        else
        {
            argList = arg;
            for (int i = 0; i < arg.Count; i++)
            {
                GameDebug.Log("------SdkForWin SetRewardCNDALL arg[i].key===" + arg[i].key + ",,,arg[i].value" + arg[i].value);
                // A Pay-table row takes priority; PayRewardList is searched only when the id has
                // no row.
                ExlRow row = ExlDataMgr.Pay.GetRowById(arg[i].key);
                if (row != null)
                {
                    GameDebug.Log("------isPay true SetRewardCNDALL-----");
                    Product_Pay pay = Game.PayMsg.getProductItem(row.GetRowField(ExlField_Pay.Goods_ID).ToString());
                    if (pay != null)
                    {
                        pay.setCND_Start_time(arg[i].value);
                    }
                }
                else
                {
                    for (int j = 0; j < Game.PayMsg.PayRewardList.Count; j++)
                    {
                        if (Game.PayMsg.PayRewardList[j].id == arg[i].key)
                        {
                            // Skips the reward entries that ExceptCndType accepts for their
                            // rewardCnd.
                            if (Game.PayMsg.ExceptCndType(Game.PayMsg.PayRewardList[j].rewardCnd))
                                continue;
                            // Server time in whole seconds is compared with the start and end
                            // seconds. For example, a start of 1000 and an end of 2000 applies the
                            // value from 1000 through 1999, but not at 2000.
                            int curTime = (int)(Game.GetServerTimeMilliseconds() / 1000);
                            long targetTime = 0;
                            long endTargetTime = 0;
                            targetTime = long.Parse(PayAcvitityList.endDateSeconds(Game.PayMsg.PayRewardList[j].startingTime));
                            endTargetTime = long.Parse(PayAcvitityList.endDateSeconds(Game.PayMsg.PayRewardList[j].rewardTs));

                            GameDebug.Log("-----isPay false  SdkForWin SetRewardCNDALL----curTime==" + curTime + ",,,targetTime==" + targetTime + ",,,endTargetTime==" + endTargetTime);

                            if (curTime >= targetTime && curTime < endTargetTime)
                            {
                                GameDebug.Log("------isPay false SdkForWin SetRewardCNDALL-----");
                                Product_Pay pay = Game.PayMsg.getProductItem(Game.PayMsg.PayRewardList[j].goodsId);
                                if (pay != null)
                                {
                                    pay.setCND_Start_time(arg[i].value);
                                }
                            }
                        }
                    }
                }
            }
            // The assignment is marked finished only when PayMgr already holds pay items;
            // otherwise the flag keeps its previous value.
            if (PayMgr.payItemList != null && PayMgr.payItemList.Count > 0)
            {
                Game.PayMsg.isAssignFinishByServer = true;
            }
        }
    }
    /// <summary>
    /// Test-mode purchase counts keyed by arg1; the log in SetBuyLimit labels arg2 as the total
    /// count and arg3 as the daily count.
    /// </summary>
    static public List<net_pb.PBArg3> testBuyList = new List<net_pb.PBArg3>();
    /// <summary>
    /// The non-test purchase-count list that JudgeFirstPay reads.
    /// </summary>
    static public List<net_pb.PBArg3> arg3List = new List<net_pb.PBArg3>();


    /// <summary>
    /// id 购买次数
    /// </summary>
    public static net_pb.PBArg3 testGetItem(int id)
    {
        for (int i = 0; i < testBuyList.Count; i++)
        {
            if (id == (int)testBuyList[i].arg1)
            {
                return testBuyList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// A one-entry update replaces the testBuyList entry with the same arg1 and adds nothing if
    /// that id is absent. Any other count replaces the whole list through SetBuyLimit, so an empty
    /// update in test mode clears testBuyList. Outside test mode a one-entry update also goes
    /// through SetBuyLimit, which replaces arg3List with that single entry. Each path ends with
    /// S2CchargeUpdateAfterDelete.
    /// </summary>
    public static void updateInfo(net_pb.PBArg3List arg)
    {
        GameDebug.Log("=======sdkforwin updateInfo==== arg count ===" + arg.args.Count);

        if (isTestBuy)
        {
            if (arg.args.Count == 1)
            {
                for (int i = 0; i < testBuyList.Count; i++)
                {
                    if (testBuyList[i].arg1 == arg.args[0].arg1)
                    {
                        testBuyList[i] = arg.args[0];
                        break;
                    }
                }
            }
            else
            {
                SetBuyLimit(arg.args);
            }

        }
        else //判断两种不同类型支付
        {
            if (arg.args.Count == 1)
            {
                for (int i = 0; i < testBuyList.Count; i++)
                {
                    if (testBuyList[i].arg1 == arg.args[0].arg1)
                    {
                        testBuyList[i] = arg.args[0];
                        break;
                    }
                }
                SetBuyLimit(arg.args);
            }
            else
            {
                SetBuyLimit(arg.args);
            }
        }
        Game.S2CchargeUpdateAfterDelete();
    }
    /// <summary>
    /// A payid of 0 or below counts as a first pay. Otherwise the result is true only when arg3List
    /// has an entry for payid with arg3 below 1. For example, arg3 of 0 gives true and arg3 of 2
    /// gives false. A payid missing from arg3List gives false.
    /// </summary>
    public static bool JudgeFirstPay(int payid)
    {
        if (payid <= 0)
        {
            return true;
        }
        net_pb.PBArg3 item = null;
        for (int i = 0; i < arg3List.Count; i++)
        {
            item = arg3List[i];
            if ((int)item.arg1 == payid && item.arg3 < 1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Stores the list by reference, in testBuyList in test mode and in arg3List otherwise. Outside
    /// test mode it passes each entry's arg2 and arg3 to Product_Pay.setCount, using the same
    /// lookup as SetRewardCNDALL: the Pay table first, then PayRewardList within the time window.
    /// It sets isAssignFinishByCount only when PayMgr already has items.
    /// </summary>
    public static void SetBuyLimit(List<net_pb.PBArg3> listTemp)
    {
        if (isTestBuy)
        {
            testBuyList = listTemp;
        }
        else
        {
            arg3List = listTemp;
            
            for (int i = 0; i < listTemp.Count; i++)
            {
                GameDebug.Log("------SdkForWin SetBuyLimit listTemp[i].111===" + listTemp[i].arg1 + ",,,listTemp[i].222 total count==" + listTemp[i].arg2 + ", listTemp[333] everyday count==" + listTemp[i].arg3);
                ExlRow row = ExlDataMgr.Pay.GetRowById(listTemp[i].arg1);
                if (row != null)
                {
                    GameDebug.Log("-----isPay true SdkForWin SetBuyLimit--------");
                    Product_Pay pay = Game.PayMsg.getProductItem(row.GetRowField(ExlField_Pay.Goods_ID).ToString());
                    if(pay!=null)
                    {
                        GameDebug.Log("-----isPay true SdkForWin listTemp[i].arg2-----+ " + listTemp[i].arg2 + ",  listTemp[i].arg4==" + listTemp[i].arg3);
                        pay.setCount(listTemp[i].arg2, listTemp[i].arg3);
                    }
                }
                else
                {
                    for (int j = 0; j < Game.PayMsg.PayRewardList.Count; j++)
                    {
                        if (Game.PayMsg.PayRewardList[j].id == (int)listTemp[i].arg1)
                        {
                            if (Game.PayMsg.ExceptCndType(Game.PayMsg.PayRewardList[j].rewardCnd))
                                continue;
                            int curTime = (int)(Game.GetServerTimeMilliseconds() / 1000);
                            long targetTime = 0;
                            long endTargetTime = 0;
                            targetTime = long.Parse(PayAcvitityList.endDateSeconds(Game.PayMsg.PayRewardList[j].startingTime));
                            endTargetTime = long.Parse(PayAcvitityList.endDateSeconds(Game.PayMsg.PayRewardList[j].rewardTs));

                            GameDebug.Log("-----SdkForWin SetBuyLimit----curTime==" + curTime + ",,,targetTime==" + targetTime + ",,,endTargetTime==" + endTargetTime);

                            if (curTime >= targetTime && curTime < endTargetTime)
                            {
                                GameDebug.Log("-----isPay false SdkForWin SetBuyLimit--------");
                                Product_Pay pay = Game.PayMsg.getProductItem(Game.PayMsg.PayRewardList[j].goodsId);
                                if (pay != null)
                                {
                                    GameDebug.Log("-----isPay false SdkForWin listTemp[i].arg2-----+ " + listTemp[i].arg2 + ",  listTemp[i].arg4==" + listTemp[i].arg3);
                                    pay.setCount(listTemp[i].arg2, listTemp[i].arg3);
                                }
                            }
                        }
                    }
                }
            }
            if (PayMgr.payItemList != null && PayMgr.payItemList.Count > 0)
            {
                Game.PayMsg.isAssignFinishByCount = true;
            }
        }
    }

    /// <summary>
    /// This getter and the eight after it each overwrite the placeholder and return an empty
    /// string.
    /// </summary>
    public static string GetTotalMemory()
    {
        string totalMemory = "NULL_name";
        totalMemory = "";
        return totalMemory;
    }


    public static string GetAvailableMemory()
    {
        string availableMemory = "NULL_name";
        availableMemory = "";
        return availableMemory;
    }

    public static string GetDeviceName()
    {
        string deviceName = "NULL_name";
        deviceName = "";
        return deviceName;
    }

    public static string GetOSName()
    {
        string osName = "NULL_name";
        osName = "";
        return osName;
    }


    public static string GetOSVersion()
    {
        string osVersion = "NULL_name";
        osVersion = "";
        return osVersion;
    }

    public static string GetCountry()
    {
        string osVersion = "NULL_name";
        osVersion = "";
        return osVersion;
    }

    public static string GetScreenDensity()
    {
        string osVersion = "NULL_name";
        osVersion = "";
        return osVersion;
    }

    public static string GetDisplayWidth()
    {
        string osVersion = "NULL_name";
        osVersion = "";
        return osVersion;
    }

    /// <summary>
    /// Returns the height as a string, which is empty here like the other device getters.
    /// </summary>
    public static string GetDisplayHeight()
    {
        string osVersion = "NULL_name";
        osVersion = "";
        return osVersion;
    }
}
