/*
 * Shows one reward slot from an "id:count" string, with its icon, quality background, stack label
 * and count label. When the slot is clicked, it opens a detail window chosen by item type or item
 * group, or falls back to a text tooltip. InitPayActivityGetItem fills itemID, ItemCountNum and
 * ItemName, and OnClick reads all three, so Init must run first. Until Init has set a non-zero
 * itemID, clicks do nothing.
 */
using System;
using UnityEngine;


public class PayActivityGetItem : MonoBehaviour
{
	public void InitPayActivityGetItem(string itemStr)
	{
		// For example, "1001:5" gives itemID 1001 and count 5. Any other part count leaves the
		// count at 0 and keeps whatever itemID held before. int.Parse throws on non-numeric parts.
		string[] parts = itemStr.Split(new char[]
		{
			':'
		});
		this.ItemCountNum = 0;
		if (parts.Length == 2)
		{
			this.itemID = int.Parse(parts[0]);
			this.ItemCountNum = int.Parse(parts[1]);
		}
		string itemRes = ExlField_Item.GetItemRes(this.itemID);
		this.Icon.mainTexture = GameAssetCache.LoadTexture(itemRes, true, true, true, true, true, null, null);
        // If GetItemTypeState returns true, the label always reads "x1" and the real count goes
        // into GetItemName instead. Otherwise the name is looked up with 0 and the real count is
        // appended, so count 5 reads "x5".
        if (ExlField_Item.GetItemTypeState(this.itemID))
        {
            this.ItemName = ExlField_Item.GetItemName(this.itemID, this.ItemCountNum) + string.Format("x{0}", "1");
            this.GetItemNum.text = string.Format("x{0}", "1");
        }
        else
        {
            this.ItemName = ExlField_Item.GetItemName(this.itemID, 0) + string.Format("x{0}", this.ItemCountNum);
            this.GetItemNum.text = string.Format("x{0}", this.ItemCountNum);
        }
        string itemShowNum = ExlField_Item.GetItemShowNum(this.itemID);
        // A show value of "-1" hides the count label. Any other value places the label by the
        // item's format slot. Numeric text goes through GameCoinUtil.ToQianFenHaoString; other
        // text is shown unchanged.
        if (itemShowNum == "-1")
        {
            this.ItemCount.gameObject.SetActive(false);
        }
        else
        {
            int shownNumber = -1;
            this.SetItemNameLabPosition(ExlField_Item.GetItemFormat(this.itemID));
            this.ItemCount.gameObject.SetActive(true);
            if (int.TryParse(itemShowNum, out shownNumber))
            {
                this.ItemCount.text = GameCoinUtil.ToQianFenHaoString(shownNumber);
            }
            else
            {
                this.ItemCount.text = itemShowNum;
            }
        }
        this.SetBgIcon(ExlField_Item.GetItemQua(this.itemID));
    }

	/// <summary>
	/// Quality -1 hides the background sprite, and any other quality picks a sprite from
	/// GetQualityBgItem. If IconBack is not assigned, nothing happens.
	/// </summary>
	private void SetBgIcon(int pinzhi)
	{
		if (this.IconBack == null)
		{
			return;
		}
		if (pinzhi == -1)
		{
			this.IconBack.gameObject.SetActive(false);
		}
		else
		{
			this.IconBack.gameObject.SetActive(true);
			this.IconBack.spriteName = GameAssetCache.GetQualityBgItem(pinzhi);
		}
	}

