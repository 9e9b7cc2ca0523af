/*
 * Shows a section title and description; the latest instance is kept in Instance, and destroying
 * it reports Section_Open to the guide manager.
 */
using UnityEngine;

public class SectionTipBox : MonoBehaviour
{
	public UILabel ActivityDesc;

	public UILabel Title;

	public static SectionTipBox Instance;

	private void Awake()
	{
		Instance = this;
	}

	private void OnDestroy()
	{
		Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.Section_Open, 0);
	}

	public void InitSectionTip(string str, string des)
	{
		ActivityDesc.text = des;
		Title.text = str;
	}
}
