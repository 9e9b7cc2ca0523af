// Stands in for the local push notification plug-in (LocalPushManager: reminders the phone's
// notification centre shows while the game is closed). A desktop player has no notification
// centre: reminders are accepted and logged. It still keeps the account creation time that the
// enter-game reply hands it, which the pay code reads.
public class LocalPushManager
{
    // keys of the reminders; the login reward days 2 to 7 take slots 0 to 5 (LoginRewardBtn), the
    // cross-server war reminder is added under 52 (CrossServerMgr)
    public enum PushMsgKey
    {
        LoginReward2, LoginReward3, LoginReward4, LoginReward5, LoginReward6, LoginReward7,
        BuildingFinish1, BuildingFinish2, WorldBossBeFall,
        CrossWorldServer = 52,
    }

    public enum PushMsgId
    {
        Ntf_WorldBossBeFallLocalNotification,
    }

    public static LocalPushManager instance = new LocalPushManager();

    public int accountCreateTime;

    public void AddPushMsg(int key, long time, bool repeatable)
    {
        PluginLog.Call("LocalPush", "AddPushMsg " + key + " at " + time);
    }

    public void AddPushMsg(int key, int messageId, long time, bool repeatable, string arg)
    {
        PluginLog.Call("LocalPush", "AddPushMsg " + key + " message " + messageId + " at " + time + " " + arg);
    }

    public void RemovePushMsg(PushMsgKey key)
    {
        PluginLog.Call("LocalPush", "RemovePushMsg " + key);
    }

    public void SetAccountNameAndServiceName(string accountName, string serviceName)
    {
        PluginLog.Call("LocalPush", "SetAccountNameAndServiceName " + accountName + " " + serviceName);
    }

    public void SetOfflineTips()
    {
        PluginLog.Call("LocalPush", "SetOfflineTips");
    }

    public void SetOfflineTipsByRegistrationTime()
    {
        PluginLog.Call("LocalPush", "SetOfflineTipsByRegistrationTime " + accountCreateTime);
    }

    public void SetHospitalExpire(int expireTime)
    {
        PluginLog.Call("LocalPush", "SetHospitalExpire " + expireTime);
    }
}
