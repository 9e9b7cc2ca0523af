/*
 * Fills a recycled scrolling list with rows from the CVData table. Awake wraps the parent's
 * UIWrapContent in a UIWrapContentHelper and subscribes UpdateItem to its render event.
 * InitCVResearch rebuilds and sorts thisCVRList, then resets and refreshes the helper. The helper
 * then calls UpdateItem for each rendered item, and InitCVResearch2 binds that item to the row at
 * its index. InitCVResearch depends on the helper that Awake creates, so it must run after Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CvGoldBuyPanel : ComponentBase
{
	public GameObject CVResearchListParent;
	private UIWrapContent wrapContent;
	private UIWrapContentHelper WrapContentHelper;

    private void Awake()
    {
        if (wrapContent == null)
        {
            wrapContent = CVResearchListParent.GetComponent<UIWrapContent>();
        }
        WrapContentHelper = UIWrapContentHelper.Create(wrapContent);
        WrapContentHelper.OnRenderEvent += this.UpdateItem;
    }

    private void UpdateItem(GameObject go, int realIndex)
    {
        // Wrapped indices can be negative. The absolute value is used, so -3 and 3 both show row
        // 3.
        int index = Mathf.Abs(realIndex);
        this.InitCVResearch2(go,index);
    }

    /// <summary>
    /// Rows currently shown. InitCVResearch fills the list and InitCVResearch2 reads it by index.
    /// </summary>
    List<ExlRow> thisCVRList = new List<ExlRow>();
	/// <summary>
    /// 标记列表初始化
    /// </summary>
	public void InitCVResearch()
	{
        if (thisCVRList != null && thisCVRList.Count > 0)
        {
            thisCVRList.Clear();
        }
        int rowCount = ExlDataMgr.CVData.GetRowCount();
        // Rows are gathered in reverse index order, but the Sort below sets the final order. Null
        // rows are skipped.
        for (int i = rowCount; i >= 0; --i)
        {
            ExlRow cvData = ExlDataMgr.CVData.GetRowByIndex(i);
            // A row is kept only if its IfShow field is 1 and its CVImageID is not 10010.
            if (cvData != null && (int)cvData.GetRowField(ExlField_CVData.CVImageID) != 10010 && (int)cvData.GetRowField(ExlField_CVData.IfShow) == 1)
            {
                thisCVRList.Add(cvData);
            }
        }
		// List.Sort is not stable, so rows with equal sort values can appear in either relative
		// order.
		thisCVRList.Sort(listSort);
        WrapContentHelper.ResetScroll();
        WrapContentHelper.Refresh(thisCVRList.Count, 1, 10, false, false);
    }

	/// <summary>
	/// 初始化
	/// </summary>
	/// <param name="go"></param>
	/// <param name="index"></param>
	void InitCVResearch2(GameObject go ,int index)
	{
        // An index at or past the list's end leaves the item untouched.
        if (this.thisCVRList.Count <= index)
        {
            return;
        }
        CVResearchList crl = go.GetComponent<CVResearchList>();
        crl.Init(this.thisCVRList[index], false);

		// The object is named after its two-digit sort value, so sort 5 gives "05".
		go.name = string.Format("{0:d2}", (int)thisCVRList[index].GetRowField(ExlField_CVData.sort));
		// 引导id传递
		crl.GuideTarget.name = "CVResearchList" + this.thisCVRList[index].GetRowField(ExlField_CVData.CVPieceID).ToString();
	}

	/// <summary>
	/// 排序
	/// </summary>
	/// <param name="a"></param>
	/// <param name="b"></param>
	/// <returns></returns>
	int listSort(ExlRow a, ExlRow b)
	{
		int sort_a = (int)a.GetRowField(ExlField_CVData.sort);
		int sort_b = (int)b.GetRowField(ExlField_CVData.sort);
		// Orders by ascending sort field, so a row with sort 2 goes before one with sort 7.
		if (sort_a < sort_b)
		{
			return -1;
		}
		else if (sort_a > sort_b)
		{
			return 1;
		}
		return 0;
	}

	public void OnClickCloseObj()
	{
		WorldUIMain.Instance.CloseWindowsBase(null);

    }
}
