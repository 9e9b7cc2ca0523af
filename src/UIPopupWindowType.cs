/// <summary>
/// Kinds of pop-up that PopupControlMgr queues.
/// </summary>
public enum UIPopupWindowType
{
	Payment_Item = 1,
	CommanderLuxuryLiBao,
}
