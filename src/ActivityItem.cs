using UnityEngine;

/// <summary>
/// An activity's block in the activity list (beside WorldBossItem): the Event row it shows, whether
/// it has started, and whether it can be clicked yet.
/// </summary>
public class ActivityItem : MonoBehaviour
{
	public UILabel ActivityType;
	public UIButton Btn;

	public ExlRow Line;
	public int Type;
	public bool Started;
	public int EndTime;
	public int EventType;
	public bool CanClick = true;

	public void InitActivityItem(ExlRow line, int type, bool started, int endtime, int eventType)
	{
		Line = line;
		Type = type;
		Started = started;
		EndTime = endtime;
		EventType = eventType;
		if (line != null && ActivityType != null)
		{
			ActivityType.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Event._text).ToString());
		}
	}

	public void InitRankActivity(bool canClick)
	{
		CanClick = canClick;
		if (Btn != null)
		{
			Btn.isEnabled = canClick;
		}
	}
}
