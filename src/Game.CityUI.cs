/// <summary>
/// Game's enums that the city and common screens name: the sound switch as PlayerPrefs keeps it
/// ("MusicSound": 0 off, 1 on) and the pop-up types of PopupControlMgr.SetPopInfo.
/// </summary>
public partial class Game
{
	public enum State
	{
		off = 0,
		on = 1,
	}

	public enum ePOPUPTYPE
	{
		fullScreenReward = 4,
	}
}
