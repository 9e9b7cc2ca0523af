/// <summary>
/// 航母购买所需的一种道具：图标和“拥有/需要”数量
/// </summary>
public class CvComItem : NeedItemUI
{
	public int NeedItemNum;

	public void InitItem(int itemId)
	{
		ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
		gameObject.SetActive(row != null);
		if (row != null)
		{
			InitItemInfo(row, NeedItemNum);
		}
	}
}