	/// <summary>
	/// Values 0 to 8 place the count label at the centre, then above the icon, then clockwise
	/// around it: top-right, right, bottom-right, bottom, bottom-left, left and top-left, using ±50
	/// on x and ±40 on y. Right-side slots use a Right pivot, left-side slots a Left pivot, and the
	/// rest Center. Any other value leaves the label where it was.
	/// </summary>
	private void SetItemNameLabPosition(int position)
	{
		switch (position)
		{
		case 0:
			this.ItemCount.pivot = UIWidget.Pivot.Center;
			this.ItemCount.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
			break;
		case 1:
			this.ItemCount.pivot = UIWidget.Pivot.Center;
			this.ItemCount.gameObject.transform.localPosition = new Vector3(0f, 40f, 0f);
			break;
		case 2:
			this.ItemCount.pivot = UIWidget.Pivot.Right;
			this.ItemCount.gameObject.transform.localPosition = new Vector3(50f, 40f, 0f);
			break;
		case 3:
			this.ItemCount.pivot = UIWidget.Pivot.Right;
			this.ItemCount.gameObject.transform.localPosition = new Vector3(50f, 0f, 0f);
			break;
		case 4:
			this.ItemCount.pivot = UIWidget.Pivot.Right;
			this.ItemCount.gameObject.transform.localPosition = new Vector3(50f, -40f, 0f);
			break;
		case 5:
			this.ItemCount.pivot = UIWidget.Pivot.Center;
			this.ItemCount.gameObject.transform.localPosition = new Vector3(0f, -40f, 0f);
			break;
		case 6:
			this.ItemCount.pivot = UIWidget.Pivot.Left;
			this.ItemCount.gameObject.transform.localPosition = new Vector3(-50f, -40f, 0f);
			break;
		case 7:
			this.ItemCount.pivot = UIWidget.Pivot.Left;
			this.ItemCount.gameObject.transform.localPosition = new Vector3(-50f, 0f, 0f);
			break;
		case 8:
			this.ItemCount.pivot = UIWidget.Pivot.Left;
			this.ItemCount.gameObject.transform.localPosition = new Vector3(-50f, 40f, 0f);
			break;
		}
	}

