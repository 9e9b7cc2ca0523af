// The events and shop jobs from their screens (LotteryUI's draws, CapsuleToysPanel's lever,
// StoreUI's black-market refresh, MunitionsShop and ItemCostUI's exchange, ZeroGoldBuyUI's buy)
// or through the game's own request senders (GameSendMsg, as QuestItemMgr, ItemUI,
// BlackMarketItem and LoginRewardItem send them), and reply handlers (GameProcessMsg), against the game server stand-in's events and shop
// part (stubs/GameServer/EventsShopHandlers): the lucky wheel, the daily missions from offered to
// reward taken and the activity points they earn, the bag's chests, the black market, the
// munitions exchange, the capsule toys, the login rewards, buying for gold and VIP, the egg draws
// (resupply and box gacha) and the zero-gold offer.
using System;
using System.Collections.Generic;
using System.Threading;
using GameServer;
using net_pb;
using UnityEngine;
using Xunit;

public class EventsShopTests : GameSession
{
	public EventsShopTests()
	{
		EnterGame("device-events-shop-test");
	}

	/// <summary>
	/// The lottery screen asks for the wheel: its slots land in LotteryMgr.LotteryList, its chests in
	/// BoxList, and a wheel slot built from a chest entry opens the chest panel (IsBox).
	/// </summary>
	[Fact]
	public void LotteryWheelReachesTheLotteryManager()
	{
		bool told = false;
		Singleton<Game>.Instance.LotteryInfoResp += () => told = true;
		Assert.True(GameSendMsg.C2SGetLotteryInfo());
		Assert.True(Pump(() => told && Game.LotteryMgr.BoxList.Count > 0));
		Assert.Equal(EventsShopHandlers.WHEEL_SLOTS, Game.LotteryMgr.LotteryList.Count);

		LotteryItem chest = new GameObject("slot").AddComponent<LotteryItem>();
		chest.Init(0, Game.LotteryMgr.LotteryList[EventsShopHandlers.WHEEL_CHEST_EVERY - 1]);
		Assert.True(chest.IsBox);
		chest.Init(0, Game.LotteryMgr.LotteryList[0]);
		Assert.False(chest.IsBox);
	}

