/*
 * Shows a store-transfer tip where only the Android button can appear, and only when the client
 * channel is 2. Both store buttons open the same app-detail page through the plugin manager.
 */
using UnityEngine;

public class AccounTransTips : ComponentBase
{
    public GameObject AndroidObj;
    public GameObject IosObj;

    public void CloseWindows()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
        // After the window closes, both buttons follow the same environment check, so they are
        // shown or hidden together.
        AndroidObj.SetActive(GamePlayerConfig.ClientEnvironment == 2);
        IosObj.SetActive(GamePlayerConfig.ClientEnvironment == 2);
    }

    public void GoToAndroidStore()
    {
        this.GotoStore();
    }

    public void GoToIOSStore()
    {
        this.GotoStore();
    }
    //跳转商店
    private void GotoStore()
    {
        string gameId = "YOUR_STORE_APP_ID";
        Singleton<PluginMgr>.Instance.OpenAppDetail(gameId);
    }

    private void Start()
    {
        this.InitAccounTransTips();
    }

    public void InitAccounTransTips()
    {
        this.AndroidObj.SetActive(false);
        this.IosObj.SetActive(false);
        // Both buttons are hidden first, and only the Android button can reappear; the iOS button
        // stays hidden whatever the channel.
        this.AndroidObj.SetActive(GamePlayerConfig.ClientChannel == 2);
        this.IosObj.SetActive(false);
    }
}
