/*
 * Fills a notice window's title, description and three edition labels with texts from ExlDataMgr,
 * and closes the window through WorldUIMain.
 */
using UnityEngine;
using net_pb;

public class HealthAnnounceUI : ComponentBase
{
    public UILabel Title;
    public UILabel HealthAnnounceDec;
    public UILabel EditionLabel1;
    public UILabel EditionLabel2;
    public UILabel EditionLabel3;

    public HealthAnnounceUI()
    {

    }

    /// <summary>
    /// Each label is checked on its own, so a prefab that lacks some labels still shows the rest.
    /// </summary>
    public  void InitHealthAnnounceUI()
    {
        if (Title != null)
        {
            Title.text = ExlDataMgr.GetText(2000688);
        }
        if (HealthAnnounceDec != null)
        {
            HealthAnnounceDec.text = ExlDataMgr.GetText(2000689);
        }
        if (EditionLabel1 != null)
        {
            EditionLabel1.text = ExlDataMgr.GetText(2000690);
        }
        if (EditionLabel2 != null)
        {
            EditionLabel2.text = ExlDataMgr.GetText(2000691);
        }
        if (EditionLabel3 != null)
        {
            EditionLabel3.text = ExlDataMgr.GetText(2000692);
        }
    }

    public void CloseWindows()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

}