	/// <summary>
	/// The lottery screen (LotteryUI; its slot, backdrop and gain effect prefabs, the scene's sound
	/// object BackSoundMgr and UI camera, as blank placeholders): its
	/// first look at the wheel gives the day's free draw, shown on the free button; the free draw's
	/// slot stack comes into the bag and the free draw is used. Without the coins, the ten draws'
	/// button opens the coin window (ItemBox 35, over the main screen WorldUIMain), whose row of the
	/// coin item bought uses it; the ten draws take GameConfig 65's coins and give the next slot's
	/// stack ten times over.
	/// </summary>
	[Fact]
	public void LotteryScreenDrawsFreeThenTen()
	{
		Game.LotteryMgr.LotteryList.Clear();
		GameObject slot = StandInScene.CreateRoot("LotteryItem", 1, typeof(LotteryItem));
		GameAssetCache.CachePrefabs["Prefabs/Lottery/LotteryItem"] = slot;
		GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/BackPanel"] = new GameObject("BackPanel");
		GameObject sound = StandInScene.CreateRoot("BackSoundMgr", 1, typeof(BackSoundMgr), typeof(Camera), typeof(UICamera));
		sound.SetActive(true);
		GameObject screen = StandInScene.CreateRoot("LotteryUI", 1, typeof(LotteryUI));
		LotteryUI lottery = screen.GetComponent<LotteryUI>();
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 3, typeof(WorldUIMain));
		GameObject[] window = ItemWindow();
		GameObject effect = StandInScene.CreateRoot("GetResourceNumEffect", 1, typeof(GetResourceNumEffect));
		GameAssetCache.CachePrefabs["Prefabs/GetResourceEffect/GetResourceNumEffect"] = effect;
		try
		{
			main.SetActive(true);
			screen.SetActive(true);
			Assert.True(Pump(() => lottery.FreeBtn.gameObject.activeSelf && lottery.ItemParent.transform.childCount == EventsShopHandlers.WHEEL_SLOTS));
			int wished = 0;
			Singleton<Game>.Instance.WishingResp += info => wished++;

			lottery.PressFreeBtnDown();
			lottery.ClickFreeDrawLotteryBtn();
			Assert.True(Pump(() => wished == 1));
			Assert.Equal(0, Singleton<Game>.Instance.RoleData[EventsShopHandlers.WISH_FREE_DATA]);
			Assert.False(lottery.FreeBtn.gameObject.activeSelf);
			Assert.Equal(2, Game.ItemsMgr.ItemOwnCount(1002));

			Assert.True(GameSendMsg.C2SItemBuy(6001));
			Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(6001) == 1));
			lottery.PressBtn10Down();
			UseFromItemWindow(main, 6001);
			Assert.True(Pump(() => Singleton<Game>.Instance.ClientRoleInfo.chip == 1000));
			lottery.PressBtn10Down();
			lottery.ClickDrawLottery10Btn();
			Assert.True(Pump(() => wished == 2));
			Assert.Equal(100, Singleton<Game>.Instance.ClientRoleInfo.chip);
			Assert.Equal(30, Game.ItemsMgr.ItemOwnCount(2001));
			Assert.Equal("100", lottery.MyLotteryCoins.text);
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/Lottery/LotteryItem");
			GameAssetCache.CachePrefabs.Remove("Prefabs/CommonPrefab/BackPanel");
			UnityEngine.Object.DestroyImmediate(screen);
			UnityEngine.Object.DestroyImmediate(slot);
			UnityEngine.Object.DestroyImmediate(sound);
			DropItemWindow(window);
			GameAssetCache.CachePrefabs.Remove("Prefabs/GetResourceEffect/GetResourceNumEffect");
			Array.ForEach(new[] { main, effect }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// Daily missions: the refresh fills QuestMgr's lists by kind; starting one puts it under way,
	/// which the world's bottom bar (WorldBottomCity) counts on its quest button;
	/// asking for its reward before it has finished changes nothing; once finished, the reward
	/// takes it off the list.
	/// </summary>
	[Fact]
	public void DailyMissionGoesFromOfferedToRewardTaken()
	{
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 1, typeof(WorldUIMain));
		main.SetActive(true);
		WorldBottomCity bar = WorldUIMain.Instance.BottomUI;
		StandInScene.FillReferences(bar, 2);
		S2CDailyMissionInfo mission;
		bool listed = false;
		Game.OnS2CDailyMission told = info => listed = true;
		Singleton<Game>.Instance.DailyMissionEvt += told;
		try
		{
			Assert.True(GameSendMsg.C2SDailyMissionRefresh(0, 0));
			Assert.True(Pump(() => listed && Game.QuestMgr.dailyMissionList.Count == 2));
			Assert.Single(Game.QuestMgr.VIPMissionList);
			Assert.Single(Game.QuestMgr.AllianceMissionList);
			Assert.False(bar.QuestAcceptSpr.activeSelf);

			mission = Game.QuestMgr.dailyMissionList[0];
			Assert.Equal((int)QuestState.QUEST_STATE_INIT, mission.state);
			Assert.True(GameSendMsg.C2SDoDailyMission(mission.id, mission.type));
			Assert.True(Pump(() => Game.QuestMgr.dailyMissionList[0].state == (int)QuestState.QUEST_STATE_GIVED));
			Assert.True(Pump(() => bar.QuestAcceptSpr.activeSelf));
			Assert.Equal("1", bar.QuestCountLab.text);
		}
		finally
		{
			Singleton<Game>.Instance.DailyMissionEvt -= told;
			UnityEngine.Object.DestroyImmediate(main);
		}

		// not finished yet: the server keeps it under way (the refresh after it shows the server's list)
		bool refreshed = false;
		Singleton<Game>.Instance.DailyMissionEvt += info => refreshed = true;
		Assert.True(GameSendMsg.C2SDeliverMission(mission.type, mission.id));
		Assert.True(GameSendMsg.C2SDailyMissionRefresh(0, 0));
		Assert.True(Pump(() => refreshed));
		Assert.Contains(Game.QuestMgr.dailyMissionList, m => m.id == mission.id && m.state == (int)QuestState.QUEST_STATE_GIVED);

		Thread.Sleep(EventsShopHandlers.MISSION_SECONDS * 1000);
		Assert.True(GameSendMsg.C2SDeliverMission(mission.type, mission.id));
		Assert.True(Pump(() => Game.QuestMgr.dailyMissionList.Count == 1));
		Assert.DoesNotContain(Game.QuestMgr.dailyMissionList, m => m.id == mission.id);
	}

	/// <summary>
	/// Using a chest of the bag (ItemUI's use button) opens it: ItemsMgr gets the Chest table's items
	/// and one chest less. Using more chests than the bag holds, or buying for more gold than the
	/// role has, changes nothing.
	/// </summary>
	[Fact]
	public void UsingAChestPutsItsItemsInTheBag()
	{
		int used = 0;
		Singleton<Game>.Instance.ItemUseSuccess += item => used++;
		Assert.True(GameSendMsg.C2SItemUSe(3001, 1));
		Assert.True(Pump(() => used == 1));
		Assert.Equal(1, Game.ItemsMgr.ItemOwnCount(2001));
		Assert.Equal(2, Game.ItemsMgr.ItemOwnCount(1001));
		Assert.Equal(1, Game.ItemsMgr.ItemOwnCount(3001));

		int bought = Game.ItemsMgr.ItemOwnCount(1002);
		Assert.True(GameSendMsg.C2SItemUSe(3001, 5));
		Assert.True(GameSendMsg.C2SItemBuy(1002, 3));
		Assert.True(GameSendMsg.C2SItemUSe(3001, 1));
		Assert.True(Pump(() => used == 2));
		Assert.Equal(2, Game.ItemsMgr.ItemOwnCount(2001));
		Assert.Equal(4, Game.ItemsMgr.ItemOwnCount(1001));
		Assert.Equal(bought, Game.ItemsMgr.ItemOwnCount(1002));
		Assert.False(Game.ItemsMgr.ContainsItemById(3001));
	}

	/// <summary>
	/// The munitions shop (ItemCostUI) trades the tab's coins for the exchange's items and counts the
	/// exchange in MunitionStoreMgr; past its limit the server refuses and coins and count stay.
	/// </summary>
	[Fact]
	public void MunitionsExchangeTradesCoinsUpToItsLimit()
	{
		int opened = 0;
		Singleton<Game>.Instance.S2CExchangeInfosEggEvent += () => opened++;
		Assert.True(GameSendMsg.C2SExchangeUIOpenNew(1));
		Assert.True(Pump(() => opened == 1));
		Assert.Empty(Game.GetMunitionStoreMgr.GetCommodityEidAndBuyBum());

		Assert.True(GameSendMsg.C2SExchangeItemInformationNew(1, 1));
		Assert.True(Pump(() => Game.GetMunitionStoreMgr.GetCommodityEidAndBuyBum().ContainsKey(1)));
		Assert.Equal(1, Game.GetMunitionStoreMgr.GetCommodityEidAndBuyBum()[1]);
		Assert.Equal(5, Game.ItemsMgr.ItemOwnCount(1002));
		Assert.Equal(20, Game.ItemsMgr.ItemOwnCount(4001));

		Assert.True(GameSendMsg.C2SExchangeItemInformationNew(1, 1, 2));
		Assert.True(GameSendMsg.C2SExchangeItemInformationNew(1, 1));
		Assert.True(GameSendMsg.C2SExchangeItemInformationNew(1, 1));
		Assert.True(GameSendMsg.C2SExchangeUIOpenNew(1));
		Assert.True(Pump(() => opened == 2));
		Assert.Equal(2, Game.GetMunitionStoreMgr.GetCommodityEidAndBuyBum()[1]);
		Assert.Equal(10, Game.ItemsMgr.ItemOwnCount(4001));
		Assert.Equal(10, Game.ItemsMgr.ItemOwnCount(1002));
	}

	/// <summary>
	/// The capsule toys screen asks for its boxes and pulls one: the day's free pull takes one item
	/// out of the first box into the bag, adds a record, and no free pull is left.
	/// </summary>
	[Fact]
	public void CapsuleToyPullTakesAnItemFromTheBoxes()
	{
		bool timed = false, pulled = false;
		Singleton<Game>.Instance.OnS2CCapsuleToysTimesEvent += () => timed = true;
		Singleton<Game>.Instance.OnS2COpenCapsuleToysEvent += info => pulled = true;
		bool boxes = false;
		Singleton<Game>.Instance.OnS2CCapsuleToysInfoEvent += () => boxes = true;
		Assert.True(GameSendMsg.C2SCapsuleToysInfo());
		Assert.True(GameSendMsg.C2SCapsuleToysTimes());
		Assert.True(Pump(() => boxes && timed));
		Assert.Equal(5, Game.PayMsg.CurOpenCount);
		Assert.Equal(int.Parse(ExlField_EggConfig.GetEggConfigArg1(EventsShopHandlers.CAPSULE_FREE_ROW)), Game.PayMsg.CapsuleToysTimes.freeExtractNum);

		Assert.True(GameSendMsg.C2SOpenCapsuleToys(1));
		Assert.True(Pump(() => pulled));
		Assert.Equal(4, Game.PayMsg.CurOpenCount);
		Assert.Equal(0, Game.PayMsg.CapsuleToysTimes.freeExtractNum);
		Assert.Single(Game.PayMsg.CapsuleToysInfo.records);
		Assert.Equal(1, Game.ItemsMgr.ItemOwnCount(1001));
	}

	/// <summary>
	/// The munitions shop (MunitionsShop; its tab prefab as a blank placeholder) opens on its
	/// ActivityTab tab running now and asks for the exchanges made; the exchange's cost window
	/// (ItemCostUI, over the main screen WorldUIMain that closes it): its confirm button trades the
	/// tab's coins for the items, and MunitionStoreMgr counts the exchange.
	/// </summary>
	[Fact]
	public void MunitionsCostWindowExchangesCoins()
	{
		Assert.True(Pump(() => Game.GetServerTimeSeconds() > 0));
		GameObject tab = StandInScene.CreateRoot("OnClickTypeItem", 1, typeof(OnClickTypeItem));
		GameAssetCache.CachePrefabs["Prefabs/MunitionStore/OnClickTypeItem"] = tab;
		GameObject goods = ItemTwoList();
		GameAssetCache.CachePrefabs["Prefabs/Items/ItemTwoList"] = goods;
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 3, typeof(WorldUIMain));
		GameObject shop = StandInScene.CreateRoot("MunitionsShop", 2, typeof(MunitionsShop));
		GameObject window = StandInScene.CreateRoot("ItemCostUI", 1, typeof(ItemCostUI));
		try
		{
			main.SetActive(true);
			int opened = 0;
			Singleton<Game>.Instance.S2CExchangeInfosEggEvent += () => opened++;
			shop.SetActive(true);
			Assert.True(Pump(() => opened == 1));
			window.SetActive(true);
			ItemCostUI cost = window.GetComponent<ItemCostUI>();
			cost.InitUI(ExlDataMgr.ExchangeConfig.GetRowById(1), 1);
			Assert.Equal("30/10", cost.CostCount.text);
			Assert.True(new ExchangeShopCro().IfOpenAtlastType());

			cost.OnclickCostBtn();
			Assert.True(Pump(() => Game.GetMunitionStoreMgr.GetCommodityEidAndBuyBum().ContainsKey(1)));
			Assert.Equal(1, Game.GetMunitionStoreMgr.GetCommodityEidAndBuyBum()[1]);
			Assert.Equal(20, Game.ItemsMgr.ItemOwnCount(4001));
			Assert.Equal(5, Game.ItemsMgr.ItemOwnCount(1002));
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/MunitionStore/OnClickTypeItem");
			GameAssetCache.CachePrefabs.Remove("Prefabs/Items/ItemTwoList");
			Array.ForEach(new[] { window, shop, main, tab, goods }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>What the ItemTwoList prefab gives: a row of two item entries (ItemInfoItem), their references blank placeholders.</summary>
	private static GameObject ItemTwoList()
	{
		GameObject row = StandInScene.CreateRoot("ItemTwoList", 1, typeof(ItemInfoGroup));
		row.GetComponent<ItemInfoGroup>().Iteminfo = new ItemInfoItem[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject entry = StandInScene.CreateRoot("Iteminfo" + i, 2, typeof(ItemInfoItem));
			entry.transform.SetParent(row.transform, false);
			row.GetComponent<ItemInfoGroup>().Iteminfo[i] = entry.GetComponent<ItemInfoItem>();
		}
		return row;
	}

	/// <summary>
	/// The capsule toys screen (CapsuleToysPanel; its box-list prefab as a blank placeholder) loads
	/// its boxes at its start; after a pull, its lever (OnClickDrag, the request after the lever's
	/// animation) fills the boxes again for free, and the screen shows the next refill's gold
	/// (EggConfig row 1), which the next refill takes.
	/// </summary>
	[Fact]
	public void CapsuleLeverRefillsTheBoxes()
	{
		GameObject list = StandInScene.CreateRoot("CapsuleToysList", 1, typeof(CapsuleToysList));
		GameAssetCache.CachePrefabs["Prefabs/CapsuleToys/CapsuleToysList"] = list;
		GameObject screen = StandInScene.CreateRoot("CapsuleToysPanel", 2, typeof(CapsuleToysPanel));
		CapsuleToysPanel panel = screen.GetComponent<CapsuleToysPanel>();
		try
		{
			screen.SetActive(true);
			Assert.True(Frames(() => Game.PayMsg.CapsuleToysTimes != null && Game.PayMsg.CurOpenCount == 5));
			Assert.Equal("5/5", panel.CapsuleToysCountLabel.text);
			bool pulled = false;
			Singleton<Game>.Instance.OnS2COpenCapsuleToysEvent += info => pulled = true;
			Assert.True(GameSendMsg.C2SOpenCapsuleToys(1));
			Assert.True(Pump(() => pulled));
			Assert.Equal(4, Game.PayMsg.CurOpenCount);

			panel.OnClickDrag();
			Assert.True(Frames(() => Game.PayMsg.RefreshBoxNum == 1));
			Assert.Equal(5, Game.PayMsg.CurOpenCount);
			Assert.True(panel.ChangeCostTitleLab.gameObject.activeSelf);
			Assert.Equal("50", panel.ChangeCostGoldLab.text);

			long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
			Assert.True(GameSendMsg.C2SRefreshCapsuleToys());
			Assert.True(Pump(() => Game.PayMsg.RefreshBoxNum == 2));
			Assert.Equal(gold - 50, Singleton<Game>.Instance.ClientRoleInfo.gold);
			Assert.Equal("100", panel.ChangeCostGoldLab.text);
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/CapsuleToys/CapsuleToysList");
			UnityEngine.Object.DestroyImmediate(screen);
			UnityEngine.Object.DestroyImmediate(list);
		}
	}

	/// <summary>
	/// The capsule toys screen's free pull (OnClickOpenOneBtn, the request after its button's
	/// turn): once used, the screen counts down the seconds to the new day (UTC) that the server
	/// sends (PayMgr); on the new day the screen opened again offers the free pull, which takes no
	/// gold.
	/// </summary>
	[Fact]
	public void CapsuleFreePullComesBackOnANewDay()
	{
		GameObject list = StandInScene.CreateRoot("CapsuleToysList", 1, typeof(CapsuleToysList));
		GameAssetCache.CachePrefabs["Prefabs/CapsuleToys/CapsuleToysList"] = list;
		GameObject screen = StandInScene.CreateRoot("CapsuleToysPanel", 2, typeof(CapsuleToysPanel));
		GameObject again = StandInScene.CreateRoot("CapsuleToysPanel", 2, typeof(CapsuleToysPanel));
		CapsuleToysPanel panel = screen.GetComponent<CapsuleToysPanel>();
		try
		{
			screen.SetActive(true);
			Assert.True(Frames(() => panel.CapsuleToysCountLabel.text == "5/5"));
			Assert.True(panel.OpenFreeBtn.activeSelf);
			long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
			int pulled = 0;
			Singleton<Game>.Instance.OnS2COpenCapsuleToysEvent += info => pulled++;
			panel.OnClickOpenOneBtn();
			Assert.True(Frames(() => pulled == 1));
			Assert.Equal(0, Game.PayMsg.CapsuleToysTimes.freeExtractNum);
			Assert.False(panel.OpenFreeBtn.activeSelf);
			float left = Game.PayMsg.CapsuleToysFreeTime;
			Assert.InRange(left, 1, (DateTime.UtcNow.Date.AddDays(1) - DateTime.UtcNow).TotalSeconds + 1);
			// the managers' frame update, as Global.Update runs it
			Assert.True(Frames(() =>
			{
				Singleton<Game>.Instance.Update(Time.deltaTime);
				return Game.PayMsg.CapsuleToysFreeTime <= left - 1;
			}));

			// the day turns on the server: the day of the account's free pulls is yesterday
			System.Reflection.BindingFlags own = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
			object account = ((System.Collections.IDictionary)typeof(StandInServer).GetField("_AccountsByDevice", own).GetValue(Server))["device-events-shop-test"];
			object shop = account.GetType().GetField("EventsShop").GetValue(account);
			typeof(EventsShopHandlers).GetField("_CapsuleDay", own).SetValue(shop, DateTime.UtcNow.Date.AddDays(-1));
			screen.SetActive(false);
			again.SetActive(true);
			panel = again.GetComponent<CapsuleToysPanel>();
			Assert.True(Frames(() => Game.PayMsg.CapsuleToysTimes.freeExtractNum == 1 && panel.OpenFreeBtn.activeSelf));
			panel.OnClickOpenOneBtn();
			Assert.True(Frames(() => pulled == 2));
			Assert.Equal(0, Game.PayMsg.CapsuleToysTimes.freeExtractNum);
			Assert.Equal(gold, Singleton<Game>.Instance.ClientRoleInfo.gold);
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/CapsuleToys/CapsuleToysList");
			Array.ForEach(new[] { screen, again, list }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// Login rewards (LoginRewardItem's button): the second day, not unlocked yet, is refused and the
	/// server's state sets right the day the screen marked taken; the first day's reward goes to the
	/// bag and LoginRewardMgr shows it taken.
	/// </summary>
	[Fact]
	public void LoginRewardOfAnUnlockedDayIsTaken()
	{
		int told = 0;
		Singleton<Game>.Instance.LoginRewardResp += () => told++;
		Assert.True(GameSendMsg.C2SGetLoginRewardNew(2));
		Game.LoginRewardMgr.AddGetReward(2);
		Assert.True(Pump(() => told == 1));
		Assert.Empty(Game.LoginRewardMgr.GetRewardList);

		Assert.True(GameSendMsg.C2SGetLoginRewardNew(1));
		Assert.True(Pump(() => told == 2));
		Assert.Equal(new[] { 1 }, Game.LoginRewardMgr.GetRewardList);
		Assert.False(Game.LoginRewardMgr.IfCanGet(1));
		Assert.False(Game.LoginRewardMgr.IfCanGet(2));
		Assert.Equal(2, Game.ItemsMgr.ItemOwnCount(2001));
	}

	/// <summary>
	/// The black market (StoreMgr.Update asks for it when its countdown has run out) lays out the
	/// first BlackGoods rows and counts down to the restock; asked again before it, the same goods.
	/// </summary>
	[Fact]
	public void BlackMarketKeepsItsGoodsUntilTheRestock()
	{
		int laid = 0;
		Singleton<Game>.Instance.InitBlackItemsEve += () => laid++;
		Assert.True(GameSendMsg.C2SRefreshBlackItemsByTime());
		Assert.True(Pump(() => laid == 1));
		Assert.Equal(new[] { 1, 2, 3 }, Game.StoreMgr.BlackMarketItemList);
		// the client's estimate of the server's clock may be a second or so behind it
		Assert.InRange(Game.StoreMgr.GetCountDown(), EventsShopHandlers.BLACK_HOURS * 3600 - 60, EventsShopHandlers.BLACK_HOURS * 3600 + 5);

		Assert.True(GameSendMsg.C2SRefreshBlackItemsByTime());
		Assert.True(Pump(() => laid == 2));
		Assert.Equal(new[] { 1, 2, 3 }, Game.StoreMgr.BlackMarketItemList);
	}

	/// <summary>
	/// The store screen (StoreUI, opened on the black market; its tab, title and goods prefabs as
	/// blank placeholders) refreshes the black market from its button: GameConfig 1635's first price
	/// in gold, the next goods of the BlackGoods table, and the button showing the next price; the
	/// next two take the next prices, then the button is off and a refresh past them is refused.
	/// </summary>
	[Fact]
	public void BlackMarketRefreshButtonRestocksForGold()
	{
		int laid = 0;
		Singleton<Game>.Instance.InitBlackItemsEve += () => laid++;
		Assert.True(GameSendMsg.C2SRefreshBlackItemsByTime());
		Assert.True(Pump(() => laid == 1));
		GameObject title = StandInScene.CreateRoot("StoreCommonUITitleSmall", 1, typeof(CommonUITitleSmall));
		GameObject goods = StandInScene.CreateRoot("BlackMarketItem", 2, typeof(BlackMarketItem));
		goods.GetComponent<BlackMarketItem>().ResSprs = new[] { new GameObject("ResSpr").AddComponent<UISprite>() };
		goods.GetComponent<BlackMarketItem>().ResSprs[0].transform.SetParent(goods.transform, false);
		goods.GetComponent<BlackMarketItem>().QualityEffect = new GameObject[0];
		GameAssetCache.CachePrefabs["Prefabs/Store/StoreCommonUITitleSmall"] = title;
		GameAssetCache.CachePrefabs["Prefabs/Store/BlackMarketItem"] = goods;
		GameObject screen = StandInScene.CreateRoot("StoreUI", 2, typeof(StoreUI));
		StoreUI store = screen.GetComponent<StoreUI>();
		// the black market's tab, its name under it
		store.radioBtn = new[] { new GameObject("radioBtn").AddComponent<UIRadioButton>() };
		store.LabName = new[] { new GameObject("LabName").AddComponent<UILabel>() };
		store.LabName[0].transform.SetParent(store.radioBtn[0].transform, false);
		store.RedPoint = new[] { new GameObject("RedPoint") };
		store.Stars = new[] { new GameObject("Stars") };
		// the goods' list scrolls
		GameObject scroll = new GameObject("BlackMarketScroll");
		scroll.AddComponent<UIScrollView>();
		scroll.transform.SetParent(screen.transform, false);
		store.BlackMarketParent.transform.SetParent(scroll.transform, false);
		try
		{
			screen.SetActive(true);
			StandInPlayer.Frame();
			store.Init();
			long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;

			UICamera.Notify(store.RefreshBlackMarketBtn.gameObject, "OnClick", null);
			Assert.True(Pump(() => laid == 2));
			Assert.Equal(gold - 50, Singleton<Game>.Instance.ClientRoleInfo.gold);
			Assert.Equal(new[] { 4, 1, 2 }, Game.StoreMgr.BlackMarketItemList);
			Assert.Equal(1, Game.StoreMgr.GetRefreshCount());
			Assert.Equal("100", store.GoldBtnLabel.text);

			UICamera.Notify(store.RefreshBlackMarketBtn.gameObject, "OnClick", null);
			Assert.True(Pump(() => laid == 3));
			UICamera.Notify(store.RefreshBlackMarketBtn.gameObject, "OnClick", null);
			Assert.True(Pump(() => laid == 4));
			Assert.Equal(gold - 350, Singleton<Game>.Instance.ClientRoleInfo.gold);
			Assert.Equal(3, Game.StoreMgr.GetRefreshCount());
			Assert.False(store.RefreshBlackMarketBtn.isEnabled);
			Assert.True(GameSendMsg.C2SRefreshBlackItems());
			Assert.True(Pump(() => ErrorText() != null && laid == 5));
			Assert.Equal("This is no longer available.", ErrorText());
			Assert.Equal(gold - 350, Singleton<Game>.Instance.ClientRoleInfo.gold);
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/Store/StoreCommonUITitleSmall");
			GameAssetCache.CachePrefabs.Remove("Prefabs/Store/BlackMarketItem");
			Array.ForEach(new[] { screen, title, goods }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// A buy of a black market slot already bought (a second buy before the slot shows empty) is
	/// refused with the code the client shows as "no longer available" (Cue -127146), in the error
	/// tip; the gold stays.
	/// </summary>
	[Fact]
	public void BuyOfAnEmptyBlackMarketSlotShowsItsCueText()
	{
		bool laid = false;
		Singleton<Game>.Instance.InitBlackItemsEve += () => laid = true;
		Assert.True(GameSendMsg.C2SRefreshBlackItemsByTime());
		Assert.True(Pump(() => laid));
		Assert.True(GameSendMsg.C2SBuyBlackItem(1));
		Assert.True(Pump(() => Game.StoreMgr.BlackMarketItemList[0] == 0));
		long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;

		Assert.True(GameSendMsg.C2SBuyBlackItem(1));
		Assert.True(Pump(() => ErrorText() != null));
		Assert.Equal("This is no longer available.", ErrorText());
		Assert.Equal(gold, Singleton<Game>.Instance.ClientRoleInfo.gold);
	}

	/// <summary>
	/// Activity points (ActiveDailyMgr): a daily mission's reward taken earns its points, told at once;
	/// a box within the day's points gives its items and shows opened, one beyond them is refused.
	/// </summary>
	[Fact]
	public void DailyMissionsEarnActivityPointsThatOpenBoxes()
	{
		int scored = 0, opened = 0;
		Singleton<Game>.Instance.ActiveDailyScoreEve += () => scored++;
		Singleton<Game>.Instance.ActiveDailyBoxEve += () => opened++;
		Assert.True(GameSendMsg.C2SActiveDaily());
		Assert.True(Pump(() => scored == 1));
		Assert.Equal(0, Game.ActiveDailyMgr.GetAllScore());

		Assert.True(GameSendMsg.C2SDoDailyMission(101, (int)QuestTab.QUEST_TAB_DAILY));
		// the mission's time runs from the server's answer
		Assert.True(Pump(() => Game.QuestMgr.dailyMissionList.Exists(m => m.id == 101 && m.state == (int)QuestState.QUEST_STATE_GIVED)));
		Thread.Sleep(EventsShopHandlers.MISSION_SECONDS * 1000);
		Assert.True(GameSendMsg.C2SDeliverMission((int)QuestTab.QUEST_TAB_DAILY, 101));
		Assert.True(Pump(() => scored == 2));
		Assert.Equal(10, Game.ActiveDailyMgr.GetAllScore());

		Assert.True(GameSendMsg.C2SActiveDailyBox(2));
		Assert.True(GameSendMsg.C2SActiveDailyBox(1));
		Assert.True(Pump(() => opened == 1));
		Assert.Equal(new[] { 1 }, Game.ActiveDailyMgr.BoxList.ConvertAll(box => box.key));
		Assert.Equal(2, Game.ItemsMgr.ItemOwnCount(1001));
		Assert.Equal(1, Game.ItemsMgr.ItemOwnCount(2001));
	}

	/// <summary>
	/// Buying (ItemUI's buy button) and a black market slot (BlackMarketItem) cost the role's gold:
	/// the game's gold goes down, the items come into the bag, the bought slot is empty.
	/// </summary>
	[Fact]
	public void BuyingTakesTheRolesGold()
	{
		bool bought = false, laid = false;
		Singleton<Game>.Instance.ItemBuySuccess += item => bought = true;
		Singleton<Game>.Instance.InitBlackItemsEve += () => laid = true;
		long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
		Assert.True(GameSendMsg.C2SItemBuy(1001, 2));
		Assert.True(Pump(() => bought));
		Assert.Equal(2, Game.ItemsMgr.ItemOwnCount(1001));
		Assert.Equal(gold - 200, Singleton<Game>.Instance.ClientRoleInfo.gold);

		Assert.True(GameSendMsg.C2SRefreshBlackItemsByTime());
		Assert.True(Pump(() => laid));
		Assert.True(GameSendMsg.C2SBuyBlackItem(2));
		Assert.True(Pump(() => Game.StoreMgr.BlackMarketItemList[1] == 0));
		Assert.Equal(2, Game.ItemsMgr.ItemOwnCount(1002));
		Assert.Equal(gold - 600, Singleton<Game>.Instance.ClientRoleInfo.gold);
	}

	/// <summary>
	/// The item screen's buy button (ItemInfoItem, gold price shown) opens its count window
	/// (ItemBuyMoreIconUI, over the main screen WorldUIMain that closes it); the count raised to
	/// three and confirmed (ItemBuyMoreIconOK), three items come into the bag for three times the
	/// item's gold.
	/// </summary>
	[Fact]
	public void ItemScreenBuysTheCountChosen()
	{
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 3, typeof(WorldUIMain));
		GameObject window = StandInScene.CreateRoot("ItemBuyMoreIconUI", 2, typeof(ItemBuyMoreIconUI));
		GameAssetCache.CachePrefabs["Prefabs/Items/ItemBuyMoreIconUI"] = window;
		GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/BackPanel"] = new GameObject("BackPanel");
		GameObject effect = StandInScene.CreateRoot("GetResourceNumEffect", 1, typeof(GetResourceNumEffect));
		GameAssetCache.CachePrefabs["Prefabs/GetResourceEffect/GetResourceNumEffect"] = effect;
		GameObject row = StandInScene.CreateRoot("Iteminfo", 2, typeof(ItemInfoItem));
		try
		{
			main.SetActive(true);
			row.SetActive(true);
			ItemInfoItem item = row.GetComponent<ItemInfoItem>();
			item.InitItemList(1001, 0);
			long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
			bool bought = false;
			Singleton<Game>.Instance.ItemBuySuccess += info => bought = true;

			item.ClickBuyItem();
			ItemBuyMoreIconUI count = main.GetComponentInChildren<ItemBuyMoreIconUI>();
			count.OnClickAdd();
			count.OnClickAdd();
			count.OnChangeBar();
			Assert.Equal("300", count.CostGold.text);
			count.OnClickSubmit();
			Assert.True(Pump(() => bought));
			Assert.Equal(3, Game.ItemsMgr.ItemOwnCount(1001));
			Assert.Equal(gold - 300, Singleton<Game>.Instance.ClientRoleInfo.gold);
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/Items/ItemBuyMoreIconUI");
			GameAssetCache.CachePrefabs.Remove("Prefabs/CommonPrefab/BackPanel");
			GameAssetCache.CachePrefabs.Remove("Prefabs/GetResourceEffect/GetResourceNumEffect");
			Array.ForEach(new[] { row, window, effect, main }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// VIP (VIPUI's item windows, ItemBox 1 and 2, over the main screen WorldUIMain): the row of
	/// the VIP points item bought uses it, which raises the role's points and, past VIPLimit's
	/// NeedPt, its VIP level; the VIP time item's row makes VIP active (VIPMgr).
	/// </summary>
	[Fact]
	public void VipItemsRaiseTheLevelAndMakeVipActive()
	{
		int used = 0;
		Singleton<Game>.Instance.ItemUseSuccess += item => used++;
		Assert.True(GameSendMsg.C2SItemBuy(5001));
		Assert.True(GameSendMsg.C2SItemBuy(5002));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(5002) == 1));
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 3, typeof(WorldUIMain));
		GameObject[] window = ItemWindow();
		GameObject screen = StandInScene.CreateRoot("VIPUI", 0, typeof(VIPUI));
		try
		{
			main.SetActive(true);
			screen.GetComponent<VIPUI>().ClickGetPoint();
			UseFromItemWindow(main, 5001);
			screen.GetComponent<VIPUI>().ClickActive();
			UseFromItemWindow(main, 5002);
			Assert.True(Pump(() => used == 2));
		}
		finally
		{
			DropItemWindow(window);
			Array.ForEach(new[] { screen, main }, UnityEngine.Object.DestroyImmediate);
		}
		Assert.Equal(100, Singleton<Game>.Instance.ClientRoleInfo.vip_point);
		Assert.Equal(1, Singleton<Game>.Instance.ClientRoleInfo.vip_level);
		Assert.True(Game.VIPMgr.GetifActive());
	}

	/// <summary>
	/// What the ItemCommon prefab gives (its two lists, each in a scroll view with its panel) and
	/// its item row prefab (ItemList), blank placeholders, for the screens that open the window:
	/// the window and the row.
	/// </summary>
	private static GameObject[] ItemWindow()
	{
		GameObject window = StandInScene.CreateRoot("ItemCommon", 2, typeof(ItemCommon));
		ItemCommon items = window.GetComponent<ItemCommon>();
		foreach (GameObject list in new[] { items.ItemParents, items.ItemWrapContentHelper })
		{
			GameObject scroll = new GameObject(list.name + "Scroll");
			scroll.AddComponent<UIPanel>();
			scroll.AddComponent<UIScrollView>();
			scroll.transform.SetParent(window.transform, false);
			list.transform.SetParent(scroll.transform, false);
		}
		items.ItemWrapContentHelper.AddComponent<UIWrapContent>();
		GameAssetCache.CachePrefabs["Prefabs/Items/ItemCommon"] = window;
		GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/BackPanel"] = new GameObject("BackPanel");
		GameObject row = StandInScene.CreateRoot("ItemList", 2, typeof(ItemInfo));
		GameAssetCache.CachePrefabs["Prefabs/Items/ItemList"] = row;
		return new[] { window, row };
	}

	private static void DropItemWindow(GameObject[] window)
	{
		GameAssetCache.CachePrefabs.Remove("Prefabs/Items/ItemCommon");
		GameAssetCache.CachePrefabs.Remove("Prefabs/Items/ItemList");
		GameAssetCache.CachePrefabs.Remove("Prefabs/CommonPrefab/BackPanel");
		Array.ForEach(window, UnityEngine.Object.DestroyImmediate);
	}

	/// <summary>The owned item's row of the item window open over the main screen shows its use (Text 8), and its button uses it.</summary>
	private static void UseFromItemWindow(GameObject main, int item)
	{
		ItemInfo row = null;
		Assert.True(Frames(() => (row = Array.Find(main.GetComponentsInChildren<ItemInfo>(), i => i.gameObject.activeInHierarchy && i.ItemId == item)) != null));
		Assert.Equal("Use", row.BtnLab.text);
		row.gameObject.SendMessage("ClickItemBtn");
	}

	/// <summary>
	/// The VIP screens' buttons (VIPUI's points and activation, VIPDetailItem's add points and
	/// renewal, VIPQuests' activation) open the item window (ItemCommon, over the main screen
	/// WorldUIMain; its item row prefab a blank placeholder) on the VIP points item or the VIP
	/// time item, of ItemBox 1 and 2; the building speed-up (CityBuildingSpeedUpUI) on box 3's
	/// speed-up item, the plane screen's items (AirPlaneUI.BuyItems) on box 40's blueprint held, the
	/// plane chip's make without its materials (AirChipMakeUI) on the plane material of its box.
	/// </summary>
	[Fact]
	public void ItemButtonsOpenTheirBoxes()
	{
		Assert.True(GMCommon.Execute("additem 3101 1"));
		Assert.True(Pump(() => Game.ItemsMgr.ContainsItemByBoxId(31)));
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 3, typeof(WorldUIMain));
		GameObject[] window = ItemWindow();
		GameObject screens = StandInScene.CreateRoot("VIP", 0, typeof(VIPUI), typeof(VIPDetailItem), typeof(VIPQuests), typeof(CityBuildingSpeedUpUI), typeof(AirPlaneUI), typeof(AirChipMakeUI));
		screens.GetComponent<AirChipMakeUI>().Materials = new AirUpgradeMaterItem[1];
		VIPUI vip = screens.GetComponent<VIPUI>();
		VIPDetailItem detail = screens.GetComponent<VIPDetailItem>();
		try
		{
			main.SetActive(true);
			foreach (KeyValuePair<Action, int> button in new[]
			{
				new KeyValuePair<Action, int>(vip.ClickGetPoint, 5001), new KeyValuePair<Action, int>(vip.ClickActive, 5002),
				new KeyValuePair<Action, int>(detail.AddPoints, 5001), new KeyValuePair<Action, int>(detail.ClickActive, 5002),
				new KeyValuePair<Action, int>(screens.GetComponent<VIPQuests>().ClickActivatebtn, 5002),
				new KeyValuePair<Action, int>(() => typeof(CityBuildingSpeedUpUI).GetMethod("OnSpeedUp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(screens.GetComponent<CityBuildingSpeedUpUI>(), null), 2001),
				new KeyValuePair<Action, int>(screens.GetComponent<AirPlaneUI>().BuyItems, 3101),
				new KeyValuePair<Action, int>(screens.GetComponent<AirChipMakeUI>().AirMakeClick, 401),
			})
			{
				button.Key();
				Assert.True(Frames(() => Array.ConvertAll(Array.FindAll(main.GetComponentsInChildren<ItemInfo>(), i => i.gameObject.activeInHierarchy), i => i.ItemId) is int[] shown && shown.Length == 1 && shown[0] == button.Value));
			}
		}
		finally
		{
			DropItemWindow(window);
			Array.ForEach(new[] { screens, main }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// The egg configuration request (which BoxGaChaMgr.CheckSendMsg sends after the server's
	/// notice) refills the BoxGacha, Egg and Gold_New tables; the capsule button's start
	/// (CapsuleToysBtnUI.Initial) then finds the resupply library and the box gacha library
	/// running, their switch on.
	/// </summary>
	[Fact]
	public void EggConfigurationOpensResupplyAndBoxGacha()
	{
		ExlData entry = ExlDataMgr.BoxGacha;
		Assert.True(GameSendMsg.C2SEggConfiguartion());
		Assert.True(Pump(() => ExlDataMgr.BoxGacha != entry && ExlDataMgr.Gold_New.GetRowCount() > 0));
		Assert.Equal(EventsShopHandlers.EGG_LIBRARIES.Length, ExlDataMgr.BoxGacha.RowList.Length);

		OpenEggs();
		Assert.Equal(11, Game.ResupplyMgr.GetCurrentLib(0).GetContentId());
		Assert.Equal(3, Game.ResupplyMgr.GetCurrentLib(0).GetMaxCount());
		Assert.Equal(1, Game.BoxGaChaMgr.GetCurrentLibCount());
		Assert.Equal(21, Game.BoxGaChaMgr.GetCurrentLib(0).GetContentId());
	}

	/// <summary>
	/// The capsule toys button (CapsuleToysBtnUI, its EggActivity row running on this server) stays
	/// hidden below the headquarters level of its EggConfig row (GaChaEggConfig._boxLimieLevel) and
	/// shows once the headquarters reaches it (the GM command line's "setbuilding"). Clicked with no
	/// guide running (the city scene's UIGuideMgr, its guide pieces hidden, and the camera control it
	/// finds), it opens the capsule toys screen over the main screen WorldUIMain, whose description
	/// (the scene's sound object and the tip prefab DesTitleTip as blank placeholders) tells the day's
	/// free pulls of EggConfig row 9, which the server gives; the pull-all button shows the gold of
	/// the pulls left (EggConfig rows 5 and 6), which its pull takes, and the screen shows the prize
	/// last pulled.
	/// </summary>
	[Fact]
	public void CapsuleToysButtonShowsAtTheLevelOfItsRow()
	{
		Assert.True(Pump(() => Game.GetServerTimeSeconds() > 0 && Game.CityMgr.BuildLevel(BuildingType.CVBase) > 0));
		int level = int.Parse(ExlField_EggConfig.GetEggConfigArg1((int)Constants.GaChaEggConfig._boxLimieLevel));
		// a level the headquarters has (a BaseUP row), above the new role's
		Assert.NotNull(ExlDataMgr.BaseUP.GetRowById(level));
		Assert.True(Game.CityMgr.BuildLevel(BuildingType.CVBase) < level);
		GameObject screen = StandInScene.CreateRoot("CapsuleToysBtnUI", 1, typeof(CapsuleToysBtnUI));
		GameObject button = screen.GetComponent<CapsuleToysBtnUI>().CapsuleToysBtn;
		button.SetActive(false);
		GameObject camera = StandInScene.CreateRoot("Collider", 1, typeof(CityCameraControl));
		GameObject guide = StandInScene.CreateRoot("UIGuideMgr", 1, typeof(UIGuideMgr));
		// the main screen where the scene has it, its centre where the tips go
		GameObject main = StandInScene.CreateRoot("WorldMainUIObj", 3, typeof(WorldUIMain));
		GameObject ui = new GameObject("UI Root");
		main.transform.SetParent(new GameObject("UICamera").transform, false);
		main.transform.parent.SetParent(ui.transform, false);
		main.GetComponent<WorldUIMain>().CenterCityUI.name = "AnchorCenterCity";
		GameObject list = StandInScene.CreateRoot("CapsuleToysList", 1, typeof(CapsuleToysList));
		GameAssetCache.CachePrefabs["Prefabs/CapsuleToys/CapsuleToysList"] = list;
		GameObject panel = StandInScene.CreateRoot("CapsuleToysPanel", 2, typeof(CapsuleToysPanel));
		// the prefab, which the main screen activates to copy, kept out of the scene
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		panel.transform.SetParent(prefabs.transform, false);
		GameAssetCache.CachePrefabs["Prefabs/CapsuleToys/CapsuleToysPanel"] = panel;
		GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/BackPanel"] = new GameObject("BackPanel");
		GameObject tip = StandInScene.CreateRoot("DesTitleTip", 2, typeof(DesTipCtrl));
		GameAssetCache.CachePrefabs["Prefabs/DesTips/DesTitleTip"] = tip;
		GameObject sound = StandInScene.CreateRoot("BackSoundMgr", 1, typeof(BackSoundMgr), typeof(Camera), typeof(UICamera));
		GameObject effect = StandInScene.CreateRoot("GetResourceNumEffect", 1, typeof(GetResourceNumEffect));
		GameAssetCache.CachePrefabs["Prefabs/GetResourceEffect/GetResourceNumEffect"] = effect;
		try
		{
			screen.SetActive(true);
			StandInPlayer.Frame();
			StandInPlayer.Frame();
			Assert.False(button.activeSelf);
			Assert.True(GMCommon.Execute("setbuilding " + (int)BuildingType.CVBase + " " + level));
			Assert.True(Frames(() => button.activeSelf));
			Assert.Equal(level, Game.CityMgr.BuildLevel(BuildingType.CVBase));

			sound.SetActive(true);
			camera.SetActive(true);
			guide.SetActive(true);
			Array.ForEach(new[] { guide.GetComponent<UIGuideMgr>().GuideMM, guide.GetComponent<UIGuideMgr>().Finger }, g => g.SetActive(false));
			main.SetActive(true);
			screen.GetComponent<CapsuleToysBtnUI>().OnClickBtn();
			CapsuleToysPanel toys = null;
			Assert.True(Frames(() => (toys = main.GetComponentInChildren<CapsuleToysPanel>()) != null && toys.CapsuleToysCountLabel.text == "5/5"));
			toys.OnClickDes();
			Assert.EndsWith("Free pulls a day: " + Game.PayMsg.CapsuleToysTimes.freeExtractNum, toys.DesBtn.GetComponentInChildren<DesTipCtrl>().NoTitleLabelDes.text);

			Assert.Equal("Pull all", toys.Open10BtnTitleLab.text);
			Assert.Equal("400", toys.Open10BtnGoldLab.text);
			long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
			toys.OnClickOpen10Btn();
			Assert.True(Frames(() => Game.PayMsg.CurOpenCount == 0));
			Assert.Equal(gold - 400, Singleton<Game>.Instance.ClientRoleInfo.gold);
			Assert.Matches(@"^Last prize: \[[0-9A-F]{6}\]\S.* \*1$", toys.SelfOpenGetLab.text);
		}
		finally
		{
			foreach (string prefab in new[] { "CapsuleToys/CapsuleToysList", "CapsuleToys/CapsuleToysPanel", "CommonPrefab/BackPanel", "DesTips/DesTitleTip", "GetResourceEffect/GetResourceNumEffect" })
			{
				GameAssetCache.CachePrefabs.Remove("Prefabs/" + prefab);
			}
			Array.ForEach(new[] { screen, camera, guide, ui, list, prefabs, tip, sound, effect }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// Resupply (EggBoxItem's slots): each slot of the open library opens once a round, the round's
	/// draws costing more gold in turn; the top prize drawn makes the refresh free, and the refresh
	/// lays the slots out afresh.
	/// </summary>
	[Fact]
	public void ResupplyDrawsEachSlotOnceARound()
	{
		OpenEggs();
		NewEggLibraryBean library = Game.ResupplyMgr.GetCurrentLib(0);
		int activity = Game.ResupplyMgr.GetCurrentActivityId();
		Game.ResupplyMgr.ChangeOpenLibrary(library);
		Assert.True(GameSendMsg.C2SLookHasGotEgg(activity, library.GetContentId()));
		Assert.True(Pump(() => library.GetGotEggIdList() != null));
		long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;

		Assert.True(GameSendMsg.C2SGetEgg(activity, library.GetContentId(), 102));
		Assert.True(Pump(() => library.GetEggNum() == 2));
		Assert.Equal(2, Game.ItemsMgr.ItemOwnCount(1001));
		Assert.False(library.GetCanFreeRefresh());

		// the same slot again is refused, as spent (Cue -127146); the top prize's slot is the round's second draw
		Assert.True(GameSendMsg.C2SGetEgg(activity, library.GetContentId(), 102));
		Assert.True(Pump(() => ErrorText() == "This is no longer available."));
		Assert.True(GameSendMsg.C2SGetEgg(activity, library.GetContentId(), 101));
		Assert.True(Pump(() => library.GetEggNum() == 3));
		Assert.Equal(2, Game.ItemsMgr.ItemOwnCount(1001));
		Assert.Equal(1, Game.ItemsMgr.ItemOwnCount(1002));
		Assert.Equal(gold - EventsShopHandlers.EGG_PRICES[1], Singleton<Game>.Instance.ClientRoleInfo.gold);
		Assert.Equal(1, library.GetFirstPrizeCount());
		Assert.True(library.GetCanFreeRefresh());

		Assert.True(GameSendMsg.C2SRefreshEgg(activity, library.GetContentId()));
		Assert.True(Pump(() => library.GetEggNum() == 1));
		Assert.Empty(library.GetGotEggIdList());
		Assert.Equal(gold - EventsShopHandlers.EGG_PRICES[1], Singleton<Game>.Instance.ClientRoleInfo.gold);
	}

	/// <summary>What CapsuleToysBtnUI.Initial and its button's check do with the entry's egg configuration and switches.</summary>
	private static void OpenEggs()
	{
		Game.ResupplyMgr.InitResupplyMgr();
		Game.BoxGaChaMgr.InitResupplyMgr();
		Assert.True(Game.ResupplyMgr.IsShowNewEggBtn(Game.GetServerTimeSeconds()));
		Assert.True(Game.BoxGaChaMgr.IsShowNewEggBtn(Game.GetServerTimeSeconds()));
		Assert.Equal(1, Game.ResupplyMgr.GetCurrentLibCount());
	}

	/// <summary>
	/// The 30-day cumulative login (AccumulativeLoginItem and AccumulativeLoginTopItem): the entry
	/// counts the first login day; its reward and its stage reward are taken once each, the
	/// second day's is refused until a second day's login.
	/// </summary>
	[Fact]
	public void CumulativeLoginRewardsFollowTheLoginDays()
	{
		int told = 0;
		Singleton<Game>.Instance.ThirtyDayRewardInto += () => told++;
		AccumulativeLoginMgr.SendMsgC2SThirtyDayRewardInto();
		Assert.True(Pump(() => told == 1));
		Assert.Equal(1, Game.AccumulativeLoginMgr.GetSumDayCount());
		Assert.Equal(AccumulativeRewardState.CanGet, Game.AccumulativeLoginMgr.GetRewardState(1));
		Assert.Equal(AccumulativeRewardState.CanGet, Game.AccumulativeLoginMgr.GetRewardStageState(1));

		List<int> days = new List<int>();
		Singleton<Game>.Instance.ThirtyDayReward += day => days.Add(day.dayNum);
		AccumulativeLoginMgr.SendMsgC2SThirtyDayRewardDay(2);
		AccumulativeLoginMgr.SendMsgC2SThirtyDayRewardDay(1);
		AccumulativeLoginMgr.SendMsgC2SThirtyDayRewardDay(1);
		AccumulativeLoginMgr.SendMsgC2SThirtyDayRewardState(1);
		Assert.True(Pump(() => days.Count == 2));
		Assert.Equal(new[] { 1, 1 }, days);
		Assert.Equal(AccumulativeRewardState.Get, Game.AccumulativeLoginMgr.GetRewardState(1));
		Assert.Equal(AccumulativeRewardState.Get, Game.AccumulativeLoginMgr.GetRewardStageState(1));
		Assert.False(Game.AccumulativeLoginMgr.CanGetReward);
		Assert.Equal(2, Game.ItemsMgr.ItemOwnCount(1001));
		Assert.Equal(1, Game.ItemsMgr.ItemOwnCount(1002));
	}

	/// <summary>
	/// Zero-gold (ZeroGoldBuyUI's buy): the entry's offer counts down with its switch on; buying it
	/// takes its gold and gives its plane (GameConfig 212's first reward: the fleet part's, joined by
	/// StandInServer) and items, ends the offer, and a second buy changes nothing.
	/// </summary>
	[Fact]
	public void ZeroGoldOfferIsBoughtOnce()
	{
		Assert.True(Pump(() => Game.GetServerTimeSeconds() > 0));
		Assert.True(Game.ZeroGoldBuyMgr.GetCountDown() > (EventsShopHandlers.ZERO_HOURS - 1) * 3600);
		int told = 0;
		Singleton<Game>.Instance.S2CZeroGoldInfoEve += () => told++;
		long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
		int plane = int.Parse(ExlField_GameConfig.GetArg1(EventsShopHandlers.ZERO_CONFIG).Split('|')[0]);
		int planes = Game.AirPlaneMgr.AirPlaneList.FindAll(p => p.plane.plane_id == plane).Count;
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 3, typeof(WorldUIMain));
		GameObject effect = StandInScene.CreateRoot("AirEffect", 1, typeof(AirEffect));
		GameAssetCache.CachePrefabs["Prefabs/Factory/AirEffect"] = effect;
		GameObject gain = StandInScene.CreateRoot("GetResourceNumEffect", 1, typeof(GetResourceNumEffect));
		GameAssetCache.CachePrefabs["Prefabs/GetResourceEffect/GetResourceNumEffect"] = gain;
		GameObject screen = StandInScene.CreateRoot("ZeroGoldBuyUI", 2, typeof(ZeroGoldBuyUI));
		ZeroGoldBuyUI offer = screen.GetComponent<ZeroGoldBuyUI>();
		offer.ItemInfos = new[] { StandInScene.CreateRoot("ItemInfo1", 1, typeof(Paypackage_info)).GetComponent<Paypackage_info>(), StandInScene.CreateRoot("ItemInfo2", 1, typeof(Paypackage_info)).GetComponent<Paypackage_info>() };
		offer.TopPanel.AddComponent<UIPanel>();
		try
		{
			main.SetActive(true);
			screen.SetActive(true);
			offer.InitZeroGoldBuyUI();
			offer.BuyZeroItem();
			Assert.True(Pump(() => told == 1));
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/Factory/AirEffect");
			GameAssetCache.CachePrefabs.Remove("Prefabs/GetResourceEffect/GetResourceNumEffect");
			Array.ForEach(new[] { screen, main, effect, gain }, UnityEngine.Object.DestroyImmediate);
		}
		Assert.Equal(planes + 1, Game.AirPlaneMgr.AirPlaneList.FindAll(p => p.plane.plane_id == plane).Count);
		Assert.Equal(-1, Game.ZeroGoldBuyMgr.GetCountDown());
		Assert.Equal(gold - 300, Singleton<Game>.Instance.ClientRoleInfo.gold);
		Assert.Equal(3, Game.ItemsMgr.ItemOwnCount(1001));
		Assert.Equal(2, Game.ItemsMgr.ItemOwnCount(2001));

		Assert.True(GameSendMsg.C2SZeroGoldBuy());
		Assert.True(Pump(() => told == 2));
		Assert.Equal(gold - 300, Singleton<Game>.Instance.ClientRoleInfo.gold);
		Assert.Equal(3, Game.ItemsMgr.ItemOwnCount(1001));
		Assert.Equal(planes + 1, Game.AirPlaneMgr.AirPlaneList.FindAll(p => p.plane.plane_id == plane).Count);
	}
}
