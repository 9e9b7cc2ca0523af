/*
 * Shows the gift countdown while the manager's value is positive and hides its GameObject
 * otherwise. Awake makes the manager request the gift and subscribes to Game's refresh event.
 * OnEnable and each refresh copy the manager's countdown into a local value. Update counts that
 * local value down with real time, and the object hides itself when it reaches zero.
 */
using UnityEngine;

public class TwentyFourHourRewardUI : MonoBehaviour {

    public GameObject ParentRewardGob;
    public UILabel LabelTime;
    private float Countdown;

    private void Awake()
    {
        Game.TwentyFourHourRewardMgr.InitTwentyFourHourRewardMgr();
        Singleton<Game>.Instance.RefreshTwentyFourEve += InitTwentyFourHourRewardUI;
    }

    private void OnDestroy()
    {
        Singleton<Game>.Instance.RefreshTwentyFourEve -= InitTwentyFourHourRewardUI;
    }

    private void OnEnable()
    {
        InitTwentyFourHourRewardUI();
    }
	
	// Update is called once per frame
	void Update () {
        if (Countdown > 0)
        {
            LabelTime.text = DateTimeExtend.ToSmartTimeFormatString((int)Countdown);
            // Counts down only the local copy; the next refresh or OnEnable resets it from the
            // manager.
            Countdown -= RealTime.deltaTime;
        }
        else
        {
            // Deactivating the object stops Update, but the refresh event stays subscribed until
            // OnDestroy, so a later refresh can show the object again.
            this.gameObject.SetActive(false);
        }
	}

    private void InitTwentyFourHourRewardUI()
    {
        Countdown = Game.TwentyFourHourRewardMgr.GetCountDown();

        if (Countdown > 0)
        {
            if (!this.gameObject.activeSelf)
                this.gameObject.SetActive(true);         
        }
        else
        {
            if (this.gameObject.activeSelf)
                this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the pay popup with the manager's reward text, and returns quietly if the manager or
    /// the window is missing.
    /// </summary>
    public void ClickTweetyFourGift()
    {
        if (Game.TwentyFourHourRewardMgr == null)
            return;
        var com = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayPopupPayUI", 0);
        if (null == com)
            return;
        Pay_ToPopup ppt = (Pay_ToPopup)com;
        ppt.InitItemDetail(Game.TwentyFourHourRewardMgr.RewardsItems(), 2001069, 2001039, 2000976);
    }

}
