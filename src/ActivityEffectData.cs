/// <summary>
/// One activity entry: display name, countdown seconds, text id and event type.
/// </summary>
public class ActivityEffectData {

	public string activityname;
	public double time=0;
	public int textID = 0;
	public int eventType =0;
}
