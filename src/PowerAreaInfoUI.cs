/*
 * Fills a help window's title and five description labels with one of two text sets, chosen by the
 * PVE flag, then re-lays out the table; CloseWindows closes it.
 */
using UnityEngine;

public class PowerAreaInfoUI : ComponentBase 
{
    public UILabel Title;
    public UILabel Dec1;
    public UILabel Dec2;
    public UILabel Dec3;
    public UILabel Dec4;
    public UILabel Dec5;
    public UITable table;

	public void InitPowerAreaInfoUI(bool isPVE = false)
    {
        if (isPVE)
        {
            Title.text = ExlDataMgr.GetText(2002069);
            Dec1.text = ExlDataMgr.GetText(2002082);
            Dec2.text = ExlDataMgr.GetText(2002083);
            Dec3.text = ExlDataMgr.GetText(2002084);
            Dec4.text = ExlDataMgr.GetText(2002085);
            Dec5.text = ExlDataMgr.GetText(2002086);
        }
        else
        {
            Title.text = ExlDataMgr.GetText(1064);
            Dec1.text = ExlDataMgr.GetText(2000528);
            Dec2.text = ExlDataMgr.GetText(2000529);
            Dec3.text = ExlDataMgr.GetText(2000530);
            Dec4.text = ExlDataMgr.GetText(2000531);
            Dec5.text = ExlDataMgr.GetText(2001131);
        }
        // Runs after the text changes so that row sizes match the new content.
        table.Reposition();
    }

    public void CloseWindows()
    {
        WorldUIMain.Instance.CloseWindowsBase();
    }
}