	private void OnClick()
	{
		if (this.itemID == 0)
		{
			return;
		}
		string nameText = string.Empty;
		string des = string.Empty;
		int itemType = ExlField_Item.GetItemType(this.itemID);
		// Types 62–64 and 68 open the hero detail window and return. Type 66 opens the decompose
		// window only if the id has an equipment row; otherwise it falls through to the group
		// checks below.
		if (itemType != 66)
		{
			if ((itemType >= 62 && itemType <= 64) || itemType == 68)
			{
				ComponentBase heroDetailWindow = WorldUIMain.Instance.OpenWindowsBase("Prefabs/PowerArea/PowerAreaHeroItemDetailUI", 0);
				PowerAreaOtherHeroDetailUI powerAreaOtherHeroDetailUI = (PowerAreaOtherHeroDetailUI)heroDetailWindow;
				int itemArg = ExlField_Item.GetItemArg1(this.itemID);
				int heroLevel = ExlField_Item.GetItemArg2(this.itemID);
				int itemArg2 = ExlField_Item.GetItemArg3(this.itemID);
				// The hero level comes from item arg 2, except that type 64 forces 40 and type 68
				// forces 45.
				if (itemType == 64)
				{
					heroLevel = 40;
				}
				if (itemType == 68)
				{
					heroLevel = 45;
				}
				// Type 62 looks up its row by line using arg 3, and types 63 and 64 look it up by
				// QuaTier using arg 3. Type 68 looks it up by QuaTier using the forced level 45.
				ExlRow exlRow = null;
				double pointValue = 0.0;
				if (itemType == 62)
				{
					exlRow = ExlField_GeniusGrow.GetRowByLine(itemArg2);
				}
				if (itemType == 63 || itemType == 64)
				{
					exlRow = ExlField_GeniusGrow.GetRowByQuaTier(itemArg2);
				}
				if (itemType == 68)
				{
					exlRow = ExlField_GeniusGrow.GetRowByQuaTier(heroLevel);
				}
				// The branch depends on the level, not the type. A type 62 or 63 item whose arg 2
				// is 40 or 45 also takes the row's QuaTier field, truncated to int. With no row
				// found, GetPointByLevel receives null.
				if (heroLevel == 45 && exlRow != null)
				{
					pointValue = (int)exlRow.GetRowField(ExlField_GeniusGrow.QuaTier);
				}
				else if (heroLevel == 40 && exlRow != null)
				{
					pointValue = (int)exlRow.GetRowField(ExlField_GeniusGrow.QuaTier);
				}
				else
				{
					pointValue = ExlField_GeniusGrow.GetPointByLevel(exlRow, heroLevel);
				}
				powerAreaOtherHeroDetailUI.InitPowerAreaHeroDetailUI(itemArg, heroLevel, pointValue);
				// Only types 64 and 68 switch the detail window into its item-hero display.
				if (itemType == 64 || itemType == 68)
				{
					powerAreaOtherHeroDetailUI.ShowItemHero();
				}
				return;
			}
		}
		else
		{
			ExlRow rowById = ExlDataMgr.CVEquipment.GetRowById(this.itemID);
			if (rowById != null)
			{
				ComponentBase decomposeWindow = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Decompose/DecomposeDec", 0);
				DecomposeDec decomposeDec = (DecomposeDec)decomposeWindow;
				decomposeDec.InitDecomposeDec(this.itemID);
				return;
			}
		}
		int itemGroup = ExlField_Item.GetItemGroup(this.itemID);
		// Group 10 builds a fresh carrier message for the item's arg 1 at level 1, quality 1 and 0
		// exp. Group 9 builds a level-1 plane item for this id.
		if (itemGroup == 10)
		{
			int itemArg3 = ExlField_Item.GetItemArg1(this.itemID);
			if (this.itemID > 0)
			{
				net_pb.S2CAirCraftCarrier s2CAirCraftCarrier = new net_pb.S2CAirCraftCarrier();
				s2CAirCraftCarrier.exp = 0L;
				s2CAirCraftCarrier.infoId = itemArg3;
				s2CAirCraftCarrier.level = 1;
				s2CAirCraftCarrier.colorQuality = 1;
				ComponentBase carrierWindow = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Base/CVDesOtherPanel", 0);
				((CVDesOtherPanel)carrierWindow).Init(s2CAirCraftCarrier, true);
			}
		}
		else if (itemGroup == 9)
		{
			ComponentBase planeInfoWindow = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Factory/AirItemInfoUI", 0);
			AirInfoUI airInfoUI = (AirInfoUI)planeInfoWindow;
			net_pb.PBItem pbitem = new net_pb.PBItem();
			net_pb.PBPlaneInfo pbplaneInfo = new net_pb.PBPlaneInfo();
			pbplaneInfo.level = 1;
			pbplaneInfo.plane_id = this.itemID;
			pbitem.item_id = this.itemID;
			pbitem.plane = pbplaneInfo;
			ExlRow rowById2 = ExlDataMgr.AirPlane.GetRowById(this.itemID);
			airInfoUI.InitAirInfoState(pbitem, rowById2, 0, false, true, false);
			airInfoUI.SetInfoShow();
			airInfoUI.setCheckDecBtn(true);
			WorldUIMain.Instance.HideWeakGuide();
		}
		else
		{
			// If TipMessageMgr accepts the id, the click ends here and no tooltip opens.
			if (Singleton<TipMessageMgr>.Instance.CanShowGeniusAndItemBox(this.itemID))
			{
				return;
			}
			nameText = ExlField_Item.GetItemName(this.itemID, this.ItemCountNum);
			des = ExlField_Item.GetItemDes(this.itemID);
			// An empty name or "0" falls back to the ItemName composed in Init, shown as the
			// tooltip body with no title.
			if (!string.IsNullOrEmpty(nameText) && nameText != "0")
			{
				DesTipMgr.OnenTip(nameText, des, base.gameObject, new Vector3(0f, 20f, 0f), true, true);
			}
			else
			{
				DesTipMgr.OnenTip(string.Empty, this.ItemName, base.gameObject, new Vector3(0f, 20f, 0f), false, true);
			}
		}
	}

	public UITexture Icon;

	public UISprite IconBack;

	public UILabel ItemCount;

	public UILabel GetItemNum;

	/// <summary>
	/// A value of 0 means no item is set, and OnClick returns immediately.
	/// </summary>
	private int itemID;

	private string ItemName;

	private int ItemCountNum;
}
