using UnityEngine;
using net_pb;

/// <summary>
/// The title bar of a building's screen: the building's name and level from the Building table,
/// or a plain title. It stands where a CommonUITitleSmall is looked for too.
/// </summary>
public class CommonUITitle : CommonUITitleSmall
{
	public UILabel LevelLab;

	public S2CBuildingInfo BuildingInfo;

	/// <summary>The screen's content that the bar hides while the building details show.</summary>
	public GameObject ContentObj;

	public int SelectIndex = -1;

	public bool ShowUpgrade;

	/// <summary>
	/// title null: the building's name is the title.
	/// </summary>
	public void Init(S2CBuildingInfo info, string title = null, GameObject contentObj = null, int selectIndex = -1, bool showUpgrade = false)
	{
		BuildingInfo = info;
		ContentObj = contentObj;
		SelectIndex = selectIndex;
		ShowUpgrade = showUpgrade;
		if (title == null && info != null)
		{
			title = ExlDataMgr.GetTranslation(ExlDataMgr.Building.GetField(info.type, ExlField_Building.BuildingName).ToString(), new string[0]);
		}
		if (TitleLab != null)
		{
			TitleLab.text = title;
		}
		if (LevelLab != null && info != null)
		{
			LevelLab.text = info.level.ToString();
		}
	}

	/// <summary>
	/// Names the close button after the screen it closes, so a guide step can point at it.
	/// </summary>
	public void RenameCloseBtn()
	{
		if (CloseBtn != null && transform.parent != null)
		{
			CloseBtn.name = "CloseBtn_" + transform.parent.name;
		}
	}
}
