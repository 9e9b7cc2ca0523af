/*
 * A quantity picker window for buying an item, with a slider, +/- buttons, a count label, a total
 * cost label and an icon cell for the item. The count stays between 1 and 100 and maps linearly to
 * the slider, and OnChangeBar turns the slider back into the count and total. Submit passes the
 * count, the item id object and the total to the caller's callback, then closes the window.
 */
using UnityEngine;

public class ItemBuyMoreIconUI : ComponentBase
{
    public UISlider ScrollBar;
    public UILabel LabelCount;
    public UILabel CostGold;
    public ItemBuyMoreIconItem ItemInfo;
    public delegate void OnSubmit(object obj1,object obj2,int money);

    private OnSubmit _OnSubmit;

    private const int _MinCount = 1;
    private int _MaxCount = 100;

    private int _CurrCount;


    private int _sumMoney;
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
        // obj must be a boxed int item id; any other type makes this cast throw.
        int itemid = (int)obj;

        ItemInfo.InitItemList(itemid, 0, 1);

        // Maps count 1..100 onto slider 0..1: count 1 gives 0, 100 gives 1, 50 gives 49/99 ≈
        // 0.495.
        ScrollBar.value = (_CurrCount - 1) / ((float)(_MaxCount - 1));

        OneCost = ExlField_Item.GetItemCost(itemid);
        // OnChangeBar derives count and total from the slider just set, so OneCost must be
        // assigned before it.
        OnChangeBar();
        _OnSubmit = submit;
    }



    /// <summary>
    /// Steps the count within 1..100 and moves the slider to match; the labels and total are
    /// refreshed only by OnChangeBar.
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
            // _sumMoney is the total from the last OnChangeBar call.
            _OnSubmit(_CurrCount, _Obj, _sumMoney);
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
        // Rounds to nearest, then adds 1: slider 0 gives 1, 1 gives 100, and 0.5 gives round(49.5)+1 = 51.
        _CurrCount = Mathf.RoundToInt(rawCount) + 1;
        _sumMoney = _CurrCount * OneCost;
        SetLabelCount(_CurrCount.ToString());

        SetGoldLebel(_sumMoney.ToString());
    }

    public void CloseWindows()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
