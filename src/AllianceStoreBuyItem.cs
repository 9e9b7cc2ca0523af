/*
 * Purchase dialog for one alliance store item. InitStoreBuyItem fills in the name, description,
 * loyalty cost, icon and owned count from an item table row, and the buy button sends the item id
 * to the server.
 */
using UnityEngine;

public class AllianceStoreBuyItem : ComponentBase
{
	public int ItemId;
	
	public UILabel ItemName;
	
	public UILabel ItemDec;
	
	public UILabel ItemLoyaltyCost;

	public UITexture ItemIcon;

	public UILabel LabelOwnCount;

    public UILabel TitleLabel;

    public UILabel BuyBtnLabel;

    // Use this for initialization
    void Start ()
	{

	}
	
	public void InitStoreBuyItem(ExlRow line)
	{
		ItemId = (int)line.GetRowField (ExlField_Item.ItemID);
		ItemName.text = ExlDataMgr.GetTranslation(line.GetRowField (ExlField_Item.ItemName).ToString ());

        if (TitleLabel != null)
        {
            TitleLabel.text = ExlDataMgr.GetText(201);
        }

        if (BuyBtnLabel != null)
        {
            BuyBtnLabel.text = ExlDataMgr.GetText(202);
        }
		string tempStr = ExlDataMgr.GetTranslation(line.GetRowField (ExlField_Item.ItemDescription).ToString ());
		// A translated description of "0" is shown as an empty description.
		if (tempStr.Equals ("0"))
			ItemDec.text = string.Empty;
		else
			ItemDec.text = tempStr;
		int cost = (int)line.GetRowField (ExlField_Item.CostAlliance);
		ItemLoyaltyCost.text = GameCoinUtil.ToQianFenHaoString (cost);
		
		string itemRes = ExlField_Item.GetItemRes(ItemId);
		ItemIcon.mainTexture = GameAssetCache.LoadPrefab(itemRes, false, true, true) as Texture;
		
		ItemOwnCount ();
	}
	
	private void ItemOwnCount()
	{
		// The count starts at 0 and is overwritten by each inventory entry with this id, so with
		// several entries the last one's num is shown rather than their sum.
		LabelOwnCount.text =  ExlDataMgr.GetText (1312) + "0";
		foreach (var item in Game.ItemsMgr.ItemAllList)
		{
			if (item.item_id == ItemId) 
			{
				LabelOwnCount.text = ExlDataMgr.GetText (1312) + item.num.ToString ();
			}
		}
	}

	private void ClickBuyItemBtn()
	{
		GameSendMsg.C2SAllianceBuyItem (ItemId);
	}

}
