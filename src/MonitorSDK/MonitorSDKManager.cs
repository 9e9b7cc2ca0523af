/*
 * Forwards game events (SDK start-up, sign-in and login, quests, checkout, level-ups, purchases,
 * tutorials and item actions) as analytics events to AppsFlyerTrackerCallbacks, the TouTiao and
 * PlayMad methods of PluginMgr, and the ...FB methods of SDKManager. Every member is static and
 * stateless except SetUserLevel, which keeps the last reported level per role in CacheDataManager
 * and PlayerPrefs. Purchase methods look the product up in the Pay table first and then in the
 * PayReward table, read price columns as strings, and fan one purchase out to several trackers.
 * Several TouTiao calls are gated on TouTiaoIsPushData.
 */
using UnityEngine;

namespace MonitorSDK
{
    public class MonitorSDKManager
    {
        public const string _TXSDKproductCode = "十六进制产品编号";
        private const string _JavaPackageName = "com.special.warship";

        /// <summary>
        /// Used only by USDConvertRMB as a fixed multiplier.
        /// </summary>
        private const float RMBRate = 6.0f;
        //初始化SDK
        public static void InitMonitorSDK(string imei, string androidId)
        {
            // Initialises AppsFlyer first, then checks for a push-notification launch, then sets
            // TouTiao debug mode.
            GameDebug.Log("begin---------------数据监控初始化SDK。。。。。。。。。。。" );
            AppsFlyerTrackerCallbacks.Instance.Init(imei, androidId);
          
            GameDebug.Log("end---------------数据监控初始化SDK。。。。。。。。。。。");
            SetOpenedFromPushNotification();
            Singleton<PluginMgr>.Instance.TouTiaoSetDebug();
        }

        /// <summary>
        /// Runs only the AppsFlyer Init, without the push-notification check or the TouTiao debug
        /// call that InitMonitorSDK adds.
        /// </summary>
        public static void InitImeiForAppsFlyer(string imei, string androidId)
        {
            AppsFlyerTrackerCallbacks.Instance.Init(imei, androidId);
        }

        /// <summary>
		/// 注册
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="provider">账号方式（设备号，账户，微博QQ，微信，微博等）</param>
        public static void ProfileSignIn(string userId, string provider = "Device Number", bool IsRegister = false)
        {
            GameDebug.Log("begin---------------数据监控用户注册" + userId + "   provider : " + provider + "    IsRegister : " + IsRegister);
            // Nothing is sent unless IsRegister is true; userId is only logged.
            if(IsRegister)
            {
                AppsFlyerTrackerCallbacks.Instance.SetUserCompleteRegistration(provider);
                // The TouTiao register event always gets the literal "Device", not the provider
                // argument.
                Singleton<PluginMgr>.Instance.TouTiaoSetRegister("Device", true);
            }
            GameDebug.Log("end-----------------数据监控用户注册" + userId + "   provider : " + provider + "    IsRegister : " + IsRegister);
        }

        /// <summary>
		/// 登录
		/// </summary>
		/// <param name="userId"></param>
		/// <param name="provider">账号方式（设备号，账户，微博QQ，微信，微博等）</param>
        public static void ProfileLogin(string userId, string provider = "Device Number")
        {
            GameDebug.Log("begin---------------数据监控用户登录" + userId + "   provider : " + provider);
            // A login sends the AppsFlyer login event, then the TouTiao login with the provider,
            // then makes userId the TouTiao unique user id.
            AppsFlyerTrackerCallbacks.Instance.SetUserLogin();
            Singleton<PluginMgr>.Instance.TouTiaoSetLogin(provider, true);
            Singleton<PluginMgr>.Instance.TouTiaoSetUserUniqueID(userId);
            GameDebug.Log("end-----------------数据监控用户登录" + userId + "   provider : " + provider);
        }

        /// <summary>
        /// 玩家绑定账户方式
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="provider">账号方式（设备号，账户，微博QQ，微信，微博等）</param>
        public static void AccessAcount(string userId, string provider = "Device Number")
        {
            GameDebug.Log("begin---------------数据监控玩家绑定账号方式" + userId + "   provider : " + provider);
            // Only TouTiao receives the bound account type; userId goes only to the log.
            Singleton<PluginMgr>.Instance.TouTiaoSetAccessAcount(provider, true);
            GameDebug.Log("end-----------------数据监控玩家绑定账号方式" + userId + "   provider : " + provider);
        }

