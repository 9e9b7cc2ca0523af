/*
 * Shows one attribute's description and value. When the row is clicked, it passes the attribute's
 * profile id to the callback given to Init.
 */
using UnityEngine;

/// <summary>
/// 航母说明里的一条属性：名字和数值，点击时回报属性id
/// </summary>
public class CVDesProfileList : MonoBehaviour
{
	public UILabel NameLabel;
	public UILabel ValueLabel;
	private WarProfileInfo _Info;
	private ClickMyAllValue _OnClick;

	public void Init(WarProfileInfo info, ClickMyAllValue onClick)
	{
		_Info = info;
		_OnClick = onClick;
		if (NameLabel != null)
		{
			NameLabel.text = info.Describe;
		}
		if (ValueLabel != null)
		{
			ValueLabel.text = info.MyValue.ToString();
		}
	}

	public void OnClick()
	{
		// A click before Init does nothing, because both fields are still null.
		if (_OnClick != null && _Info != null)
		{
			_OnClick(_Info.ProfildId);
		}
	}
}
