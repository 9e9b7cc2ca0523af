using System.Collections.Generic;

/// <summary>
/// The activity list window (Prefabs/Activity/ActivityNewUI): the rows of the Event table, in
/// table order.
/// </summary>
public class ActivityNewUI : ComponentBase
{
	public List<ExlRow> Events = new List<ExlRow>();

	public void InitEvent()
	{
		Events.Clear();
		ExlData data = ExlDataMgr.Event;
		for (int i = 0; i < data.GetRowCount(); i++)
		{
			ExlRow row = data.GetRowByIndex(i);
			if (row != null)
			{
				Events.Add(row);
			}
		}
	}
}