        public static void PushQuestInfo(int quest_id, bool isSuccess)
        {
            try
            {
                GameDebug.Log("begin---------------数据监控玩家玩家完成任务情况 begin quest_id = " + quest_id);
                // Each guard returns quietly: a non-positive id, TouTiao push off, the quest table
                // not loaded, or no row for the id.
                if (quest_id <= 0)
                {
                    return;
                }

                if (Singleton<PluginMgr>.Instance.TouTiaoIsPushData() == false)
                {
                    return;
                }

                if (ExlDataMgr.EmpireQuest == null)
                {
                    return;
                }

                ExlRow data = ExlDataMgr.EmpireQuest.GetRowById(quest_id);
                if (data == null)
                {
                    return;
                }
                // The quest's type, name, sort and translated description come from the
                // EmpireQuest row. A Sort value that is not an integer makes int.Parse throw,
                // which the catch logs.
                Singleton<PluginMgr>.Instance.TouTiaoSetQuest(quest_id.ToString(),
                    data.GetRowField(ExlField_EmpireQuest.EmpireQuestType).ToString(),
                    data.GetRowField(ExlField_EmpireQuest.EmpireQuestName).ToString(),
                    int.Parse(data.GetRowField(ExlField_EmpireQuest.Sort).ToString()),
                    true,
                    ExlDataMgr.GetTranslation(data.GetRowField(ExlField_EmpireQuest.EmpireQuestDescription).ToString()));
                GameDebug.Log("end---------------数据监控玩家玩家完成任务情况 end quest_id = " + quest_id);
            }
            catch(System.Exception ex)
            {
                GameDebug.Log("error---------------数据监控玩家玩家完成任务情况 error quest_id = " + quest_id + "   : " + ex.Message);
            }
        }

        public static void PushCheckout(string goodsId, string throughArg, int dealType)
        {
            GameDebug.Log("begin---------------数据监控玩家玩家点击购买时 begin goodsId = " +  goodsId);
            // Only TouTiao receives checkout events, so nothing happens when its push flag is off.
            if (Singleton<PluginMgr>.Instance.TouTiaoIsPushData() == false)
            {
                return;
            }
            
            // A goods id found in the Pay table is reported as "Pay" with its Pay column as the
            // second argument. Otherwise the PayReward table is tried and reported as "PayReward"
            // with the translated heading.
            ExlRow data = ExlField_Pay.GetRowByGoodId(goodsId, dealType);
            if (data != null)
            {
                int payId = int.Parse(data.GetRowField(ExlField_Pay.PayID).ToString());
                string payAmount = data.GetRowField(ExlField_Pay.Pay).ToString();
                Singleton<PluginMgr>.Instance.TouTiaoSetCheckout("Pay", payAmount, goodsId, 1, false, string.Empty, "RMB", true);
                GameDebug.Log("end---------------数据监控玩家玩家点击购买时 end goodsId = " + goodsId);
            }
            else
            {
                ExlRow getData = ExlField_PayReward.GetRowByGoodId(goodsId, dealType);
                if (getData != null)
                {
                    int payId = int.Parse(getData.GetRowField(ExlField_PayReward.PayID).ToString());
                    string heading = ExlDataMgr.GetTranslation(getData.GetRowField(ExlField_PayReward.Heading).ToString());
                    Singleton<PluginMgr>.Instance.TouTiaoSetCheckout("PayReward", heading, goodsId, 1, false, string.Empty, "RMB", true);
                }
                // This end log also runs when neither table has the goods id and nothing was sent.
                GameDebug.Log("end---------------数据监控玩家玩家点击购买时 end goodsId = " + goodsId);
            }
        }

