/*
 * Represents one queue button: it shows a count label, a click highlight, finish-state sprites and
 * a progress slider. `SetTime` starts a per-frame countdown from a queue entry's end time, while
 * `SetTimeMarch` makes `Update` read progress from a march record. `CityTimeBt` toggles the
 * highlight through `SetClick`.
 */
using UnityEngine;
using net_pb;

public class CityTimeBtn : MonoBehaviour
{
    public UILabel _Text;
    public UISlider _LineSpr;
    public UISprite FinishBgSp;
    public UISprite NormIcon;
    public UISprite _UpPic;
    public float UptimeBegin;
    public float UpdateEndTime;
    /// <summary>
    /// Seconds left on the current queue entry; `Update` decrements it every frame.
    /// </summary>
    float d_delta;
    public UISprite ClickBtBg;
    public UILabel FinshLa;
    PBMarchInfo _timeInfo;
    public bool IsShow = false;
    //行军流水条
    public bool IsMarchShow = false;
    /// <summary>
    /// Total duration, used as the slider denominator; `SetTimeMarch` overwrites it with the march
    /// `targetTime`.
    /// </summary>
    float AllTime = 0;

    public void SetClick(bool setBool = false)
    {
        ClickBtBg.gameObject.SetActive(setBool);
    }

    public void SetTextNum(int numf, int numm)
    {
        //UI_Label 显示数字设置
        _Text.text = numf + "/" + numm;
    }

    /// <summary>
    /// 行军数量显示
    /// </summary>
    public void SetTextMarchNum(int num = 0)
    {
        _Text.text = string.Empty + num;
    }

    /// <summary>
    /// 时间设置
    /// </summary>
    /// <param name="timeInfo"></param>
    public void SetTime(PBQueueTimeInfo timeInfo)
    {
        // A null entry stops the countdown and empties the slider.
        if (timeInfo == null)
        {
            IsShow = false;
            _LineSpr.value = 0;
            return;
        }
            
        IsShow = true;
        d_delta = timeInfo.endTime - Game.GetServerTimeMilliseconds() / 1000;
        AllTime = timeInfo.finalTime - timeInfo.beginTime;

        // An entry that has already ended restarts from its full duration, so the bar shows 0
        // instead of a value past the end.
        if (d_delta <= 0)
        {
            d_delta = AllTime;
        }
    }

    //特殊标志队列（稀有建筑等）
    public void SetFinishBt(int type)
    {
        this.FinshLa.gameObject.SetActive(true);
        this.NormIcon.gameObject.SetActive(false);
        // Types 1 and 9 pick their own background and bar sprites; any other type only swaps the
        // icon for the finish label.
        if (type == 1)
        {
            this.FinishBgSp.spriteName = "ZJM_anniu_youce2";
            this._UpPic.spriteName = "ZJM_jindutiao2";
        }

        if (type == 9)
        {
            this.FinishBgSp.spriteName = "ZJM_anniu_youce1";
            this._UpPic.spriteName = "ZJM_jindutiao1";
        }
    }

    public void SetCanleFinishBt()
    {
        this.NormIcon.gameObject.SetActive(true);
        this.FinshLa.gameObject.SetActive(false);
        this.FinishBgSp.spriteName = "ZJM_anniu_youce";
        _UpPic.spriteName = "ZJM_jindutiao";
    }

    public void SetTimeMarch(PBMarchInfo timeInfo)
    {
        IsMarchShow = true;
        _timeInfo = timeInfo;
        // Enables march mode without clearing `IsShow`; if both modes are on, the march value is
        // assigned last each frame and wins.
        UptimeBegin = timeInfo.curTime;
        AllTime = timeInfo.targetTime;
    }

    void Update()
    {
        if (IsShow) {
            d_delta -= Time.deltaTime;
            double value = AllTime - d_delta;
            // Progress is elapsed time divided by the total: with `AllTime` 100 and 25 seconds
            // left, the slider shows 0.75.
            float tempValue = (float)(value / AllTime);
            _LineSpr.value = tempValue;
        }

        //行军锻炼流水显示
        if (IsMarchShow)
        {
            _LineSpr.value = _timeInfo.curTime / _timeInfo.targetTime;
        }
    }
}
