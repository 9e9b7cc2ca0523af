/*
 * Shows one black-market goods entry and handles buying it. InitBlackMarketItem reads the goods
 * row and its item row, then fills the description, reward count, icon, quality colour, price and
 * buy button, and stores the cost, quality and server index that later calls use. Buying checks
 * the matching balance, sends the request and disables the button until the entry is initialised
 * again. refreshBlackMarket swaps in new goods by sliding a clone out to the right while this
 * entry slides in from the left, and DownLoadAssetCallback reapplies textures that finish loading
 * late.
 */
using System;
using UnityEngine;

public class BlackMarketItem : MonoBehaviour
{
	private static Color Color1 = new Color(1f, 1f, 1f, 1f);

	private static Color Color2 = new Color(0.03137255f, 1f, 0.39607844f, 1f);

	private static Color Color3 = new Color(0.06666667f, 0.49019608f, 0.9843137f, 1f);

	private static Color Color4 = new Color(0.8980392f, 0.06666667f, 0.9843137f, 1f);

	private static Color Color5 = new Color(1f, 0.84313726f, 0f, 1f);

	private static Color Color11 = new Color(0.6313726f, 0.6313726f, 0.6313726f, 1f);

	private static Color Color22 = new Color(0.0627451f, 0.9490196f, 0.14117648f, 1f);

	private static Color Color33 = new Color(0.0627451f, 0.54509807f, 0.9490196f, 1f);

	private static Color Color44 = new Color(0.6156863f, 0f, 1f, 1f);

	private static Color Color55 = new Color(1f, 1f, 1f, 1f);

	public UILabel RewardCount;

	public UITexture Icon;

	public UITexture IconBg;

	public UILabel ItemName;

	public UILabel ItemNum;

	public UILabel Price;

	public UILabel OrialPrice;

	public UILabel DiscountPrice;

	public UIButton BuyBtn;

	public UILabel LabBuyLimitTips;

	public GameObject DiscountObj;

	public GameObject PriceObj;

	public UISprite QualityBack;

	public GameObject OverFlow;

	public GameObject Effect;

	public GameObject[] QualityEffect;

	public UISprite[] ResSprs;

	private int BlackGoodsID;

	private int ItemID;

	private BlackMarketItem Temp;

	private int BlackItemIndex;

	private int CostNum;

	private int CostType;

	private int Quality;

	private string namedes = string.Empty;

	private string Dec = string.Empty;

	private string _CurrIcon = string.Empty;

	private string _CurrIconBg = string.Empty;