        /// <summary>
        /// 玩家升级
        /// </summary>
        /// <param name="level">角色级别</param>
        public static void SetUserLevel(int level)
        {
            GameDebug.Log("begin---------------数据监控用户等级："+level);
            // Reports each new level only once per role. The last reported level is cached under
            // the role id string and persisted in PlayerPrefs.
            long roleid = Singleton<Game>.Instance.ClientRoleInfo.role_id;

            int old_level = Singleton<CacheDataManager>.Instance.GetCacheIntData(roleid.ToString());
            // The cache returns -1 on a miss, so the value falls back to PlayerPrefs, which gives
            // 0 for a role never stored, and is then copied into the cache.
            if(old_level == -1)
            {
                old_level = PlayerPrefs.GetInt(roleid.ToString());
                Singleton<CacheDataManager>.Instance.SaveCacheIntData(roleid.ToString(), old_level);
            }

            GameDebug.Log("========================11111111111 old level : "+old_level + "    level : "+level);
            // A repeat call with the same level exits here, so no tracker sees the level twice.
            if(old_level == level)
            {
                return;
            }

            BattleWarShip.SDK.SDKManager.PushLevelsAchievedFB(level);
            Singleton<PluginMgr>.Instance.TouTiaoSetUpdateLevel(level);

            // AppsFlyer gets milestone events only at levels 2, 6, 8, 10, 11 and 12; other levels
            // reach only the FB and TouTiao calls.
            if (2 == level)
            {
                AppsFlyerTrackerCallbacks.Instance.SetRoleLevel2(level);
            }
            if (6 == level)
            {
                AppsFlyerTrackerCallbacks.Instance.SetRoleLevel6(level);
            }
            if (8 == level)
            {
                AppsFlyerTrackerCallbacks.Instance.SetRoleLevel8(level);
            }
            if (10 == level)
            {
                AppsFlyerTrackerCallbacks.Instance.SetRoleLevel10(level);
            }
            if (11 == level)
            {
                AppsFlyerTrackerCallbacks.Instance.SetRoleLevel11(level);
            }
            if (12 == level)
            {
                AppsFlyerTrackerCallbacks.Instance.SetRoleLevel12(level);
            }
            // Both stores are updated only after the events are sent. The next call compares
            // against this level, so level 5 followed by level 5 sends once.
            Singleton<CacheDataManager>.Instance.SaveCacheIntData(roleid.ToString(), level);
            PlayerPrefs.SetInt(roleid.ToString(), level);
            GameDebug.Log("end-----------------数据监控用户等级：" + level);
        }

        /// <summary>
        /// Maps dealType 2 to "GooglePlay" and every other value, including 0 and 1, to "AppStore".
        /// </summary>
        public static string GetPayScoure(int dealType)
        {
            if(dealType == 2)
            {
                return "GooglePlay";
            }
            return "AppStore";
        }

