/*
 * Connects the game to native SDKs through a single Unity component that registers itself as a
 * static singleton when it awakens. InitSDKInfo picks which SDKs to start from the client channel.
 * The Google Play purchase path runs buy, then consume, then server verification, and reports each
 * step through logPayState while the PayCheckGoogleMgr entry keyed by payload tracks progress.
 * ShareSDK login results reach the delegate fields stored by the last login call for each
 * platform. The OPPO pay request waits in oppy_payInfo while the account is logged in and bound.
 */
using UnityEngine;
using System;
using System.Collections;
using cn.sharesdk.unity3d;
using System.Collections.Generic;
using LitJson;

public class SpecialWarShips_SDK : MonoBehaviour
{
    /// <summary>
    /// Set only in Awake, so Instance returns null until this component has awakened; if a second
    /// instance awakens later, it replaces the first.
    /// </summary>
    private static SpecialWarShips_SDK _instance = null;

    /// <summary>
    /// 单例对象
    /// </summary>
    public static SpecialWarShips_SDK Instance
    {
        get { return SpecialWarShips_SDK._instance; }
    }

    /// <summary>
    /// Assigned only by InitShareSDK. That runs only on non-OPPO channels and only when test-buy
    /// mode is off, and the social login and logout methods below dereference this field.
    /// </summary>
    private ShareSDK ssdk;

    /// <summary>
    /// Holds the callbacks given to the most recent Facebook login request; OnAuthResultHandler and
    /// OnGetUserInfoResultHandler invoke them once the ShareSDK result arrives.
    /// </summary>
    BattleWarShip.SDK.OnFaceBookLoginInSuccess OnFBLoginSuccess;

    BattleWarShip.SDK.OnFaceBookLoginFailed OnFBLoginFailed;

    BattleWarShip.SDK.OnFaceBookLoginCancel OnFBLoginCancel;

    /// <summary>
    /// Twitter callbacks. Both the fail and cancel outcomes go to the fail delegate, since there is
    /// no separate cancel delegate for Twitter.
    /// </summary>
    BattleWarShip.SDK.OnTwitterLoginSuccess OnTwitterLoginSuccess;

    BattleWarShip.SDK.OnTwitterLoginFail OnTwitterLoginFailed;

    /// <summary>
    /// WeChat and QQ callbacks set by LoginByWeChat and LoginByQQ and read only in
    /// OnAuthResultHandler; there is no cancel delegate, so cancellation is reported through the
    /// fail delegate.
    /// </summary>
    BattleWarShip.SDK.OnWeChatLoginSuccess onWeChatSuccessEvent;

    BattleWarShip.SDK.OnWeChatLoginFail onWeChatFailEvent;

    BattleWarShip.SDK.OnQQLoginSuccess onQQSuccessEvent;

    BattleWarShip.SDK.OnQQLoginFail onQQFailEvent;


    /// <summary>
    /// OPPO login callbacks set by LoginByOPPO and invoked from OPPO_GetTokenSsoidResult when the
    /// token and ssoid string comes back.
    /// </summary>
    BattleWarShip.SDK.OnOPPOLoginSuccess onOPPOSuccessEvent;

    BattleWarShip.SDK.OnOPPOLoginFail onOPPOFailEvent;

