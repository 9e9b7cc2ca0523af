/*
 * Shows an explanation panel whose title and tip texts are chosen by a type code, with a default
 * pair for unknown codes. The callback given to Refresh runs when the panel object is destroyed,
 * and CloseUIWindow destroys it at once.
 */
using UnityEngine;
using System;

public class WorldFirstExplainPanel : ComponentBase {

    public UILabel titleLabel;
    public UILabel tipsLabel;

    private Action action;

    /// <summary>
    /// Runs on any destruction of the panel, not only through CloseUIWindow.
    /// </summary>
    void OnDestroy()
    {
        if (action != null)
        {
            action();
        }
    }

    public void Refresh(int type,Action action)
    {
        // Only the first callback is kept; later Refresh calls change only the texts.
        if (this.action == null)
        {
            this.action = action;
        }
        if (type == 4)
        {
            titleLabel.text = ExlDataMgr.GetText(179);
            tipsLabel.text = ExlDataMgr.GetText(2002029);
        }
        else if(type == 101)
        {
            titleLabel.text = ExlDataMgr.GetText(2000187);
            tipsLabel.text = ExlDataMgr.GetText(2002028);
        }
        else if (type == 102)
        {
            titleLabel.text = ExlDataMgr.GetText(2000361);
            tipsLabel.text = ExlDataMgr.GetText(2002091);
        }
        else if (type == 11)
        {
            titleLabel.text = ExlDataMgr.GetText(2002096);
            tipsLabel.text = ExlDataMgr.GetText(2002092);
        } 
        else
        {
            titleLabel.text = ExlDataMgr.GetText(2001223);
            tipsLabel.text = ExlDataMgr.GetText(2002090);
        }
    }

    public void CloseUIWindow()
    {
        DestroyImmediate(gameObject);
    }
}