        /// <summary>
        /// 玩家充值，记录详细的充值信息
        /// </summary>
        public static void PayByProductId(string productId, int dealType,
            string cpOrderNo, string orderId, string roleId, string roleName, string roleLevel, string roleServerId, string roleServerName)
        {
            // Reports a purchase by product id. Pay-table products send USD events to AppsFlyer
            // and SDKManager, optional TouTiao and single-product events, and the fixed-price
            // checks. PayReward products do the same with the reward row's Pay column.
            ExlRow data = ExlField_Pay.GetRowByGoodId(productId, dealType);
            if (data != null)
            {
                int payId = int.Parse(data.GetRowField(ExlField_Pay.PayID).ToString());
                string payAmount = data.GetRowField(ExlField_Pay.Pay).ToString();
                double gold = double.Parse(data.GetRowField(ExlField_Pay.Getgold).ToString());
                // The bonus column depends on whether SdkforWin counts this payId as a first
                // payment; both columns must parse as doubles or double.Parse throws.
                if (SdkforWin.JudgeFirstPay(payId))
                {
                    gold = gold + double.Parse(data.GetRowField(ExlField_Pay.Bouns_f).ToString());
                }
                else
                {
                    gold = gold + double.Parse(data.GetRowField(ExlField_Pay.bouns_d).ToString());
                }
                // The Pay column is reported as USD here, while the Toutiao call below tags the
                // same payAmount as "RMB" and passes the amount converted to RMB. The gold total worked
                // out above is not sent anywhere.
                AppsFlyerTrackerCallbacks.Instance.Purchase(Singleton<Game>.Instance._UserID, productId, double.Parse(payAmount), GetPayScoure(dealType), "USD", 1, cpOrderNo);
                BattleWarShip.SDK.SDKManager.Purchase(Singleton<Game>.Instance._UserID, productId, double.Parse(payAmount), GetPayScoure(dealType), "USD", cpOrderNo);
                // Only this one Pay product id also sends the AppsFlyer SetBuyPay event.
                if (productId.Equals("com.special.ageofsail.strategygames.001.gem"))
                {
                    AppsFlyerTrackerCallbacks.Instance.SetBuyPay(productId, GetPayScoure(dealType), payAmount);
                }
                if(Singleton<PluginMgr>.Instance.TouTiaoIsPushData() && !string.IsNullOrEmpty(payAmount))
                {
                    float rmb = 0f;
                    // If payAmount does not parse as a float, the Toutiao purchase is skipped. The
                    // AppsFlyer events above have already used double.Parse on the same string,
                    // which throws on bad input.
                    if(float.TryParse(payAmount, out rmb))
                    {
                        Singleton<PluginMgr>.Instance.TouTiaoSetPurchase("Pay", payAmount, productId, 1, GetPayScoure(dealType), "RMB", true, USDConvertRMB(rmb));
                    }
                }
                // All three fixed-price checks receive the same value, and each fires only on its
                // exact string, so at most one of them sends.
                string payValue = data.GetRowField(ExlField_Pay.Pay).ToString();
                SetBuyPay099(payValue, GetPayScoure(dealType), productId);
                SetBuyPay599(payValue, GetPayScoure(dealType), productId);
                SetBuyPay999(payValue, GetPayScoure(dealType), productId);
            }
            else
            {
                // A product in neither table sends nothing.
                ExlRow getData = ExlField_PayReward.GetRowByGoodId(productId, dealType);
                if (getData != null)
                {
                    int payId = int.Parse(getData.GetRowField(ExlField_PayReward.PayID).ToString());
                    double cost = double.Parse(getData.GetRowField(ExlField_PayReward.Pay).ToString());
                    string heading = ExlDataMgr.GetTranslation(getData.GetRowField(ExlField_PayReward.Heading).ToString());
                    AppsFlyerTrackerCallbacks.Instance.Purchase(Singleton<Game>.Instance._UserID, productId, cost, GetPayScoure(dealType), "USD", 1, cpOrderNo);
                    BattleWarShip.SDK.SDKManager.Purchase(Singleton<Game>.Instance._UserID, productId, cost, GetPayScoure(dealType), "USD", cpOrderNo);

                    GameDebug.Log("---购买礼包充值金额为："  + productId + "     : " + cost);
                    string payValue = getData.GetRowField(ExlField_PayReward.Pay).ToString();
                    SetBuyPay099(payValue, GetPayScoure(dealType), productId);
                    SetBuyPay599(payValue, GetPayScoure(dealType), productId);
                    SetBuyPay999(payValue, GetPayScoure(dealType), productId);
                    // Two specific reward product ids get extra AppsFlyer reward events, one for
                    // each id.
                    if (productId.Equals("com.special.ageofsail.strategygames.256.gem"))
                    {
                        AppsFlyerTrackerCallbacks.Instance.SetBuyPayReward(productId, GetPayScoure(dealType), cost.ToString());
                    }
                    if (productId.Equals("com.special.ageofsail.strategygames.418.gem"))
                    {
                        AppsFlyerTrackerCallbacks.Instance.SetBuyPlanePayReward(productId, GetPayScoure(dealType), cost.ToString());
                    }
                    if(Singleton<PluginMgr>.Instance.TouTiaoIsPushData())
                    {
                        // In this branch the TouTiao call tags the cost "USD" and also passes it
                        // through USDConvertRMB, e.g. 4.99 gives 30.
                        Singleton<PluginMgr>.Instance.TouTiaoSetPurchase("Pay", cost.ToString(), productId, 1, GetPayScoure(dealType), "USD", true, USDConvertRMB((float)cost));
                    }
                }
            }
        }

