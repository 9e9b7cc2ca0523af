/*
 * One tile in the alliance store. It shows an item row's name, loyalty cost, icon and a background
 * chosen by item quality, and on click it opens the purchase dialog with the same row.
 */
using UnityEngine;

public class AllianceStoreItem : MonoBehaviour
{

	public UITexture bgTexture;
    public UITexture ItemIcon;

    public UILabel ItemName;

    public UILabel LoyaltyNum;

    private ExlRow Storeline;

    // Use this for initialization
    void Start()
	{

	}

	public void InitStoreItem(ExlRow line)
	{
		Storeline = line;

		int itemId = (int)line.GetRowField (ExlField_Item.ItemID);

		ItemName.text = ExlDataMgr.GetTranslation (line.GetRowField (ExlField_Item.ItemName).ToString());
		int cost = (int)line.GetRowField (ExlField_Item.CostAlliance);
		LoyaltyNum.text = GameCoinUtil.ToQianFenHaoString (cost);
		
		string itemRes = ExlField_Item.GetItemRes(itemId);
		ItemIcon.mainTexture = GameAssetCache.LoadPrefab(itemRes, false, true, true) as Texture;
		int itemQuity = int.Parse (line.GetRowField (ExlField_Item.ItemQuality).ToString ());
        // A quality of -1 leaves the background unchanged; any other value is appended to the
        // texture path, so quality 3 loads Textures/CommonIcons/DJ-ditu03.
        if (!itemQuity.Equals(-1))
        {
            bgTexture.mainTexture = GameAssetCache.LoadTexture("Textures/CommonIcons/DJ-ditu0" + itemQuity, true, true, true, true, true);
        }
    }

	private void OnClick()
	{
		ComponentBase temp = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Alliance/AllianceStoreBuyItem");
		// If the window cannot be opened, the click does nothing.
		if (temp == null)
			return;
        AllianceStoreBuyItem tempInfo = (AllianceStoreBuyItem)temp;
        tempInfo.InitStoreBuyItem(Storeline);
	}

}
