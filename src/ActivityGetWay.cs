using UnityEngine;

/// <summary>
/// The "how to get points" window of an activity: the text of the activity's Event row, or the
/// point ways of the strongest legion activity.
/// </summary>
public class ActivityGetWay : ComponentBase
{
	public UILabel DesLabel;

	public ExlRow EventLine;
	public int ActivityId;
	public int GrowUpEventId;

	public void InitActivityGetWay(string des, ExlRow eventLine)
	{
		EventLine = eventLine;
		if (DesLabel != null)
		{
			DesLabel.text = des;
		}
	}

	public void InitStrongestLegionReward(int activityId, int growUpEventId)
	{
		ActivityId = activityId;
		GrowUpEventId = growUpEventId;
	}
}
