/*
 * Small title-and-text popup: OpenCommonMoreInfoUI opens its prefab through WorldUIMain, returns
 * if nothing opened, then fills both labels; CloseUIWindow closes it.
 */
using UnityEngine;

public class AllianceTowerTips : ComponentBase
{

    public UILabel TitleLab;
    public UILabel ContentLab;

    public void InitCommonMoreInfoUI(string title, string desc)
    {
        TitleLab.text = title;
        ContentLab.text = desc;
    }

    public static void OpenCommonMoreInfoUI(string title, string desc)
    {
        ComponentBase ui = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Alliance/AllianceTowerTips", 0);
        if (ui == null)
        {
            return;
        }
        AllianceTowerTips uiWindow = (AllianceTowerTips)ui;
        uiWindow.InitCommonMoreInfoUI(title, desc);
    }

    public void CloseUIWindow()
    {
        WorldUIMain.Instance.CloseUIWindow();
    }
}
