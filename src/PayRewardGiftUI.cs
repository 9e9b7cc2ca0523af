/*
 * Shows the gift entry and its countdown while the gift is valid, and drives the manager's clock:
 * about once a second Update passes it the elapsed milliseconds, then refreshes visibility and the
 * label. A running TwentyFourHourRewardMgr countdown hides the entry whatever the gift state is.
 */
using net_pb;
using UnityEngine;

public class PayRewardGiftUI : MonoBehaviour
{
    public GameObject ParentRewardGob;
    public UILabel LabelTime;
    private PayRewardGiftMgr _DataMgr;
    private long _BeginTime;

    void OnEnable()
    {
        _BeginTime = Game.GetLocaleUTCTimeMilliseconds();
        if (null == Game.PayRewardGiftManager)
        {
            Singleton<Game>.Instance._PayRewardGiftMgr = new PayRewardGiftMgr();
        }
        SetValid();
        SetLabelTime();
    }

    void Update()
    {
        // The full elapsed time is passed on, 1,016 ms after a slow frame for example, so the
        // manager's clock keeps the extra 16 ms.
        long delte = Game.GetLocaleUTCTimeMilliseconds() - _BeginTime;
        if (delte < 1000)
        {
            return;
        }
        _BeginTime = Game.GetLocaleUTCTimeMilliseconds();
        if (null != Game.PayRewardGiftManager)
        {
            Game.PayRewardGiftManager.Update(delte);
        }
        if (!SetValid()) return;
        SetLabelTime();
    }

    public void SetLabelTime()
    {
        if (LabelTime != null && Game.PayRewardGiftManager != null)
        {
            // LastTime is in milliseconds and dividing by 1000 truncates, so 59,999 shows as 59
            // seconds.
            LabelTime.text = ((int)(Game.PayRewardGiftManager.LastTime / 1000)).ToSmartTimeFormatString();
        }
    }

    public void OnClickOpenDetailReward()
    {
        if(null == Game.PayRewardGiftManager || string.IsNullOrEmpty(Game.PayRewardGiftManager.RewardsItems())) return;

		ComponentBase ui = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayPopupPayUI",0);
        if (null == ui) return;

        Pay_ToPopup cui = (Pay_ToPopup)ui;
        // The popup gets the reward string and three text ids.
        cui.InitItemDetail(Game.PayRewardGiftManager.RewardsItems(), 2000982, 2000975, 2000976);
    }

    private bool SetValid()
    {
        if (null != Game.TwentyFourHourRewardMgr  && Game.TwentyFourHourRewardMgr.GetCountDown() > 0f)
        {
            if (null != ParentRewardGob)
            {
                ParentRewardGob.SetActive(false);
            }
            return false;
        }
        if (Game.PayRewardGiftManager != null && Game.PayRewardGiftManager.IsValid())
        {
            if (null != ParentRewardGob)
            {
                ParentRewardGob.SetActive(true);
            }
            return true;
        }
        if (null != ParentRewardGob)
        {
            ParentRewardGob.SetActive(false);
        }
        return false;
    }
}
