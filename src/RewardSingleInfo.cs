/*
 * Shows the first-prize preview for one library. SetLibraryBean picks which of three
 * NewEggFirstPrizeInfo views is visible by the prize's item type and initialises it. Update polls
 * the library's show state once per second of real time to switch between the enter, not-open and
 * stopped buttons. OnEnterClick sends work to Game.BoxGaChaMgr or Game.ResupplyMgr by IsBoxGaCha,
 * sends the got-eggs request and opens the matching second panel.
 */
using UnityEngine;
using net_pb;

/// <summary>
/// 道具奖励的上方展示区域
/// </summary>
public class RewardSingleInfo : MonoBehaviour
{
    public NewEggFirstPrizeInfo CVInfo;
    public NewEggFirstPrizeInfo AirInfo;
    public NewEggFirstPrizeInfo ItemInfo;

    public GameObject EnterBtn;
    public GameObject NotOpenBtn;
    public GameObject StopBtn;

    /// <summary>
    /// Server time in milliseconds, read again at each poll in Update.
    /// </summary>
    private long serverTime;
    /// <summary>
    /// Starts at 0, so the first Update after SetLibraryBean polls at once.
    /// </summary>
    private float nextTime;
    private NewEggLibraryBean libBean;

    public void SetLibraryBean(NewEggLibraryBean libBean)
    {
        // Without a library or a first prize, the whole preview is hidden.
        if (libBean == null || libBean.GetFirstPrizeBean()==null)
        {
            gameObject.SetActive(false);
            return;
        }

        this.libBean = libBean;
        NewEggBean newEggBean = libBean.GetFirstPrizeBean();
        // Exactly one view is active. Any type other than CV or AIR shows ItemInfo.
        CVInfo.gameObject.SetActive(newEggBean.GetItemType() == NewEggItemType.CV);
        AirInfo.gameObject.SetActive(newEggBean.GetItemType() == NewEggItemType.AIR);
        ItemInfo.gameObject.SetActive( newEggBean.GetItemType() != NewEggItemType.CV && newEggBean.GetItemType()!= NewEggItemType.AIR);
        switch (newEggBean.GetItemType())
        {
            case NewEggItemType.CV://战车; 
                CVInfo.InitNewEgg(newEggBean, libBean);
                break;
            case NewEggItemType.AIR://飞机；
                AirInfo.InitNewEgg(newEggBean, libBean);
                break;
            // Only these three types initialise ItemInfo, and any other type shows ItemInfo
            // without calling InitNewEgg.
            case NewEggItemType.HERODEBRIS:
            case NewEggItemType.ITEM:
            case NewEggItemType.SOLIDER:
                ItemInfo.InitNewEgg(newEggBean, libBean);
                break;
            default:

                break;

        }

    }

    void Update()
    {
        // Nothing is polled until SetLibraryBean has stored a library.
        if (libBean == null)
            return;

        // realtimeSinceStartup is not scaled by Time.timeScale, so polling stays once per real
        // second.
        if (Time.realtimeSinceStartup > nextTime)
        {
            nextTime = Time.realtimeSinceStartup + 1f;

            serverTime = Game.GetServerTimeMilliseconds();
            // For example, 1 shows EnterBtn, -1 shows NotOpenBtn and -2 shows StopBtn, and any
            // other value hides all three.
            int showState = libBean.IsShow(serverTime);
            // Each button is toggled only when its state differs, which avoids calling SetActive
            // every second.
            if (EnterBtn.activeSelf != (showState == 1))
                EnterBtn.SetActive(showState == 1);

            if (NotOpenBtn.activeSelf != (showState == -1))
                NotOpenBtn.SetActive(showState == -1);

            if (StopBtn.activeSelf != (showState == -2))
                StopBtn.SetActive(showState == -2);
        }
    }

    /// <summary>
    /// 点击进入奖励界面按钮
    /// </summary>
    public void OnEnterClick()
    {
        if (libBean == null)
            return;

        if(libBean.IsBoxGaCha())
        {
            // The library is made current in the manager before the activity id is read from it.
            Game.BoxGaChaMgr.ChangeOpenLibrary(libBean);
            int tempActivityId = Game.BoxGaChaMgr.GetCurrentActivityId();
            if (tempActivityId != -1 && libBean != null)
            {
                // The loading mark opens before the request, and the panel is opened without
                // waiting for the answer.
                LittleLoading.Open(10);
                GameSendMsg.C2SLookHasGotEgg(tempActivityId, libBean.GetContentId());
                ComponentBase secondPanel = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/ResupplyBoxGaCha/BoxGaChaSecondPanel", 0);
                BoxGaChaSecondPanel boxGaChaSecondUI = (BoxGaChaSecondPanel)secondPanel;
                boxGaChaSecondUI.InitData();
            }
        }
        else
        {
            Game.ResupplyMgr.ChangeOpenLibrary(libBean);
            int tempActivityId = Game.ResupplyMgr.GetCurrentActivityId();
            if (tempActivityId != -1 && libBean != null)
            {
                LittleLoading.Open(10);
                GameSendMsg.C2SLookHasGotEgg(tempActivityId, libBean.GetContentId());

                ComponentBase secondPanel = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Resupply/ResupplySecondPanel", 0);
                ResupplySecondUI resupplySecondUI = (ResupplySecondUI)secondPanel;
                // InitData runs at once with current manager data. The got-eggs answer later calls
                // InitData again through the panel's LookHasGotEgg handler.
                resupplySecondUI.InitData();
            }
        }
    }


}
