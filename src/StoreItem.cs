/*
 * Drives one shop slot in the store list: a static factory instantiates the slot prefab under a
 * parent, and InitStoreItem fills it from a sale-table row. A row whose currency is 100 is shown
 * as a real-money pay offer through CommonPayObj and a pay reward found by goods ID; any other
 * currency shows an in-game item with its icon, quality colour, description and cost.
 * InitSPromotion then refines the pay offer's icon and prices from SaleItemID and salePromotion,
 * which InitStoreItem sets, so it must run after it. Clicks either buy the item through the store
 * manager or open the pay popup, and a per-frame coroutine keeps the countdown label current.
 */
using UnityEngine;
using System;
using System.Collections;


public class StoreItem : MonoBehaviour
{
	public GameObject CommonItemObj;
	public GameObject CommonPayObj;
	
	public UITexture ItemIcon;
	public UITexture ItemQualitySpr;
	public UILabel ItemName;
	public UILabel ItemCount;
	public UILabel CountDownLabel;

	public UILabel Price;

	public UILabel OriginalCost;
	public UILabel Cost;
	public GameObject DiscountObj;
	public GameObject PriceObj;
	public UIButton BuyBtn;

	public GameObject[] GoldIcons;
	public UISprite[] ResSprs;

	/// <summary>
	/// Currency type of the row; 100 selects the pay path here, in ClickBuyItem and in
	/// ClickPhotoDown.
	/// </summary>
	private int curCurrency;
	int thisPayID;
	Product_Pay payItemInfo;// 计费点
	net_pb.S2CPayReward salePromotion;
	/// <summary>
	/// Item description formatted with the owned count; ClickPhotoDown shows it when Dec is empty.
	/// </summary>
	private string namedes = string.Empty;
	private string Dec = string.Empty;

	private int SaleItemID=0;
	private int ItemId=0;
	
	/// <summary>
	/// Path of the icon most recently requested; DownLoadAssetCallback compares arriving assets
	/// against it.
	/// </summary>
	private string _CurrItemIcon=string.Empty;
	
	
	/// <summary>
	/// 通过读取数据，来添加预制件到节点上
	/// </summary>
	/// <param name="parent"></param>
	/// <returns></returns>
	public static StoreItem AddStoreItem(GameObject parent)
	{
		// Loads the slot prefab, adds it under parent through NGUITools, names it and offsets it
		// 72 units down; the caller still has to call InitStoreItem.
		GameObject mGameObject =
			(GameObject)GameAssetCache.LoadPrefab("Prefabs/Store/StoreItem");
		GameObject mStoreItem = NGUITools.AddChild(parent,mGameObject);
		mStoreItem.name = "0000";
		//相对位置
		mStoreItem.transform.localPosition = new Vector3(0f,-72f,0f);
		
		StoreItem mStoreItemScript = mStoreItem.GetComponent<StoreItem>();
		return mStoreItemScript;
	}
	private void OnEnable()
	{
		// Each enable starts a fresh countdown coroutine that re-reads the remaining time from the
		// store manager.
		SetRefreshTime();
	}
	
	private void SetRefreshTime()
	{
		StartCoroutine(CountSeconds());
	}
	
	IEnumerator CountSeconds()
	{
		float seconds = Game.StoreMgr.GetCountDown();
		while (true)
		{
			// Subtraction stops once seconds drops below zero, so the value settles just under
			// zero and the int cast shows 0; starting at 3.5, the label shows 3 until half a
			// second has passed, then 2.
			if (seconds >= 0)
			{
				seconds -= RealTime.deltaTime;
			}
			if (CountDownLabel)
			{
				CountDownLabel.text = ((int)seconds).ToSmartTimeFormatString();
			}
			yield return 0;
		}
	}
	

