/*
 * Fills a tip window's title and body, either from text ids or from ready-made strings, then
 * resets the scroll view so new text starts at the top. The list overloads switch the body to left
 * alignment and put each entry on its own line. Closing restores automatic alignment before asking
 * the window manager to close this window.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CityDefenceTipPanel : ComponentBase
{

    public UILabel TipLabel;
    int tipId;
    public UILabel TitleLabel;
    public UIScrollView scrollView;
    public override void InitUI(params object[] paramsList)
    {
        base.InitUI(paramsList);
    }

    public void UpdateWonderContent(int tipId)
    {
        this.TipLabel.text = ExlDataMgr.GetText(tipId);
        Reposition();
    }

    public void UpdateTipLabel(int titleId, int tipId)
    {
        this.TitleLabel.text = ExlDataMgr.GetText(titleId);
        this.TipLabel.text = ExlDataMgr.GetText(tipId);
        Reposition();
    }
    public void CloseBtnClick()
    {
        this.TipLabel.alignment = NGUIText.Alignment.Automatic;
        WorldUIMain.Instance.CloseWindowsBase(this);
    }

    public void UpdateTipLabel(int titleId, int[] tipsId)
    {
        this.TitleLabel.text = ExlDataMgr.GetText(titleId);

        // With a null array the title is updated, but the body keeps its previous text and scroll
        // position.
        if (tipsId == null)
        {
            return;
        }
        TipLabel.alignment = NGUIText.Alignment.Left;
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < tipsId.Length; i++)
        {
            builder.Append((ExlDataMgr.GetText(tipsId[i])));
            // Every entry, including the last, ends with a newline.
            builder.Append("\n");
        }
        this.TipLabel.text = builder.ToString();
        Reposition();
    }

    public void UpdateTipLabel(int titleId, List<string> tipsId)
    {
        this.TitleLabel.text = ExlDataMgr.GetText(titleId);

        // As with the array overload, a null list changes only the title.
        if (tipsId == null) return;
        TipLabel.alignment = NGUIText.Alignment.Left;
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < tipsId.Count; i++)
        {
            builder.Append(tipsId[i]);
            builder.Append("\n");
        }
        this.TipLabel.text = builder.ToString();
        Reposition();
    }

    /// <summary>
    /// Does nothing when no scroll view is assigned.
    /// </summary>
    void Reposition()
    {
        if (scrollView != null)
        {
            scrollView.ResetPosition();
        }
    }
}
