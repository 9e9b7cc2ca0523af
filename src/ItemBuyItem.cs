/// <summary>
/// 进化所需道具的一行：道具、需要数量、单价和一次购买的数量
/// </summary>
public class ItemBuyItem : NeedItemUI
{
	public UILabel PriceLabel;
	public UILabel BuyNumLabel;
	public int ItemId { get; private set; }
	public int Price { get; private set; }
	public int Quality { get; private set; }
	public int BuyNum { get; private set; }

	/// <summary>
	/// The values are stored before the item row is looked up, so the properties stay valid even
	/// for an unknown item.
	/// </summary>
	public void Init(int itemId, int needCount, int price, int quality, int buyNum)
	{
		ItemId = itemId;
		Price = price;
		Quality = quality;
		BuyNum = buyNum;
		ExlRow row = ExlDataMgr.Item.GetRowById(itemId);
		// An unknown item id skips InitItemInfo, so the item info it sets stays as it was.
		if (row != null)
		{
			InitItemInfo(row, needCount);
		}
		if (PriceLabel != null)
		{
			// A negative price hides the label, but its text is still written.
			PriceLabel.gameObject.SetActive(price >= 0);
			PriceLabel.text = GameCoinUtil.ToQianFenHaoString(price);
		}
		if (BuyNumLabel != null)
		{
			// For example, a buyNum of 5 shows "x5".
			BuyNumLabel.text = "x" + buyNum;
		}
	}
}
