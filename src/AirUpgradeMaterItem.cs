/// <summary>
/// 飞机制造所需的一种材料：图标和“拥有/需要”数量
/// </summary>
public class AirUpgradeMaterItem : NeedItemUI
{
	public void InitAirUpgradeMaterItem(int itemId, int needCount)
	{
		ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
		// An id with no Item row hides the slot; otherwise the inherited InitItemInfo shows the
		// item with its required count.
		gameObject.SetActive(row != null);
		if (row != null)
		{
			InitItemInfo(row, needCount);
		}
	}
}