	/// <summary>
	/// Re-enables the buy button that ClickBuyBtn disabled. A negative index keeps the earlier
	/// BlackItemIndex, so refreshes that pass only an id keep the slot number the server expects.
	/// </summary>
	public void InitBlackMarketItem(int id, int index = -1)
	{
		BuyBtn.isEnabled = true;
		if (index >= 0)
		{
			// The server index is one-based: list index 0 is sent as 1.
			BlackItemIndex = index;
			BlackItemIndex++;
		}
		BlackGoodsID = id;
		UIEventListener.Get(BuyBtn.gameObject).onClick = ClickBuyBtn;
		ExlRow goodsRow = ExlDataMgr.BlackGoods.GetRowById(id);
		if (goodsRow != null)
		{
			ItemID = (int)goodsRow.GetRowField(ExlField_BlackGoods.ItemID);
			ExlRow itemRow = ExlDataMgr.Item.GetRowById(ItemID);
			if (itemRow != null)
			{
				Dec = ExlDataMgr.GetTranslation(itemRow.GetRowField(ExlField_Item.ItemDescription).ToString());
				// The description can be a format string with a placeholder for the owned count.
				// If formatting throws, the failure is logged and Dec keeps the plain translation,
				// while namedes keeps its previous value.
				try
				{
					namedes = string.Format(ExlDataMgr.GetTranslation(itemRow.GetRowField(ExlField_Item.ItemDescription).ToString()), GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(ItemID)));
					Dec = namedes;
				}
				catch
				{
					GameDebug.Log("有异常了     ItemId: " + ItemID);
				}
				// A description of "0" means none, which ClickPhotoDown treats as empty.
				if (Dec == "0")
				{
					Dec = string.Empty;
				}
				string showNum = itemRow.GetRowField(ExlField_Item.ShowNum).ToString();
				// ShowNum "-1" hides the count. Values containing "%" skip translation, and
				// anything that parses as an integer is reformatted by ToQianFenHaoString.
				if (showNum == "-1")
				{
					RewardCount.gameObject.SetActive(false);
				}
				else
				{
					if (!showNum.Contains("%"))
					{
						showNum = ExlDataMgr.GetTranslation(showNum);
					}
					int result = -1;
					SetRewardCountPosition((int)itemRow.GetRowField(ExlField_Item.Format));
					RewardCount.gameObject.SetActive(true);
					if (int.TryParse(showNum, out result))
					{
						RewardCount.text = GameCoinUtil.ToQianFenHaoString(result);
					}
					else
					{
						RewardCount.text = showNum;
					}
				}
				// Goods whose ShowLevel is above the current CVBase building level cannot be
				// bought yet. The button is hidden and the tip shows the required level.
				int cvBaseLevel = Game.CityMgr.BuildLevel(BuildingType.CVBase);
				int rowFieldInt = itemRow.GetRowFieldInt(ExlField_Item.ShowLevel);
				if (rowFieldInt > cvBaseLevel)
				{
					BuyBtn.gameObject.SetActive(false);
					AllianceBossHelper.SetLableText(LabBuyLimitTips, string.Format(ExlDataMgr.GetText(2001426), rowFieldInt));
				}
				else
				{
					BuyBtn.gameObject.SetActive(true);
					AllianceBossHelper.SetLableText(LabBuyLimitTips, string.Empty);
				}
			}
			else
			{
				// With no item row, the description and the buy-limit state are left from the
				// previous goods.
				RewardCount.gameObject.SetActive(false);
			}
			int itemCount = (int)goodsRow.GetRowField(ExlField_BlackGoods.ItemNUM);
			ExlField_Item.GetSaleItemName(ItemName, ItemNum, ItemID, itemCount);
			_CurrIcon = ExlField_Item.GetItemRes(ItemID);
			Icon.mainTexture = GameAssetCache.LoadTexture(_CurrIcon, onDownLoaded: DownLoadAssetCallback);
			Quality = (int)goodsRow.GetRowField(ExlField_BlackGoods.Quality);
			SetQualityBg(Quality);
			int itemQua = ExlField_Item.GetItemQua(ItemID);
			_CurrIconBg = GameAssetCache.GetQualityPath(itemQua);
			IconBg.mainTexture = GameAssetCache.LoadTexture(_CurrIconBg, onDownLoaded: DownLoadAssetCallback);
			SetOverFlow((int)goodsRow.GetRowField(ExlField_BlackGoods.IFShow) == 1);
			CostType = (int)goodsRow.GetRowField(ExlField_BlackGoods.CostType);
			SetBuyBtn(CostType);
			int baseCost = (int)goodsRow.GetRowField(ExlField_BlackGoods.CostNUM);
			int finalCost = baseCost;
			// Only cost type 1 gets the boost reduction, read in parts per 10000. For example,
			// base 1000 with boost 2500 gives round(1000 - 250) = 750, which also sets cutdown.
			if (CostType == 1)
			{
				finalCost = Mathf.RoundToInt(finalCost - finalCost * Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.BLACKMARKET_EXPERT) / 10000f);
			}
			// A boost of 10000 or more would make the cost zero or negative, so it is clamped to
			// 0.
			if (finalCost < 0)
			{
				finalCost = 0;
			}
			bool cutdown = false;
			if (finalCost < baseCost)
			{
				cutdown = true;
			}
			SetDiscount(finalCost, (int)goodsRow.GetRowField(ExlField_BlackGoods.Original), cutdown);
			SetQualityEffect();
		}
	}

	/// <summary>
	/// Format values 0 to 8 place the count at the centre or at a fixed spot around the icon. For
	/// example, 2 gives a right pivot at (50, 40). Any other value leaves the previous pivot and
	/// position.
	/// </summary>
	private void SetRewardCountPosition(int position)
	{
		switch (position)
		{
		case 0:
			RewardCount.pivot = UIWidget.Pivot.Center;
			RewardCount.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
			break;
		case 1:
			RewardCount.pivot = UIWidget.Pivot.Center;
			RewardCount.gameObject.transform.localPosition = new Vector3(0f, 40f, 0f);
			break;
		case 2:
			RewardCount.pivot = UIWidget.Pivot.Right;
			RewardCount.gameObject.transform.localPosition = new Vector3(50f, 40f, 0f);
			break;
		case 3:
			RewardCount.pivot = UIWidget.Pivot.Right;
			RewardCount.gameObject.transform.localPosition = new Vector3(50f, 0f, 0f);
			break;
		case 4:
			RewardCount.pivot = UIWidget.Pivot.Right;
			RewardCount.gameObject.transform.localPosition = new Vector3(50f, -40f, 0f);
			break;
		case 5:
			RewardCount.pivot = UIWidget.Pivot.Center;
			RewardCount.gameObject.transform.localPosition = new Vector3(0f, -40f, 0f);
			break;
		case 6:
			RewardCount.pivot = UIWidget.Pivot.Left;
			RewardCount.gameObject.transform.localPosition = new Vector3(-50f, -50f, 0f);
			break;
		case 7:
			RewardCount.pivot = UIWidget.Pivot.Left;
			RewardCount.gameObject.transform.localPosition = new Vector3(-50f, 0f, 0f);
			break;
		case 8:
			RewardCount.pivot = UIWidget.Pivot.Left;
			RewardCount.gameObject.transform.localPosition = new Vector3(-50f, 40f, 0f);
			break;
		}
	}

	private void DownLoadAssetCallback(string assetName)
	{
		// The texture is reloaded only if the finished download is still this entry's icon or
		// quality background, compared without case, so a late callback for an old item is ignored.
		if (!string.IsNullOrEmpty(_CurrIcon) && _CurrIcon.ToLower() == assetName.ToLower())
		{
			Icon.mainTexture = GameAssetCache.LoadTexture(_CurrIcon, onDownLoaded: DownLoadAssetCallback);
		}
		if (!string.IsNullOrEmpty(_CurrIconBg) && _CurrIconBg.ToLower() == assetName.ToLower())
		{
			IconBg.mainTexture = GameAssetCache.LoadTexture(_CurrIconBg, onDownLoaded: DownLoadAssetCallback);
		}
	}

	/// <summary>
	/// Qualities 1 to 5 pick one of the static colours. Other values keep the sprite's current
	/// colour.
	/// </summary>
	private void SetQualityBg(int quality)
	{
		switch (quality)
		{
		case 1:
			QualityBack.color = Color1;
			break;
		case 2:
			QualityBack.color = Color2;
			break;
		case 3:
			QualityBack.color = Color3;
			break;
		case 4:
			QualityBack.color = Color4;
			break;
		case 5:
			QualityBack.color = Color5;
			break;
		}
	}

	/// <summary>
	/// The effect is shown half a second later through Invoke by name, so SetQualityEffect2 must
	/// keep that exact name.
	/// </summary>
	public void SetQualityEffect()
	{
		Invoke("SetQualityEffect2", 0.5f);
	}

	/// <summary>
	/// Activates only QualityEffect[Quality - 1] and turns the rest off; quality 3 lights index 2.
	/// Empty slots are skipped.
	/// </summary>
	public void SetQualityEffect2()
	{
		for (int i = 0; i < QualityEffect.Length; i++)
		{
			if (i == Quality - 1)
			{
				if ((bool)QualityEffect[i])
				{
					QualityEffect[i].SetActive(value: true);
				}
			}
			else if ((bool)QualityEffect[i])
			{
				QualityEffect[i].SetActive(value: false);
			}
		}
	}

	/// <summary>
	/// Call this only after InitBlackMarketItem has set BlackGoodsID. On first use the clone is
	/// made from this object before it is re-initialised, so it shows the outgoing goods. Later
	/// calls reactivate the clone and re-initialise it with the old id before this entry takes the
	/// new one.
	/// </summary>
	public void refreshBlackMarket(int newblackId, float delaytime = 0f)
	{
		if (Temp == null)
		{
			Temp = NGUITools.AddChild(base.gameObject.transform.parent.gameObject, base.gameObject).GetComponent<BlackMarketItem>();
		}
		else
		{
			Temp.gameObject.SetActive(value: true);
			Temp.InitBlackMarketItem(BlackGoodsID);
		}
		InitBlackMarketItem(newblackId);
		// Both tweens use this entry's y and z. The new goods move from x -640 to 0 while the
		// clone moves from 0 to 640, both after the same delay.
		TweenPosition(base.gameObject, new Vector3(-640f, base.gameObject.transform.localPosition.y, base.gameObject.transform.localPosition.z), new Vector3(0f, base.gameObject.transform.localPosition.y, base.gameObject.transform.localPosition.z), delaytime);
		TweenPosition(Temp.gameObject, new Vector3(0f, base.gameObject.transform.localPosition.y, base.gameObject.transform.localPosition.z), new Vector3(640f, base.gameObject.transform.localPosition.y, base.gameObject.transform.localPosition.z), delaytime);
	}

	private void TweenPosition(GameObject obj, Vector3 ori, Vector3 tar, float delay)
	{
		// The start position is set directly and the existing tween is reused and reset, so a
		// refresh during a running tween starts cleanly from ori.
		obj.transform.localPosition = ori;
		TweenPosition tween = obj.GetComponent<TweenPosition>();
		if (tween == null)
		{
			tween = obj.AddComponent<TweenPosition>();
		}
		tween.from = ori;
		tween.to = tar;
		tween.delay = delay;
		tween.duration = 0.5f;
		tween.ResetToBeginning();
		tween.PlayForward();
	}

	/// <summary>
	/// Cost type 1 uses one sprite for every button state and all other types use the other. The
	/// resource icons follow the same type.
	/// </summary>
	private void SetBuyBtn(int resType = 0)
	{
		if (resType == 1)
		{
			BuyBtn.normalSprite = "TY_anniu1_huang";
			BuyBtn.hoverSprite = "TY_anniu1_huang";
			BuyBtn.pressedSprite = "TY_anniu1_huang";
			BuyBtn.disabledSprite = "TY_anniu1_huang";
			SetResIcon(resType);
			return;
		}
		BuyBtn.normalSprite = "TY_anniu1_lan";
		BuyBtn.hoverSprite = "TY_anniu1_lan";
		BuyBtn.pressedSprite = "TY_anniu1_lan";
		BuyBtn.disabledSprite = "TY_anniu1_lan";
		SetResIcon(resType);
	}

	/// <summary>
	/// Every resource sprite is switched on and given the icon that StoreMgr returns for the cost
	/// type.
	/// </summary>
	private void SetResIcon(int resType = 0)
	{
		for (int i = 0; i < ResSprs.Length; i++)
		{
			if (!ResSprs[i].gameObject.activeSelf)
			{
				ResSprs[i].gameObject.SetActive(value: true);
			}
			ResSprs[i].spriteName = Game.StoreMgr.GetResSprName(resType);
		}
	}

	private void SetOverFlow(bool temp)
	{
		if (OverFlow.activeSelf != temp)
		{
			OverFlow.SetActive(temp);
		}
	}

	/// <summary>
	/// Stores the final cost that ClickBuyBtn checks against the balance. When a non-zero original
	/// price differs from the cost, both prices are shown; otherwise a single price is shown.
	/// Either label gets the fixed tint when the boost lowered the cost.
	/// </summary>
	private void SetDiscount(int costNum, int original, bool cutdown)
	{
		CostNum = costNum;
		if (original != 0 && costNum != original)
		{
			DiscountObj.SetActive(value: true);
			PriceObj.SetActive(value: false);
			if (cutdown)
			{
				DiscountPrice.color = new Color(0.60784316f, 1f, 0.4862745f, 1f);
			}
			else
			{
				DiscountPrice.color = Color.white;
			}
			SetDiscountPrice(costNum, original);
		}
		else
		{
			if (cutdown)
			{
				Price.color = new Color(0.60784316f, 1f, 0.4862745f, 1f);
			}
			else
			{
				Price.color = Color.white;
			}
			DiscountObj.SetActive(value: false);
			PriceObj.SetActive(value: true);
			SetPrice(costNum);
		}
	}

	private void SetDiscountPrice(int costNum, int original)
	{
		OrialPrice.text = GameCoinUtil.ToQianFenHaoString(original);
		DiscountPrice.text = GameCoinUtil.ToQianFenHaoString(costNum);
	}

	private void SetPrice(int price)
	{
		Price.text = GameCoinUtil.ToQianFenHaoString(price);
	}

	/// <summary>
	/// Types 1 to 4 compare CostNum with gold, silver, wood or stone and push a message instead of
	/// buying when it is short. Any other cost type sends the request without a check.
	/// </summary>
	private void ClickBuyBtn(GameObject obj)
	{
		switch (CostType)
		{
		case 1:
			if (CostNum > Singleton<Game>.Instance.ClientRoleInfo.gold)
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-10100);
				return;
			}
			break;
		case 2:
			if (CostNum > Game.LocalResMgr.GetLocalSilver())
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-10101);
				return;
			}
			break;
		case 3:
			if (CostNum > Game.LocalResMgr.GetLocalWood())
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-10102);
				return;
			}
			break;
		case 4:
			if (CostNum > Game.LocalResMgr.GetLocalStone())
			{
				Singleton<MessageTotalMgr>.Instance.PushMessage(-10103);
				return;
			}
			break;
		}
		GameSendMsg.C2SBuyBlackItem(BlackItemIndex);
		// GetRes registers the item and the Effect object with ItemsMgr before the request's
		// loading overlay opens. The button stays disabled until InitBlackMarketItem runs again.
		GetRes();
		LittleLoading.Open(3f);
		BuyBtn.isEnabled = false;
	}

	private void CloseBackpanel()
	{
		BackPanel.Close();
	}

	private void GetRes()
	{
		Game.ItemsMgr.UpdataItem = new UpdataItem();
		Game.ItemsMgr.UpdataItem.ItemID = ItemID;
		Game.ItemsMgr.UpdataItem.ItemParent = Effect.gameObject;
		Game.ItemsMgr.UpdataItem.ItemPos = Effect.gameObject;
	}

	/// <summary>
	/// If no item box can be shown, a tip appears. An empty Dec falls back to namedes, or to the
	/// item name when namedes is "0"; otherwise the name and Dec are shown together.
	/// </summary>
	public void ClickPhotoDown()
	{
		if (!Singleton<TipMessageMgr>.Instance.CanShowGeniusAndItemBox(ItemID))
		{
			if (Dec == string.Empty)
			{
				if (namedes != "0")
				{
					DesTipMgr.OnenTip(string.Empty, namedes, base.gameObject, new Vector3(10f, -30f, 0f));
				}
				else
				{
					DesTipMgr.OnenTip(string.Empty, ItemName.text, base.gameObject, new Vector3(10f, -30f, 0f));
				}
			}
			else
			{
				DesTipMgr.OnenTip(ItemName.text, Dec, base.gameObject, new Vector3(0f, -50f, 0f));
			}
		}
	}
}
