/*
 * A quantity picker window holding a count between 1 and 100 tied to a slider, showing that count
 * and its total cost. InitItemBuyMoreUI clamps the requested count, sets the slider, reads the
 * unit cost for the item id in obj and refreshes the labels. Submit hands the count and the
 * caller's object to the callback before closing, and the +/- buttons move the slider one step
 * within the range.
 */
using UnityEngine;

/// <summary>
/// 道具购买界面
/// </summary>
public class ItemBuyMoreUI : ComponentBase
{
    public UISlider ScrollBar;
    public UILabel LabelCount;
    public UILabel CostGold;
    public delegate void OnSubmit(object obj1,object obj2);

    private OnSubmit _OnSubmit;


    private const int _MinCount = 1;
    private int _MaxCount = 100;

    private int _CurrCount;


    private object _Obj;
    private int OneCost;

    /// <summary>
    /// 打开界面函数
    /// </summary>
    /// <param name="needcount">需要的数量</param>
    /// <param name="obj"></param>
    /// <param name="submit"></param>
    public void InitItemBuyMoreUI(int needcount, object obj,OnSubmit submit)
    {
        if (needcount < _MinCount)
        {
            needcount = _MinCount;
        }
        if (needcount > _MaxCount)
        {
            needcount = _MaxCount;
        }
        _CurrCount = needcount ;
        _Obj = obj;

        // Maps count 1..100 onto slider 0..1, e.g. count 100 gives 1.
        ScrollBar.value = (_CurrCount - 1) / ((float)(_MaxCount - 1));

        // _Obj must hold a boxed int item id, and OneCost must be set before OnChangeBar computes
        // the total.
        OneCost = ExlField_Item.GetItemCost((int)_Obj);
        OnChangeBar();
        _OnSubmit = submit;
    }



    /// <summary>
    /// Only the count and slider change here; the labels are refreshed by OnChangeBar.
    /// </summary>
    public void OnClickAdd()
    {
        _CurrCount = _CurrCount + 1;
        if (_CurrCount > _MaxCount)
        {
            _CurrCount = _MaxCount;
        }
        ScrollBar.value = (_CurrCount - 1) / ((float)(_MaxCount - 1));
    }

    public void OnClickReduce()
    {
        _CurrCount = _CurrCount - 1;
        if (_CurrCount < _MinCount)
        {
            _CurrCount = _MinCount;
        }
        ScrollBar.value = (_CurrCount - 1) / ((float)(_MaxCount - 1));
    }

    public void OnClickSubmit()
    {
        if (_OnSubmit != null)
        {
            // Count and object are passed boxed; ItemBuyMoreCommonItem.BuyItemOK unboxes them in
            // this order.
            _OnSubmit(_CurrCount, _Obj);
        }
        OnClickClose();
    }

    public void OnClickClose()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    private void SetLabelCount(string text)
    {
        LabelCount.text = text;
    }

    private void SetGoldLebel(string text)
    {
        CostGold.text = text;
    }


    public void OnChangeBar()
    {
        if (ScrollBar == null)
        {
            return;
        }
        var rawCount = ScrollBar.value * (_MaxCount - 1);
        // Values within float tolerance of a whole number round to it, others round up, then 1 is
        // added. E.g. slider 0.5 gives 49.5, up to 50, count 51; slider 49/99 gives about 49.0,
        // kept at 49, count 50.
        _CurrCount = (Mathf.Approximately(rawCount, Mathf.Round(rawCount)) ? Mathf.RoundToInt(rawCount) : Mathf.CeilToInt(rawCount)) + 1;
        SetLabelCount(_CurrCount.ToString());

        SetGoldLebel((_CurrCount * OneCost).ToString());
    }

    public void CloseWindows()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
