/*
 * Lists confirmed league members in a recycled NGUI wrap content. Initial stores the caller's list
 * and redraws: a null or empty list hides the wrap content; otherwise the helper is created once,
 * all pooled children are switched on, the scroll is reset, and UpdateItem fills each visible row
 * from the list by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 联赛成员界面
/// </summary>
public class LeagueMembersUI : ComponentBase
{
    /// <summary>
    /// 联赛成员
    /// </summary>
    public UIWrapContent WrapContent;

    private UIWrapContentHelper _wrapHelper;
    private List<BattleConfirmMember> _listDatas;

    /// <summary>
    /// 界面初始化
    /// </summary>
    /// <param name="list">内容</param>
    public void Initial(List<BattleConfirmMember> list)
    {
        // The list is kept by reference, so the caller's later changes appear in rows rendered
        // afterwards.
        _listDatas = list;
        RefreshContent();
    }
    /// <summary>
    /// 刷新数据
    /// </summary>
    private void RefreshContent()
    {
        if (_listDatas == null || _listDatas.Count == 0)
        {
            WrapContent.gameObject.SetActive(false);
            return;
        }
        WrapContent.gameObject.SetActive(true);

        if (_wrapHelper == null)
        {
            // Created only on the first non-empty refresh, so an empty first list never builds the
            // helper.
            _wrapHelper = UIWrapContentHelper.Create(WrapContent);
            _wrapHelper.OnRenderEvent += UpdateItem;
        }

        for (int i = 0; i < WrapContent.transform.childCount; i++)
        {
            WrapContent.transform.GetChild(i).gameObject.SetActive(true);
        }
        _wrapHelper.ResetScroll();
        _wrapHelper.Refresh(_listDatas.Count, -1f, 1, false, false);
    }

    /// <summary>
    /// 点击关闭
    /// </summary>
    public void OnClickClose()
    {
        // Passes null rather than this panel to CloseWindowsBase.
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    private void UpdateItem(GameObject obj, int realIndex)
    {
        // The absolute index is checked against the list, and rows past its end keep their
        // previous content.
        int _selectIndex = Mathf.Abs(realIndex);
        if (_selectIndex < _listDatas.Count)
        {
            LeagueMembersItem info = obj.GetComponent<LeagueMembersItem>();
            BattleConfirmMember item = _listDatas[_selectIndex];
            info.SetContent(item);
        }
    }
}