    #region Awake & Start
    /// <summary>
    /// Publishing the instance in Awake rather than Start lets other components reach it from their
    /// own Start methods.
    /// </summary>
    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
    }
    #endregion

    MessageCase mc;

    /// <summary>
    /// Starts true and is set to false only when GetIABsupportV3 receives exactly "3";
    /// SendCheckProducts reads it to decide whether to attach the pending Google consumption
    /// string.
    /// </summary>
    private bool isV3IAB = true;
    public void InitSDKInfo()
    {
        // In test-buy mode nothing is started at all, including the MobPush calls at the end of
        // the method.
        if (SdkforWin.isTestBuy)
        {
            return;
        }

        //OPPO
        if (GamePlayerConfig.ClientChannel == (int)ChannelType.OPPO_Anroid)
        {
            // The OPPO channel starts only the OPPO SDK; Google pay, iOS IAP, HelpShift, ShareSDK
            // and the WeChat setup are all skipped, so ssdk stays null on this channel.
            InitOPPOSdk();
        }
        else
        {
            SendInitGooglePay();
            InitIOSIAP();
            if (Singleton<PluginMgr>.Instance != null)
            {
                Singleton<PluginMgr>.Instance.InitHelpShiftInstance();
            }
            // Non-CN channels take the push branch; the CN Android channel instead initializes
            // WeChat with the configured app id and starts PlayMad.
            if (GamePlayerConfig.ClientChannel != (int)ChannelType.CN_Anroid)
            {
                StartFireBase();
            }
            else
            {
                InitWeChat(Global.Instance.ChannelInfoConfig.WeChatInfo.AppId);
                Singleton<PluginMgr>.Instance.InitPlayMad();
            }
            InitIOSSearchAds();

            // Runs last in this branch; it requires a ShareSDK component on this same GameObject,
            // because InitShareSDK looks it up with GetComponent.
            InitShareSDK();
        }

        // Both channel branches fall through to here, so push registration happens on every
        // channel whenever test-buy mode is off.
        Singleton<PluginMgr>.Instance.MobPushStartService();
        Singleton<PluginMgr>.Instance.MobPushGetRegistrationId();
    }



    void OnDestory()
    {
        DisableFirebase();
    }

    /// <summary>
    /// Subscribes to account bind and unbind results from Game; OnDisable removes them again, and
    /// removing a fresh delegate works because C# delegate equality compares target and method.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.OnS2CAccountBindTypeEvent += new Game.OnS2CAccountBindType(BindTypeSuccess);
        Singleton<Game>.Instance.OnS2CAccountUnBindTypeEvent +=new Game.OnS2CAccountUnBindType(UnBindTypeSuccess);
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnS2CAccountBindTypeEvent -= new Game.OnS2CAccountBindType(BindTypeSuccess);
        Singleton<Game>.Instance.OnS2CAccountUnBindTypeEvent -= new Game.OnS2CAccountUnBindType(UnBindTypeSuccess);
    }

    #region 推送
    void StartFireBase()
    {
       
    }

    void InitializeFirebase()
    {
        GameDebug.Log("Firebase Messaging Initialized");
    }

    void DisableFirebase()
    {
        
    }

    #endregion

    #region Photo
    public void ShowPhoto(string imgName)
    {
    }

    /// <summary>
    /// Passes the file path straight to RolePhotoControl's singleton, which must exist by the time
    /// this is called.
    /// </summary>
    public void ShowPhotoFilePath(string path)
    {
        RolePhotoControl.Instance.ShowPhotoFilePath(path);
    }
    #endregion

    #region ErrorLog 错误日志
    /// <summary>
    /// Sends the error text prefixed with "UploadPhoto:" together with the current role id, but
    /// only when a GameFps instance exists; otherwise the error is dropped silently.
    /// </summary>
    public void ShowErrorLog(string error)
    {
        if (GameFps.GetInstance() != null)
        {
            GameFps.GetInstance().PostErrorLog(Singleton<Game>.Instance.ClientRoleInfo.role_id, "UploadPhoto:" + error);
        }
    }


    #endregion

    #region google pay using Google Plat
    public void SendInitGooglePay()
    {
        // Passes fixed strings, the debug flag and "Unity" to the SDK manager as they stand;
        // SendCheckProducts and the purchase callbacks depend on this having run first.
        BattleWarShip.SDK.SDKManager.InitGooglePay("Global", "OnGoolePlayCallback", GamePlayerConfig.MyDebug.ToString(), "Unity");
    }

    /// <summary>
    /// Sets the game pause flag before handing off to the store, so the game treats the purchase
    /// dialog as a pause; buyType defaults to "1" when the caller omits it.
    /// </summary>
    public void SendGooglePay(string productId, string payload, string buyType = "1")
    {
        Game.IsInGamePausding = true;
        BattleWarShip.SDK.SDKManager.GooglePay(productId, payload, buyType);
    }

    /// <summary>
    /// Builds a pipe-terminated list of store ids from the Pay table and then the PayReward table,
    /// keeping only rows whose ClientChannel equals the configured channel and whose DealType
    /// equals the configured platform. Two matching rows with Goods_ID "a" and "b" produce "a|b|"
    /// with a trailing pipe. Ids found in both tables appear twice, and no matches produce an empty
    /// string.
    /// </summary>
    public void SendCheckProducts()
    {
        int platform = 0;
        int clientChannel = 0;
        platform = GamePlayerConfig.Platform;
        clientChannel = GamePlayerConfig.ClientChannel;
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        GameDebug.Log("=====check products Pay===" + ExlDataMgr.Pay.GetRowCount());
        GameDebug.Log("------------商品列表-clientCannel : " + clientChannel);
        for (int i = 0; i < ExlDataMgr.Pay.GetRowCount(); i++)
        {
            string productId = string.Empty;
            ExlRow row = ExlDataMgr.Pay.GetRowByIndex(i);
            if (row != null)
            {
                // A row on another channel is skipped before its DealType is read, and null rows
                // are skipped entirely.
                if ((int)row.GetRowField(ExlField_Pay.ClientChannel) != clientChannel)
                {
                    continue;
                }

                if ((int)row.GetRowField(ExlField_Pay.DealType) == platform)
                {
                    productId = row.GetRowField(ExlField_Pay.Goods_ID).ToString();
                    GameDebug.Log("------------商品列表-clientCannel : " + clientChannel + "    productId : " + productId);
                    sb.Append(productId + "|");
                }
            }
        }

        GameDebug.Log("=====check products PayReward===" + ExlDataMgr.PayReward.GetRowCount());
        GameDebug.Log("------------商品列表-payReward clientCannel : " + clientChannel);
        for (int i = 0; i < ExlDataMgr.PayReward.GetRowCount(); i++)
        {
            string productId = string.Empty;
            ExlRow row = ExlDataMgr.PayReward.GetRowByIndex(i);
            if (row != null)
            {
                if ((int)row.GetRowField(ExlField_PayReward.ClientChannel) != clientChannel)
                {
                    continue;
                }

                if ((int)row.GetRowField(ExlField_PayReward.DealType) == platform)
                {
                    productId = row.GetRowField(ExlField_PayReward.Goods_ID).ToString();
                    GameDebug.Log("------------商品列表-payReward clientCannel : " + clientChannel + "    productId : " + productId);
                    sb.Append(productId + "|");
                }
            }
        }
        GameDebug.Log("check products stringbuilder===" + sb.ToString());

        // The consumption string comes from PayCheckGoogleMgr only while V3 billing is flagged as
        // supported; otherwise an empty string goes to the SDK.
        string payconsumStr = string.Empty;
        if (isV3IAB)
        {
            payconsumStr = Pay.PayCheckGoogleMgr.GetPayConsumption();
        }
        else
        {
            payconsumStr = string.Empty;
        }
        GameDebug.Log("check products payconsumStr===" + payconsumStr + ", ,,isV3IAB==" + isV3IAB);

        // In test-buy mode the list is built and logged but never sent, so GetProcuctsInitialize
        // is not called and no prices are filled in.
        if (!SdkforWin.isTestBuy)
        {
            BattleWarShip.SDK.SDKManager.GoogleCheckProducts(sb.ToString(), payconsumStr, new BattleWarShip.SDK.SDKManager.OnGoolgleCheckProductsSuccess(GetProcuctsInitialize));
        }
    }

    /// <summary>
    /// Callback for both the Google product check and RequestChannelPayInfos. It copies each SDK
    /// product's id, real and virtual prices, formatted prices, currency code, title and
    /// description onto the Product_Pay that Game.PayMsg returns for that id. Everything after the
    /// loop is debug output only.
    /// </summary>
    public void GetProcuctsInitialize(List<BattleWarShip.SDK.SDKProducts> products)
    {
        GameDebug.Log("--------------商品列表获得---------------");
        GameDebug.Log("GetProcucts have product ount ====" + products.Count);
        for (int i = 0; i < products.Count; i++)
        {
            Product_Pay product_pay = Game.PayMsg.getProductItem(products[i].GetProductId());
            product_pay.SetProductID(products[i].GetProductId());
            product_pay.SetPrice_Micros(products[i].GetPrice_Micros());
            product_pay.SetPrice_Micros_Virtual(products[i].GetPrice_Micros_Virtual());
            product_pay.SetFormattedPrice(products[i].GetFormattedPrice());
            product_pay.SetFormattedPriceVirtual(products[i].GetFormattedPriceVirtual());
            product_pay.SetPrice_currency_code(products[i].GetPriceCurrencyCode());
            product_pay.SetTitle(products[i].GetTitle());
            product_pay.SetDescription(products[i].GetDescription());
            GUIDebugger.AddDebugString("---------------prodeucts name = " + products[i].GetProductId());
        }

        GUIDebugger.AddDebugString("---------------Game.PayMsg.isAssignFinishByCount = " + Game.PayMsg.isAssignFinishByCount
            + "    Game.PayMsg.isAssignFinishBySDKCount = " + Game.PayMsg.isAssignFinishBySDKCount + "      SdkforWin.arg3List = " + SdkforWin.arg3List.Count);

        GUIDebugger.AddDebugString("现在程序里一共有" + PayMgr.payItemList.Count + "个！    PayMgr.payItemList.cout = " + PayMgr.payItemList.Count);
        GUIDebugger.AddDebugString("*******************结束*************************");

        GameDebug.Log("现在程序里一共有" + products.Count + "个！");
        GameDebug.Log("-------------------结束-------------------");


    }

    public bool IsV3IAB
    {
        get { return isV3IAB; }
    }

    /// <summary>
    /// Only the exact string "3" turns V3 billing off; any other value, including an empty string,
    /// turns it back on. A null argument would throw at Equals.
    /// </summary>
    public void GetIABsupportV3(string errorResult)
    {
        if (errorResult.Equals("3"))
        {
            isV3IAB = false;
        }
        else
        {
            isV3IAB = true;
        }
    }

    public void OnProductListBack(string purductList)
    {
        // Forwards the raw product list string unchanged for the SDK manager to parse.
        BattleWarShip.SDK.SDKManager.GoolgPayProductListReturn(purductList);
    }

    #region Google Pay Call Back
    /// <summary>
    /// 购买成功返回
    /// </summary>
    /// <param name="productId">Product identifier.</param>
    public void OnBuySuccessBack(string productInfo)
    {
        GameDebug.Log("=====购买成功=====");
        try
        {
            // Expects "productId|signedData|signature|payload". The length check guards only the
            // log line, so fewer than four parts throws at infos[3] and lands in the catch block,
            // which logs state "-1" with the raw string.
            string[] infos = productInfo.Split('|');
            if (infos.Length == 4)
            {
                GameDebug.Log("OnBuySuccessBack id=====" + infos[0] + "，skus ProductData=====" + infos[1] + "，skus dataSignature=====" + infos[2] + ", sku payload==" + infos[3]);
            }

            //记录OnBuySuccessBaclk，然后验证，验证成功进入 消耗回调里不在进行验证
            logPayState(infos[0], "1", infos[3], infos[1], infos[2]);
            // Order matters: the purchase is logged as state 1 and recorded in PayCheckGoogleMgr
            // under its payload before verification starts. OnConsumSuccessBack later reads that
            // state to decide whether to verify again.
            Pay.PayCheckGoogleMgr.SetProductIdAndState(infos[0], 1, infos[1], infos[2], infos[3]);
            verifyDeveloperPayload(infos[0], infos[1], infos[2], infos[3]);

            //----------------- 购买成功先消耗
            BattleWarShip.SDK.SDKManager.ConsumeGoogleGoods(infos[0]);
            logPayState(infos[0], "1-2", infos[3], infos[1], infos[2]);
            GameDebug.Log("----ConsumeGoogleGoods : " + infos[0]);
        }
        catch (Exception ex)
        {
            // In client environment 2 the failure goes to the game log; in every other environment
            // it goes to Unity's error log.
            if(GamePlayerConfig.ClientEnvironment == 2)
            {
               GameDebug.Log("------------ -1, OnBuySuccessBack : productInfo : " + productInfo + "    error :" + ex.Message);
            }
            else
            {
                Debug.LogError("------------ -1, OnBuySuccessBack : productInfo : " + productInfo + "    error :" + ex.Message);
            }

            logPayState(string.Empty, "-1", productInfo, string.Empty, ex.ToString());
        }

        // Dumps every pending Google entry after each purchase callback, whether or not parsing
        // succeeded.
        for (int i = 0; i < Pay.PayCheckGoogleMgr.PayCheckList.Count; i++)
        {
            GameDebug.Log("OnBuySuccessBack productId=====" + Pay.PayCheckGoogleMgr.PayCheckList[i].ProductId + ",ProductState=====" + Pay.PayCheckGoogleMgr.PayCheckList[i].ProductState
                 + ", payload===" + Pay.PayCheckGoogleMgr.PayCheckList[i].Payload);
        }
    }


    /// <summary>
    /// 消耗成功返回
    /// </summary>
    /// <param name="productId">Product identifier.</param>
    public void OnConsumSuccessBack(string productInfo)
    {
        try
        {
            // Uses the same four-part format as the purchase callback. The state looked up by
            // payload decides what happens next, and the log state becomes "2" when no state is
            // found or "2-" plus the state, for example "2-1".
            string[] infos = productInfo.Split('|');
            if (infos.Length == 4)
            {
                GameDebug.Log("OnBuySuccessBack id=====" + infos[0] + "，skus ProductData=====" + infos[1] + "，skus dataSignature=====" + infos[2] + ", sku payload==" + infos[3]);
            }

            GameDebug.Log("=====消耗成功=====" + infos[0]);
            string state = Pay.PayCheckGoogleMgr.GetStateByPayLoad(infos[3]);
            if (string.IsNullOrEmpty(state))
            {
                logPayState(infos[0], "2", infos[3], infos[1], infos[2]);
            }
            else
            {
                logPayState(infos[0], "2-" + state, infos[3], infos[1], infos[2]);
            }
            // State "3" means verification already finished, so the entry is deleted. State "1"
            // means a verification from OnBuySuccessBack is still pending, so the entry is only
            // moved to 2. Any other state also verifies here. If the lookup yields null, Equals
            // throws and the catch logs "-2".
            if (state.Equals("3"))
            {
                Pay.PayCheckGoogleMgr.DeletePayloadState(infos[3]);
            }
            else if (state.Equals("1"))
            {
                Pay.PayCheckGoogleMgr.SetProductIdAndState(infos[0], 2, infos[1], infos[2], infos[3]);
            }
            else
            {
                Pay.PayCheckGoogleMgr.SetProductIdAndState(infos[0], 2, infos[1], infos[2], infos[3]);
                verifyDeveloperPayload(infos[0], infos[1], infos[2], infos[3]);
            }
        }
        catch (Exception ex)
        {
            logPayState(string.Empty, "-2", productInfo, string.Empty, ex.ToString());
        }

        for (int i = 0; i < Pay.PayCheckGoogleMgr.PayCheckList.Count; i++)
        {
            GameDebug.Log("OnConsumSuccessBack productId=====" + Pay.PayCheckGoogleMgr.PayCheckList[i].ProductId + "，skus ProductState=====" + Pay.PayCheckGoogleMgr.PayCheckList[i].ProductState
               + ", payload===" + Pay.PayCheckGoogleMgr.PayCheckList[i].Payload);
        }
    }

    /// <summary>
    /// Builds the verification form: signed data, signature, payload as through_cargo, an empty
    /// uid, the client channel, the device id from PluginMgr, and the product's formatted price.
    /// The price stays "0.0" when PayMsg or the product is missing. The post runs as a coroutine on
    /// this component, so disabling or destroying the object stops it before verifyDeveloperReturn
    /// is called.
    /// </summary>
    public void verifyDeveloperPayload(string productId, string signedData, string signature, string payload)
    {
        Dictionary<string, string> hashtable = new Dictionary<string, string>();
        hashtable.Add("signedData", signedData); //ProductData
        hashtable.Add("signature", signature);    //dataSignature
        hashtable.Add("through_cargo", payload);//payload
        hashtable.Add("uid", string.Empty); //User Id such as user name
        hashtable.Add("clientChannel", GamePlayerConfig.ClientChannel.ToString());

        //googleplay gai
        string gaid = Singleton<PluginMgr>.Instance.GetDeviceNumber2();
        hashtable.Add("gaid", gaid);

        string price = "0.0";
        Product_Pay _Uproduct = null;
        if (Game.PayMsg != null)
        {
            _Uproduct = Game.PayMsg.getProductItem(productId);
        }

        if (_Uproduct != null)
        {
            price = Game.PayMsg.getProductItem(productId).GetFormat_Price();
        }
        hashtable.Add("rmoney", price); //Real money
        // Logs the device id with the fixed state label "gaid_999999", sending it in the orderId
        // slot of the log form.
        logPayState(productId, "gaid_999999", payload, gaid, "------Test check pay gaid------");

        StartCoroutine(BattleWarShip.SDK.SDKManager.Post(hashtable, new BattleWarShip.SDK.SDKManager.OnverifyCheckSuccess(verifyDeveloperReturn)));
    }

    /// <summary>
    /// Handles the verification server's reply. The exact text "FAIL" only logs state 3 with "fail"
    /// and leaves the pending PayCheckGoogleMgr entry in place. Any other reply is parsed as JSON
    /// with productId, developerPayload, orderId and an optional _validateCode.
    /// </summary>
    private void verifyDeveloperReturn(string resultInfo)
    {
        logPayState("verifyDeveloperReturn", "3_0resultInfo", string.Empty, string.Empty, resultInfo);
        GameDebug.Log("verifyDeveloperReturn --resultInfo : " + resultInfo);
        if (resultInfo.Equals("FAIL"))
        {
            GameDebug.Log("=====验证失败=====");

            logPayState(string.Empty, "3", "verifyDeveloperReturn", string.Empty, "fail");
        }
        else
        {
            try
            {
                JSONObject json = JSONConvert.DeserializeObject(resultInfo);

                string productId = (string)json["productId"];
                string developerPayload = (string)json["developerPayload"];
                string orderId = (string)json["orderId"];



                string validateCode = string.Empty;
                if (json.ContainsKey("_validateCode"))
                {
                    validateCode = (string)json["_validateCode"];
                }

                logPayState(productId, "3", developerPayload, orderId, "success");

                // The pending entry is deleted as soon as the JSON parses, before any charge is
                // credited, so an exception further down does not restore it.
                Pay.PayCheckGoogleMgr.DeletePayloadState(developerPayload);

                int myPlat = 0;
                myPlat = GamePlayerConfig.Platform;

                // Credits only when _validateCode is not "-1" and the orderId is present and not
                // "0". A missing _validateCode counts as empty and so passes.
                if (!validateCode.Equals("-1") && !string.IsNullOrEmpty(orderId) && orderId != "0")
                {
                    int goodKey = -1;
                    // The price column comes from the Pay table, or from PayReward when Pay has no
                    // row for this product and platform. For example, a Pay row whose Pay field is
                    // "4.99" adds 4.99 to total_charge. If neither table has the product, the null
                    // row throws and the catch logs state "3".
                    ExlRow exlroleRow = ExlField_Pay.GetRowByGoodId(productId, myPlat);
                    if (exlroleRow == null)
                    {
                        exlroleRow = ExlField_PayReward.GetRowByGoodId(productId, myPlat);
                        goodKey = ExlField_PayReward.Pay;
                    }
                    else
                    {
                        goodKey = ExlField_Pay.Pay;
                    }                                                                
                    float moneyData = float.Parse(exlroleRow.GetRowField(goodKey).ToString());
                    Singleton<Game>.Instance.ClientRoleInfo.total_charge += moneyData;
                    GameDebug.Log("-----isPay false SdkForWin SetBuyLimit-- pays==" + moneyData + ",,,total_charge" + Singleton<Game>.Instance.ClientRoleInfo.total_charge);
                      
                    // Environments 0 and 1 always push the charge log. Any other environment
                    // reports to MonitorSDK and pushes the charge log only for order ids starting
                    // with "GPA", so other ids are credited to total_charge but not reported.
                    if (GamePlayerConfig.ClientEnvironment == 0 || GamePlayerConfig.ClientEnvironment == 1)
                    {
                        GameDebug.Log(" verifyDeveloperReturn  ClientEnvironment  Test  send to Appflyer");
                        LogManager.Instance.PushPayChargeLog(productId, productId, orderId, -1);
                    }
                    else
                    {
                        GameDebug.Log(" verifyDeveloperReturn  ClientEnvironment  OnLine  send to Appflyer");
                        if (orderId.StartsWith("GPA"))
                        {
                            MonitorSDK.MonitorSDKManager.PayByProductId(productId, GamePlayerConfig.Platform,
                              developerPayload, orderId,
                              Singleton<Game>.Instance.ClientRoleInfo.role_id.ToString(),
                              Singleton<Game>.Instance.ClientRoleInfo.city_name,
                              Singleton<Game>.Instance.ClientRoleInfo.level.ToString(),
                              Singleton<Game>.Instance.ClientRoleInfo.serverId.ToString(),
                              Singleton<Game>.Instance.ClientRoleInfo.serverId.ToString());
                            
                            LogManager.Instance.PushPayChargeLog(productId, productId, orderId, -1);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                GameDebug.Log("=====verifyDeveloperReturn resultInfo : " + resultInfo + ", e.Message=" + ex.Message);
                logPayState(string.Empty, "3", "verifyDeveloperReturn Exception", ex.Message, string.Empty);
            }
        }
    }
    #endregion

    #region SDK log
    /// <summary>
    /// Posts one pay-progress record to SdkforWin.homePostURL with type "home". The generic keys
    /// carry pay data: guiID is the product id, deviceType the step state, SystemVersion the role
    /// id, AvailableMemory the payload, TotalMemory the order id and fbl the verify result. Each
    /// call starts its own coroutine, so several posts from one callback can be in flight together.
    /// </summary>
    public void logPayState(string productId, string state, string payload = "", string orderId="", string verifyResult="")
    {
        Dictionary<string, string> hashtable = new Dictionary<string, string>();
        
        hashtable.Add("type", "home");
        hashtable.Add("guiID", productId);    
        hashtable.Add("deviceType",state);    
       
        // Reads ClientRoleInfo every time, so it must already be loaded before any pay callback
        // arrives.
        hashtable.Add("SystemVersion", Singleton<Game>.Instance.ClientRoleInfo.role_id +string.Empty);
        hashtable.Add("AvailableMemory", payload);   
        hashtable.Add("TotalMemory", orderId);  
        
        hashtable.Add("fbl", verifyResult);
        StartCoroutine(SdkforWin.Post(SdkforWin.homePostURL, hashtable));
    }
    #endregion

    #region SDK CallBack
    /// <summary>
    /// 返回支付结果code
    /// </summary>
    /// <param name="result">Result.</param>
    public void OnResultCode(string info)
    {
        // Codes "0" to "8" each get their own log label, and other values are only logged raw. In
        // every case the code is then sent through logPayState in the verify-result field, with
        // all other fields empty.
        GameDebug.Log("=====OnResultCode=====" + info);
        switch (info)
        {
            case "0":
                GameDebug.Log("=====成功=====");
                break;
            case "1":
                GameDebug.Log("=====用户按下了“返回”或者取消了对话=====");
                break;
            case "2":
                GameDebug.Log("=====网络连接丢失=====");
                break;
            case "3":
                GameDebug.Log("=====Billing API 版本不受所请求类型的支持=====");
                break;
            case "4":
                GameDebug.Log("=====请求的商品不可以购买=====");
                break;
            case "5":
                GameDebug.Log("=====向 API 提供的参数无效=====");
                break;
            case "6":
                GameDebug.Log("=====API操作期间发生致命错误=====");
                break;
            case "7":
                GameDebug.Log("=====由于已经拥有该商品，购买失败=====");
                break;
            case "8":
                GameDebug.Log("=====由于未拥有该商品，消耗失败=====");
                break;
        }

        logPayState(string.Empty, string.Empty, string.Empty, string.Empty, info);
    }
    #endregion
    #endregion

    #region Sharesdk Handler
    /// <summary>
    /// 获取shareSdk对象
    /// </summary>
    public cn.sharesdk.unity3d.ShareSDK SSdk
    {
        // Null until InitShareSDK has run, so on the OPPO channel and in test-buy mode it stays
        // null.
        get { return ssdk; }
    }

    private void InitShareSDK()
    {
        // Takes the ShareSDK component from this GameObject and routes every authorize result to
        // OnAuthResultHandler.
        ssdk = gameObject.GetComponent<cn.sharesdk.unity3d.ShareSDK>();
        ssdk.authHandler = OnAuthResultHandler;
    }
    /// <summary>
    ///FB Login
    /// </summary>
    public void LoginGameBySDK(BattleWarShip.SDK.OnFaceBookLoginInSuccess onFaceBookLoginInSuccess, BattleWarShip.SDK.OnFaceBookLoginFailed onFaceBookLoginFailed, BattleWarShip.SDK.OnFaceBookLoginCancel onFBCancel = null)
    {
        // Each check followed by assignment leaves the field holding only the new delegate, so
        // callbacks from an earlier login request are dropped. Passing no cancel callback makes a
        // Facebook cancellation do nothing.
        if (OnFBLoginSuccess != null)
        {
            OnFBLoginSuccess = null;
        }
        OnFBLoginSuccess = onFaceBookLoginInSuccess;
        if (OnFBLoginFailed != null)
        {
            OnFBLoginFailed = null;
        }
        OnFBLoginFailed = onFaceBookLoginFailed;
        if (OnFBLoginCancel != null)
        {
            OnFBLoginCancel = null;
        }
        OnFBLoginCancel = onFBCancel;
        Game.IsInGamePausding = true;
        // Facebook authorizes with single sign-on left enabled, while Twitter disables it first;
        // the result arrives asynchronously in OnAuthResultHandler.
        ssdk.DisableSSO(false);
        ssdk.Authorize(PlatformType.Facebook);
    }

    public void LogOutFB()
    {
        GameDebug.Log("==LogOutFB IsAuthorized true== ");
        // Cancels Facebook authorization without checking IsAuthorized, unlike the WeChat and QQ
        // logout methods.
        ssdk.CancelAuthorize(PlatformType.Facebook);
    }

    public void StartTwitterLogin(BattleWarShip.SDK.OnTwitterLoginSuccess successAction, BattleWarShip.SDK.OnTwitterLoginFail failAction)
    {
        if (OnTwitterLoginSuccess != null)
        {
            OnTwitterLoginSuccess = null;
        }
        OnTwitterLoginSuccess = successAction;
        if (OnTwitterLoginFailed != null)
        {
            OnTwitterLoginFailed = null;
        }
        OnTwitterLoginFailed = failAction;
        Game.IsInGamePausding = true;
        // Disables single sign-on before authorizing, so Twitter login goes through ShareSDK's own
        // authorization flow.
        ssdk.DisableSSO(true);
        ssdk.Authorize(PlatformType.Twitter);
    }

    /// <summary>
    /// 退出Twitter
    /// </summary>
    public void TwitterLogout()
    {
        GameDebug.Log("==TwitterLogout IsAuthorized true== ");
        ssdk.CancelAuthorize(PlatformType.Twitter);
    }

    public void LoginByWeChat(BattleWarShip.SDK.OnWeChatLoginSuccess onWeChatSuccess, BattleWarShip.SDK.OnWeChatLoginFail onWeChatFail)
    {
        if (onWeChatSuccessEvent != null)
        {
            onWeChatSuccessEvent = null;
        }
        onWeChatSuccessEvent = onWeChatSuccess;
        if (onWeChatFailEvent != null)
        {
            onWeChatFailEvent = null;
        }
        onWeChatFailEvent = onWeChatFail;
        Game.IsInGamePausding = true;
        // Unlike the Facebook and Twitter logins, this does not call DisableSSO before
        // authorizing.
        ssdk.Authorize(PlatformType.WeChat);
    }

    public void LogOutWeChat()
    {
        // Cancels only when ShareSDK reports the platform as authorized; otherwise the call does
        // nothing.
        if (ssdk.IsAuthorized(PlatformType.WeChat))
        {
            GameDebug.Log("====WeChat IsAuthorized  true==");
            ssdk.CancelAuthorize(PlatformType.WeChat);
        }
    }

    public void LoginByQQ(BattleWarShip.SDK.OnQQLoginSuccess onQQSuccess, BattleWarShip.SDK.OnQQLoginFail onQQFail)
    {
        if (onQQSuccessEvent != null)
        {
            onQQSuccessEvent = null;
        }
        onQQSuccessEvent = onQQSuccess;
        if (onQQFailEvent != null)
        {
            onQQFailEvent = null;
        }
        onQQFailEvent = onQQFail;
        Game.IsInGamePausding = true;
        // Sets the pause flag and requests QQ authorization; the success delegate later receives
        // the user id and the token.
        ssdk.Authorize(PlatformType.QQ);
    }

    public void LogOutQQ()
    {
        if (ssdk.IsAuthorized(PlatformType.QQ))
        {
            GameDebug.Log("====QQ IsAuthorized  true==");
            ssdk.CancelAuthorize(PlatformType.QQ);
        }
    }

    /// <summary>
    /// Turns a user-info result into calls on the stored delegates. Success reads the platform's
    /// auth-info table, and each entry that is missing is passed as an empty string. Failure reads
    /// "msg" from the result table and notifies only Facebook and Twitter; WeChat and QQ failures
    /// are not dispatched here.
    /// </summary>
    private void OnGetUserInfoResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            GameDebug.Log("Get userInfo success !Platform :" + type);
            if (type == PlatformType.Facebook)
            {
                string userIDKey = "userID";
                userIDKey = "userID";

                Hashtable userInfoHash = ssdk.GetAuthInfo(PlatformType.Facebook);
                string ID = string.Empty;
                string token = string.Empty;

                if (userInfoHash.Contains("token"))
                {
                    token = (string)userInfoHash["token"];
                }

                if (userInfoHash.Contains(userIDKey))
                {
                    ID = (string)userInfoHash[userIDKey];
                }

                if (OnFBLoginSuccess != null)
                {
                    OnFBLoginSuccess(ID, token);
                }
            }
            else if (type == PlatformType.Twitter)
            {
                // The Twitter delegate receives the "userID" entry first, then the "token" entry,
                // then the "tokenSecret" entry; the local variable names do not match those keys.
                string userIDKey = "userID";
                string tokenSecretKey = "tokenSecret";
                userIDKey = "userID";
                tokenSecretKey = "tokenSecret";

                Hashtable userInfoHash = ssdk.GetAuthInfo(PlatformType.Twitter);

                string userName = string.Empty;
                string ID = string.Empty;
                string tokenSecret = string.Empty;

                if (userInfoHash.Contains("token"))
                {
                    tokenSecret = (string)userInfoHash["token"];
                }

                if (userInfoHash.Contains(userIDKey))
                {
                    userName = (string)userInfoHash[userIDKey];
                }

                if (userInfoHash.Contains(tokenSecretKey))
                {
                    ID = (string)userInfoHash[tokenSecretKey];
                }

                if (OnTwitterLoginSuccess != null)
                {
                    OnTwitterLoginSuccess(userName, tokenSecret, ID);
                }
            }
            else if (type == PlatformType.WeChat)
            {
                // The WeChat delegate receives the "userID" entry, then "token", then
                // "refresh_token".
                string userIDKey = "userID";
                userIDKey = "userID";

                Hashtable userInfoHash = ssdk.GetAuthInfo(PlatformType.WeChat);

                string orderId = string.Empty;
                string tokenStr = string.Empty;
                string refreshToken = string.Empty;

                if (userInfoHash.Contains("token"))
                {
                    tokenStr = (string)userInfoHash["token"];
                }

                if (userInfoHash.Contains("refresh_token"))
                {
                    refreshToken = (string)userInfoHash["refresh_token"];
                }

                if (userInfoHash.Contains(userIDKey))
                {
                    orderId = (string)userInfoHash[userIDKey];
                }

                if (onWeChatSuccessEvent != null)
                {
                    onWeChatSuccessEvent(orderId, tokenStr, refreshToken);
                }
            }
        }
        else if (state == ResponseState.Fail)
        {
            string errorString = string.Empty;
            errorString = (string)result["msg"];
            GameDebug.Log("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
            if (type == PlatformType.Facebook)
            {
                if (OnFBLoginFailed != null)
                {
                    OnFBLoginFailed();
                }
            }
            else if (type == PlatformType.Twitter)
            {
                if (OnTwitterLoginFailed != null)
                {
                    OnTwitterLoginFailed(errorString);
                }
            }
        }
        else if (state == ResponseState.Cancel)
        {
            // A Twitter cancellation goes to the fail delegate with the fixed text "twitter
            // cancel".
            GameDebug.Log("cancel !");
            if (type == PlatformType.Facebook)
            {
                if (OnFBLoginCancel != null)
                {
                    OnFBLoginCancel();
                }
            }
            else if (type == PlatformType.Twitter)
            {
                if (OnTwitterLoginFailed != null)
                {
                    OnTwitterLoginFailed("twitter cancel");
                }
            }
        }
    }

    /// <summary>
    /// Main ShareSDK authorize callback, registered in InitShareSDK. On success it takes the
    /// platform's auth info and calls the stored success delegate. On failure it passes the "msg"
    /// text to the platform's fail delegate. On cancel Facebook gets its cancel delegate and the
    /// other platforms get their fail delegate.
    /// </summary>
    private void OnAuthResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        GameDebug.Log("begin...==OnAuthResultHandler ==authorize success !Platform :" + type + ",  result ==" + MiniJSON.jsonEncode(result)
            + "   reqID : " + reqID + "    state : " + state);
        if (state == ResponseState.Success)
        {
            GameDebug.Log("==OnAuthResultHandler ==authorize success !Platform :" + type + ",  result ==" + MiniJSON.jsonEncode(result));
            if (type == PlatformType.Facebook)
            {
                Hashtable userInfoHash = ssdk.GetAuthInfo(PlatformType.Facebook);

                // When the stored Facebook auth info carries an "error" key, the handler's own
                // result table is used instead.
                if(userInfoHash.ContainsKey("error"))
                {
                    userInfoHash = result;
                }

                // GetUserInfo returns a request id, which is only logged here; its result arrives
                // through ShareSDK's user-info handler.
                int userId = ssdk.GetUserInfo(PlatformType.Facebook);


                GameDebug.Log("==OnAuthResultHandler ==GetAuthInfo " + MiniJSON.jsonEncode(userInfoHash) + "    userId : " + userId);
                if (GameFps.GetInstance() != null)
                {
                    GameFps.GetInstance().logPost("==OnAuthResultHandler ==GetAuthInfo userId : " + userId);
                }
             
                string userIDKey = "userID";
                userIDKey = "userID";
                // A null table leaves the method without calling any Facebook delegate, so the
                // caller gets no result for this login.
                if (userInfoHash == null)
                {
                    return;
                }
                string ID = string.Empty;
                string token = string.Empty;

                if (userInfoHash.Contains("token"))
                {
                    token = (string)userInfoHash["token"];
                }

                // Takes "access_token" only when "token" is missing or empty, so a non-empty
                // "token" always wins.
                if (string.IsNullOrEmpty(token) && userInfoHash.Contains("access_token"))
                {
                    token = (string)userInfoHash["access_token"];
                }

                if (userInfoHash.Contains(userIDKey))
                {
                    ID = (string)userInfoHash[userIDKey];
                }

                Debug.Log("==OnAuthResultHandler ==GetAuthInfo " + MiniJSON.jsonEncode(ssdk.GetAuthInfo(PlatformType.Facebook)) + "    userId : " + userId + "   orderId : " + ID);
                if (OnFBLoginSuccess != null)
                {
                    OnFBLoginSuccess(ID, token);
                }
            }
            else if (type == PlatformType.Twitter)
            {
                Hashtable userInfoHash = ssdk.GetAuthInfo(PlatformType.Twitter);
                GameDebug.Log("==OnAuthResultHandler ==GetAuthInfo " + MiniJSON.jsonEncode(ssdk.GetAuthInfo(PlatformType.Twitter)));

                string userIDKey = "userID";
                string tokenSecretKey = "tokenSecret";
                userIDKey = "userID";
                tokenSecretKey = "tokenSecret";

                string userName = string.Empty;
                string ID = string.Empty;
                string tokenSecret = string.Empty;

                // Same key mapping as the user-info handler: userID, then token, then tokenSecret,
                // passed in that order to the Twitter delegate.
                if (userInfoHash.Contains("token"))
                {
                    tokenSecret = (string)userInfoHash["token"];
                }

                if (userInfoHash.Contains(userIDKey))
                {
                    userName = (string)userInfoHash[userIDKey];
                }

                if (userInfoHash.Contains(tokenSecretKey))
                {
                    ID = (string)userInfoHash[tokenSecretKey];
                }

                if (OnTwitterLoginSuccess != null)
                {
                    OnTwitterLoginSuccess(userName, tokenSecret, ID);
                }
            }
            else if (type == PlatformType.WeChat)
            {
                Hashtable userInfoHash = ssdk.GetAuthInfo(PlatformType.WeChat);
                GameDebug.Log("==OnAuthResultHandler ==GetAuthInfo " + MiniJSON.jsonEncode(ssdk.GetAuthInfo(PlatformType.WeChat)));

                string userIDKey = "userID";
           
                userIDKey = "userID";

                string userName = string.Empty;
                string ID = string.Empty;
                string token2 = string.Empty;

                // The WeChat delegate receives userID first, then "token" (held in ID), then
                // "refresh_token" (held in token2).
                if (userInfoHash.Contains("token"))
                {
                    ID = (string)userInfoHash["token"];
                }

                if (userInfoHash.Contains("refresh_token"))
                {
                    token2 = (string)userInfoHash["refresh_token"];
                }

                if (userInfoHash.Contains(userIDKey))
                {
                    userName = (string)userInfoHash[userIDKey];
                }

                if (onWeChatSuccessEvent != null)
                {
                    onWeChatSuccessEvent(userName, ID, token2);
                }
            }
            else if (type == PlatformType.QQ)
            {
                Hashtable userInfoHash = ssdk.GetAuthInfo(PlatformType.QQ);
                GameDebug.Log("==OnAuthResultHandler ==GetAuthInfo " + MiniJSON.jsonEncode(ssdk.GetAuthInfo(PlatformType.QQ)));

                string userIDKey = "userID";
                userIDKey = "userID";

                string userName = string.Empty;
                string ID = string.Empty;


                if (userInfoHash.Contains("token"))
                {
                    ID = (string)result["token"];
                }
                if (userInfoHash.Contains(userIDKey))
                {
                    userName = (string)result[userIDKey];
                }


                // The QQ delegate receives the user name value first and the token value second.
                if (onQQSuccessEvent != null)
                {
                    onQQSuccessEvent(userName, ID);
                }
            }
        }
        else if (state == ResponseState.Fail)
        {
            string errorString = string.Empty;
            // A missing "msg" key casts to a null error string, which is still passed to the fail
            // delegates.
            errorString = (string)result["msg"];
            GameDebug.Log("===OnAuthResultHandler === fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
            if (type == PlatformType.Facebook)
            {
                if (OnFBLoginFailed != null)
                {
                    OnFBLoginFailed();
                }
            }
            else if (type == PlatformType.Twitter)
            {
                if (OnTwitterLoginFailed != null)
                {
                    OnTwitterLoginFailed(errorString);
                }
            }
            else if (type == PlatformType.WeChat)
            {
                if (onWeChatFailEvent != null)
                {
                    onWeChatFailEvent(errorString);
                }
            }
            else if (type == PlatformType.QQ)
            {
                if (onQQFailEvent != null)
                {
                    onQQFailEvent(errorString);
                }
            }
        }
        else if (state == ResponseState.Cancel)
        {
            GameDebug.Log("==OnAuthResultHandler cancel ===!");
            if (type == PlatformType.Facebook)
            {
                if (OnFBLoginCancel != null)
                {
                    OnFBLoginCancel();
                }
            }
            else if (type == PlatformType.Twitter)
            {
                // Twitter, WeChat and QQ have no cancel delegate, so cancellation reaches their
                // fail delegates with the same fixed message string.
                if (OnTwitterLoginFailed != null)
                {
                    OnTwitterLoginFailed("twitter cancel");
                }
            }
            else if (type == PlatformType.WeChat)
            {
                if (onWeChatFailEvent != null)
                {
                    onWeChatFailEvent("twitter cancel");
                }
            }
            else if (type == PlatformType.QQ)
            {
                if (onQQFailEvent != null)
                {
                    onQQFailEvent("twitter cancel");
                }
            }
        }
    }

    #endregion


    #region Iphone iPhone
    /// <summary>
    /// Holds one OPPO pay request between OPPO_Pay and the account bind. OPPO_Pay sets it, it is
    /// cleared once the pay is sent, and LoginOPPPOSuccess and LoginOPPPOFail also clear it.
    /// </summary>
    private string oppy_payInfo = string.Empty;
    #region IAP內購接口
    public void InitIOSIAP()
    {
        
    }

    private void IOSResult(string resultJson)
    {
        // The JSON must have an integer "msg" result code and a string "data" value; a missing key
        // or a different type throws out of this method.
        JsonData ljson = JsonMapper.ToObject(resultJson);
        int resultcode = (int)ljson["msg"];
        string result = (string)ljson["data"];
        GameDebug.Log("----------IOSResult = " + resultcode + "    result : " + result);
        if (resultcode == (int)IOSResultCode.IOS_DefaultCode)
        {
            if (result.Equals("RESTORE"))
            {
            }
            else if (result.Equals("FAIL"))
            {
            }
            else if (result.Equals("CANCELLED"))
            {
            }

            GameDebug.Log(string.Empty);
        }
        else if (resultcode == (int)IOSResultCode.IOS_CheckCode)
        {
            // Of all the branches, only a failed availability check acts: it shows a one-button
            // message box with the configured text on the camera that renders the "MyUI" layer.
            // Every other result is only logged or ignored.
            if (result.Equals("SUCCESS"))
            {
            }
            else if (result.Equals("FAIL"))
            {
                GameDebug.Log("没有打开app内购买...........");
                MessageCase mc = new MessageCase();
                GameObject camera = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
                if (camera != null)
                {
                    mc.ShowSingleBtn(ExlDataMgr.GetText(2000443), camera, null);
                }
            }

            GameDebug.Log("check available==" + result + ",,resultcode==" + resultcode);
        }
        else if (resultcode == (int)IOSResultCode.IOS_TigerCode)
        {
            if (result.Equals("FAIL"))
            {
            }
        }
        else if (resultcode == (int)IOSResultCode.IOS_ProductListBack)
        {
            GameDebug.Log("buy  product :" + result + ",resultcode==" + resultcode);
        }
    }

    /// <summary>
    /// Uses the same channel and platform filter and the same trailing-pipe format as
    /// SendCheckProducts. It does not attach a consumption string and does not check test-buy mode,
    /// and the result goes to InitProductsCallBack.
    /// </summary>
    public void GetIAPProductList()
    {
        int platform = 0;
        int clientChannel = 0;
        platform = GamePlayerConfig.Platform;
        clientChannel = GamePlayerConfig.ClientChannel;
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        GameDebug.Log("=====check products Pay===" + ExlDataMgr.Pay.GetRowCount());
        for (int i = 0; i < ExlDataMgr.Pay.GetRowCount(); i++)
        {
            string productId = string.Empty;
            ExlRow row = ExlDataMgr.Pay.GetRowByIndex(i);
            if (row != null)
            {
                if ((int)row.GetRowField(ExlField_Pay.ClientChannel) != clientChannel)
                {
                    continue;
                }

                if ((int)row.GetRowField(ExlField_Pay.DealType) == platform)
                {
                    productId = row.GetRowField(ExlField_Pay.Goods_ID).ToString();
                    GameDebug.Log("------------商品列表-pay clientCannel : " + clientChannel + "    productId : " + productId);
                    sb.Append(productId + "|");
                }
            }
        }

        GameDebug.Log("=====check products PayReward===" + ExlDataMgr.PayReward.GetRowCount());
        for (int i = 0; i < ExlDataMgr.PayReward.GetRowCount(); i++)
        {
            string productId = string.Empty;
            ExlRow row = ExlDataMgr.PayReward.GetRowByIndex(i);
            if (row != null)
            {
                if ((int)row.GetRowField(ExlField_PayReward.ClientChannel) != clientChannel)
                {
                    continue;
                }

                if ((int)row.GetRowField(ExlField_PayReward.DealType) == platform)
                {
                    productId = row.GetRowField(ExlField_PayReward.Goods_ID).ToString();
                    GameDebug.Log("------------商品列表-pay clientCannel : " + clientChannel + "    productId : " + productId);
                    sb.Append(productId + "|");
                }
            }
        }
        GameDebug.Log("check products stringbuilder===" + sb.ToString());
        BattleWarShip.SDK.SDKManager.GetProductList(sb.ToString(), new BattleWarShip.SDK.SDKManager.OnIOSCheckProductsSuccess(InitProductsCallBack));
    }

    private void IOSReturnProducts(string resultInfo)
    {
        //resultInfo 回调返回的商品列表信息（IAP ID 和 商品价格）

        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(resultInfo);
        string str = System.Text.Encoding.UTF8.GetString(bytes);

        // The raw string is forwarded unchanged; the UTF-8 round trip above does not change what
        // is passed on.
        BattleWarShip.SDK.SDKManager.IOSReturnProductList(resultInfo);
    }

    public void BuyProduct(string productId)
    {
        BattleWarShip.SDK.SDKManager.Buy(productId);
    }

    private void IOSRetuenProvideContent(string transaction)
    {
        // Expects exactly "transactionId|receipt"; any other number of parts is ignored with no
        // log and no verification.
        string[] infos = transaction.Split('|');
        if (infos.Length == 2)
        {
            logPayState(infos[0], "1_ios", infos[1]);
            // The transaction is recorded with state 1 in PayCheckIOSMgr before verification, so
            // it stays pending until verifyIAPReturn deletes it.
            Pay.PayCheckIOSMgr.SetProductIdAndState(infos[0], 1, infos[1]);
            verifyIAP(infos[0], infos[1]);
        }
    }

    public void verifyIAP(string transactionId, string receiptData)
    {
        Dictionary<string, string> hashtable = new Dictionary<string, string>();
        // The receipt travels under the "orderId" key and the role id as through_cargo. rmoney is
        // always "0.0" on this path, unlike the Google path, which sends the product's price.
        hashtable.Add("orderId", receiptData);
        hashtable.Add("through_cargo", Singleton<Game>.Instance.ClientRoleInfo.role_id.ToString());
        hashtable.Add("uid", string.Empty); //User Id such as user name
        hashtable.Add("clientChannel", GamePlayerConfig.ClientChannel.ToString());

        string price = "0.0";
        hashtable.Add("rmoney", price); //Real money

        StartCoroutine(BattleWarShip.SDK.SDKManager.Post(hashtable, new BattleWarShip.SDK.SDKManager.OnverifyCheckSuccess(verifyIAPReturn)));
    }

    /// <summary>
    /// "FAIL" only logs, which leaves the iOS entry pending. Otherwise the JSON needs
    /// transactionId, goodsId and isSandbox, with _validateCode optional. Unlike the Google path,
    /// nothing is added to total_charge here.
    /// </summary>
    private void verifyIAPReturn(string resultInfo)
    {
        GameDebug.Log("===============================================verifyIAPReturn : " + resultInfo);
        if (resultInfo.Equals("FAIL"))
        {
            GameDebug.Log("=====验证失败=====");
        }
        else
        {
            try
            {
                JsonData json = JsonMapper.ToObject(resultInfo);

                string transactionId = (string)json["transactionId"];
                string goodsId = (string)json["goodsId"];
                string isSandbox = (string)json["isSandbox"];
                string validateCode = string.Empty;
 
                if (((IDictionary)json).Contains("_validateCode"))
                {
                   validateCode = (string)json["_validateCode"];
                }

                GameDebug.Log("-------------------transactionId : " + transactionId + "  goodsId: " + goodsId + "   goodsName : " + isSandbox);
                logPayState(transactionId, "2_ios", "success", transactionId, goodsId);

                // Reports only when _validateCode is not "-1" and goodsId is present and not
                // "-1000". Environments 0 and 1 push the charge log directly; other environments
                // also require isSandbox to be non-empty and not "1".
                if (!validateCode.Equals("-1") && !string.IsNullOrEmpty(goodsId) && goodsId != "-1000")
                {
                    if (GamePlayerConfig.ClientEnvironment == 0 || GamePlayerConfig.ClientEnvironment == 1)
                    {
                        LogManager.Instance.PushPayChargeLog(goodsId, goodsId, transactionId, -1);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(isSandbox) && isSandbox != "1")
                        {
                            MonitorSDK.MonitorSDKManager.PayByProductId(goodsId, GamePlayerConfig.Platform,
                                   transactionId, transactionId,
                                   Singleton<Game>.Instance.ClientRoleInfo.role_id.ToString(),
                                   Singleton<Game>.Instance.ClientRoleInfo.city_name,
                                   Singleton<Game>.Instance.ClientRoleInfo.level.ToString(),
                                   Singleton<Game>.Instance.ClientRoleInfo.serverId.ToString(),
                                   Singleton<Game>.Instance.ClientRoleInfo.serverId.ToString());
                            LogManager.Instance.PushPayChargeLog(goodsId, goodsId, transactionId, -1);
                        }
                    }
                }

                GameDebug.Log("=====验证成功=====transactionId=" + transactionId + "    goodsId : " + goodsId);
                string state = Pay.PayCheckIOSMgr.GetStateByTransactionId(transactionId);
                // The entry is removed after a successful parse whether or not the charge was
                // reported. A parse error skips this, logs "IOS_3" and leaves the entry pending.
                Pay.PayCheckIOSMgr.DeletePayloadState(transactionId);
            }
            catch (System.Exception ex)
            {
                GameDebug.Log("=====IOS  verifyDeveloperReturn resultInfo : " + resultInfo + ", e.Message=" + ex.Message);
                logPayState(string.Empty, "IOS_3", "verifyDeveloperReturn Exception", ex.Message, string.Empty);
            }
        }
    }

    /// <summary>
    /// Works like GetProcuctsInitialize but copies fewer fields: virtual prices and the currency
    /// code are not set for iOS products.
    /// </summary>
    private void InitProductsCallBack(List<BattleWarShip.SDK.SDKProducts> products)
    {
        GameDebug.Log("--------------IOS商品列表获得---------------");
        GameDebug.Log("GetProcucts have product ount ====" + products.Count);
        for (int i = 0; i < products.Count; i++)
        {
            Product_Pay product_pay = Game.PayMsg.getProductItem(products[i].GetProductId());
            product_pay.SetProductID(products[i].GetProductId());
            product_pay.SetPrice_Micros(products[i].GetPrice_Micros());
            product_pay.SetFormattedPrice(products[i].GetFormattedPrice());
            product_pay.SetTitle(products[i].GetTitle());
            product_pay.SetDescription(products[i].GetDescription());
            GUIDebugger.AddDebugString("---------------prodeucts name = " + products[i].GetProductId());
        }

        GUIDebugger.AddDebugString("---------------Game.PayMsg.isAssignFinishByCount = " + Game.PayMsg.isAssignFinishByCount
            + "    Game.PayMsg.isAssignFinishBySDKCount = " + Game.PayMsg.isAssignFinishBySDKCount + "      SdkforWin.arg3List = " + SdkforWin.arg3List.Count);

        GUIDebugger.AddDebugString("现在程序里一共有" + PayMgr.payItemList.Count + "个！    PayMgr.payItemList.cout = " + PayMgr.payItemList.Count);
        GUIDebugger.AddDebugString("*******************结束*************************");

        GameDebug.Log("现在程序里一共有" + products.Count + "个！");
        GameDebug.Log("-------------------结束-------------------");
    }

#endregion

    #region 游戏摄像头
    //相机返回
    private void IOSCameraPickBack(string base64)
    {
        // Passes the base64 image text straight to RolePhotoControl's singleton for display.
        RolePhotoControl.Instance.ShowPhotoBase64(base64);
    }

    //相机取消
    private void IOSCameraPickCancel(string result)
    {
        // Codes "-1" to "-4" each get a log label, and any other value is ignored.
        switch (result)
        {
            case "-1":
                GameDebug.Log("===Open Carema Fail-===");
                break;
            case "-2":
                GameDebug.Log("===Choose Photo Fail-===");
                break;
            case "-3":
                GameDebug.Log("===Open Pick Fail-===");
                break;
            case "-4":
                GameDebug.Log("===Cancel===");
                break;
        }
    }
    #endregion
    #region IOS搜索广告
    private void InitIOSSearchAds()
    {

    }

    /// <summary>
    /// Both search-ads callbacks only log the text they receive.
    /// </summary>
    private void IOSSearchAdsSuccess(string detailJson)
    {
        GameDebug.Log("===IOSSearchAds Success===" + detailJson);
    }

    private void IOSSearchAdsError(string error)
    {
        GameDebug.Log("===IOSSearchAdsError===" + error);
    }
    #endregion
    #endregion



    #region HelpShift
    /// <param name="count">获得未读消息的数量</param>
    public void didReceiveUnreadMessagesCount(string count)
    {
        GameDebug.Log("===SpecialWarShips_SDK didReceiveUnreadMessagesCount string count :" + count);
        // Replaces the stored unread count with the parsed value and raises no event; a
        // non-numeric string makes int.Parse throw.
        Singleton<Game>.Instance.HelpShiftMsgCount = int.Parse(count);
    }

    //可用于后台推送（将推送的count，加到之前获得到的未读消息数量中，显示在界面上）
    public void didReceiveInAppNotificationCount(string count)
    {
        GameDebug.Log("===SpecialWarShips_SDK didReceiveInAppNotificationCount string count :" + count);

        // Adds to the existing count and then raises HelpShiftMsgCountEvent. For example, an
        // unread count of 3 followed by "2" gives 5.
        Singleton<Game>.Instance.HelpShiftMsgCount += int.Parse(count);
        Game.HelpShiftMsgCountEvent();
    }

    #endregion

    #region 支付宝支付
    public void AlipayToPay(string payInfo)//支付宝支付
    {
        GameDebug.Log("===SpecialWarShips_SDK AlipayToPay  payInfo:" + payInfo);
        // Forwards the prepared order string unchanged; the result comes back through
        // OnAliPayResult.
        BattleWarShip.SDK.SDKManager.AlipayToPay(payInfo);
    }

    /// 此方法只可以由SDK调用，游戏请勿使用
    /// 设置支付宝支付环境为沙箱（正式环境发送不用调用此方法）
    public void SetSandbox()
    {
        GameDebug.Log("===SpecialWarShips_SDK SetSandbox ====");
        BattleWarShip.SDK.SDKManager.SetSandbox();
    }

    public void RequestChannelPayInfos()
    {
        GameDebug.Log("===SpecialWarShips_SDK RequestChannelPayInfos ===");
        // Reuses GetProcuctsInitialize as the callback, so channel products fill the same
        // Product_Pay fields as Google products.
        BattleWarShip.SDK.SDKManager.ChannelCheckProducts(new BattleWarShip.SDK.SDKManager.OnChannelCheckProductsSuccess(GetProcuctsInitialize));
    }

    public void RequestChannelPayInfosResult(string purchaseInfo)
    {
        GameDebug.Log("===SpecialWarShips_SDK RequestChannelPayInfosResult :" + purchaseInfo);
        BattleWarShip.SDK.SDKManager.ChannelPayProductListReturn(purchaseInfo);
    }

    public void OnAliPayResult(string resultCode)
    {
        GameDebug.Log("===SpecialWarShips_SDK OnAliPayResult resultCode :" + resultCode);
        // Logs the result with the fixed product label "OnAliPayResult", state "1" and the code in
        // the payload slot.
        if(Instance != null)
        {
           Instance.logPayState("OnAliPayResult", "1", resultCode, string.Empty, string.Empty);
        }

        if (resultCode.Equals("9000"))
        {
        }
        else
        {
        }
        // Every result code, whether success or not, ends in Game.ChannelPayResult.
        Game.ChannelPayResult();
    }
    #endregion

    ////微信相关/////////////////////////////////////////////////////-----------------------------------
    #region 微信支付
    public void InitWeChat(string appId)
    {
        // Called from InitSDKInfo on the CN Android channel with the configured WeChat app id.
        GameDebug.Log("===SpecialWarShips_SDK WeChatToPay  appId:" + appId);
        BattleWarShip.SDK.SDKManager.InitWeChat(appId);
    }

    public void WeChatToPay(string payInfo)
    {
        GameDebug.Log("===SpecialWarShips_SDK WeChatToPay  payInfo:" + payInfo);
        BattleWarShip.SDK.SDKManager.WeChatToPay(payInfo);
    }

    public void OnWeChatPayResult(string result)
    {
        GameDebug.Log("===SpecialWarShips_SDK OnWeChatPayResult result :" + result);
        // A null or empty result returns before any comparison is made.
        if (string.IsNullOrEmpty(result))
        {
            return;
        }

        if (result.Equals("success"))
        {
            //支付成功
        }
        else if (result.Equals("fail"))
        {
            //支付失败
        }
        else if (result.Equals("cancel"))
        {
            //支付取消
        }
    }
    #endregion

    #region OPPO SDK
    public void InitOPPOSdk()
    {
        // Passes the OPPO entry of Global.Instance.ChannelInfoConfig to the SDK; InitSDKInfo calls
        // this only on the OPPO channel.
        BattleWarShip.SDK.SDKManager.InitOPPOSdk(Global.Instance.ChannelInfoConfig.OPPOInfo.AppSecret);
    }

    public void LoginByOPPO(BattleWarShip.SDK.OnOPPOLoginSuccess onSuccess, BattleWarShip.SDK.OnOPPOLoginFail onFail)
    {
        // Replaces any earlier OPPO callbacks. The result path runs through OPPOLoginCallback,
        // then OPPO_GetTokenSsoid, then OPPO_GetTokenSsoidResult, which invokes these delegates.
        if (onOPPOSuccessEvent != null)
        {
            onOPPOSuccessEvent = null;
        }
        onOPPOSuccessEvent = onSuccess;
        if (onOPPOFailEvent != null)
        {
            onOPPOFailEvent = null;
        }
        onOPPOFailEvent = onFail;
        Game.IsInGamePausding = true;
        BattleWarShip.SDK.SDKManager.OPPO_Login();
    }

    public void OPPO_LogOut()
    {
        BattleWarShip.SDK.SDKManager.OPPO_LogOut();
    }

    public void OPPO_Pay(string payInfo)
    {
        // The pay info is stored before the channel check, so on other channels it stays stored
        // but nothing is sent.
        oppy_payInfo = payInfo;
        if (GamePlayerConfig.ClientChannel == (int)ChannelType.OPPO_Anroid)
        {
            // When the account is already bound as OPPO, the pay is sent at once and the stored
            // info is cleared. Otherwise an OPPO login starts with LoginOPPPOSuccess and
            // LoginOPPPOFail as its callbacks.
            if (Singleton<Game>.Instance.BindType == (int)BattleWarShip.SDK.SDKLoginType.OPPO)
            {
                Game.IsInGamePausding = true;
                GameDebug.Log("  OPPO OPPO_Pay oppy_payInfo  ：" + oppy_payInfo);
                if (GameFps.GetInstance() != null)
                {
                    GameFps.GetInstance().logPost("SpecialWwarshipsSDK  OPPO_Pay oppy_payInfo :" + oppy_payInfo);
                }
                BattleWarShip.SDK.SDKManager.OPPO_Pay(oppy_payInfo);
                oppy_payInfo = string.Empty;
            }
            else
            {
                LoginByOPPO(LoginOPPPOSuccess, LoginOPPPOFail);
            }
            
        }
        
    }

    private void LoginOPPPOSuccess(string ssoid, string token)
    {
        // Clears the stored pay info first, then records the session JSON on Game, opens
        // LittleLoading and asks the server to bind the OPPO account. BindTypeSuccess closes the
        // loading view.
        oppy_payInfo = string.Empty;
        BattleWarShip.SDK.SDKLoginSession sdkSession = new BattleWarShip.SDK.SDKLoginSession();
        sdkSession.Token = token;
        sdkSession.OrderId = ssoid;
        // Integer division by 1000L gives whole seconds as a string; for example, 12345678
        // milliseconds becomes "12345".
        sdkSession.GetTime = Game.GetLocaleUTCTimeMilliseconds() / 1000L + string.Empty;
        Singleton<Game>.Instance.OPPOBindSession = sdkSession.GetSessionJson();
        LittleLoading.Open(3.0f);

        GameSendMsg.C2SAccountBind((int)BattleWarShip.SDK.SDKLoginType.OPPO, ssoid, token);
        GameDebug.Log("------------OPPO LoginSuccess,,session.id ==" + ssoid);
    }

    private void LoginOPPPOFail(string error)
    {
        oppy_payInfo = string.Empty;
        if (GameFps.GetInstance() != null)
        {
           GameFps.GetInstance().logPost("LoginUI OPPO LoginFail");
        }
        GameDebug.Log("==========login OPPO fail=======");
    }

    private void BindTypeSuccess(int bindType)
    {
        // Closes the loading view for every bind type. Only an OPPO bind updates BindType and
        // LastLoginBingType and sends stored pay info, and only if that info is still non-empty.
        LittleLoading.Close();

        if (bindType == (int)BattleWarShip.SDK.SDKLoginType.OPPO)
        {
            Singleton<Game>.Instance.BindType = (int)BattleWarShip.SDK.SDKLoginType.OPPO;
            GameDebug.Log("-----------绑定成功oppo---------");
            Singleton<Game>.Instance.LastLoginBingType = bindType;

            if (!string.IsNullOrEmpty(oppy_payInfo))
            {
                Game.IsInGamePausding = true;
                GameDebug.Log("  OPPO BindTypeSuccess oppy_payInfo  ：" + oppy_payInfo);
                if (GameFps.GetInstance() != null)
                {
                    GameFps.GetInstance().logPost("SpecialWwarshipsSDK BindTypeSuccess OPPO_Pay oppy_payInfo :" + oppy_payInfo);
                }
                BattleWarShip.SDK.SDKManager.OPPO_Pay(oppy_payInfo);
                oppy_payInfo = string.Empty;
            }
        }
    }

    private void UnBindTypeSuccess(int bindType)
    {

        // An OPPO unbind resets LastLoginBingType to DeviceCode; BindType itself is not changed
        // here.
        if (bindType == (int)BattleWarShip.SDK.SDKLoginType.OPPO)
        {
            GameDebug.Log("-----------解绑成功 OPPO----------");
            Singleton<Game>.Instance.LastLoginBingType = (int)BattleWarShip.SDK.SDKLoginType.DeviceCode;
        }
    }


    public void OPPOLoginCallback(string resultMsg)
    {
        // "login_success" starts the token and ssoid request. "login_fail" is only logged and does
        // not call the fail delegate, and any other text is ignored.
        if (resultMsg.Equals("login_success"))
        {
            GameDebug.Log("===SpecialWarShips_SDK OPPOCallback login_success===");
            OPPO_GetTokenSsoid();
        }
        else if (resultMsg.Equals("login_fail"))
        {
            GameDebug.Log("===SpecialWarShips_SDK OPPOCallback login_fail====");
        }
    }

    public void OPPO_GetTokenSsoid()
    {
        BattleWarShip.SDK.SDKManager.OPPO_GetTokenSsoid();
    }

    public void OPPO_GetTokenSsoidResult(string info)
    {
        GameDebug.Log("===SpecialWarShips_SDK OPPO_GetTokenSsoidResult info :" + info);

        // Needs exactly two non-empty parts, and the second part goes first to the success
        // delegate. For example, "t|s" calls onOPPOSuccessEvent("s", "t"), which LoginOPPPOSuccess
        // takes as ssoid "s" and token "t". Anything else reaches the fail delegate with the raw
        // text appended.
        string[] infos = info.Split('|');
        if (infos.Length == 2 && !string.IsNullOrEmpty(infos[0]) && !string.IsNullOrEmpty(infos[1]))
        {
            if (onOPPOSuccessEvent != null)
            {
                onOPPOSuccessEvent(infos[1], infos[0]);
            }
        }
        else
        {
            if (onOPPOFailEvent != null)
            {
                onOPPOFailEvent("get token ssoid error :" + info);
            }
        }
    }
#endregion

    void OnGUI()
    {
    }
}