	/// <summary>
	/// 通过数据来初始化指定的商品 为商店的随即刷新
	/// 读取数据通过ID index
	/// 这个地方初始化所有的
	/// </summary>
	/// <param name="line"></param>
	public void InitStoreItem(ExlRow line)
	{
		if (line != null)
		{
			// Currency and sale ID are kept in fields because the click handlers and
			// InitSPromotion read them later.
			curCurrency = (int)line.GetRowField (ExlField_SaleRandom.currency);
			SaleItemID = (int)line.GetRowField (ExlField_SaleRandom.ID);
			SetBuyBtn(curCurrency);
			if(curCurrency != 100)
			{
				CommonItemObj.SetActive(true);
				CommonPayObj.SetActive(false);
				ItemId = (int)line.GetRowField(ExlField_SaleRandom.Item_ID);
				ExlRow rowLine = ExlDataMgr.Item.GetRowById(ItemId);
				if (rowLine != null) 
				{
					// Dec first gets the plain translation so it still holds text if the
					// formatting below throws.
					Dec =  ExlDataMgr.GetTranslation(rowLine.GetRowField (ExlField_Item.ItemDescription).ToString ());
					try
					{
						// The translated description is used as a format string with the owned
						// count as its argument; a text with bad placeholders throws, is logged,
						// and leaves Dec unformatted.
						namedes = string.Format(ExlDataMgr.GetTranslation(rowLine.GetRowField (ExlField_Item.ItemDescription).ToString ()),GameCoinUtil.ToQianFenHaoString(Game.ItemsMgr.ItemOwnCount(ItemId)));
						Dec = namedes;
					}
					catch
					{
						GameDebug.Log("有异常了     ItemId: "+ItemId);
					}
					// A description of "0" is treated as none, so ClickPhotoDown falls back to
					// namedes or the item name.
					if(Dec == "0")
					{
						Dec = string.Empty;
					}
				}

				int Item_Count = (int)line.GetRowField(ExlField_SaleRandom.Item_Count);
				ExlField_Item.GetSaleItemName( ItemName, ItemCount, ItemId, Item_Count);

				_CurrItemIcon = ExlField_Item.GetItemRes (ItemId);
				// The callback reloads the texture once the asset finishes downloading.
				ItemIcon.mainTexture = GameAssetCache.LoadTexture(_CurrItemIcon,true,true,true,true,true,null,DownLoadAssetCallback);


				int item_quality = ExlField_Item.GetItemQua (ItemId);
				ItemQualitySpr.color = GameAssetCache.GetQualityTipBgColor(item_quality);


				//初始化花费
				SetDiscount(
					(int)line.GetRowField(ExlField_SaleRandom.Cost),
					(int)line.GetRowField(ExlField_SaleRandom.Qrginal_Cost)
					);
			}
			else
			{
				//读取充值数据
				CommonItemObj.SetActive(false);
				CommonPayObj.SetActive(true);

				_CurrItemIcon = line.GetRowField(ExlField_SaleRandom.Goods_Icon).ToString();

				ItemIcon.mainTexture = GameAssetCache.LoadTexture(_CurrItemIcon,true,true,true,true,true,null,DownLoadAssetCallback);

				// Pay offers always use the colour for quality 5.
				ItemQualitySpr.color 
					= GameAssetCache.GetQualityTipBgColor(5);

				string goodsID = string.Empty;
				// The goods ID column depends on the client channel: App Store uses Goods_ID_IOS,
				// GP uses Goods_ID.
				int GoodsIdIndex = ExlField_SaleRandom.Goods_ID;
				
				if(GamePlayerConfig.ClientChannel == net_pb.ChannelID.APPSTORE)
				{
					GoodsIdIndex = ExlField_SaleRandom.Goods_ID_IOS;
				}
				else if(GamePlayerConfig.ClientChannel == net_pb.ChannelID.GP)
				{
					GoodsIdIndex = ExlField_SaleRandom.Goods_ID;
				}else
				{
					// Any other channel looks up a column named from its ClientChannel and
					// Platform values.
					ExlDataMgr.SaleRandom.GetFieldByName
						(("ClientChannel_"+GamePlayerConfig.ClientChannel+"_"+GamePlayerConfig.Platform),
						 out GoodsIdIndex);
				}
				goodsID = (string)line.GetRowField(GoodsIdIndex);
				// salePromotion can be null; InitSPromotion then returns before touching the pay
				// labels.
				salePromotion = Game.PayMsg.GetPayRewardByGoodsId(goodsID);

				CommonPayInfo payInfo = CommonPayObj.GetComponent<CommonPayInfo>();
				if (payInfo != null) 
				{
					payInfo.InitCommonPayInfo(salePromotion,1,true);
				}
			}
		}
	}
	private void DownLoadAssetCallback(string assetName)
	{
		if(!string.IsNullOrEmpty(assetName))
		{
			// Case-insensitive comparison ignores callbacks for icons that are no longer current,
			// such as the icon replaced by InitSPromotion.
			if(_CurrItemIcon.ToLower()==assetName.ToLower())
			{
				ItemIcon.mainTexture = GameAssetCache.LoadTexture(_CurrItemIcon,true,true,true,true,true,null,DownLoadAssetCallback);
			}
		}
	}
	
