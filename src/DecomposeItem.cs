/*
 * Draws one reward tile for an id and a count, picking an equipment layout or a plain item layout
 * by which table has a row for the id. Equipment wins when both tables match, because
 * InitDecomposeItem returns after the equipment branch. An id found in neither table leaves the
 * tile's earlier content untouched, which matters because parents reuse pooled tiles. The icon is
 * set again by DownLoadAssetCallback when its asset arrives. OnClick reads the same tables again
 * to open either the equipment detail window or a text tip.
 */
using UnityEngine;
using System;

public class DecomposeItem : MonoBehaviour
{
	public UITexture     		Icon;
	public GameObject    		ItemAll;
	public GameObject    		EquipmentAll;
	public UITexture     		ItemQuality;
	public UISprite      		EquipmentQualityBack;
	public UISprite      		EquipmentQualityKuang;
	public UILabel       		LevelLab;
	public UILabel       		PlusLab;
	public UILabel       		CountLabel;

	private int         		ItemId;
	/// <summary>
	/// Starts empty rather than null, so DownLoadAssetCallback can call ToLower before any icon was
	/// requested.
	/// </summary>
	private string      		IconRes=string.Empty;

	public void InitDecomposeItem(int itemid,int itemnum)
	{
		ItemId = itemid;

        ExlRow equiprow = ExlDataMgr.CVEquipment.GetRowById(ItemId);
        if (equiprow != null)
        {
            ItemAll.SetActive(false);
            EquipmentAll.SetActive(true);

            IconRes = ExlField_CVEquipment.GetIconById(itemid);
            Icon.mainTexture = GameAssetCache.LoadTexture(IconRes, true, true, true, true, true, null, DownLoadAssetCallback);

            EquipmentQualityBack.spriteName = Game.CVMgr.EquapQualityAttBgSpr(ExlField_CVEquipment.GetQualityById(ItemId));
            ShowQualgroundSpr(ExlField_CVEquipment.GetQualityById(ItemId));
            CountLabel.text = ExlDataMgr.GetTranslation(ExlField_CVEquipment.GetNameById(itemid)) + " * " + itemnum;
            LevelLab.text = ExlDataMgr.GetText(1619) + ExlField_CVEquipment.GetLevelById(ItemId);
            string plus = ExlField_CVEquipment.GetNewStrengthenById(ItemId);
            // A strengthen text of "0" hides the plus label. Any other string is shown as it is.
            if (plus == "0")
            {
                PlusLab.gameObject.SetActive(false);
            }
            else
            {
                PlusLab.gameObject.SetActive(true);
                PlusLab.text = plus;
            }
            return;
        }

        ExlRow row = ExlDataMgr.Item.GetRowById(itemid);
        if (row != null)
        {
            ItemAll.SetActive(true);
            EquipmentAll.SetActive(false);

            IconRes = ExlField_Item.GetItemRes(itemid);
            Icon.mainTexture = GameAssetCache.LoadTexture(IconRes, true, true, true, true, true, null, DownLoadAssetCallback);


            ItemQuality.mainTexture = GameAssetCache.LoadTexture(GameAssetCache.GetQualityPath(ExlField_Item.GetItemQua(itemid)), true, true, true, true, true, null);

            //Name
            if (ExlField_Item.GetItemTypeState(ItemId)) 
            {
                // For items of this type, the translated name is itself a format string whose
                // placeholder takes the coin-formatted amount, so no " * count" suffix is added.
                CountLabel.text = string.Format(ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString()), GameCoinUtil.CoinFormat(itemnum));
            }
            else
            {
                CountLabel.text = ExlField_Item.GetItemName(itemid) + " * " + itemnum;
            }
        }
	}

	/// <summary>
	/// Tints the equipment frame for qualities 1 to 6, and any other quality keeps the frame's
	/// earlier colour. For example, quality 5 gives (1, 0.6, 0, 1) in 0 to 1 channels.
	/// </summary>
	void ShowQualgroundSpr(int qualityId)
    {
        switch (qualityId)
        {
            case 1:
                EquipmentQualityKuang.color = new Color(126f / 255f, 167 / 255f, 195 / 255f, 1f);
                break;
            case 2:
                EquipmentQualityKuang.color = new Color(76f / 255f, 234 / 255f, 189f / 255f, 1f);
                break;
            case 3:
                EquipmentQualityKuang.color = new Color(6f / 255f, 121f / 255f, 189f / 255f, 1f);
                break;
            case 4:
                EquipmentQualityKuang.color = new Color(217 / 255f, 45 / 255f, 189f / 255f, 1f);
                break;
            case 5:
                EquipmentQualityKuang.color = new Color(255 / 255f, 153 / 255f, 0 / 255f, 1f);
                break;
            case 6:
                EquipmentQualityKuang.color = new Color(255 / 255f, 0 / 255f, 0 / 255f, 1f);
                break;
        }
    }
	void DownLoadAssetCallback(string assetName)
	{
		// Returns early on an empty name. Both sides are lowercased so the match ignores case, and
		// only the icon's own asset causes a reload.
		if (string.IsNullOrEmpty(assetName)) { return; }
		assetName = assetName.ToLower();

		if(IconRes.ToLower() == assetName)
		{
			Icon.mainTexture = GameAssetCache.LoadTexture(IconRes, true, true, true, true, true, null, DownLoadAssetCallback);
		}
	}
	void OnClick()
	{
        string tip = string.Empty;
        string tips = string.Empty;
        string title = string.Empty;
        // Equipment ids open the DecomposeDec window and hand it the id. The cast assumes that
        // prefab's component is a DecomposeDec.
        ExlRow equipment = ExlDataMgr.CVEquipment.GetRowById(ItemId);
        if (equipment != null)
        {
            ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Decompose/DecomposeDec", 0);
            DecomposeDec dec = (DecomposeDec)cb;
            dec.InitDecomposeDec(ItemId);
        }
        else
        {
            ExlRow row = ExlDataMgr.Item.GetRowById(ItemId);
            if (row != null)
            {
                if (ExlField_Item.GetItemTypeState(ItemId))
                {
                    // Both strings fill the same translated name format with the owned count: tips
                    // uses ToQianFenHaoString and title uses CoinFormat.
                    tips = string.Format(ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString()), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(ItemId)));
                    title = string.Format(ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString()), GameCoinUtil.CoinFormat(Game.ItemsMgr.ItemOwnCount(ItemId)));
                }
                else
                {
                    title = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemName).ToString());
                    try {
                        // The description is a format string filled with the owned count. An
                        // exception from the lookup or the format is caught and logged with the
                        // id, which leaves tips empty.
                        tips = string.Format(ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Item.ItemDescription).ToString()), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(ItemId)));
                    }catch { GameDebug.Log("有异常了     ItemId: " + ItemId); }
                }
                if (tip == string.Empty)
                {
                    DesTipMgr.OnenTip(string.Empty, tips, gameObject, new Vector3(10f, 30f, 0f), false, true);
                }
                else
                {
                    DesTipMgr.OnenTip(title, tip, gameObject, new Vector3(15f, 50f, 0f), true, true);
                }
            }
        }
	}
}