        public static int USDConvertRMB(float usdValue)
        {
            // For example, 0.99 × 6 = 5.94, which rounds up to 6, and 9.99 gives 59.94, which
            // rounds up to 60.
            float rmbValue = usdValue * RMBRate;
            GameDebug.Log("----------usdValue : " + usdValue +"   rmbValue : "+ rmbValue);
            // Mathf.Ceil rounds any fraction up, so the result is never below the exact product
            // for positive input.
            return (int)Mathf.Ceil(rmbValue);
        }

        public static void PaySuccessByProductId(string productId, int dealType, string cpOrderNo)
        {
            GameDebug.Log("充值成功返回----------------------Goods_ID : " + productId);
            GameDebug.Log("充值成功返回----------------------cpOrderNo : " + cpOrderNo);
            // cpOrderNo must be at least three characters, or Substring throws. Any order whose id
            // does not start with "GPA" returns before anything is logged or sent.
            string orderNoPre = cpOrderNo.Substring(0,3);
            if(!orderNoPre.Equals("GPA"))
            {
                return;
            }
            GameDebug.Log("充值成功返回----------------------正式订单 ");
            // The charge log and the PlayMad event run before the table lookup, so they are sent
            // even for products in neither table.
            LogManager.Instance.PushPayChargeLog(productId, productId, cpOrderNo, dealType);
            if (Singleton<PluginMgr>.Instance.PlayMadIsPushData() == true)
            {
                // PlayMad gets the GoodsIdData heading with "_CNY" appended, plus that table's pay
                // value.
                string name = ExlField_GoodsIdData.GetHeading(productId) + "_CNY";
                string payAmount = ExlField_GoodsIdData.GetPay(productId);
                GameDebug.Log("PlayMadIsPushData  name ：" + name + ",  pay : " + payAmount);
                Singleton<PluginMgr>.Instance.PlayMad_SendTransactEvent(name, payAmount);
            }
            // Rows are looked up by GamePlayerConfig.Platform rather than dealType. dealType only
            // picks the payment label through GetTypeOfPayment.
            ExlRow data = ExlField_Pay.GetRowByGoodId(productId, GamePlayerConfig.Platform);
            if (data != null)
            {
                int payId = int.Parse(data.GetRowField(ExlField_Pay.PayID).ToString());
                double cost = double.Parse(data.GetRowField(ExlField_Pay.Pay).ToString());
                double gold = double.Parse(data.GetRowField(ExlField_Pay.Getgold).ToString());
                if (SdkforWin.JudgeFirstPay(payId))
                {
                    gold = gold + double.Parse(data.GetRowField(ExlField_Pay.Bouns_f).ToString());
                }
                else
                {
                    gold = gold + double.Parse(data.GetRowField(ExlField_Pay.bouns_d).ToString());
                }
                
                // Unlike PayByProductId, this path sends no SDKManager.Purchase and uses
                // GetTypeOfPayment labels instead of GetPayScoure.
                AppsFlyerTrackerCallbacks.Instance.Purchase(Singleton<Game>.Instance._UserID, productId, cost, GetTypeOfPayment(dealType), "USD", 1, cpOrderNo);
                
                GameDebug.Log("------------------------充值金额为：" + productId + "     : " + cost);
                if (productId.Equals("com.special.ageofsail.strategygames.001.gem"))
                {
                    AppsFlyerTrackerCallbacks.Instance.SetBuyPay(productId, GetTypeOfPayment(dealType), cost.ToString());
                }
                if (Singleton<PluginMgr>.Instance.TouTiaoIsPushData() == true)
                {
                    string costNoFormt = ExlField_GoodsIdData.GetPayNoFormt(productId);
                    GameDebug.Log("---------------jinri toutiao充值金额为：" + costNoFormt + "     : " + costNoFormt);
                    if (!string.IsNullOrEmpty(costNoFormt))
                    {
                        int costInt = 0;
                        if (int.TryParse(costNoFormt, out costInt))
                        {
                            // costNoFormt is divided by 100 with integer division, so "600" gives
                            // 6 and "599" gives 5; a value that is not an integer skips the call.
                            Singleton<PluginMgr>.Instance.TouTiaoSetPurchase("Pay", cost.ToString(), productId, 1, GetTypeOfPayment(dealType), "RMB", true, costInt / 100);
                        }
                    }
                }
                string payValue = data.GetRowField(ExlField_Pay.Pay).ToString();
                SetBuyPay099(payValue, GetTypeOfPayment(dealType), productId);
                SetBuyPay599(payValue, GetTypeOfPayment(dealType), productId);
                SetBuyPay999(payValue, GetTypeOfPayment(dealType), productId);
            }
            else
            {
                // A reward product sends the same AppsFlyer, fixed-price and TouTiao events as the
                // Pay branch, plus the two reward-id events below.
                ExlRow getData = ExlField_PayReward.GetRowByGoodId(productId, GamePlayerConfig.Platform);
                if (getData != null)
                {
                    int payId = int.Parse(getData.GetRowField(ExlField_PayReward.PayID).ToString());
                    double cost = double.Parse(getData.GetRowField(ExlField_PayReward.Pay).ToString());
                    string heading = ExlDataMgr.GetTranslation(getData.GetRowField(ExlField_PayReward.Heading).ToString());
                    AppsFlyerTrackerCallbacks.Instance.Purchase(Singleton<Game>.Instance._UserID, productId, cost, GetTypeOfPayment(dealType), "USD", 1, cpOrderNo);
                    GameDebug.Log("--------------------购买礼包充值金额为：" + productId + "     : " + cost);
                    string payValue = getData.GetRowField(ExlField_PayReward.Pay).ToString();
                    SetBuyPay099(payValue, GetTypeOfPayment(dealType), productId);
                    SetBuyPay599(payValue, GetTypeOfPayment(dealType), productId);
                    SetBuyPay999(payValue, GetTypeOfPayment(dealType), productId);
                    if (productId.Equals("com.special.ageofsail.strategygames.256.gem"))
                    {
                        AppsFlyerTrackerCallbacks.Instance.SetBuyPayReward(productId, GetTypeOfPayment(dealType), cost.ToString());
                    }
                    if (productId.Equals("com.special.ageofsail.strategygames.418.gem"))
                    {
                        AppsFlyerTrackerCallbacks.Instance.SetBuyPlanePayReward(productId, GetTypeOfPayment(dealType), cost.ToString());
                    }
                    if (Singleton<PluginMgr>.Instance.TouTiaoIsPushData() == true)
                    {
                        string costNoFormt = ExlField_GoodsIdData.GetPayNoFormt(productId);
                        if (!string.IsNullOrEmpty(costNoFormt))
                        {
                            int costInt = 0;
                            if (int.TryParse(costNoFormt, out costInt))
                            {
                                Singleton<PluginMgr>.Instance.TouTiaoSetPurchase("Pay", cost.ToString(), productId, 1, GetTypeOfPayment(dealType), "RMB", true, costInt/100);
                            }
                        }
                    }
                }
            }
        }
        #region
        /// <summary>
        /// Maps dealType 0, 1 and 2 to labels and any other value to an empty string, which is then
        /// passed on as the content type.
        /// </summary>
        public static string GetTypeOfPayment(int dealType)
        {
            if (dealType == 0)
            {
                return "Alipay";
            }
            if (dealType == 1)
            {
                return "WeChatPay";
            }
            if (dealType == 2)
            {
                return "Oppopay";
            }
            return string.Empty;
        }
        #endregion
        /// <summary>
        /// 教程完成
        /// </summary>
        public static void SetTutorialCompletion(int tutorialId, string desc)
        {
            GameDebug.Log("Guid Detail id : " + tutorialId + "desc : " + desc);
            SetTutorialCompletionFB(tutorialId, desc);
            // The FB event is sent for every tutorial step; AppsFlyer gets only tutorial id 150.
            if (tutorialId == 150)
            {
                SetTutorialCompletionAppsflyer(tutorialId);
            }
        }