	public void InitSPromotion() {
		// SaleItemID stays 0 until InitStoreItem sets it; 0 and -1 are skipped.
		if (SaleItemID == 0 || SaleItemID == -1)
			return;
		// 设置物品icon和名字
		long TodayTimeTen = Game.GetServerTimeMilliseconds() / 1000;
		string curTime = ((int)TodayTimeTen).ToTimeFormatStringByQuan(1);
		curTime = curTime + " 23:59:59";
		double TempTime = double.Parse (PayAcvitityList.endDateSeconds(curTime));
		// curCurrency is overwritten from the promotion data for this sale ID.
		curCurrency = ExlField_SaleRandom.GetSPCurrency(SaleItemID);// 做比较转换为int
		float OrginalAmount = ExlField_SaleRandom.GetSPOrginalAmount(SaleItemID);
		int Amount = ExlField_SaleRandom.GetSPAmount(SaleItemID);
		// 读取道具数据
		if (curCurrency == 100) {
			
			int _SaleItemIDRow = ExlField_SaleRandom.GetSPItemId(SaleItemID);
			
			if( salePromotion == null)
				return;
			thisPayID = salePromotion.id;
			
			if( salePromotion.saleIcon == 1 || salePromotion.saleIcon == 0)
			{
				string IconPath = "Textures/Pay/";
				// res must parse as an int or int.Parse throws; values 1 to 5 choose an icon, and
				// any other value leaves _CurrItemIcon unchanged and reloads it.
				switch (int.Parse( salePromotion.res))
				{
				case 1:
					_CurrItemIcon = IconPath + "CZ-hd-zhandou";		
					break;
				case 2:
					_CurrItemIcon = IconPath + "CZ-hd-Power";		
					break;
				case 3:
					_CurrItemIcon = IconPath + "CZ-hd-hangmu";		
					break;
				case 4:
					_CurrItemIcon = IconPath + "CZ-hd-feiji";		
					break;
				case 5:
					_CurrItemIcon = IconPath + "CZ-hd-heping";		
					break;
				}
				ItemIcon.mainTexture = GameAssetCache.LoadTexture(_CurrItemIcon,true,true,true,true,true,null,DownLoadAssetCallback);
			}
			
			payItemInfo = Game.PayMsg.getProductItem(salePromotion.goodsId);
			string curCost = string.Empty;
			string curPrice = string.Empty;
			
			if (payItemInfo != null)
			{
				curPrice = payItemInfo.GetFormat_Price();
				
				// Strips ASCII digits (48 to 57) and the dot (46), leaving the currency prefix:
				// "US$4.99" gives curCost "US$".
				for (int i = 0; i < curPrice.Length; i++)
				{
					int chcharacter = curPrice[i];
					if ((chcharacter >= 48 && chcharacter <= 57) || chcharacter== 46)
					{
					}
					else
					{
						curCost += curPrice[i];
					}
				}
				
				// OrginalAmount of -1 or 0 shows a single price; otherwise the original-price
				// label is the prefix plus GetPrice times payShould divided by 1000000, with two
				// decimals.
				if (OrginalAmount==-1||OrginalAmount==0)
				{
					DiscountObj.SetActive(false);
					PriceObj.SetActive(true);
					Price.text = curPrice;
				}
				else
				{
					DiscountObj.SetActive(true);
					PriceObj.SetActive(false);
					OriginalCost.text = curCost + string.Format("{0:f2}", payItemInfo.GetPrice()*float.Parse(salePromotion.payShould)/1000000);
					Cost.text = curPrice;
				}
			}
			else
			{
				// Without a product entry, the price text falls back to "US$" plus the pay string.
				curPrice = "US$"+salePromotion.pay;
				for (int i = 0; i < curPrice.Length; i++)
				{
					int chcharacter = curPrice[i];
					if ((chcharacter >= 48 && chcharacter <= 57) || chcharacter== 46)
					{
					}
					else
					{
						curCost += curPrice[i];
					}
				}
			
				// float.Parse throws if pay or payShould is not numeric.
				float orininalPrice = float.Parse(salePromotion.pay);
				float curPrice_Price = float.Parse(salePromotion.payShould);
				if (OrginalAmount==-1||OrginalAmount==0)
				{
					DiscountObj.SetActive(false);
					PriceObj.SetActive(true);
					Price.text = curPrice;
				}
				else
				{
					DiscountObj.SetActive(true);
					PriceObj.SetActive(false);
					if( payItemInfo!= null)
					{
						OriginalCost.text = curCost + string.Format("{0:f2}", payItemInfo.GetPrice()*float.Parse(salePromotion.payShould)/1000000);
					}
					Cost.text = curPrice;
				}
			}
		}
	}

