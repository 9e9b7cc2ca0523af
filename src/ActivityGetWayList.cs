using UnityEngine;

/// <summary>
/// One way of getting activity points in a "how to get" list: a title and its text.
/// </summary>
public class ActivityGetWayList : MonoBehaviour
{
	public UILabel Title;
	public UILabel Text;

	public void Init(string title, string text)
	{
		if (Title != null)
		{
			Title.text = title;
		}
		if (Text != null)
		{
			Text.text = text;
		}
	}
}
