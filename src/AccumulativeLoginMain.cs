/*
 * Drives the entry button for the accumulated login feature. It subscribes to the game's two
 * reward events and hides itself when there is no data or every reward is claimed. It shows a red
 * point when a daily or stage reward can be claimed, and schedules a refresh request for the
 * moment the next reward unlocks. Clicking it opens the full panel window and calls Initial on it.
 */
using UnityEngine;
using net_pb;

public class AccumulativeLoginMain : MonoBehaviour
{
    public UILabel LabTime;
    public UISprite SprRedPoint;
    public GameObject EffectObj;

    private int _tempTime = -10;
    /// <summary>
    /// Set once the button has been shown; after that it stays visible even when all rewards become
    /// claimed during this object's lifetime.
    /// </summary>
    private bool _tempShow;
    private UIGrid grid;

    private void Awake()
    {
        // The handlers are attached in Awake and removed in OnDestroy, so they keep firing while
        // the button is inactive, which lets an event make it visible again.
        Singleton<Game>.Instance.ThirtyDayReward += EventThirtyDayReward;
        Singleton<Game>.Instance.ThirtyDayRewardInto += EventThirtyDayRewardInto;
        // Applies the current manager state right away instead of waiting for the first event.
        EventThirtyDayRewardInto();
        AllianceBossHelper.SetActiveObject(LabTime, false); //倒记时标签默认关闭
        var parent = this.gameObject.transform.parent;
        // The grid is null when the parent has no UIGrid, and Reposition checks for that.
        grid = parent.gameObject.GetComponent<UIGrid>();
    }

    public void OnClickThis()
    {
        // The cast assumes the opened window's component is an AccumulativeLoginUI.
        ComponentBase ui = WorldUIMain.Instance.OpenWindowsBase("Prefabs/AccumulativeLogin/AccumulativeLoginUI");
        ((AccumulativeLoginUI)ui).Initial();
    }

    void OnEnable()
    {
        Invoke("Reposition", 0.2f); //容易出现刷新到了 但没重新摆 所以盘子没摆正
    }

    private void EventThirtyDayReward(S2CThirtyDayReward data)
    {
        EventThirtyDayRewardInto();
    }

    private void EventThirtyDayRewardInto()
    {
        if (Game.AccumulativeLoginMgr.ListDatas.Count == 0 || Game.AccumulativeLoginMgr.IsGetAllReward())
        {
            if (!_tempShow)
            {
                AllianceBossHelper.SetActiveObject(this.gameObject, false);
            }
        }
        else
        {
            AllianceBossHelper.SetActiveObject(this.gameObject, true);
            _tempShow = true;
        }

        AllianceBossHelper.SetActiveObject(SprRedPoint, Game.AccumulativeLoginMgr.CanGetReward || Game.AccumulativeLoginMgr.CanGetRewardStage);
        // The effect is shown at full scale when the red point is visible, and shrunk to 0.75
        // otherwise.
        if (SprRedPoint.gameObject.activeSelf)
        {
            EffectObj.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            EffectObj.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
        }

        // Any pending request is cancelled before rescheduling, so only one countdown is pending;
        // for example, if GetNextRewardTime returns 3600, the request fires 3600 seconds later.
        CancelInvoke("SendMsgCountDown");
        if (Game.AccumulativeLoginMgr.HasNextReward())
        {
            int timeSub = Game.AccumulativeLoginMgr.GetNextRewardTime();
            Invoke("SendMsgCountDown", timeSub);
        }
    }

    private void SendMsgCountDown()
    {
        AccumulativeLoginMgr.SendMsgC2SThirtyDayRewardInto();
    }

    private void OnDestroy()
    {
        Singleton<Game>.Instance.ThirtyDayReward -= EventThirtyDayReward;
        Singleton<Game>.Instance.ThirtyDayRewardInto -= EventThirtyDayRewardInto;
        // Stops a pending countdown from firing on a destroyed object.
        CancelInvoke("SendMsgCountDown");
    }

    private void Reposition()
    {
        if (grid != null)
        {
            grid.Reposition();
            grid.repositionNow = true;
        }
    }
}
