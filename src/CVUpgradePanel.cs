using net_pb;

/// <summary>
/// 航母升级窗口：用经验道具（ItemBox种类）给航母加经验
/// </summary>
public class CVUpgradePanel : ComponentBase
{
	public UILabel LevelLabel;
	public UILabel ExpLabel;
	public S2CAirCraftCarrier CVInfo { get; private set; }
	public int ItemKind { get; private set; }

	public void Init(S2CAirCraftCarrier cv, int itemKind)
	{
		CVInfo = cv;
		ItemKind = itemKind;
		if (cv == null)
		{
			return;
		}
		if (LevelLabel != null)
		{
			LevelLabel.text = cv.level.ToString();
		}
		if (ExpLabel != null)
		{
			ExpLabel.text = cv.exp + "/" + ExlField_CVLevel.GetMaxExpByLv(ExlField_CVData.GetQuality(cv.infoId), cv.level);
		}
	}
}
