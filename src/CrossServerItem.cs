/*
 * Drives the cross-server entry row: a title, an event name, and a time label that shows the
 * activity state followed by a countdown. InitCountDown copies the manager's remaining time on
 * each enable and each activity update event. Update then counts that time down every frame until
 * it reaches zero. InitCrossServerItem picks the state text, and it colours the time label green
 * while the state is Start and red otherwise.
 */
using UnityEngine;
using net_pb;

/// <summary>
///  跨服战入口
/// </summary>
public class CrossServerItem : MonoBehaviour
{
    public UILabel title;
    public UILabel EventTime;
    public UILabel EventName;

    /// <summary>
    /// Set only by InitCrossServerItem. Until that runs, Update puts an empty prefix before the
    /// countdown.
    /// </summary>
    string ActivityState = string.Empty;

    Color Green = new Color(155.0f / 255.0f, 1, 124.0f / 255.0f, 1);
    Color red = new Color(1, 83.0f / 255.0f, 83.0f / 255.0f, 1);

    void OnEnable()
    {
        title.text = ExlDataMgr.GetText(2703);
        EventName.text = ExlDataMgr.GetText(2000421);
        Game.Instance.OnS2CCrossWorldActivityUpdateEve += InitCountDown;//监听倒计时时间变化

        InitCountDown();//重复进入一次界面 避免错过活动通知
    }

    void OnDisable()
    {
        Game.Instance.OnS2CCrossWorldActivityUpdateEve -= InitCountDown;
    }

    public void InitCrossServerItem()
    {
        if (Game.CrossServerMgr.CrossState == MeleeActivityEnum.Unshow)
        {
            ActivityState = ExlDataMgr.GetText(2000423);
            // In Unshow the label shows only the state text, as Update does not write the
            // countdown then.
            EventTime.text = ActivityState;
        }

        if (Game.CrossServerMgr.CrossState == MeleeActivityEnum.show)
        {
            ActivityState = ExlDataMgr.GetText(2698);
        }

        if (Game.CrossServerMgr.CrossState == MeleeActivityEnum.Start)
        {
            ActivityState = ExlDataMgr.GetText(2699);
        }

        if (Game.CrossServerMgr.CrossState == MeleeActivityEnum.End)
        {
            ActivityState = ExlDataMgr.GetText(2000422);
        }

        if (Game.CrossServerMgr.CrossState == MeleeActivityEnum.Start)
        {
            EventTime.color = Green;
        }
        else
        {
            EventTime.color = red;
        }
    }

    public void OnClick()
    {
        Game.CrossServerMgr.OpenCrossServerUI();
    }

    bool StartCountDown = false;
    float CountDown = 0;

    void InitCountDown()
    {
        StartCountDown = true;
        // Restarting replaces any countdown already running with the manager's current value.
        CountDown = Game.CrossServerMgr.CountDowm;
    }

    void Update()
    {
        if (StartCountDown)
        {
            // The label is rewritten every frame while counting, except in the Unshow state.
            CountDown -= RealTime.deltaTime;

            if (Game.CrossServerMgr != null)
            {
                if (Game.CrossServerMgr.CrossState != MeleeActivityEnum.Unshow)
                {
                    // The cast drops the fraction, so 12.7 seconds left is formatted as 12.
                    EventTime.text = ActivityState + " " + DateTimeExtend.ToSmartTimeFormatString((int)CountDown);
                }
            }

            // Counting stops on the first frame the time reaches zero or below, so the label keeps
            // its last written value.
            if (CountDown <= 0)
            {
                StartCountDown = false;
            }
        }
    }
}
