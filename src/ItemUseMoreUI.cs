/*
 * Count picker: a slider and plus and minus buttons choose a count from 1 to a maximum. Submit
 * passes the count and a caller object to a callback, then closes the window.
 */
using UnityEngine;

public class ItemUseMoreUI : ComponentBase 
{
    //--------公共接口
    public delegate void OnSubmit(object obj1, object obj2);
	
		
	public UISlider ScrollBar;
	public UILabel LabelCount;
	
	private OnSubmit _OnSubmit;
	
	private int _MaxCount = 1;
	private const int _MinCount = 1;
	private int _CurrCount = 0;
	private object _Obj;

	public void Init(int defautCount, int maxCount, object obj, OnSubmit submit)
	{
		if (defautCount < _MinCount)
		{
			defautCount = _MinCount;
		}
        // A maximum below 1 returns before anything is stored, so the callback stays unset and
        // submit only closes.
        if (maxCount < _MinCount)
		{
			return;
		}
		_Obj = obj;
		_MaxCount = maxCount;
		_CurrCount = defautCount;
		// Maps a count to the slider as (count-1)/(max-1); with max 11, count 6 gives 0.5.
		ScrollBar.value = (_CurrCount - 1) / (float)(_MaxCount - 1);
		OnChangeBar();
		_OnSubmit = submit;
	}
	
	public void OnClickAdd()
	{
		// The buttons only move the slider; OnChangeBar recomputes the count from it.
		_CurrCount++;
		if (_CurrCount > _MaxCount)
		{
			_CurrCount = _MaxCount;
		}
		ScrollBar.value = (_CurrCount - 1) / (float)(_MaxCount - 1);
	}
	
	public void OnClickReduce()
	{
		_CurrCount--;
		if (_CurrCount < _MinCount)
		{
			_CurrCount = _MinCount;
		}
		ScrollBar.value = (_CurrCount - 1) / (float)(_MaxCount - 1);
	}
	
	public void OnClickSubmit()
	{
		if (_OnSubmit != null)
		{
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
	
	public void OnChangeBar()
	{
		if (ScrollBar == null)
		{
			return;
		}
		// Inverse of the mapping: value 0.5 with max 11 gives floor(5) + 1 = 6.
		_CurrCount = Mathf.FloorToInt(ScrollBar.value * (_MaxCount - 1)) + 1;
		SetLabelCount(_CurrCount.ToString());
	}
}