	private void SetBuyBtn( int resType = 0 ) 
	{
		// Currencies 1 and 100 share one button sprite set and only 1 shows the gold icons; every
		// other type shows the resource sprites the store manager names for it.
		if( resType == 1 || resType == 100 )
		{
			BuyBtn.normalSprite = "TY_anniu1_huang";
			BuyBtn.hoverSprite = "TY_anniu1_huang";
			BuyBtn.pressedSprite = "TY_anniu1_huang";
			BuyBtn.disabledSprite = "TY_anniu1_huang";
			if (resType == 1)
			{
				SetGoldIcon(true);
			}else
			{
				SetGoldIcon(false);
			}
			SetResIcon(false,0);
		}else
		{
			BuyBtn.normalSprite = "TY_anniu1_lan";
			BuyBtn.hoverSprite = "TY_anniu1_lan";
			BuyBtn.pressedSprite = "TY_anniu1_lan";
			BuyBtn.disabledSprite = "TY_anniu1_lan";
			SetGoldIcon(false);
			SetResIcon(true,resType);
		}
	}

	private void SetDiscount(int costNum, int original)
	{
		// Cost 800 with original 1000 shows both labels; cost 1000 with original 1000, or original
		// 0, shows only the plain price.
		if (original > 0 && costNum != original)
		{
			DiscountObj.SetActive(true);
			PriceObj.SetActive(false);
			SetDiscountPrice(costNum,original);
		}else
		{
			DiscountObj.SetActive(false);
			PriceObj.SetActive(true);
			Price.text = GameCoinUtil.ToQianFenHaoString(costNum);
		}
	}

	private void SetDiscountPrice(int costNum , int original )
	{
		OriginalCost.text = GameCoinUtil.ToQianFenHaoString(original);
		Cost.text = GameCoinUtil.ToQianFenHaoString(costNum);
	}

	private void SetGoldIcon( bool visable )
	{
		for( int i = 0 ; i< GoldIcons.Length ; i++ )
		{
			// The activeSelf check skips SetActive calls that would change nothing.
			if (GoldIcons[i].activeSelf != visable)
			{
				GoldIcons[i].SetActive(visable);
			}
		}
	}

	private void SetResIcon( bool visable , int resType = 0 )
	{
		for( int i = 0 ; i< ResSprs.Length ; i++ )
		{
			if (ResSprs[i].gameObject.activeSelf != visable)
			{
				ResSprs[i].gameObject.SetActive(visable);
			}
			if (visable)
			{
				// Every resource sprite gets the same sprite name for the given type.
				ResSprs[i].spriteName = Game.StoreMgr.GetResSprName(resType);
			}
		}
	}

	public void ClickBuyItem()
	{
		if (curCurrency != 100)
		{
			// Item purchases go through the store manager, then GetRes records which item was
			// bought.
			Game.StoreMgr.BuySaleItem();
			GetRes();
		}
		else
		{
			Btn_PayToPopuForWindow();
		}
	}
	
	public void Btn_PayToPopuForWindow()
	{
		ComponentBase payPopUI= WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pay/PayPopupPayUI");
		// Nothing happens if the window could not be opened.
		if( payPopUI == null)
			return;
		Pay_ToPopup payToPop = (Pay_ToPopup)payPopUI;
		// 设置参数
		if (PriceObj.activeSelf)
		{
			payToPop.InitStoreSale(salePromotion, Price.text, string.Empty);
		}else
		{
			payToPop.InitStoreSale(salePromotion, Cost.text, OriginalCost.text);
		}
	}

	private void GetRes()
	{
		// A new UpdataItem replaces the previous one on every purchase, carrying the item ID and
		// the city UI as parent and position.
		Game.ItemsMgr.UpdataItem = new UpdataItem ();
		Game.ItemsMgr.UpdataItem.ItemID = ItemId;
		Game.ItemsMgr.UpdataItem.ItemParent = WorldUIMain.Instance.CenterCityUI;
		Game.ItemsMgr.UpdataItem.ItemPos = WorldUIMain.Instance.CenterCityUI;
	}
	
	public void ClickPhotoDown()
	{
		// The tip manager can take the click for this item first, in which case no tooltip opens
		// here.
		if (Singleton<TipMessageMgr>.Instance.CanShowGeniusAndItemBox(ItemId))
			return;
		
		if (curCurrency != 100)
		{
			// With no description, the tooltip shows namedes unless it is "0", then the item name;
			// with a description, it shows the name as the title and Dec as the body.
			if (Dec == string.Empty)
			{
				if(namedes != "0")
				{
					DesTipMgr.OnenTip(string.Empty,namedes,gameObject,new Vector3(10,-30,0),false);
				}else
				{
					DesTipMgr.OnenTip(string.Empty,ItemName.text,gameObject,new Vector3(10,-30,0),false);
				}
			}else
			{
				DesTipMgr.OnenTip(ItemName.text,Dec,gameObject,new Vector3(0,-50,0),true);
			}
		}
		else
		{
			Btn_PayToPopuForWindow();
		}
	}
}
