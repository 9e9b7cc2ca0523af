/// <summary>
/// Pop-ups that PopupControlMgr.OverCallNext closes before the next one shows.
/// </summary>
public enum PopupEnum
{
	popupCollectCV = 1,
}
