// Stands in for the AppsFlyer analytics plug-in and the game's event wrapper around it
// (AppsFlyerTrackerCallbacks). Analytics is a remote service and is not rebuilt: each event is
// accepted and logged.
public class AppsFlyerTrackerCallbacks
{
    public static readonly AppsFlyerTrackerCallbacks Instance = new AppsFlyerTrackerCallbacks();

    /// <summary>
    /// Every event ends here as one log line through PluginLog, in the form "name values". Nothing
    /// is sent to the AppsFlyer service, which the real plug-in reports its events to.
    /// </summary>
    private static void Event(string name, string values)
    {
        PluginLog.Call("AppsFlyer", name + " " + values);
    }

    public void Init(string imei, string androidId) { Event("Init", imei + " " + androidId); }

    public void SetUserCompleteRegistration(string provider) { Event("CompleteRegistration", provider); }

    public void SetUserLogin() { Event("Login", string.Empty); }

    public void SetOpenedFromPushNotification() { Event("OpenedFromPushNotification", string.Empty); }

    public void SetRoleLevel2(int level) { Event("RoleLevel2", level.ToString()); }

    public void SetRoleLevel6(int level) { Event("RoleLevel6", level.ToString()); }

    public void SetRoleLevel8(int level) { Event("RoleLevel8", level.ToString()); }

    public void SetRoleLevel10(int level) { Event("RoleLevel10", level.ToString()); }

    public void SetRoleLevel11(int level) { Event("RoleLevel11", level.ToString()); }

    public void SetRoleLevel12(int level) { Event("RoleLevel12", level.ToString()); }

    public void Purchase(long userId, string productId, double revenue, string contentType, string currency, int quantity, string orderId)
    {
        Event("Purchase", userId + " " + productId + " " + revenue + " " + currency + " " + contentType + " x" + quantity + " " + orderId);
    }

    public void SetBuyPay(string productId, string contentType, string price) { Event("BuyPay", productId + " " + contentType + " " + price); }

    public void SetBuyPayReward(string productId, string contentType, string price) { Event("BuyPayReward", productId + " " + contentType + " " + price); }

    public void SetBuyPlanePayReward(string productId, string contentType, string price) { Event("BuyPlanePayReward", productId + " " + contentType + " " + price); }

    public void SetBuyPay099(string productId, string contentType, string price) { Event("BuyPay099", productId + " " + contentType + " " + price); }

    public void SetBuyPay599(string productId, string contentType, string price) { Event("BuyPay599", productId + " " + contentType + " " + price); }

    public void SetBuyPay999(string productId, string contentType, string price) { Event("BuyPay999", productId + " " + contentType + " " + price); }

    public void SetTutorialCompletion(int tutorialId) { Event("TutorialCompletion", tutorialId.ToString()); }

    public void SetRewardAchieved(int questId) { Event("RewardAchieved", questId.ToString()); }

    public void SetPlaneUP(int planeId) { Event("PlaneUP", planeId.ToString()); }

    public void SetPlaneObtain(int planeId) { Event("PlaneObtain", planeId.ToString()); }

    public void SetBuildingLevelUpgraded(int id, int level) { Event("BuildingLevelUpgraded", id + " " + level); }

    public void SetBuyItemToCart(string itemId, string num, string cost) { Event("BuyItemToCart", itemId + " " + num + " " + cost); }

    public void SetBuyItemToWishList(string itemId, string num, string cost) { Event("BuyItemToWishList", itemId + " " + num + " " + cost); }
}
