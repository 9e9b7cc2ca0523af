/*
 * A text popup. The static opener loads the window and fills its content label, and CloseUIWindow
 * closes it.
 */
using UnityEngine;

public class CommonMoreInfoUI : ComponentBase
{
	[SerializeField]
	public UILabel ContentLab;

	public void InitCommonMoreInfoUI(string desc, string title = "")
	{
		// Only desc is displayed. The title parameter is not used here.
		this.ContentLab.text = desc;
	}

	public static void OpenCommonMoreInfoUI(string desc, string title = "Information")
	{
		ComponentBase componentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/CommonPrefab/CommonMoreInfoUI", 0, 0);
		if (componentBase == null)
		{
			return;
		}
		((CommonMoreInfoUI)((object)componentBase)).InitCommonMoreInfoUI(desc, string.Empty);
	}

	public void CloseUIWindow()
	{
		WorldUIMain.Instance.CloseUIWindow(0);
	}
}
