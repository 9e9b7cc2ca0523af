// The pay job through the game's own pay code: the pay screen's SdkforWin.ThroughArgs asks the game
// server stand-in for the order (GetPayThroughArg), and the store that the order is handed to never
// answers on this player: the game waits, unpaid. The gold shop's packs (Pay rows) are checked by the
// stand-in and go on to the game server's test buy, never granted. The gift packs the pay screens
// offer (the 24-hour gift, the packs on sale) come from the stand-in's events and shop part
// (stubs/GameServer/EventsShopHandlers).
using System;
using GameServer;
using UnityEngine;
using Xunit;

public class PayTests : GameSession
{
	public PayTests()
	{
		// what Global's start does first: the texts and translations, from Resources/Data
		Singleton<ExlDataMgr>.Instance.InitBase();
		EnterGame("device-pay-test");
	}

	[Fact]
	public void StorePurchaseOnThisPlayerEndsUnpaid()
	{
		var chargedBefore = Game.Instance.ClientRoleInfo.total_charge;
		new GameObject("Global").AddComponent<SpecialWarShips_SDK>();
		// the game's own start step: log and charge addresses come from the settings
		SdkforWin.InitBaseInfo();
		// a store build: the Google store path, not the game server's test buy
		bool testBuy = SdkforWin.isTestBuy;
		SdkforWin.isTestBuy = false;
		Game.IsInGamePausding = false;
		try
		{
			// the pay screen's buy button; the server's answer (the order) hands it to the store
			SdkforWin.ThroughArgs("com.special.ageofsail.strategygames.001.gem");
			Assert.True(Pump(() => Game.IsInGamePausding));
			// the store never answers on this player: no order is recorded and nothing is charged
			Assert.Equal(string.Empty, Pay.PayCheckGoogleMgr.GetStateByPayLoad("order-1"));
			Assert.Equal(chargedBefore, Game.Instance.ClientRoleInfo.total_charge);
		}
		finally
		{
			// the game waits for the store with its messages paused; the later tests' game does not
			Game.IsInGamePausding = false;
			SdkforWin.isTestBuy = testBuy;
		}
	}

