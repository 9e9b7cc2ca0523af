/*
 * Links a slider and a label to a KeyBordNumberHelper that keeps a chosen count between 1 and
 * maxCount. Moving the slider calls OnValueChange, which turns its position into a count; the step
 * buttons move the slider, so their changes come back through that same callback.
 */
using UnityEngine;
using System;

public class AirAddAndSubSlider : MonoBehaviour {

    public UISlider SliderNumber;
    public UILabel LabNumber;

    KeyBordNumberHelper _helper = new KeyBordNumberHelper();
    public KeyBordNumberHelper Helper { get { return _helper; } }
    /// <summary>
    /// 按照指定参数初始化
    /// </summary>
    /// <param name="defNum">默认份数</param>
    /// <param name="maxCount">最大份数</param>
    public void Initial(int defNum, int maxCount, Action<int> eventRefresh)
    {
        _helper.Initial(defNum, eventRefresh, 1, maxCount);
    }

    #region 监听
    public void OnValueChange()
    {
        // With NumMax 20 and a slider value of 0.33, 0.33 × 20 = 6.6 rounds to 7.
        int iNum = Mathf.RoundToInt(SliderNumber.value * _helper.NumMax);
        _helper.ChangeNumber(iNum);
    }


    #endregion


    /// <summary>
    /// 刷新滑块的进度(注意,此方法将会触发滑块值变化的回调)
    /// </summary>
    public void RefreshSlider(int number)
    {
        // For example, 10 of a maximum of 20 gives 0.5.
        float fv = number * 1f / _helper.NumMax;
        SliderNumber.value = fv;
    }
    public void AdditionNum()
    {
        // From 1, adding 4 lands on 5, so repeated presses go 1, 5, 10, 15.
        if (_helper.NumCurrent == 1)
        {
            RefreshSlider(_helper.NumCurrent + 4);
        }
        else
        {
            RefreshSlider(_helper.NumCurrent + 5);
        }
    }
    public void Subtraction()
    {
        RefreshSlider(_helper.NumCurrent - 5);
    }
}
