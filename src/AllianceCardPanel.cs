using UnityEngine;

/// <summary>
/// The alliance card pay pop-up (Prefabs/Alliance/AllianceCardPanel): a pay pop-up whose gift
/// list (MoreGiftInfo) can show more of a gift's rewards or fold them again.
/// </summary>
public class AllianceCardPanel : Pay_ToPopup
{
	private static AllianceCardPanel _instance;
	public static AllianceCardPanel Instance { get { return _instance; } }

	// the gift whose rewards are unfolded, 0 when none
	public int MoreGift;
	public string MoreReward;

	void Awake()
	{
		_instance = this;
	}

	public void MoreBtnClick(int getGift, string reward)
	{
		MoreGift = getGift;
		MoreReward = reward;
	}

	public void CancelBtnClick(int getGift, string reward)
	{
		if (MoreGift == getGift)
		{
			MoreGift = 0;
			MoreReward = null;
		}
	}
}
