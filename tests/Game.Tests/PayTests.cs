// The pay job through the game's own pay code: a pay screen's buy (SdkforWin.ThroughArgs) asks the game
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
	/// The 24-hour gift's button (TwentyFourHourRewardUI) asks at its start for the new role's gift
	/// pack: TwentyFourHourRewardMgr holds it, counting down from at most GIFT_HOURS, with its
	/// items, and the button shows itself with the time left.
	/// </summary>
	[Fact]
	public void NewRoleIsOfferedTheTwentyFourHourGift()
	{
		bool shown = false;
		Singleton<Game>.Instance.RefreshTwentyFourEve += () => shown = true;
		GameObject button = StandInScene.CreateRoot("TwentyFourHourRewardUI", 1, typeof(TwentyFourHourRewardUI));
		try
		{
			button.SetActive(true);
			Assert.True(Pump(() => shown));
			// the client's estimate of the server's clock may be a second or so behind it
			Assert.InRange(Game.TwentyFourHourRewardMgr.GetCountDown(), EventsShopHandlers.GIFT_HOURS * 3600 - 60, EventsShopHandlers.GIFT_HOURS * 3600 + 5);
			Assert.Equal("1002:5,2001:3", Game.TwentyFourHourRewardMgr.RewardsItems());
			Assert.True(button.activeSelf);
			Assert.True(Frames(() => button.GetComponent<TwentyFourHourRewardUI>().LabelTime.text == DateTimeExtend.ToSmartTimeFormatString((int)Game.TwentyFourHourRewardMgr.GetCountDown())));
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(button);
		}
	}

	/// <summary>
	/// The shop's timed offer button (FullScreenReward, on the main screen WorldUIMain) asks at its
	/// start for the gift packs on sale: PayMgr holds them with their store goods and items, within
	/// their sale times, none bought; the server names the pack to offer, and the button shows.
	/// Clicked, it opens the pack's screen (PayActivityGiftUI, the pack's GiftType 3; one item slot
	/// as its prefab gives it), which shows the sale title and the prices of the pack's PayReward
	/// row (the old price its factor times the price). Its buy (a store build: the Google store
	/// path, not the game server's test buy) asks the server for the order (GetPayThroughArg) and
	/// hands it to the store, which never answers on this player: the game waits, no order is
	/// recorded and nothing is charged.
	/// </summary>
	[Fact]
	public void GiftPacksOnSaleReachThePayManager()
	{
		Assert.True(Pump(() => Game.GetServerTimeSeconds() > 0));
		var charged = Game.Instance.ClientRoleInfo.total_charge;
		new GameObject("Global").AddComponent<SpecialWarShips_SDK>();
		// the game's own start step: log and charge addresses come from the settings
		SdkforWin.InitBaseInfo();
		// the city's main screen, which the scene's sound object lets start in the city
		GameObject sound = StandInScene.CreateRoot("BackSoundMgr", 1, typeof(BackSoundMgr), typeof(Camera), typeof(UICamera));
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 3, typeof(WorldUIMain));
		GameObject screen = StandInScene.CreateRoot("PayActivityGiftUI", 2, typeof(PayActivityGiftUI));
		screen.GetComponent<PayActivityGiftUI>().GetItems = new[] { StandInScene.CreateRoot("GetItem", 2, typeof(PayActivityGetItem)).GetComponent<PayActivityGetItem>() };
		GameAssetCache.CachePrefabs["Prefabs/Pay/PayActivityGiftUI"] = screen;
		GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/BackPanel"] = new GameObject("BackPanel");
		GameObject offer = StandInScene.CreateRoot("FullScreenReward", 1, typeof(FullScreenReward));
		bool testBuy = SdkforWin.isTestBuy;
		try
		{
			sound.SetActive(true);
			main.SetActive(true);
			bool told = false;
			Singleton<Game>.Instance.OnPayRewardEvt += () => told = true;
			offer.SetActive(true);
			Assert.True(Pump(() => told && offer.GetComponent<FullScreenReward>().rewardBtn.activeSelf));
			net_pb.S2CPayReward pack = Assert.Single(Game.PayMsg.PayRewardList);
			Assert.Equal("gift_499", pack.goodsId);
			Assert.Equal("1002:10", pack.reward);
			Assert.True(PayMgr.isAvailable(pack));
			Assert.Equal(1, Game.PayMsg.GetLeftCount(pack));

			offer.SendMessage("OnClickRewardBtn");
			PayActivityGiftUI gift = main.GetComponentInChildren<PayActivityGiftUI>();
			ExlRow row = ExlDataMgr.PayReward.GetRowById(EventsShopHandlers.GIFT_PACKS[0][1]);
			Assert.Equal(ExlDataMgr.GetText(int.Parse(row.GetRowField(ExlField_PayReward.Reward_status).ToString())), gift.Sale.text);
			Assert.Equal("$4.99", gift.CurrentPrice.text);
			Assert.Equal("$9.98", gift.OldPrice.text);

			SdkforWin.isTestBuy = false;
			Game.IsInGamePausding = false;
			gift.ClickGetGift();
			Assert.True(Pump(() => Game.IsInGamePausding));
			Assert.Equal(string.Empty, Pay.PayCheckGoogleMgr.GetStateByPayLoad("order-1"));
			Assert.Equal(charged, Game.Instance.ClientRoleInfo.total_charge);
		}
		finally
		{
			// the game waits for the store with its messages paused; the later tests' game does not
			Game.IsInGamePausding = false;
			SdkforWin.isTestBuy = testBuy;
			GameAssetCache.CachePrefabs.Remove("Prefabs/Pay/PayActivityGiftUI");
			GameAssetCache.CachePrefabs.Remove("Prefabs/CommonPrefab/BackPanel");
			Array.ForEach(new[] { offer, screen, main, sound }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// The weekly first-recharge entry (PayRewardGiftUI): its manager, its time run out, asks for the
	/// gift (PayRewardGiftMgr.Update); the role has paid nothing, so the gift is offered with its
	/// items (EventsShopHandlers.WEEK_GIFT).
	/// </summary>
	[Fact]
	public void WeeklyFirstRechargeEntryOffersItsGift()
	{
		GameObject entry = StandInScene.CreateRoot("PayRewardGiftUI", 1, typeof(PayRewardGiftUI));
		try
		{
			entry.SetActive(true);
			Assert.False(Game.PayRewardGiftManager.IsValid());
			Game.PayRewardGiftManager.Update(20 * 1000);
			Assert.True(Pump(() => Game.PayRewardGiftManager.IsValid()));
			Assert.Equal("1002:10,2001:5", Game.PayRewardGiftManager.RewardsItems());
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(entry);
		}
	}
}
