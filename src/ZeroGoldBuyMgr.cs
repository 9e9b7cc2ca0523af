/*
 * Tracks the display countdown of the zero gold offer from server info and opens its window.
 * InitZeroGoldBuyMgr sets CountDown to the seconds until showEndTime, or to -1, and notifies Game.
 * Before the player has entered the game it queues a popup; afterwards it opens the window
 * directly. Update lowers the countdown by the elapsed time passed in.
 */
using net_pb;
using UnityEngine;

public class ZeroGoldBuyMgr
{
    private float CountDown;//倒计时

    public float GetCountDown()
    {
        return CountDown;
    }

    public void Update(float times)
    {
        if (CountDown > 0)
        {
            CountDown -= times;
        }
    }

    /// <summary>
    /// Closes the loading indicator first, so it is hidden even when the module is closed and the
    /// method returns early.
    /// </summary>
    public void InitZeroGoldBuyMgr(S2CZeroBuyInfo info)
    {
        LittleLoading.Close();
        if (!Game.FunctionMgr.IsOpenModule(FunctionSwitchType.ZeroGoldGift))
        {
            CountDown = -1;
            return;
        }

        int buyState = info.buyState;
        if (buyState == 1)
        {
            CountDown = info.showEndTime - (int)(Game.GetServerTimeMilliseconds() / 1000.0);
        }
        else
        {
            CountDown = -1;
        }

        Game.S2CZeroGoldInfo();
        // CountDown is a whole number of seconds here, so this passes when showEndTime is now or
        // later.
        if (buyState == 1 && CountDown > -1)
        {
            if (!Singleton<Game>.Instance.EnterGameState)
            {
                Game.PopupControlMgr.SetPopInfo(new object[] { 13 });
                Game.PopupControlMgr.ZeroBuyInfo = info;
            }
            else
            {

                if (UIGuideMgr.Instance != null && !UIGuideMgr.gettype())
                {
                    ComponentBase ComBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/ZeroGoldBuy/ZeroGoldBuyUI", 0);
                    ZeroGoldBuyUI ZeroUI = (ZeroGoldBuyUI)ComBase;
                    ZeroUI.InitZeroGoldBuyUI();
                }

            }
        }
    }

    public void OpenZeroGoldBuyUI()
    {
        // Opens the window only while the countdown is positive and WorldUIMain exists.
        if (CountDown > 0)
        {
            if (WorldUIMain.Instance != null)
            {
                ComponentBase ComBase = WorldUIMain.Instance.OpenWindowsBase("Prefabs/ZeroGoldBuy/ZeroGoldBuyUI", 0);
                ZeroGoldBuyUI ZeroUI = (ZeroGoldBuyUI)ComBase;
                ZeroUI.InitZeroGoldBuyUI();
            }
        }
    }
}