        public static void PushEnterGameData()
        {
            // Forwards only to the FB city-entry event.
            BattleWarShip.SDK.SDKManager.PushEnterGameCityFB();
        }

        /// <summary>
        /// 玩家用金币购买道具
        /// </summary>
        /// <param name="item"></param>
        /// <param name="amount"></param>
        /// <param name="price"></param>
        public static void BuyItem(string item, int amount, double price)
        {
            // Only logs; no tracker receives item purchases or item use.
            GameDebug.Log("begin---------------数据监控用金币购买道具item:" + item + "    amount ：" + amount + "    price : " + price);
            GameDebug.Log("end-----------------数据监控用金币购买道具item:" + item + "    amount ：" + amount + "    price : " + price);
        }

        /// <summary>
        /// 玩家使用道具
        /// </summary>
        /// <param name="item"></param>
        /// <param name="amount"></param>
        /// <param name="price"></param>
        public static void UseItem(string item, int amount, double price)
        {
            GameDebug.Log("begin---------------数据监控使用道具item:" + item + "    amount ：" + amount + "    price : " + price);
            GameDebug.Log("end-----------------数据监控使用道具item:" + item + "    amount ：" + amount + "    price : " + price);
        }

        public static void SetOpenedFromPushNotification()
        {
            // Any positive id from PluginMgr counts as a launch from a push; 0 or a negative value
            // sends nothing.
            int pushMessageId = Singleton<PluginMgr>.Instance.GetOpenedFromPushNotificationId();
            if (pushMessageId > 0)
            {
                AppsFlyerTrackerCallbacks.Instance.SetOpenedFromPushNotification();
            }
        }

