/*
 * Generic title-and-content dialog that reports which button was pressed: OK, Cancel and Close
 * each run the stored callback with their Result and then close the window, even when no callback
 * was given.
 */
using UnityEngine;
using System;

public class PowerAreaHeroMsgUI : ComponentBase
{
    public enum Result
    {
        OK = 0,
        Cancel = 1,
        Close = 2,
    }
    public UILabel LabTitle;
    public UILabel LabContent;
    Action<Result> _callbackRes;

    public void InitItemBuyMoreUI(string title, string content, Action<Result> callback)
    {
        LabTitle.text = title;
        LabContent.text = content;
        _callbackRes = callback;

    }
    public void InitItemBuyMoreUI(int title, int content, Action<Result> callback)
    {
        // Resolves both text ids through ExlDataMgr.GetText, then fills the labels like the string
        // overload.
        InitItemBuyMoreUI(ExlDataMgr.GetText(title), ExlDataMgr.GetText(content), callback);
    }


    public void OnClickOk()
    {
        ExecuteCallback(Result.OK);
    }

    public void OnClickCancel()
    {
        ExecuteCallback(Result.Cancel);
    }

    public void OnClickClose()
    {
        ExecuteCallback(Result.Close);
    }

    void ExecuteCallback(Result type)
    {
        if (_callbackRes != null)
        {
            _callbackRes(type);
        }
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
