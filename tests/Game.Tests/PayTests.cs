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
		EnterPayGame();
	}

	/// <summary>
	/// The role in the game (EnterGame) and the pushes that follow the after-enter-game answer handled up
	/// to the last of the pay activities', the seven-day power race's (S2CPowerRankEvent): the pay screens
	/// read them (PayMgr.PromotePayNew, which keeps an earlier entry's until they come).
	/// </summary>
	private void EnterPayGame()
	{
		PromotePayEvent shown = Game.PayMsg.PromotePayNew.Find(e => e.PowerRankEvent != null);
		net_pb.S2CPower7DaysEvent race = shown == null ? null : shown.PowerRankEvent;
		EnterGame("device-pay-test");
		Assert.True(Pump(() => Game.PayMsg.PromotePayNew.Exists(e => e.PowerRankEvent != null && e.PowerRankEvent != race)));
	}

	/// <summary>
	/// The stand-in's clock moved on by the time given from the role's start (Later: the days its pay activities and
	/// power race count), then the role in the game again (EnterPayGame).
	/// </summary>
	private void EnterPayGameLater(TimeSpan later)
	{
		Later(later);
		EnterPayGame();
	}

	/// <summary>
	/// The stand-in's clock (Replies.ClockOffset) moved on by the time given, the role staying in the game, and the
	/// client's clock asked for again (it moves by frames only); a test that moves it puts it back (zero) in its finally.
	/// </summary>
	private static void Later(TimeSpan later)
	{
		Replies.ClockOffset = later;
		Singleton<Game>.Instance.GetServerTimes();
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
		GameObject plan = new GameObject("InvestPlan");
		try
		{
			main.SetActive(true);
			row.SetActive(true);
			plan.AddComponent<PayAcitivityInvestPlanPanel>().OnClickToPayBtn();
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
			Array.ForEach(new[] { plan, row, shop, main }, UnityEngine.Object.DestroyImmediate);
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
		Assert.True(Pump(() => Game.GetServerTimeMilliseconds() > 0));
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

	/// <summary>
	/// The pay activities' screen (PayActivityPanel, over the main screen WorldUIMain; its list entry, goal and
	/// item prefabs blank placeholders) opened, given to the test's body with the main screen.
	/// </summary>
	private static void WithPayActivities(Action<PayActivityPanel, GameObject> test)
	{
		GameObject sound = StandInScene.CreateRoot("BackSoundMgr", 1, typeof(BackSoundMgr), typeof(Camera), typeof(UICamera));
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 3, typeof(WorldUIMain));
		GameObject entry = StandInScene.CreateRoot("PayActivityPanelEntry", 2, typeof(PayActivityPanelEntry));
		GameAssetCache.CachePrefabs["Prefabs/Pay/PayActivityPanelEntry"] = entry;
		GameObject goal = StandInScene.CreateRoot("PayActivityScoreItem", 2, typeof(PayActivityConsumeTatgetItem));
		GameAssetCache.CachePrefabs["Prefabs/Pay/PayActivityScoreItem"] = goal;
		GameObject item = StandInScene.CreateRoot("PayActivityItemList", 2, typeof(PayActivityItemList));
		GameAssetCache.CachePrefabs["Prefabs/Pay/PayActivityItemList"] = item;
		GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/BackPanel"] = new GameObject("BackPanel");
		// the power race's prize, a carrier: its model and its quality's stars
		GameObject model = StandInScene.CreateRoot("CreateModelHelper", 1, typeof(CreateModelHelper));
		GameAssetCache.CachePrefabs["Prefabs/ResourceMgr/CreateModelHelper"] = model;
		GameObject star = StandInScene.CreateRoot("CVBaseStarsPrefab", 1, typeof(UISprite));
		GameAssetCache.CachePrefabs["Prefabs/Base/CVBaseStarsPrefab"] = star;
		GameObject screen = StandInScene.CreateRoot("PayActivityPanel", 3, typeof(PayActivityPanel));
		PayActivityPanel panel = screen.GetComponent<PayActivityPanel>();
		// the tabs' icons move (their tweens)
		Array.ForEach(new[] { panel.BtnIcon1, panel.BtnIcon2, panel.BtnIcon3, panel.BtnIcon4 }, icon => icon.gameObject.AddComponent<TweenPosition>());
		// the tabs' lists lay out their rows, some in a scroll view; the streak reward's button has its sprite
		Array.ForEach(new[] { panel.powerRankPanel.Table, panel.consumePanel_2.Consume_2_Table, panel.continuousPanel.ContinuousItemTable }, list => list.AddComponent<UITable>());
		foreach (GameObject list in new[] { panel.investPlanPanel.InvestTable, panel.continuousPanel.ContinuousPayTable })
		{
			GameObject scroll = new GameObject(list.name + "Scroll");
			scroll.AddComponent<UIPanel>();
			scroll.AddComponent<UIScrollView>();
			scroll.transform.SetParent(list.transform.parent, false);
			list.transform.SetParent(scroll.transform, false);
			list.AddComponent<UITable>();
		}
		panel.continuousPanel.Continuous_RewardItemBtn.gameObject.AddComponent<UISprite>();
		panel.powerRankPanel.PowerRank_RewardCVQua.gameObject.AddComponent<UISprite>();
		try
		{
			sound.SetActive(true);
			main.SetActive(true);
			entry.SetActive(true);
			goal.SetActive(true);
			item.SetActive(true);
			screen.transform.SetParent(main.transform, false);
			screen.SetActive(true);
			panel.InitUI();
			test(panel, main);
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/Pay/PayActivityPanelEntry");
			GameAssetCache.CachePrefabs.Remove("Prefabs/Pay/PayActivityScoreItem");
			GameAssetCache.CachePrefabs.Remove("Prefabs/Pay/PayActivityItemList");
			GameAssetCache.CachePrefabs.Remove("Prefabs/CommonPrefab/BackPanel");
			GameAssetCache.CachePrefabs.Remove("Prefabs/ResourceMgr/CreateModelHelper");
			GameAssetCache.CachePrefabs.Remove("Prefabs/Base/CVBaseStarsPrefab");
			Array.ForEach(new[] { screen, item, goal, entry, main, sound, model, star }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// A ranking window's prefab (its list a wrap content), a blank placeholder cached under its path while the test runs.
	/// </summary>
	private static void WithRankingWindow<T>(string path, Func<T, GameObject> list, Action test) where T : Component
	{
		GameObject window = StandInScene.CreateRoot(typeof(T).Name, 2, typeof(T));
		list(window.GetComponent<T>()).AddComponent<UIWrapContent>();
		GameAssetCache.CachePrefabs[path] = window;
		try
		{
			test();
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove(path);
			UnityEngine.Object.DestroyImmediate(window);
		}
	}

	/// <summary>
	/// The pay activities' screen opens on the seven-day power race (PayActivityPowerRankPanel: the entry's
	/// S2CPowerRankEvent, first before the pay activities by Rank: the spenders' ranking, the growth fund,
	/// the continuous pay); its ranking button opens the race's ranking (PayActivityPowerRankDetail), which
	/// ranks the server's roles by power: the role first, under its name.
	/// </summary>
	[Fact]
	public void PowerRaceRanksTheRolesByPower()
	{
		WithPayActivities((panel, main) =>
		{
			Assert.Equal(new[] { "Seven-Day Power Race", "Big Spender", "Growth Fund", "Daily Recharge" }, new[] { panel.BtnTitleLab1.text, panel.BtnTitleLab2.text, panel.BtnTitleLab3.text, panel.BtnTitleLab4.text });
			Assert.True(panel.powerRankPanel.gameObject.activeSelf);
			WithRankingWindow<PayActivityPowerRankDetail>("Prefabs/Pay/PayActivityPowerRankPanel", w => w.ListTable, () =>
			{
				panel.powerRankPanel.OnClickRank();
				PayActivityPowerRankDetail ranking = main.GetComponentInChildren<PayActivityPowerRankDetail>();
				Assert.True(Pump(() => ranking.MyRankLabel.text == "1"));
				Assert.Equal(Game.Instance.ClientRoleInfo.city_name, ranking.MyNameLabel.text);
				Assert.Equal(Game.Instance.ClientRoleInfo.role_id, Assert.Single(Game.PayMsg.PowerRankEventRankList.rankings).role_id);
			});
		});
	}

	/// <summary>
	/// While the power race runs, its tab counts down its prize's time (a carrier, its Type 3 row): the time left
	/// to the race's end, the countdown on.
	/// </summary>
	[Fact]
	public void PowerRacePrizeCountsDownWhileTheRaceRuns()
	{
		WithPayActivities((panel, main) =>
		{
			net_pb.S2CPower7DaysEvent race = Game.PayMsg.PromotePayNew.Find(e => e.PowerRankEvent != null).PowerRankEvent;
			long left = race.endTime - Game.GetServerTimeMilliseconds() / 1000;
			Assert.InRange(Game.PayMsg.PowerRank_RewardCVTime, left - 5, left);
			Assert.True(Game.PayMsg.IsPowerRankCD);
		});
	}

	/// <summary>
	/// A power goal of the client's table that the server's race does not list (its goal 2 missing) gets no
	/// mark on the race's tab, which still opens: the role past the goals listed, its bar is full.
	/// </summary>
	[Fact]
	public void PowerRaceTabOpensWithAGoalTheServerDoesNotList()
	{
		Game.PayMsg.PromotePayNew.Find(e => e.PowerRankEvent != null).PowerRankEvent.rewards.RemoveAll(r => r.rewardId == 2);
		WithPayActivities((panel, main) =>
		{
			Assert.True(panel.powerRankPanel.gameObject.activeSelf);
			Assert.Equal(1f, panel.powerRankPanel.PowerTargetSlider.value);
		});
	}

	/// <summary>
	/// The power race over (its seven days passed, still shown its OverShow day): its tab's claim button
	/// (PayActivityPowerRankPanel.OnClickDailyGetBtn) takes the prize of its first (its Type 3 row), the
	/// carrier its item names: the carrier comes into the role's fleet and the prize shows taken.
	/// </summary>
	[Fact]
	public void PowerRacePrizeGoesToItsFirstOnceOver()
	{
		GameObject success = StandInScene.CreateRoot("CVGetSuccessPanel", 2, typeof(CVGetSuccessUI));
		GameAssetCache.CachePrefabs["Prefabs/Base/CVGetSuccessPanel"] = success;
		try
		{
			// the race's days are over on the server: the role started seven days and an hour ago
			EnterPayGameLater(TimeSpan.FromDays(EventsShopHandlers.POWER_RANK_DAYS).Add(TimeSpan.FromHours(1)));
			WithPayActivities((panel, main) =>
			{
				panel.powerRankPanel.OnClickDailyGetBtn();
				net_pb.S2CPower7DaysEvent race = Game.PayMsg.PromotePayNew.Find(e => e.PowerRankEvent != null).PowerRankEvent;
				Assert.True(Pump(() => race.rewards.Find(r => r.rewardId == 3).state == EventsShopHandlers.REWARD_TAKEN));
				Assert.True(Game.CVMgr.CVInfoList.Exists(c => c.infoId == ExlField_Item.GetItemArg1(5101)));
			});
		}
		finally
		{
			Later(TimeSpan.Zero);
			GameAssetCache.CachePrefabs.Remove("Prefabs/Base/CVGetSuccessPanel");
			UnityEngine.Object.DestroyImmediate(success);
		}
	}

	/// <summary>
	/// The spenders' tab (PayActivityConsume_2Panel, single consume) asks for the role's place among the
	/// spenders: none before it spends gold, first once it bought an item; its ranking button opens the
	/// spenders' ranking (PayActivityCostRankPanel), which shows the gold it spent.
	/// </summary>
	[Fact]
	public void SpendersTabRanksTheGoldSpent()
	{
		WithPayActivities((panel, main) =>
		{
			panel.OnClickBtn2();
			Assert.True(Pump(() => panel.consumePanel_2.Consume_2_MyRankLab.text.EndsWith("0")));
			Assert.True(GameSendMsg.C2SItemBuy(1001));
			Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(1001) > 0));
			panel.OnClickBtn2();
			Assert.True(Pump(() => panel.consumePanel_2.Consume_2_MyRankLab.text.EndsWith("1")));
			WithRankingWindow<PayActivityCostRankPanel>("Prefabs/Pay/PayActivityCostRankPanel", w => w.ListTable, () =>
			{
				panel.consumePanel_2.OnClickRank();
				PayActivityCostRankPanel ranking = main.GetComponentInChildren<PayActivityCostRankPanel>();
				Assert.True(Pump(() => ranking.MyRankLabel.text == "1"));
				Assert.Equal(ExlDataMgr.Item.GetRowById(1001).GetRowField(ExlField_Item.Cost).ToString(), ranking.MyCostLabel.text);
			});
		});
	}

	/// <summary>
	/// The spenders' ranking over (the role started seven days and an hour ago), the role, the first of the
	/// spenders (it bought an item), is mailed its place's reward at its next entry: a system mail (MailMgr's)
	/// titled with the ranking, telling the place, with the items of the CostRank row of places 1 to 1 to take.
	/// </summary>
	[Fact]
	public void SpendersRankingOverMailsThePlacesReward()
	{
		Assert.True(GameSendMsg.C2SItemBuy(1001));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(1001) > 0));
		try
		{
			EnterPayGameLater(TimeSpan.FromDays(7).Add(TimeSpan.FromHours(1)));
			net_pb.S2CMaillInfo mail = null;
			Assert.True(Frames(() => (mail = System.Linq.Enumerable.FirstOrDefault(System.Linq.Enumerable.SelectMany(Game.MailMgr.MailGroupList.Values, g => g.GroupMail.mails), m => m.title == "Big Spender")) != null));
			Assert.Equal(SocialHandlers.SYSTEM_GROUP, mail.group);
			Assert.Equal("My rank: 1", mail.content);
			Assert.Equal(new long[] { 1002, 2001 }, mail.accessory.rewards.rewards.ConvertAll(r => r.arg1).ToArray());
			Assert.Equal(new[] { 20, 10 }, mail.accessory.rewards.rewards.ConvertAll(r => r.arg2).ToArray());
		}
		finally
		{
			Later(TimeSpan.Zero);
		}
	}

	/// <summary>
	/// The spenders' ranking ending while the role is in the game (the server's clock moved on seven days and an hour, no new
	/// entry): the server's tick mails the first of the spenders its place's reward, and tells the growth fund, ended
	/// with no OverShow time, over: the pay activities' list drops it.
	/// </summary>
	[Fact]
	public void SpendersRankingEndingInTheGameMailsThePlacesReward()
	{
		Assert.True(GameSendMsg.C2SItemBuy(1001));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(1001) > 0));
		Assert.True(Game.PayMsg.PromotePayNew.Exists(e => e.PromotePay != null && e.PromotePay.promotePayId == 102));
		try
		{
			Later(TimeSpan.FromDays(7).Add(TimeSpan.FromHours(1)));
			Assert.True(Frames(() => System.Linq.Enumerable.Any(System.Linq.Enumerable.SelectMany(Game.MailMgr.MailGroupList.Values, g => g.GroupMail.mails), m => m.title == "Big Spender" && m.content == "My rank: 1")));
			Assert.True(Frames(() =>
			{
				Singleton<Game>.Instance.Update(Time.deltaTime);
				return !Game.PayMsg.PromotePayNew.Exists(e => e.PromotePay != null && e.PromotePay.promotePayId == 102);
			}));
		}
		finally
		{
			Later(TimeSpan.Zero);
		}
	}

	/// <summary>
	/// The spenders' ranking just over (the role started seven days and ten minutes ago) is still shown for
	/// its OverShow half hour (S2CPromoteOverShowList): its tab stays on the pay activities' screen, its time
	/// counting down the rest of it, while the growth fund and the continuous pay, ended with no such time,
	/// are dropped (S2CPromoteOver).
	/// </summary>
	[Fact]
	public void EndedSpendersRankingStaysShownItsOverShowTime()
	{
		try
		{
			EnterPayGameLater(TimeSpan.FromDays(7).Add(TimeSpan.FromMinutes(10)));
			Assert.True(Frames(() =>
			{
				Singleton<Game>.Instance.Update(Time.deltaTime);
				return !Game.PayMsg.PromotePayNew.Exists(e => e.PromotePay != null && (e.PromotePay.promotePayId == 102 || e.PromotePay.promotePayId == 104));
			}));
			WithPayActivities((panel, main) =>
			{
				Assert.Equal("Big Spender", panel.BtnTitleLab2.text);
				Assert.True(Frames(() =>
				{
					Singleton<Game>.Instance.Update(Time.deltaTime);
					return panel.BtnTimeLab2.text != string.Empty;
				}));
				Assert.InRange(Game.PayMsg.promoteCDTime2, 1, 20 * 60);
			});
		}
		finally
		{
			Later(TimeSpan.Zero);
		}
	}

	/// <summary>
	/// The growth fund's tab (PayAcitivityInvestPlanPanel) buys the fund for its GrowthCost in gold: its
	/// buy button goes, and the fund's row of the headquarters' level reached can be taken (its GetBtn).
	/// </summary>
	[Fact]
	public void GrowthFundIsBoughtForItsGold()
	{
		WithPayActivities((panel, main) =>
		{
			panel.OnClickBtn3();
			Assert.True(panel.investPlanPanel.FunBtn.activeSelf);
			long gold = Game.Instance.ClientRoleInfo.gold;
			panel.investPlanPanel.OnClickInvestBtn();
			Assert.True(Pump(() => !panel.investPlanPanel.FunBtn.activeSelf));
			Assert.Equal(gold - 500, Game.Instance.ClientRoleInfo.gold);
			net_pb.S2CPromotePay fund = Game.PayMsg.PromotePayNew.Find(e => e.PromotePay != null && e.PromotePay.promotePayId == 102).PromotePay;
			Assert.Equal(1, fund.condValue);
			Assert.Equal(new[] { EventsShopHandlers.REWARD_TO_TAKE, EventsShopHandlers.REWARD_OUT_OF_REACH }, fund.rewards.ConvertAll(r => r.state).ToArray());
		});
	}

	/// <summary>
	/// The continuous pay's tab (PayActivityContinuousPanel) shows its days' rewards out of reach: they need
	/// a payment, which never completes here, so its streak reward's button stays disabled.
	/// </summary>
	[Fact]
	public void ContinuousPayRewardsStayOutOfReach()
	{
		WithPayActivities((panel, main) =>
		{
			panel.OnClickBtn4();
			Assert.True(panel.continuousPanel.gameObject.activeSelf);
			Assert.False(panel.continuousPanel.Continuous_RewardItemBtn.enabled);
			net_pb.S2CPromotePay days = Game.PayMsg.PromotePayNew.Find(e => e.PromotePay != null && e.PromotePay.promotePayId == 104).PromotePay;
			Assert.True(days.rewards.TrueForAll(r => r.state == EventsShopHandlers.REWARD_OUT_OF_REACH));
		});
	}

	/// <summary>
	/// The score ranking (PayActivityRankActivity, the pay activity of PromoteID 8; its rank row prefab a
	/// blank placeholder) runs in the role's second week (its Register days on), when the others are over
	/// and told so: its tab, the second after the power race's, opens it. It counts the points the daily
	/// missions earn while it runs: a mission's reward taken, the screen shows the role's points and lists
	/// the role first, under its name, by its points.
	/// </summary>
	[Fact]
	public void ScoreRankingListsTheRolesByTheirPoints()
	{
		WithScoreRanking(() =>
		{
			Assert.True(GameSendMsg.C2SDoDailyMission(101, (int)QuestTab.QUEST_TAB_DAILY));
			Assert.True(Pump(() => Game.QuestMgr.dailyMissionList.Exists(m => m.id == 101 && m.state == (int)QuestState.QUEST_STATE_FINISHED)));
			Assert.True(GameSendMsg.C2SDeliverMission((int)QuestTab.QUEST_TAB_DAILY, 101));
			Assert.True(Pump(() => !Game.QuestMgr.dailyMissionList.Exists(m => m.id == 101 && m.state == (int)QuestState.QUEST_STATE_FINISHED)));
		}, (panel, contest) =>
		{
			Assert.Equal("Commander's Contest", panel.BtnTitleLab2.text);
			ActivityDetailRankItem first = contest.RanktableOb.GetComponentsInChildren<ActivityDetailRankItem>(true)[0];
			Assert.True(Pump(() => first.gameObject.activeSelf && contest.MyPointLabel.text.Contains("10")));
			Assert.Equal(Game.Instance.ClientRoleInfo.city_name, first.Dec2.text);
			Assert.Equal("10", first.Dec3.text);
			Assert.Equal("My points:[FD9530][u]10[/u][-]", contest.MyPointLabel.text);
			Assert.EndsWith(":[FD9530]1[-]", contest.MyRankLabel.text);
		});
	}

	/// <summary>
	/// The score ranking's tab left for the first tab before its score's reply came, and chosen again: it asks
	/// again and shows the role's points.
	/// </summary>
	[Fact]
	public void ScoreRankingLeftBeforeItsReplyAsksAgain()
	{
		int scores = 0;
		Game.OnS2CScoreActivityScore scored = info => scores++;
		Singleton<Game>.Instance.S2CScoreActivityScoreEve += scored;
		try
		{
			WithScoreRanking(() => { }, (panel, contest) =>
			{
				panel.OnClickBtn1();
				Assert.False(contest.gameObject.activeSelf);
				Assert.True(Pump(() => scores == 1));
				panel.OnClickBtn2();
				Assert.True(Pump(() => contest.MyPointLabel.text == "My points:[FD9530][u]0[/u][-]"));
			});
		}
		finally
		{
			Singleton<Game>.Instance.S2CScoreActivityScoreEve -= scored;
		}
	}

	/// <summary>
	/// The score ranking tests' setting: the ranking's row and screen prefabs held, the role in its second week (the
	/// ranking's Register days on) and the other activities told over (the managers' frame update, as Global.Update runs
	/// it, drops them), then ready run; the activities' panel opened and its score ranking's tab (the second, after the
	/// power race's) chosen: the test runs with the panel and the ranking's screen under it.
	/// </summary>
	private void WithScoreRanking(Action ready, Action<PayActivityPanel, PayActivityRankActivity> test)
	{
		GameObject row = StandInScene.CreateRoot("ActivityDetailRankItem", 1, typeof(ActivityDetailRankItem));
		row.GetComponent<ActivityDetailRankItem>().Back.AddComponent<UISprite>();
		GameAssetCache.CachePrefabs["Prefabs/Activity/ActivityDetailRankItem"] = row;
		GameObject screen = StandInScene.CreateRoot("PayActivityRankActivity", 2, typeof(PayActivityRankActivity));
		GameAssetCache.CachePrefabs["Prefabs/Pay/PayActivityRankActivity"] = screen;
		try
		{
			EnterPayGameLater(TimeSpan.FromDays((int)ExlDataMgr.PromotePayNew.GetRowById(103).GetRowField(ExlField_PromotePayNew.Register)).Add(TimeSpan.FromHours(1)));
			Assert.True(Frames(() =>
			{
				Singleton<Game>.Instance.Update(Time.deltaTime);
				return !Game.PayMsg.PromotePayNew.Exists(e => e.PromotePay != null && e.PromotePay.promotePayId != 103);
			}));
			ready();
			screen.SetActive(true);
			WithPayActivities((panel, main) =>
			{
				panel.OnClickBtn2();
				// the prefab's placeholder, copied under the panel, leaves the scene (it would take the replies too)
				screen.SetActive(false);
				test(panel, main.GetComponentInChildren<PayActivityRankActivity>());
			});
		}
		finally
		{
			Later(TimeSpan.Zero);
			GameAssetCache.CachePrefabs.Remove("Prefabs/Activity/ActivityDetailRankItem");
			GameAssetCache.CachePrefabs.Remove("Prefabs/Pay/PayActivityRankActivity");
			Array.ForEach(new[] { screen, row }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// The growth fund bought and the headquarters raised to a later row's Level (the GM command line's "setbuilding"):
	/// the server's tick tells the fund's row to take, and the row's button on the fund's tab (PayActivityPanelEntry's
	/// GetBtn) claims it: its Fund in gold comes, the row shows taken; clicked again it is refused with its tip, no gold.
	/// </summary>
	[Fact]
	public void GrowthFundRowClaimedFromItsButtonGivesItsGoldOnce()
	{
		WithPayActivities((panel, main) =>
		{
			panel.OnClickBtn3();
			panel.investPlanPanel.OnClickInvestBtn();
			Assert.True(Pump(() => !panel.investPlanPanel.FunBtn.activeSelf));
			ExlRow row = ExlField_GrowthFund.GetEntryListsByType(102).Find(r => (int)r.GetRowField(ExlField_GrowthFund.Level) > 1);
			int id = (int)row.GetRowField(ExlField_GrowthFund.ID);
			Assert.True(GMCommon.Execute("setbuilding " + (int)BuildingType.CVBase + " " + row.GetRowField(ExlField_GrowthFund.Level)));
			Func<net_pb.PBPromotePayReward> reward = () => Game.PayMsg.PromotePayNew.Find(e => e.PromotePay != null && e.PromotePay.promotePayId == 102).PromotePay.rewards.Find(r => r.rewardId == id);
			Assert.True(Pump(() => reward().state == EventsShopHandlers.REWARD_TO_TAKE));
			// the fund's tab opened again shows the row to take
			panel.OnClickBtn3();
			PayActivityPanelEntry entry = Array.Find(panel.investPlanPanel.InvestTable.GetComponentsInChildren<PayActivityPanelEntry>(), e => e.RewardId == id);
			Assert.True(entry.GetBtn.activeSelf);
			long gold = Game.Instance.ClientRoleInfo.gold;
			entry.GetBtn.SendMessage("OnClick");
			Assert.True(Pump(() => reward().state == EventsShopHandlers.REWARD_TAKEN && Game.Instance.ClientRoleInfo.gold == gold + (int)row.GetRowField(ExlField_GrowthFund.Fund)));
			entry.GetBtn.SendMessage("OnClick");
			string refused = ExlDataMgr.GetTranslation(ExlDataMgr.Cue.GetRowById(SocialHandlers.GIFT_GONE).GetRowField(ExlField_Cue.CueText).ToString());
			Assert.True(Frames(() => ErrorText() == refused));
			Assert.Equal(gold + (int)row.GetRowField(ExlField_GrowthFund.Fund), Game.Instance.ClientRoleInfo.gold);
		});
	}

	/// <summary>
	/// The power race's first goal, reached by the new role's power, shows its claim on the race's tab
	/// (PayActivityConsumeTatgetItem's CanGetObj); clicked, it is claimed (C2S_POWER7DAYS_GOAL_REWARD): the
	/// goal's items come into the bag and it shows taken.
	/// </summary>
	[Fact]
	public void PowerGoalClaimedFromItsButtonGivesItsItems()
	{
		WithPayActivities((panel, main) =>
		{
			PayActivityConsumeTatgetItem goal = Array.Find(panel.powerRankPanel.ScoreParent.GetComponentsInChildren<PayActivityConsumeTatgetItem>(), g => g.RewardId == 1);
			Assert.True(goal.CanGetObj.activeSelf);
			ExlRow row = ExlDataMgr.PowerRankEventDetail.GetRowById(1);
			int item = (int)row.GetRowField(ExlField_PowerRankDetail.RewardID_1);
			int count = Game.ItemsMgr.ItemOwnCount(item);
			goal.CanGetObj.SendMessage("OnClick");
			net_pb.S2CPower7DaysEvent race = Game.PayMsg.PromotePayNew.Find(e => e.PowerRankEvent != null).PowerRankEvent;
			Assert.True(Pump(() => race.rewards.Find(r => r.rewardId == 1).state == EventsShopHandlers.REWARD_TAKEN));
			Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(item) == count + (int)row.GetRowField(ExlField_PowerRankDetail.RewardNUM_1)));
		});
	}
}