        public static void SetTutorialCompletionAppsflyer(int tutorialId)
        {
            AppsFlyerTrackerCallbacks.Instance.SetTutorialCompletion(tutorialId);
        }

        public static void SetTutorialCompletionFB(int tutorialId, string desc)
        {
            BattleWarShip.SDK.SDKManager.PushCompletedTutorialFB(tutorialId, desc);
        }

        /// <summary>
        /// This method and the ones through SetBuildingLevelUpgraded forward their arguments
        /// unchanged to AppsFlyerTrackerCallbacks.
        /// </summary>
        public static void SetRewardAchieved(int questId)
        {
            AppsFlyerTrackerCallbacks.Instance.SetRewardAchieved(questId);
        }

        public static void SetPlaneUP(int planeId)
        {
            AppsFlyerTrackerCallbacks.Instance.SetPlaneUP(planeId);
        }

        public static void SetPlaneObtain(int planeId)
        {
            AppsFlyerTrackerCallbacks.Instance.SetPlaneObtain(planeId);
        }

        public static void SetBuildingLevelUpgraded(int id, int level)
        {
            AppsFlyerTrackerCallbacks.Instance.SetBuildingLevelUpgraded(id, level);
        }

        public static void SetBuyPay099(string payValue, string contentType, string productId)
        {
            // The match is on the exact string, so "0.990" or " 0.99" would not send the event.
            if (payValue.Equals("0.99"))
            {
                GameDebug.Log("------------------------指定金额订单：0.99");
                GameDebug.Log("------------------------充值金额为：" + productId + "     : " + payValue);
                AppsFlyerTrackerCallbacks.Instance.SetBuyPay099(productId, contentType, payValue);
            }
        }

        public static void SetBuyPay599(string payValue, string contentType, string productId)
        {
            // Same exact-string rule as SetBuyPay099, for "5.99".
            if (payValue.Equals("5.99"))
            {
                GameDebug.Log("------------------------指定金额订单：5.99");
                GameDebug.Log("------------------------充值金额为：" + productId + "     : " + payValue);
                AppsFlyerTrackerCallbacks.Instance.SetBuyPay599(productId, contentType, payValue);
            }
        }

        public static void SetBuyPay999(string payValue, string contentType, string productId)
        {
            // Same exact-string rule, for "9.99".
            if (payValue.Equals("9.99"))
            {
                GameDebug.Log("------------------------指定金额订单：9.99");
                GameDebug.Log("------------------------充值金额为：" + productId + "     : " + payValue);
                AppsFlyerTrackerCallbacks.Instance.SetBuyPay999(productId, contentType, payValue);
            }
        }
    }
}
