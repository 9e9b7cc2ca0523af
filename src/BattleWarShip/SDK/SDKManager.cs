/*
 * Bridges the game to native store, camera, payment and login code. Android calls go through the
 * current Unity activity by Java method name, and iOS calls go through functions linked into the
 * player. Product queries take two steps: a request method stores a static callback, and a
 * separate return method, given the reply string, parses it with SDKProducts and hands the list to
 * that callback. Post sends a form to the charge URL that InitChargeEnvironment picks for the
 * client environment, then passes the response text to its own stored callback. Each callback slot
 * holds one delegate, so a newer request replaces the callback of an older one.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using System.Runtime.InteropServices;
using UnityEngine;


namespace BattleWarShip.SDK
{
	public class SDKManager{
		//档次标识字段
		private const string chargeType="googleCharge";

		//在前面单机的时候，这个字段初始为FALSE，
		public static bool IsInitFBActivatedAppEvent=false;
		//游戏进入主城的时候push到fb游戏被激活事件
		public static bool IsEnteredGameCity=false;

		public delegate void OnGoolgleCheckProductsSuccess(List<SDKProducts> products);

		/// <summary>
		/// Single slot for the Google product-list callback. GoogleCheckProducts writes it and
		/// GoolgPayProductListReturn reads it. It is never cleared, so one registration serves
		/// every later reply.
		/// </summary>
		private static OnGoolgleCheckProductsSuccess onCheckProductsSuccess;

		public delegate void OnverifyCheckSuccess(string result);

		/// <summary>
		/// Each Post call writes this before it yields, and it is read when that request ends.
		/// Overlapping requests therefore all report to the callback of the latest call.
		/// </summary>
		private static OnverifyCheckSuccess verifyCheckSuccess;

		/// <summary>
		/// Both start with the same value, and InitChargeEnvironment always assigns them together.
		/// Only URL is read here, by Post.
		/// </summary>
		public static string InitURL="http://203.0.113.18:8888/Billing/googleCharge";
		public static string URL  = "http://203.0.113.18:8888/Billing/googleCharge";

		private static bool IAPAvailabel;

		public delegate void OnIOSCheckProductsSuccess(List<SDKProducts> products);

		/// <summary>
		/// Set by GetProductList and invoked by IOSReturnProductList.
		/// </summary>
		private static OnIOSCheckProductsSuccess onIOSCheckProductsSuccess;

		//IOS
	    [DllImport ("__Internal")]
		private static extern void InitIAPManager();
        //检查是否开启
		[DllImport ("__Internal")]
		private static extern bool CheckProductAvailable();
        //请求订阅列表
		[DllImport ("__Internal")]
		private static extern void RequestProductInfos(string productList);
        //购买
		[DllImport ("__Internal")]
		private static extern void BuyProduct(string productId);
		//IOS拍照
		[DllImport ("__Internal")]
		private static extern void IOSOpenCamera();
		//IOS 照片选择
		[DllImport ("__Internal")]
		private static extern void IOSOpenImagePick();

		/// <summary>
		/// The "__Internal" imports bind to functions linked into the iOS player itself, so the
		/// wrappers that call them resolve only in an iOS build.
		/// </summary>
		[DllImport ("__Internal")]
		private static extern void initIOSSearchAds ();


		//初始化充值环境
		public static  void InitChargeEnvironment(){
			// ClientEnvironment is an int cast to the enum, and a value outside the three cases
			// leaves both URLs as they were. For example, ETest sets both to ChargeUrlTest
			// followed by chargeType.
			switch ((GamePlayerConfig.EClientEnvironment)GamePlayerConfig.ClientEnvironment) {
			case GamePlayerConfig.EClientEnvironment.EDevelop:
				URL=InitURL=GameHttpUrlConfig.ChargeUrlDevelop+chargeType;
				break;
			case GamePlayerConfig.EClientEnvironment.ETest:
				URL=InitURL=GameHttpUrlConfig.ChargeUrlTest+chargeType;
				break;
			case GamePlayerConfig.EClientEnvironment.EProduction:
				URL=InitURL=GameHttpUrlConfig.ChargeUrl+chargeType;
				break;
			}
		}		

		public static void Purchase(long userId, string productId, double cash, string contentType, string currency, string orderId) {
			
		}

		public static void PushEnterGameCityFB () {
			GameDebug.Log("BattleWarships============EnterGameCity  游戏进入主城push到fb游戏被激活事件");
		}

		/// <summary>
		/// 玩家达到设置的等信，就可以调用这个方式
		/// </summary>
		/// <param name="level">Level.</param>
		public static void PushLevelsAchievedFB(int level) {

		}

		/// <summary>
		/// 新手引导完成事件，调用这个方法
		/// </summary>
		/// <param name="guideDetailId">Guide detail identifier.</param>
		/// <param name="desc">Desc.</param>
		public static void PushCompletedTutorialFB(int guideDetailId,string desc) {
		}
			
		/// <summary>
		/// 内部音响渠道_googleplay/万普
		/// </summary>
		/// <param name="msgObj">Message object.</param>
		/// <param name="msgFunc">Message func.</param>
		public static void InitGooglePay(string msgObj,string msgFunc,string enableDebug,string debugTag){
			// Every Android bridge below uses this pattern. UnityPlayer.currentActivity yields the
			// running activity, and Call invokes a Java method on it by name, so that method must
			// exist with matching parameter types or the call fails at run time. The using blocks
			// release both Java references.
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					// All four strings pass through unchanged, in this order.
					jo.Call("InitGooglePay",msgObj,msgFunc,enableDebug, debugTag);
				}
			}
		}

		/// <summary>
		/// buyType defaults to "1" when the caller omits it. The product id and payload go to the
		/// Java GooglePay method as given.
		/// </summary>
		public static void GooglePay(string produceId,string payLoad,string buyType="1"){
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					// Off Android there is no activity: the store never opens, so nothing is bought.
					if (jo == null) return;
					jo.Call("GooglePay",produceId,payLoad,buyType);
				}
			}
		}

		/// <summary>
		/// 本地交易前验证
		/// </summary>
		/// <param name="skusJson">Skus json.</param>
		public static void GoogleCheckProducts(string skusJson,string ownList,OnGoolgleCheckProductsSuccess checkProductsSuccess=null)
		{
			// The callback is stored before the Java call, so it is in place when the reply
			// reaches GoolgPayProductListReturn. Passing null clears any earlier callback.
			onCheckProductsSuccess = checkProductsSuccess;
			using (AndroidJavaClass jc= new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo= jc.GetStatic<AndroidJavaObject>("currentActivity")) {
					// The Java method is CheckInventory, not the C# name.
					jo.Call("CheckInventory",skusJson,ownList);
				}
			}
			
		}
		
		/// <summary>
		/// 消耗所有未消耗的googlePlay商城的商品
		/// </summary>
		/// <param name="goodsId">Goods identifier.</param>
		public static void ConsumeGoogleGoods(string goodsId)
		{
			
			using (AndroidJavaClass jc= new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo= jc.GetStatic<AndroidJavaObject>("currentActivity")) {
					// The id goes as given to the Java ConsumeGoogleGoods method.
					jo.Call("ConsumeGoogleGoods",goodsId);
				}
			}
			
		}
		
		
		
		/// <summary>
		/// Logs the reply and parses it with FromGoogleIabMessage, which returns an empty list
		/// rather than null on unparsable JSON. It then passes the list to the stored callback, if
		/// one is set.
		/// </summary>
		public static void GoolgPayProductListReturn(string purchaseInfo)
		{	
			List<SDKProducts> products=null;
			GameDebug.Log("----GooglePayCallBack--- , purchaseInfo=="+purchaseInfo);

			// Reading ClientRoleInfo.role_id here assumes the game singleton and its role info
			// exist whenever the SDK instance does.
			if(SpecialWarShips_SDK.Instance!=null)
				SpecialWarShips_SDK.Instance.logPayState(Singleton<Game>.Instance.ClientRoleInfo.role_id+string.Empty,"999","SkusDetail",string.Empty,purchaseInfo);

			products=SDKProducts.FromGoogleIabMessage(purchaseInfo);
			if(onCheckProductsSuccess!=null)
				onCheckProductsSuccess(products);
		}
		
		/// <summary>
		/// A coroutine: nothing in it runs until it is started with StartCoroutine, and it yields
		/// once while the request is in flight.
		/// </summary>
		public static IEnumerator Post(Dictionary<string ,string> postData, OnverifyCheckSuccess successCallBack)
		{
			verifyCheckSuccess = successCallBack;
			WWWForm form = new WWWForm();
			foreach (KeyValuePair<string,string> post_arg in postData)
			{
				// Pairs with a null key or value are skipped instead of being added to the form.
				if (post_arg.Value != null && post_arg.Key != null)
					form.AddField(post_arg.Key,post_arg.Value);
			}
			
			// The request goes to URL after GetTransUrl rewrites it, so InitChargeEnvironment must
			// run first for the environment's URL to be used.
			WWW www = new WWW(Singleton<Game>.Instance.GetTransUrl(URL), form);
			
			// wait until the download is done
			yield return www;
			
			
			// On failure the callback is never called. The error is logged with state "3", then
			// ProcessHttpdnsChargeNext and RemoveCurrentIp run, each only if its singleton exists.
			if (www.error != null) 
			{
				GameDebug.Log("www error is :" + www.error);
				if(SpecialWarShips_SDK.Instance!=null)
				{
					SpecialWarShips_SDK.Instance.logPayState(form.ToString(),"3",string.Empty,string.Empty,www.error);
				}
				if(Singleton<Game>.Instance != null)
					Singleton<Game>.Instance.ProcessHttpdnsChargeNext();
				if(Global.Instance!=null)
					Global.Instance.RemoveCurrentIp();

			} 
			else 
			{
				GameDebug.Log("www request result :" + www.text);
				
				// The callback gets the raw response body, and parsing it is up to the caller.
				if(verifyCheckSuccess != null)
					verifyCheckSuccess(www.text);
					
				www.Dispose();
			}
			
			www = null;
		}
		
		/// <summary>
		/// 安卓拍照
		/// </summary>
		public static void AndoirdOpenCamera(){


			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
					// Calls the Java TakePhotoChoose method with no arguments.
					jo.Call("TakePhotoChoose");
				}
			}

		}
		
		/// <summary>
		/// 调用安卓选择图片
		/// </summary>
		public static void AndoirdOpenPick(){
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					// Calls the Java TakePickChoose method with no arguments.
					jo.Call("TakePickChoose");
				}
			}
        }
		
		/// <summary>
		/// Inits the IO SIA.
		/// </summary>
		public static void InitIOSIAP(){
		}
		
		/// <summary>
		/// Checks the IOSIAP available.
		/// </summary>
		/// <returns><c>true</c>, if IOSIAP available was checked, <c>false</c> otherwise.</returns>
		public static bool CheckIAPAvailable(){
			GameDebug.Log("----------IAPAvailabel = "+IAPAvailabel);
			return true;
		}
		
		
		/// <summary>
		/// aaa.拉去订阅那list
		/// </summary>
		/// <param name="products">Products.</param>
		public static void GetProductList(string products, OnIOSCheckProductsSuccess checkProductsSuccess=null) {
			onIOSCheckProductsSuccess = checkProductsSuccess;
		}
		
		public static void IOSReturnProductList(string productInfo)
		{
			List<SDKProducts> products = null;
			GameDebug.Log("--------IOSReturnProductListssss---------"+productInfo);
			
			if(SpecialWarShips_SDK.Instance!=null)
				SpecialWarShips_SDK.Instance.logPayState(Singleton<Game>.Instance.ClientRoleInfo.role_id+string.Empty,"ios_999","SkusDetail",string.Empty,productInfo);

			if (onIOSCheckProductsSuccess != null)
			{
				onIOSCheckProductsSuccess(products);
			}
			
		}
		
		/// <summary>
		/// ccc调用订阅
		/// </summary>
		/// <param name="productId">Product identifier.</param>
		public static void Buy(string productId)
		{
			bool checkAvailable= CheckIAPAvailable();
			GameDebug.Log("------- ios -Buy--------- checkAvailable : "+checkAvailable);

			if(SpecialWarShips_SDK.Instance!=null)
				SpecialWarShips_SDK.Instance.logPayState(Singleton<Game>.Instance.ClientRoleInfo.role_id+string.Empty,"1_0_ios",productId,"checkAvailable : "+checkAvailable,string.Empty);
		}
		
		
		/// <summary>
		/// IOS获取摄像头
		/// </summary>
		public static void IOS_OpenCamera(){
			// Direct call into the native camera function, with no checks of its own.
			IOSOpenCamera();
		}
		
		/// <summary>
		/// 打开IOS相册
		/// </summary>
		public static void IOS_OpenImagePick(){
			// Direct call into the native image-picker function.
			IOSOpenImagePick();
		}

		public static void InitIOSSearchAds () {
			// Forwards to the native initIOSSearchAds function.
			initIOSSearchAds ();
		}

		//-------------国内安卓--------------
		public delegate void OnChannelCheckProductsSuccess(List<SDKProducts> products);

		/// <summary>
		/// ChannelCheckProducts only stores this, and ChannelPayProductListReturn reads it. Like
		/// the other slots, it keeps one delegate at a time.
		/// </summary>
		private static OnChannelCheckProductsSuccess onChannelProductsSuccess;

		/// <summary>
		/// 国内安卓列表
		/// </summary>
		/// <param name="checkProductsSuccess">Check products success.</param>
		public static void ChannelCheckProducts(OnChannelCheckProductsSuccess checkProductsSuccess = null) {
			onChannelProductsSuccess = checkProductsSuccess;

		}
		
		/// <summary>
		/// Same flow as GoolgPayProductListReturn, but the reply is '|'-joined JSON parsed by
		/// FromChannelIabMessage. The log state is the client channel value followed by
		/// "Channel_999".
		/// </summary>
		public static void ChannelPayProductListReturn(string purchaseInfo)
		{	List<SDKProducts> products=null;
			GameDebug.Log("----ChannelPayProductListReturn--- , purchaseInfo=="+purchaseInfo);

			if(SpecialWarShips_SDK.Instance!=null)
				SpecialWarShips_SDK.Instance.logPayState(Singleton<Game>.Instance.ClientRoleInfo.role_id+string.Empty,GamePlayerConfig.ClientChannel+"Channel_999","ListReturn",string.Empty,purchaseInfo);

			products=SDKProducts.FromChannelIabMessage(purchaseInfo);
			if(onChannelProductsSuccess!=null)
				onChannelProductsSuccess(products);
		}
		

		/// <summary>
		/// 支付宝支付
		/// </summary>
		/// <param name="payInfo">Pay info.</param>
		public static void AlipayToPay(string payInfo){
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					// payInfo goes unchanged to the Java AlipayToPay method.
					jo.Call ("AlipayToPay", payInfo);
				}
			}
		}

		public static void SetSandbox ()
		{
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					// Always sends the fixed string "1" to the Java SetSandbox method.
					jo.Call ("SetSandbox", "1");
				}
			}
		}

		//------------------微信-------------------------
		/// <summary>
		/// 初始化微信
		/// </summary>
		/// <param name="appId">App identifier.</param>
		public static void InitWeChat(string appId){
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					// appId goes unchanged to the Java InitWeChat method.
					jo.Call ("InitWeChat", appId);
				}
			}
		}
		
		/// <summary>
		/// 微信支付
		/// </summary>
		/// <param name="payInfo">Pay info.</param>
		public static void WeChatToPay(string payInfo){
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					// payInfo goes unchanged to the Java WeChatToPay method.
					jo.Call ("WeChatToPay", payInfo);
				}
			}
		}

		//------------------OPPO-------------------------
		/// <summary>
		/// 初始化OPPO
		/// </summary>
		/// <param name="appSecret">App secret.</param>
		public static void InitOPPOSdk(string appSecret){
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					// appSecret goes unchanged to the Java InitOPPOSdk method.
					jo.Call ("InitOPPOSdk",appSecret);
				}
			}
		}
		/// <summary>
		/// 获取是否全面屏
		/// </summary>
		/// <returns></returns>
		public static bool GetIsBumpScreen()
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
					// Off Android there is no activity, and no notch to report.
					if (jo == null) return false;
					// The answer comes from the Java GetIsBumpScreen method, which must return a
					// boolean.
					bool isBumpScreen = jo.Call<bool>("GetIsBumpScreen");
					return isBumpScreen;
				}
			}
		}
		/// <summary>
		/// Login Bridge
		/// </summary>
		public static void OPPO_Login()
		{
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					// Calls the Java OPPO_Login method, and nothing is returned to the caller.
					jo.Call ("OPPO_Login");
				}
			}
		}



		/// <summary>
		/// LogOut Bridge
		/// </summary>
		public static void OPPO_LogOut()
		{

			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					// Calls the Java OPPO_LogOut method with no arguments.
					jo.Call ("OPPO_LogOut");
				}
			}
		}
		/// <summary>
		/// OPPO支付
		/// </summary>
		/// <param name="payInfo">Pay info.</param>
		public static void OPPO_Pay(string payInfo){
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					// The Java method is OPPOToPay, not the C# name, and payInfo passes unchanged.
					jo.Call ("OPPOToPay", payInfo);
				}
			}
		}
			/// <summary>
		/// Token and Ssoid Bridge
		/// </summary>
		public static void OPPO_GetTokenSsoid()
		{
			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
					// The Java method is GetTokenAndSsoid, and this wrapper itself returns
					// nothing.
					jo.Call ("GetTokenAndSsoid");
				}
			}
		}
	}
}