	/// <summary>
	/// The gold shop (PayUIS, as the invest plan's pay button opens it over the main screen; its
	/// pack row prefab payInfo) lists the channel's gold packs (Pay rows) with their prices for the
	/// platform; a pack's buy button is checked by the server and goes on to the game server's
	/// test buy (this build's unset platform), which is never granted: no gold comes and nothing is
	/// charged.
	/// </summary>
	[Fact]
	public void GoldShopShowsThePacksAndStaysUnpaid()
	{
		SdkforWin.InitBaseInfo();
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 3, typeof(WorldUIMain));
		GameObject shop = StandInScene.CreateRoot("PayUIS", 2, typeof(PayUIS));
		shop.GetComponent<PayUIS>().PayListPrefabs.AddComponent<UIPanel>();
		GameAssetCache.CachePrefabs["Prefabs/Pay/PayUIS"] = shop;
		GameObject row = StandInScene.CreateRoot("payList", 2, typeof(payInfo));
		GameAssetCache.CachePrefabs["Prefabs/Pay/payList"] = row;
		GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/BackPanel"] = new GameObject("BackPanel");
		try
		{
			main.SetActive(true);
			row.SetActive(true);
			new GameObject("InvestPlan").AddComponent<PayAcitivityInvestPlanPanel>().OnClickToPayBtn();
			payInfo[] packs = null;
			Assert.True(Frames(() => (packs = Array.FindAll(main.GetComponentsInChildren<payInfo>(), p => p.gameObject.activeInHierarchy)).Length == 2));
			Assert.Equal(new[] { "$4.99", "$9.99" }, Array.ConvertAll(packs, p => p.payForMoney.text));
			Assert.Equal("500 G", packs[0].moneyCount_Label.text);

			var gold = Game.Instance.ClientRoleInfo.gold;
			var charged = Game.Instance.ClientRoleInfo.total_charge;
			bool ordered = false;
			Game.Instance.S2CThroughArgEvent += arg => ordered = true;
			packs[0].Btn_Pay();
			Assert.True(Pump(() => ordered));
			Assert.False(Pump(() => Game.Instance.ClientRoleInfo.gold != gold));
			Assert.Equal(charged, Game.Instance.ClientRoleInfo.total_charge);
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/Pay/PayUIS");
			GameAssetCache.CachePrefabs.Remove("Prefabs/Pay/payList");
			GameAssetCache.CachePrefabs.Remove("Prefabs/CommonPrefab/BackPanel");
			Array.ForEach(new[] { row, shop, main }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// The 24-hour gift screen asks for the new role's gift pack: TwentyFourHourRewardMgr shows it,
	/// counting down from at most GIFT_HOURS, with its items.
	/// </summary>
	[Fact]
	public void NewRoleIsOfferedTheTwentyFourHourGift()
	{
		bool shown = false;
		Singleton<Game>.Instance.RefreshTwentyFourEve += () => shown = true;
		Game.TwentyFourHourRewardMgr.InitTwentyFourHourRewardMgr();
		Assert.True(Pump(() => shown));
		// the client's estimate of the server's clock may be a second or so behind it
		Assert.InRange(Game.TwentyFourHourRewardMgr.GetCountDown(), EventsShopHandlers.GIFT_HOURS * 3600 - 60, EventsShopHandlers.GIFT_HOURS * 3600 + 5);
		Assert.Equal("1002:5,2001:3", Game.TwentyFourHourRewardMgr.RewardsItems());
	}

	/// <summary>
	/// The server's gift-pack list (CheckVersionMgr.HotUpdateGD asks for it): PayMgr holds the
	/// packs on sale with their store goods and items, within their sale times, none bought; the
	/// pack's screen shows it.
	/// </summary>
	[Fact]
	public void GiftPacksOnSaleReachThePayManager()
	{
		Assert.True(Pump(() => Game.GetServerTimeSeconds() > 0));
		bool told = false;
		Singleton<Game>.Instance.OnPayRewardEvt += () => told = true;
		Assert.True(GameSendMsg.C2SGetPayRewardsNew());
		Assert.True(Pump(() => told));
		net_pb.S2CPayReward pack = Assert.Single(Game.PayMsg.PayRewardList);
		Assert.Equal("gift_499", pack.goodsId);
		Assert.Equal("1002:10", pack.reward);
		Assert.True(PayMgr.isAvailable(pack));
		Assert.Equal(1, Game.PayMsg.GetLeftCount(pack));

		// the gift pack's screen (PayActivityGiftUI; one item slot as its prefab gives it) shows the
		// sale title and the prices of the pack's PayReward row (the old price its factor times the
		// price)
		GameObject screen = StandInScene.CreateRoot("PayActivityGiftUI", 2, typeof(PayActivityGiftUI));
		PayActivityGiftUI gift = screen.GetComponent<PayActivityGiftUI>();
		gift.GetItems = new[] { StandInScene.CreateRoot("GetItem", 2, typeof(PayActivityGetItem)).GetComponent<PayActivityGetItem>() };
		screen.SetActive(true);
		gift.InitPayActivityGiftUI(pack);
		ExlRow row = ExlDataMgr.PayReward.GetRowById(EventsShopHandlers.GIFT_PACKS[0][1]);
		Assert.Equal(ExlDataMgr.GetText(int.Parse(row.GetRowField(ExlField_PayReward.Reward_status).ToString())), gift.Sale.text);
		Assert.Equal("$4.99", gift.CurrentPrice.text);
		Assert.Equal("$9.98", gift.OldPrice.text);
		UnityEngine.Object.DestroyImmediate(screen);
	}
}
