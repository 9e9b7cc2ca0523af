// The events and shop jobs from their screens (LotteryUI's draws, the quest list's rows and change button, the bag's
// rows, MunitionsShop's goods and their cost windows, CapsuleToysPanel's pulls and lever, the login
// reward screen, StoreUI's black market, the activity screen's boxes, the resupply and box gacha screens, the
// 30-day login's cells, ZeroGoldBuyUI's buy) and the game's reply handlers (GameProcessMsg), with
// the requests no screen sends (the managers' timed ones, the egg configuration) through the game's
// own request senders (GameSendMsg), against the game server stand-in's events and shop part
// (stubs/GameServer/EventsShopHandlers): the lucky wheel, the daily missions from offered to
// reward taken (their countdown, their refresh) and the activity points they earn, the bag's chests, the black market, the
// munitions exchange, the capsule toys, the login rewards, buying for gold and VIP, the egg draws
// (resupply and box gacha), the 30-day login and the zero-gold offer.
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
	/// The lottery screen (LotteryUI; its slot, backdrop and gain effect prefabs, the scene's sound
	/// object BackSoundMgr and UI camera, as blank placeholders): its first look at the wheel lays
	/// out its slots, every fourth a chest (its chests in LotteryMgr.BoxList), and gives the day's
	/// free draw, shown on the free button; the free draw's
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
			LotteryItem[] slots = lottery.ItemParent.GetComponentsInChildren<LotteryItem>(true);
			Assert.True(slots[EventsShopHandlers.WHEEL_CHEST_EVERY - 1].IsBox);
			Assert.False(slots[0].IsBox);
			Assert.NotEmpty(Game.LotteryMgr.BoxList);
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
	/// Daily missions from the quest list (DailyQuestListMgr on its daily tab; its row prefab
	/// DailyQuestItem a blank placeholder): a row's start button puts its mission under way, which
	/// the world's bottom bar (WorldBottomCity) counts on its quest button; the row offers the
	/// reward only once the server tells the mission's time is up, and its collect button takes the
	/// mission off the list. While under way, the row counts down on its type's time queue
	/// (QUEUE_QUESTDAILY), which ends with the mission's time. The list's change button opens the
	/// refresh item's window (ItemSingle, item 15): without the item it buys new missions for the
	/// item's gold, with it takes the item; the missions not started give way to new ones.
	/// </summary>
	[Fact]
	public void DailyMissionGoesFromOfferedToRewardTaken()
	{
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 3, typeof(WorldUIMain));
		GameObject row = StandInScene.CreateRoot("DailyQuestItem", 2, typeof(QuestItemMgr));
		row.GetComponent<QuestItemMgr>().startBtn.AddComponent<UIButton>();
		row.SetActive(true);
		GameAssetCache.CachePrefabs["Prefabs/Quest/DailyQuestItem"] = row;
		GameObject window = StandInScene.CreateRoot("ItemSingle", 1, typeof(ItemSingle));
		GameAssetCache.CachePrefabs["Prefabs/Items/ItemSingle"] = window;
		GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/BackPanel"] = new GameObject("BackPanel");
		GameObject effect = StandInScene.CreateRoot("GetResourceNumEffect", 1, typeof(GetResourceNumEffect));
		GameAssetCache.CachePrefabs["Prefabs/GetResourceEffect/GetResourceNumEffect"] = effect;
		GameObject screen = StandInScene.CreateRoot("DailyQuestList", 1, typeof(DailyQuestListMgr), typeof(UIScrollView));
		DailyQuestListMgr list = screen.GetComponent<DailyQuestListMgr>();
		list.grid.AddComponent<UITable>();
		int mission = EventsShopHandlers.MISSIONS[0][0];
		Func<QuestItemMgr> shown = () => Array.Find(list.grid.GetComponentsInChildren<QuestItemMgr>(), r => r.QuestId == mission);
		try
		{
			main.SetActive(true);
			WorldBottomCity bar = WorldUIMain.Instance.BottomUI;
			StandInScene.FillReferences(bar, 2);
			screen.SetActive(true);
			list.InitByType((int)QuestTab.QUEST_TAB_DAILY);
			Assert.Equal(2, list.grid.GetComponentsInChildren<QuestItemMgr>().Length);
			Assert.Equal("Patrol the harbour", shown().QuestName.text);

			shown().OnStartBtnClick();
			Assert.True(Pump(() => Game.QuestMgr.dailyMissionList.Exists(m => m.id == mission && m.state == (int)QuestState.QUEST_STATE_GIVED)));
			Assert.True(Pump(() => bar.QuestAcceptSpr.activeSelf));
			Assert.Equal("1", bar.QuestCountLab.text);
			Assert.False(shown().collectBtn.activeSelf);
			Assert.True(shown().Queuetime.gameObject.activeSelf);
			Assert.Equal(mission.ToString(), Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_QUESTDAILY).args.values[0]);

			Assert.True(Pump(() => shown().collectBtn.activeSelf));
			Assert.Null(Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_QUESTDAILY));
			shown().gameObject.SendMessage("OnCollectBtnClick");
			Assert.True(Pump(() => Game.QuestMgr.dailyMissionList.Count == 1));
			Assert.Null(shown());

			long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
			Func<string[]> names = () => Array.ConvertAll(list.grid.GetComponentsInChildren<QuestItemMgr>(), r => r.QuestName.text);
			list.OnChangeBtnClick();
			main.GetComponentInChildren<ItemSingle>().gameObject.SendMessage("ClickUseItem");
			Assert.True(Pump(() => !Game.QuestMgr.dailyMissionList.Exists(m => m.id == EventsShopHandlers.MISSIONS[1][0])));
			Assert.Equal(gold - (int)ExlDataMgr.Item.GetRowById(15).GetRowField(ExlField_Item.Cost), Singleton<Game>.Instance.ClientRoleInfo.gold);
			Assert.Equal("New daily missions are offered.", ErrorText());
			Assert.Equal(new[] { "Escort the supply ships", "Inspect the fleet" }, names());

			Assert.True(GMCommon.Execute("additem 15 1"));
			Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(15) == 1));
			list.OnChangeBtnClick();
			main.GetComponentInChildren<ItemSingle>().gameObject.SendMessage("ClickUseItem");
			Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(15) == 0 && names()[0] == "Inspect the fleet"));
			Assert.Equal(gold - (int)ExlDataMgr.Item.GetRowById(15).GetRowField(ExlField_Item.Cost), Singleton<Game>.Instance.ClientRoleInfo.gold);
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/Quest/DailyQuestItem");
			GameAssetCache.CachePrefabs.Remove("Prefabs/Items/ItemSingle");
			GameAssetCache.CachePrefabs.Remove("Prefabs/CommonPrefab/BackPanel");
			GameAssetCache.CachePrefabs.Remove("Prefabs/GetResourceEffect/GetResourceNumEffect");
			Array.ForEach(new[] { screen, row, window, effect, main }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// A chest's row of the bag (ItemInfoItem, as the bag screen lists the owned items, over the main
	/// screen WorldUIMain and the world scene's WorldInit and World): its use button opens it, and
	/// ItemsMgr gets the Chest table's items and one chest less; the last chest used, none is left.
	/// </summary>
	[Fact]
	public void UsingAChestPutsItsItemsInTheBag()
	{
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 3, typeof(WorldUIMain));
		GameObject init = StandInScene.CreateRoot("WorldInit", 1, typeof(WorldInit));
		GameObject world = StandInScene.CreateRoot("World", 1, typeof(World));
		GameObject row = StandInScene.CreateRoot("Iteminfo", 2, typeof(ItemInfoItem));
		try
		{
			Array.ForEach(new[] { main, init, world, row }, o => o.SetActive(true));
			ItemInfoItem chest = row.GetComponent<ItemInfoItem>();
			chest.InitItemList(3001, 1);
			Assert.True(chest.OwnUseBtn.gameObject.activeSelf);
			int used = 0;
			Singleton<Game>.Instance.ItemUseSuccess += item => used++;
			chest.ClickItemUseBtn();
			Assert.True(Pump(() => used == 1));
			Assert.Equal(1, Game.ItemsMgr.ItemOwnCount(2001));
			Assert.Equal(2, Game.ItemsMgr.ItemOwnCount(1001));
			Assert.Equal(1, Game.ItemsMgr.ItemOwnCount(3001));

			chest.ClickItemUseBtn();
			Assert.True(Pump(() => used == 2));
			Assert.Equal(2, Game.ItemsMgr.ItemOwnCount(2001));
			Assert.Equal(4, Game.ItemsMgr.ItemOwnCount(1001));
			Assert.False(Game.ItemsMgr.ContainsItemById(3001));
		}
		finally
		{
			Array.ForEach(new[] { row, world, init, main }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// The munitions shop (MunitionsShop; its tab prefab as a blank placeholder, over the main
	/// screen WorldUIMain that opens its windows) opens on its ActivityTab tab running now and asks
	/// for the exchanges made; its goods row (ItemInfoItem of the ItemTwoList prefab) shows the
	/// exchanges left, and its button opens the count window (ItemCostMoreUI) while two are left,
	/// the cost window (ItemCostUI) for the last: each trades the tab's coins for the items and
	/// MunitionStoreMgr counts the exchange; with none left, the row's button is off.
	/// </summary>
	[Fact]
	public void MunitionsExchangeTradesCoinsUpToItsLimit()
	{
		Assert.True(Pump(() => Game.GetServerTimeMilliseconds() > 0));
		GameObject tab = StandInScene.CreateRoot("OnClickTypeItem", 1, typeof(OnClickTypeItem));
		GameAssetCache.CachePrefabs["Prefabs/MunitionStore/OnClickTypeItem"] = tab;
		GameObject goods = ItemTwoList();
		GameAssetCache.CachePrefabs["Prefabs/Items/ItemTwoList"] = goods;
		GameObject more = StandInScene.CreateRoot("ItemCostMoreUI", 1, typeof(ItemCostMoreUI));
		GameAssetCache.CachePrefabs["Prefabs/MunitionStore/ItemCostMoreUI"] = more;
		GameObject single = StandInScene.CreateRoot("ItemCostUI", 1, typeof(ItemCostUI));
		GameAssetCache.CachePrefabs["Prefabs/MunitionStore/ItemCostUI"] = single;
		GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/BackPanel"] = new GameObject("BackPanel");
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 3, typeof(WorldUIMain));
		GameObject shop = StandInScene.CreateRoot("MunitionsShop", 2, typeof(MunitionsShop));
		try
		{
			main.SetActive(true);
			int opened = 0;
			Singleton<Game>.Instance.S2CExchangeInfosEggEvent += () => opened++;
			shop.SetActive(true);
			Assert.True(Pump(() => opened == 1));
			Assert.True(new ExchangeShopCro().IfOpenAtlastType());
			Func<ItemInfoItem> row = () => Array.Find(shop.GetComponentsInChildren<ItemInfoItem>(), i => i.ItemId == 1002);
			Assert.Equal("2/2", row().m_MunitionShopLab.text);

			row().OnMunitionShopBtnClick();
			main.GetComponentInChildren<ItemCostMoreUI>().ClickExchangeItem();
			Assert.True(Pump(() => Game.GetMunitionStoreMgr.GetCommodityEidAndBuyBum().ContainsKey(1)));
			Assert.Equal(20, Game.ItemsMgr.ItemOwnCount(4001));
			Assert.Equal(5, Game.ItemsMgr.ItemOwnCount(1002));
			Assert.True(Frames(() => row().m_MunitionShopLab.text == "1/2"));

			row().OnMunitionShopBtnClick();
			ItemCostUI cost = main.GetComponentInChildren<ItemCostUI>();
			Assert.Equal("20/10", cost.CostCount.text);
			cost.OnclickCostBtn();
			Assert.True(Pump(() => Game.GetMunitionStoreMgr.GetCommodityEidAndBuyBum()[1] == 2));
			Assert.Equal(10, Game.ItemsMgr.ItemOwnCount(4001));
			Assert.Equal(10, Game.ItemsMgr.ItemOwnCount(1002));
			Assert.True(Frames(() => row().m_MunitionShopLab.text == "0/2"));
			Assert.False(row().m_MunitionShopBtn.isEnabled);
		}
		finally
		{
			foreach (string prefab in new[] { "MunitionStore/OnClickTypeItem", "Items/ItemTwoList", "MunitionStore/ItemCostMoreUI", "MunitionStore/ItemCostUI", "CommonPrefab/BackPanel" })
			{
				GameAssetCache.CachePrefabs.Remove("Prefabs/" + prefab);
			}
			Array.ForEach(new[] { shop, main, tab, goods, more, single }, UnityEngine.Object.DestroyImmediate);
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
	/// (EggConfig row 1), which the lever's next refill takes.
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
			panel.OnClickOpenOneBtn();
			Assert.True(Frames(() => pulled));
			Assert.Equal(4, Game.PayMsg.CurOpenCount);

			panel.OnClickDrag();
			Assert.True(Frames(() => Game.PayMsg.RefreshBoxNum == 1));
			Assert.Equal(5, Game.PayMsg.CurOpenCount);
			Assert.True(panel.ChangeCostTitleLab.gameObject.activeSelf);
			Assert.Equal("50", panel.ChangeCostGoldLab.text);

			long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
			panel.OnClickDrag();
			Assert.True(Frames(() => Game.PayMsg.RefreshBoxNum == 2));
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
	/// turn) takes one item out of the first box into the bag, with a record; once used, the screen
	/// counts down the seconds to the new day (UTC) that the server sends (PayMgr); on the new day
	/// the screen opened again offers the free pull, which takes no gold.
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
			Assert.Equal(4, Game.PayMsg.CurOpenCount);
			Assert.Single(Game.PayMsg.CapsuleToysInfo.records);
			Assert.Equal(1, Game.ItemsMgr.ItemOwnCount(1001));
			Assert.False(panel.OpenFreeBtn.activeSelf);
			float left = Game.PayMsg.CapsuleToysFreeTime;
			// the server's seconds are rounded up, and counted a moment before this
			Assert.InRange(left, 1, (DateTime.UtcNow.Date.AddDays(1) - DateTime.UtcNow).TotalSeconds + 2);
			// the managers' frame update, as Global.Update runs it
			Assert.True(Frames(() =>
			{
				Singleton<Game>.Instance.Update(Time.deltaTime);
				return Game.PayMsg.CapsuleToysFreeTime <= left - 1;
			}));

			// the day turns on the server's clock
			Replies.ClockOffset = TimeSpan.FromDays(1);
			Singleton<Game>.Instance.GetServerTimes();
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
			Replies.ClockOffset = TimeSpan.Zero;
			Singleton<Game>.Instance.GetServerTimes();
			GameAssetCache.CachePrefabs.Remove("Prefabs/CapsuleToys/CapsuleToysList");
			Array.ForEach(new[] { screen, again, list }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// The login reward screen (LoginRewardNewUI; its row prefab LoginRewardItem a blank
	/// placeholder) lays out the LoginReward days: the first day's row offers its reward, the
	/// second day's, not unlocked yet, does not; the first day's button takes the reward into the
	/// bag and LoginRewardMgr shows it taken, and its row no longer keeps room for the button.
	/// </summary>
	[Fact]
	public void LoginRewardOfAnUnlockedDayIsTaken()
	{
		GameObject row = StandInScene.CreateRoot("LoginRewardItem", 2, typeof(LoginRewardItem));
		GameAssetCache.CachePrefabs["Prefabs/LoginReward/LoginRewardItem"] = row;
		GameObject screen = StandInScene.CreateRoot("LoginRewardNewUI", 3, typeof(LoginRewardNewUI));
		LoginRewardNewUI days = screen.GetComponent<LoginRewardNewUI>();
		// a row's six digit sprites of the count
		foreach (LoginRewardItem day in new[] { row.GetComponent<LoginRewardItem>(), days.SevenDayReward })
		{
			day.ItemNumSpr = Array.ConvertAll(new int[6], i => StandInScene.CreateRoot("ItemNumSpr", 0, typeof(UISprite)).GetComponent<UISprite>());
			Array.ForEach(day.ItemNumSpr, digit => digit.transform.SetParent(day.ItemAll.transform, false));
		}
		row.SetActive(true);
		try
		{
			screen.SetActive(true);
			days.InitLoginRewardUI();
			LoginRewardItem first = Array.Find(days.table.GetComponentsInChildren<LoginRewardItem>(), d => d.name == "LoginReward01");
			Assert.True(first.CanGetBtn.activeSelf);
			Assert.Equal("LoginReward02", days.SevenDayReward.name);
			Assert.False(days.SevenDayReward.CanGetBtn.activeSelf);

			int told = 0;
			Singleton<Game>.Instance.LoginRewardResp += () => told++;
			first.ClickFreeGetBtn();
			Assert.True(Pump(() => told == 1));
			Assert.Equal(new[] { 1 }, Game.LoginRewardMgr.GetRewardList);
			Assert.False(Game.LoginRewardMgr.IfCanGet(1));
			Assert.False(Game.LoginRewardMgr.IfCanGet(2));
			Assert.Equal(2, Game.ItemsMgr.ItemOwnCount(2001));
			Assert.False(first.CanGetBtn.activeSelf);
			Assert.Equal(0f, first.transform.localPosition.y);
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/LoginReward/LoginRewardItem");
			Array.ForEach(new[] { screen, row }, UnityEngine.Object.DestroyImmediate);
		}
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
	/// The store screen (StoreUI, opened on the black market) refreshes the black market from its button: GameConfig 1635's first price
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
		GameObject[] opened = StoreScreen();
		StoreUI store = opened[0].GetComponent<StoreUI>();
		try
		{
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
			DropStoreScreen(opened);
		}
	}

	/// <summary>
	/// The store screen (StoreUI) opened on the black market, its tab, title and goods prefabs as
	/// blank placeholders and its goods' list scrolling: the screen and the prefabs.
	/// </summary>
	private static GameObject[] StoreScreen()
	{
		GameObject title = StandInScene.CreateRoot("StoreCommonUITitleSmall", 1, typeof(CommonUITitleSmall));
		GameObject goods = StandInScene.CreateRoot("BlackMarketItem", 2, typeof(BlackMarketItem));
		goods.GetComponent<BlackMarketItem>().ResSprs = new[] { new GameObject("ResSpr").AddComponent<UISprite>() };
		goods.GetComponent<BlackMarketItem>().ResSprs[0].transform.SetParent(goods.transform, false);
		goods.GetComponent<BlackMarketItem>().QualityEffect = new GameObject[0];
		goods.SetActive(true);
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
		screen.SetActive(true);
		StandInPlayer.Frame();
		store.Init();
		return new[] { screen, title, goods };
	}

	private static void DropStoreScreen(GameObject[] store)
	{
		GameAssetCache.CachePrefabs.Remove("Prefabs/Store/StoreCommonUITitleSmall");
		GameAssetCache.CachePrefabs.Remove("Prefabs/Store/BlackMarketItem");
		Array.ForEach(store, UnityEngine.Object.DestroyImmediate);
	}

	/// <summary>
	/// Activity points (ActiveDailyMgr): a daily mission's reward taken earns its points, told at
	/// once. The activity screen (ActiveDailyUI, as the dock's activity tab opens it; its box and
	/// reward prefabs blank placeholders, over the main screen WorldUIMain) lays out the day's
	/// boxes: the one within the day's points opens its reward window (ActiveDailyReward), whose
	/// button gives its items and shows it opened; the one beyond them offers no claim.
	/// </summary>
	[Fact]
	public void DailyMissionsEarnActivityPointsThatOpenBoxes()
	{
		int scored = 0;
		Singleton<Game>.Instance.ActiveDailyScoreEve += () => scored++;
		Assert.True(GameSendMsg.C2SActiveDaily());
		Assert.True(Pump(() => scored == 1));
		Assert.Equal(0, Game.ActiveDailyMgr.GetAllScore());

		Assert.True(GameSendMsg.C2SDoDailyMission(101, (int)QuestTab.QUEST_TAB_DAILY));
		Assert.True(Pump(() => Game.QuestMgr.dailyMissionList.Exists(m => m.id == 101 && m.state == (int)QuestState.QUEST_STATE_FINISHED)));
		Assert.True(GameSendMsg.C2SDeliverMission((int)QuestTab.QUEST_TAB_DAILY, 101));
		Assert.True(Pump(() => scored == 2));
		Assert.Equal(10, Game.ActiveDailyMgr.GetAllScore());

		GameObject main = StandInScene.CreateRoot("WorldUIMain", 3, typeof(WorldUIMain));
		GameObject box = StandInScene.CreateRoot("ActiveDailyScoreItem", 1, typeof(ActiveDailyScoreItem));
		GameAssetCache.CachePrefabs["Prefabs/ActiveDaily/ActiveDailyScoreItem"] = box;
		GameObject window = StandInScene.CreateRoot("ActiveDailyReward", 2, typeof(ActiveDailyReward));
		GameAssetCache.CachePrefabs["Prefabs/ActiveDaily/ActiveDailyReward"] = window;
		GameObject item = StandInScene.CreateRoot("ActiveDailyRewardItem", 2, typeof(ActiveDailyRewardItem));
		GameAssetCache.CachePrefabs["Prefabs/ActiveDaily/ActiveDailyRewardItem"] = item;
		GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/BackPanel"] = new GameObject("BackPanel");
		Array.ForEach(new[] { box, item }, o => o.SetActive(true));
		GameObject screen = StandInScene.CreateRoot("ActiveDailyUI", 2, typeof(ActiveDailyUI));
		ActiveDailyUI activity = screen.GetComponent<ActiveDailyUI>();
		activity.Rows = new GameObject[0];
		activity.ThreeItems = new ActiveDailyGetThreeItem[0];
		// the task list scrolls
		activity.wrapcontent.transform.SetParent(activity.DetailSV.transform, false);
		try
		{
			main.SetActive(true);
			screen.SetActive(true);
			activity.InitActivityDaily();
			ActiveDailyScoreItem[] boxes = activity.ScoreParent.GetComponentsInChildren<ActiveDailyScoreItem>();
			ActiveDailyScoreItem first = Array.Find(boxes, b => b.TargetScore == 10), second = Array.Find(boxes, b => b.TargetScore == 40);
			second.gameObject.SendMessage("OnClick");
			Assert.False(main.GetComponentInChildren<ActiveDailyReward>().GetBtn.isEnabled);

			first.gameObject.SendMessage("OnClick");
			ActiveDailyReward reward = main.GetComponentInChildren<ActiveDailyReward>();
			Assert.True(reward.GetBtn.isEnabled);
			reward.GetReward();
			Assert.True(Pump(() => first.State == 1));
			Assert.Equal(2, Game.ItemsMgr.ItemOwnCount(1001));
			Assert.Equal(1, Game.ItemsMgr.ItemOwnCount(2001));
		}
		finally
		{
			foreach (string prefab in new[] { "ActiveDailyScoreItem", "ActiveDailyReward", "ActiveDailyRewardItem" })
			{
				GameAssetCache.CachePrefabs.Remove("Prefabs/ActiveDaily/" + prefab);
			}
			GameAssetCache.CachePrefabs.Remove("Prefabs/CommonPrefab/BackPanel");
			Array.ForEach(new[] { screen, main, box, window, item }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// A black market slot's buy button (BlackMarketItem of the store screen) costs the role the
	/// goods' gold: the game's gold goes down, the items come into the bag, the slot is empty.
	/// </summary>
	[Fact]
	public void BuyingTakesTheRolesGold()
	{
		bool laid = false;
		Singleton<Game>.Instance.InitBlackItemsEve += () => laid = true;
		Assert.True(GameSendMsg.C2SRefreshBlackItemsByTime());
		Assert.True(Pump(() => laid));
		GameObject[] store = StoreScreen();
		try
		{
			long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
			BlackMarketItem slot = store[0].GetComponentsInChildren<BlackMarketItem>()[1];
			UICamera.Notify(slot.BuyBtn.gameObject, "OnClick", null);
			Assert.True(Pump(() => Game.StoreMgr.BlackMarketItemList[1] == 0));
			Assert.Equal(2, Game.ItemsMgr.ItemOwnCount(1002));
			Assert.Equal(gold - 400, Singleton<Game>.Instance.ClientRoleInfo.gold);
		}
		finally
		{
			DropStoreScreen(store);
		}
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
	/// The item screen's count window (ItemBuyMoreIconUI, as ItemScreenBuysTheCountChosen opens it),
	/// its add button pressed up to 56 (each press moves its slider, whose change it reads back):
	/// it shows 56 and their gold, not one more.
	/// </summary>
	[Fact]
	public void ItemScreenCountWindowShowsTheCountAdded()
	{
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 3, typeof(WorldUIMain));
		GameObject window = StandInScene.CreateRoot("ItemBuyMoreIconUI", 2, typeof(ItemBuyMoreIconUI));
		GameAssetCache.CachePrefabs["Prefabs/Items/ItemBuyMoreIconUI"] = window;
		GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/BackPanel"] = new GameObject("BackPanel");
		GameObject row = StandInScene.CreateRoot("Iteminfo", 2, typeof(ItemInfoItem));
		try
		{
			main.SetActive(true);
			row.SetActive(true);
			row.GetComponent<ItemInfoItem>().InitItemList(1001, 0);
			row.GetComponent<ItemInfoItem>().ClickBuyItem();
			ItemBuyMoreIconUI count = main.GetComponentInChildren<ItemBuyMoreIconUI>();
			for (int i = 1; i < 56; i++)
			{
				count.OnClickAdd();
				count.OnChangeBar();
			}
			Assert.Equal("56", count.LabelCount.text);
			Assert.Equal("5600", count.CostGold.text);
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/Items/ItemBuyMoreIconUI");
			GameAssetCache.CachePrefabs.Remove("Prefabs/CommonPrefab/BackPanel");
			Array.ForEach(new[] { row, window, main }, UnityEngine.Object.DestroyImmediate);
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
		GameObject window = ItemCommonPrefab();
		ItemCommon items = window.GetComponent<ItemCommon>();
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
		Assert.True(Pump(() => Game.GetServerTimeMilliseconds() > 0 && Game.CityMgr.BuildLevel(BuildingType.CVBase) > 0));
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
	/// Resupply from its button (CapsuleToysBtnUI.OnNewEggBtnClick, no guide running, over the main
	/// screen WorldUIMain; the screens' prefabs blank placeholders): the resupply screen
	/// (ResupplyPanelUI) asks for the top prizes taken and the draws made, its library's cell
	/// (RewardSingleInfo) opens the slots' screen (ResupplySecondUI), whose slots (EggBoxItem) each
	/// open once a round, the first after its confirm (EggReconfirmUI), the round's draws costing
	/// more gold in turn; the top prize drawn makes the refresh free, and the refresh lays the slots
	/// out afresh.
	/// </summary>
	[Fact]
	public void ResupplyDrawsEachSlotOnceARound()
	{
		OpenEggs();
		GameObject panel = StandInScene.CreateRoot("ResupplyPanel", 2, typeof(ResupplyPanelUI), typeof(UIPanel));
		panel.GetComponent<ResupplyPanelUI>().FirstPrizeTable.gameObject.AddComponent<UIAnchor>();
		WithEggScreen(button => button.OnNewEggBtnClick(), new Dictionary<string, GameObject>
		{
			{ "Resupply/ResupplyPanel", panel },
			{ "Resupply/NewEggFirstPrizeInfo", StandInScene.CreateRoot("NewEggFirstPrizeInfo", 2, typeof(RewardSingleInfo)) },
			{ "Resupply/ResupplySecondPanel", StandInScene.CreateRoot("ResupplySecondPanel", 3, typeof(ResupplySecondUI), typeof(UIPanel)) },
			{ "Resupply/EggBoxItem", StandInScene.CreateRoot("EggBoxItem", 1, typeof(EggBoxItem)) },
			{ "Resupply/EggOpenBox", StandInScene.CreateRoot("EggOpenBox", 2, typeof(EggOpenBox)) },
			{ "Resupply/EggReconfirmPanel", StandInScene.CreateRoot("EggReconfirmPanel", 1, typeof(EggReconfirmUI), typeof(UIPanel)) },
		}, (main, cell) =>
		{
			Assert.True(Game.ResupplyMgr.GetCurrentActivity().GetFirstOpen());
			cell.OnEnterClick();
			NewEggLibraryBean library = Game.ResupplyMgr.GetOpenedLib();
			Assert.Equal(11, library.GetContentId());
			ResupplySecondUI round = null;
			Assert.True(Frames(() => library.GetGotEggIdList() != null));
			Assert.True(Frames(() => (round = main.GetComponentInChildren<ResupplySecondUI>()) != null));
			Func<int, EggBoxItem> slot = egg => Array.Find(round.BoxItemParent.GetComponentsInChildren<EggBoxItem>(), b => b.GetBoxId() == egg);
			long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;

			slot(102).OnClick();
			main.GetComponentInChildren<EggReconfirmUI>().OpenBtn();
			Assert.True(Pump(() => library.GetEggNum() == 2));
			Assert.Equal(2, Game.ItemsMgr.ItemOwnCount(1001));
			Assert.False(library.GetCanFreeRefresh());
			Assert.False(round.FreeButton.activeSelf);

			// the top prize's slot is the round's second draw
			slot(101).OnClick();
			Assert.True(Pump(() => library.GetEggNum() == 3));
			Assert.Equal(2, Game.ItemsMgr.ItemOwnCount(1001));
			Assert.Equal(1, Game.ItemsMgr.ItemOwnCount(1002));
			Assert.Equal(gold - EventsShopHandlers.EGG_PRICES[1], Singleton<Game>.Instance.ClientRoleInfo.gold);
			Assert.Equal(1, library.GetFirstPrizeCount());
			Assert.True(round.FreeButton.activeSelf);

			round.OnFreeBtnClick();
			Assert.True(Pump(() => library.GetEggNum() == 1));
			Assert.Empty(library.GetGotEggIdList());
			Assert.Equal(gold - EventsShopHandlers.EGG_PRICES[1], Singleton<Game>.Instance.ClientRoleInfo.gold);
		});
	}

	/// <summary>
	/// Box gacha from its button (CapsuleToysBtnUI.OnBoxGaChaBtnClick, no guide running, over the main
	/// screen WorldUIMain; the screens' prefabs blank placeholders): its screen (BoxGaChaPanel) asks for
	/// the top prizes taken, its library's cell opens the boxes' screen (BoxGaChaSecondPanel), whose
	/// boxes (BoxGaChaBoxItem) open through the cost window (ItemCostUI) for the round's draws' gold in
	/// turn, the box shown open; the top prize drawn up to its limit, the refresh is at its limit.
	/// </summary>
	[Fact]
	public void BoxGachaOpensItsBoxesForTheRoundsGold()
	{
		OpenEggs();
		GameObject panel = StandInScene.CreateRoot("BoxGaChaPanel", 2, typeof(BoxGaChaPanel), typeof(UIPanel));
		panel.GetComponent<BoxGaChaPanel>().FirstPrizeTable.gameObject.AddComponent<UIAnchor>();
		WithEggScreen(button => button.OnBoxGaChaBtnClick(), new Dictionary<string, GameObject>
		{
			{ "ResupplyBoxGaCha/BoxGaChaPanel", panel },
			{ "ResupplyBoxGaCha/BoxGaChaPrizeInfo", StandInScene.CreateRoot("BoxGaChaPrizeInfo", 2, typeof(RewardSingleInfo)) },
			{ "ResupplyBoxGaCha/BoxGaChaSecondPanel", StandInScene.CreateRoot("BoxGaChaSecondPanel", 3, typeof(BoxGaChaSecondPanel), typeof(UIPanel)) },
			{ "ResupplyBoxGaCha/BoxGaChaBoxItem", StandInScene.CreateRoot("BoxGaChaBoxItem", 1, typeof(BoxGaChaBoxItem)) },
			{ "ResupplyBoxGaCha/BoxGaChaOpenBox", StandInScene.CreateRoot("BoxGaChaOpenBox", 2, typeof(EggOpenBox)) },
			{ "MunitionStore/ItemCostUI", StandInScene.CreateRoot("ItemCostUI", 1, typeof(ItemCostUI)) },
		}, (main, cell) =>
		{
			cell.OnEnterClick();
			NewEggLibraryBean library = Game.BoxGaChaMgr.GetOpenedLib();
			Assert.Equal(21, library.GetContentId());
			BoxGaChaSecondPanel round = null;
			Assert.True(Frames(() => library.GetGotEggIdList() != null && (round = main.GetComponentInChildren<BoxGaChaSecondPanel>()) != null));
			Func<int, BoxGaChaBoxItem> box = egg => Array.Find(round.BoxItemParent.GetComponentsInChildren<BoxGaChaBoxItem>(), b => b.GetBoxId() == egg);
			long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;

			foreach (int egg in new[] { 202, 201 })
			{
				box(egg).OnClick();
				main.GetComponentInChildren<ItemCostUI>().OnclickCostBtn();
				Assert.True(Pump(() => library.GetGotEggIdList().Contains(egg)));
				Assert.True(box(egg).GetComponentInChildren<EggOpenBox>().gameObject.activeSelf);
			}
			Assert.Equal(1, Game.ItemsMgr.ItemOwnCount(1001));
			Assert.Equal(2, Game.ItemsMgr.ItemOwnCount(1002));
			Assert.Equal(gold - EventsShopHandlers.EGG_PRICES[1], Singleton<Game>.Instance.ClientRoleInfo.gold);
			Assert.True(round.LimitButton.activeSelf);
		});
	}

	/// <summary>
	/// The box gacha's boxes' screen (BoxGaChaSecondPanel, as BoxGachaOpensItsBoxesForTheRoundsGold
	/// reaches it; the gift packs on sale asked for as the pay screens do): its buy button opens the
	/// key packs' screen (BoxGaChaBuyPanel), titled with the key item's name, whose pack of each BuyKey
	/// row (BoxGaChaBuyItem) shows its key count and the price of the gift pack of its pay group; the
	/// pack's buy asks for the order, which the store never pays here: no key comes, nothing is charged.
	/// </summary>
	[Fact]
	public void BoxGachaBuyOpensTheKeyPacksUnpaid()
	{
		OpenEggs();
		Assert.True(GameSendMsg.C2SGetPayRewardsNew());
		Assert.True(Pump(() => Game.PayMsg.PayRewardList.Count > 0));
		GameObject panel = StandInScene.CreateRoot("BoxGaChaPanel", 2, typeof(BoxGaChaPanel), typeof(UIPanel));
		panel.GetComponent<BoxGaChaPanel>().FirstPrizeTable.gameObject.AddComponent<UIAnchor>();
		WithEggScreen(button => button.OnBoxGaChaBtnClick(), new Dictionary<string, GameObject>
		{
			{ "ResupplyBoxGaCha/BoxGaChaPanel", panel },
			{ "ResupplyBoxGaCha/BoxGaChaPrizeInfo", StandInScene.CreateRoot("BoxGaChaPrizeInfo", 2, typeof(RewardSingleInfo)) },
			{ "ResupplyBoxGaCha/BoxGaChaSecondPanel", StandInScene.CreateRoot("BoxGaChaSecondPanel", 3, typeof(BoxGaChaSecondPanel), typeof(UIPanel)) },
			{ "ResupplyBoxGaCha/BoxGaChaBoxItem", StandInScene.CreateRoot("BoxGaChaBoxItem", 1, typeof(BoxGaChaBoxItem)) },
			{ "ResupplyBoxGaCha/BoxGaChaBuyPanel", StandInScene.CreateRoot("BoxGaChaBuyPanel", 3, typeof(BoxGaChaBuyPanel), typeof(UIPanel)) },
			{ "ResupplyBoxGaCha/BoxGaChaBuyItem", StandInScene.CreateRoot("BoxGaChaBuyItem", 1, typeof(BoxGaChaBuyItem)) },
		}, (main, cell) =>
		{
			cell.OnEnterClick();
			BoxGaChaSecondPanel round = null;
			Assert.True(Frames(() => (round = main.GetComponentInChildren<BoxGaChaSecondPanel>()) != null));
			round.OnBuyBtnClick();
			BoxGaChaBuyPanel keys = main.GetComponentInChildren<BoxGaChaBuyPanel>();
			int key = (int)ExlDataMgr.BuyKey.GetRowByIndex(0).GetRowField(ExlField_BuyKey.ItemID);
			Assert.Equal("Box Gacha Key", keys.m_Title.text);
			BoxGaChaBuyItem pack = Assert.Single(keys.m_BuyGrid.GetComponentsInChildren<BoxGaChaBuyItem>());
			Assert.Equal("x10", pack.m_GoodsName.text);
			Assert.Equal("$4.99", pack.m_BuyNum.text);

			var charged = Game.Instance.ClientRoleInfo.total_charge;
			bool ordered = false;
			Game.Instance.S2CThroughArgEvent += arg => ordered = true;
			pack.OnBuyBtnClick();
			Assert.True(Pump(() => ordered));
			Assert.False(Pump(() => Game.ItemsMgr.ItemOwnCount(key) > 0));
			Assert.Equal(charged, Game.Instance.ClientRoleInfo.total_charge);
		});
	}

	/// <summary>
	/// The egg screens' button (CapsuleToysBtnUI), the guide (UIGuideMgr, its pieces hidden: no guide running), the
	/// city camera and the main screen WorldUIMain where the scene has it, and the screens' prefabs given with the
	/// back panel's and the gain effect's (blank placeholders, which the screens activate to copy, kept out of the
	/// scene): the button's press given opens its screen, which asks for the top prizes taken; once told, the test
	/// runs on the main screen and the screen's library cell (RewardSingleInfo). Taken down after the test.
	/// </summary>
	private static void WithEggScreen(Action<CapsuleToysBtnUI> press, Dictionary<string, GameObject> screens, Action<GameObject, RewardSingleInfo> test)
	{
		GameObject button = StandInScene.CreateRoot("CapsuleToysBtnUI", 1, typeof(CapsuleToysBtnUI));
		GameObject guide = StandInScene.CreateRoot("UIGuideMgr", 1, typeof(UIGuideMgr));
		GameObject camera = StandInScene.CreateRoot("Collider", 1, typeof(CityCameraControl));
		GameObject main = StandInScene.CreateRoot("WorldMainUIObj", 3, typeof(WorldUIMain));
		GameObject ui = new GameObject("UI Root");
		main.transform.SetParent(new GameObject("UICamera").transform, false);
		main.transform.parent.SetParent(ui.transform, false);
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		screens["CommonPrefab/BackPanel"] = new GameObject("BackPanel");
		screens["GetResourceEffect/GetResourceNumEffect"] = StandInScene.CreateRoot("GetResourceNumEffect", 1, typeof(GetResourceNumEffect));
		foreach (KeyValuePair<string, GameObject> prefab in screens)
		{
			prefab.Value.transform.SetParent(prefabs.transform, false);
			prefab.Value.SetActive(true);
			GameAssetCache.CachePrefabs["Prefabs/" + prefab.Key] = prefab.Value;
		}
		try
		{
			Array.ForEach(new[] { button, camera, guide }, o => o.SetActive(true));
			Array.ForEach(new[] { guide.GetComponent<UIGuideMgr>().GuideMM, guide.GetComponent<UIGuideMgr>().Finger }, g => g.SetActive(false));
			main.SetActive(true);
			bool tops = false;
			Singleton<Game>.Instance.S2CLookHasGotFirstRewardEvent += info => tops = true;
			press(button.GetComponent<CapsuleToysBtnUI>());
			RewardSingleInfo cell = null;
			Assert.True(Frames(() => tops && (cell = main.GetComponentInChildren<RewardSingleInfo>()) != null));
			test(main, cell);
		}
		finally
		{
			foreach (string prefab in screens.Keys)
			{
				GameAssetCache.CachePrefabs.Remove("Prefabs/" + prefab);
			}
			Array.ForEach(new[] { button, guide, camera, ui, prefabs }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>What CapsuleToysBtnUI.Initial and its button's check do with the entry's egg configuration and switches.</summary>
	private static void OpenEggs()
	{
		Game.ResupplyMgr.InitResupplyMgr();
		Game.BoxGaChaMgr.InitResupplyMgr();
		Assert.True(Game.ResupplyMgr.IsShowNewEggBtn(Game.GetServerTimeMilliseconds()));
		Assert.True(Game.BoxGaChaMgr.IsShowNewEggBtn(Game.GetServerTimeMilliseconds()));
		Assert.Equal(1, Game.ResupplyMgr.GetCurrentLibCount());
	}

	/// <summary>
	/// The 30-day cumulative login: the entry counts the first login day; the first day's cell
	/// (AccumulativeLoginItem) and the first stage's marker (AccumulativeLoginTopItem) offer their
	/// rewards, the second day's cell does not, until a second day's login; each reward is taken
	/// once from its button.
	/// </summary>
	[Fact]
	public void CumulativeLoginRewardsFollowTheLoginDays()
	{
		Assert.Equal(1, Game.AccumulativeLoginMgr.GetSumDayCount());
		GameObject cells = StandInScene.CreateRoot("AccumulativeLoginItem", 2, typeof(AccumulativeLoginItem));
		GameObject next = StandInScene.CreateRoot("AccumulativeLoginItem", 2, typeof(AccumulativeLoginItem));
		GameObject stage = StandInScene.CreateRoot("AccumulativeLoginTopItem", 2, typeof(AccumulativeLoginTopItem));
		AccumulativeLoginItem first = cells.GetComponent<AccumulativeLoginItem>(), second = next.GetComponent<AccumulativeLoginItem>();
		AccumulativeLoginTopItem top = stage.GetComponent<AccumulativeLoginTopItem>();
		try
		{
			Array.ForEach(new[] { cells, next, stage }, o => o.SetActive(true));
			first.SetData(ExlDataMgr.RewardConfig.GetRowById(1));
			second.SetData(ExlDataMgr.RewardConfig.GetRowById(2));
			top.SetData(ExlDataMgr.StageReward.GetRowById(1));
			Array.ForEach(new Action[] { first.Refresh, second.Refresh, top.Refresh }, refresh => refresh());
			Assert.True(Frames(() => first.ObjEffect.activeSelf));
			Assert.False(second.ObjEffect.activeSelf);
			Assert.True(top.ObjEffect.activeSelf);

			List<int> days = new List<int>();
			Singleton<Game>.Instance.ThirtyDayReward += day => days.Add(day.dayNum);
			first.OnClickThis();
			top.OnClickThis();
			Assert.True(Pump(() => days.Count == 2));
			Assert.Equal(new[] { 1, 1 }, days);
			Assert.Equal(AccumulativeRewardState.Get, Game.AccumulativeLoginMgr.GetRewardState(1));
			Assert.Equal(AccumulativeRewardState.Get, Game.AccumulativeLoginMgr.GetRewardStageState(1));
			Assert.False(Game.AccumulativeLoginMgr.CanGetReward);
			Assert.Equal(2, Game.ItemsMgr.ItemOwnCount(1001));
			Assert.Equal(1, Game.ItemsMgr.ItemOwnCount(1002));
		}
		finally
		{
			Array.ForEach(new[] { cells, next, stage }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// Zero-gold (ZeroGoldBuyUI's buy): the entry's offer counts down with its switch on; buying it
	/// takes its gold and gives its plane (GameConfig 212's first reward: the fleet part's, joined by
	/// StandInServer) and items, ends the offer, and a second press of the buy changes nothing. Its tip
	/// tells when the gold comes back (GameConfig 211's days): at the first entry after them it does.
	/// </summary>
	[Fact]
	public void ZeroGoldOfferIsBoughtOnce()
	{
		Assert.True(Pump(() => Game.GetServerTimeMilliseconds() > 0));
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
			Assert.Equal("Pay 300 gold for the Fighter and the items below: the 300 gold comes back to you at your first login 7 days after the purchase.", offer.Tips.text);
			offer.BuyZeroItem();
			Assert.True(Pump(() => told == 1));
			gold -= 300;
			Assert.Equal(gold, Singleton<Game>.Instance.ClientRoleInfo.gold);
			// bought: a second press changes nothing
			offer.BuyZeroItem();
			Assert.True(Pump(() => told == 2));
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/Factory/AirEffect");
			GameAssetCache.CachePrefabs.Remove("Prefabs/GetResourceEffect/GetResourceNumEffect");
			Array.ForEach(new[] { screen, main, effect, gain }, UnityEngine.Object.DestroyImmediate);
		}
		Assert.Equal(planes + 1, Game.AirPlaneMgr.AirPlaneList.FindAll(p => p.plane.plane_id == plane).Count);
		Assert.Equal(-1, Game.ZeroGoldBuyMgr.GetCountDown());
		Assert.Equal(gold, Singleton<Game>.Instance.ClientRoleInfo.gold);
		Assert.Equal(3, Game.ItemsMgr.ItemOwnCount(1001));
		Assert.Equal(2, Game.ItemsMgr.ItemOwnCount(2001));

		// the tip's days pass on the server's clock: the next entry gives the gold back
		try
		{
			Replies.ClockOffset = TimeSpan.FromDays(int.Parse(ExlField_GameConfig.GetArg3(EventsShopHandlers.ZERO_REFUND_CONFIG))).Add(TimeSpan.FromMinutes(1));
			Singleton<Game>.Instance.GetServerTimes();
			EnterGame("device-events-shop-test");
			Assert.True(Pump(() => Singleton<Game>.Instance.ClientRoleInfo.gold == gold + 300));
		}
		finally
		{
			Replies.ClockOffset = TimeSpan.Zero;
			Singleton<Game>.Instance.GetServerTimes();
			// the login day the moved clock counted goes from the client's thirty days, which only adds the days it is told
			Game.AccumulativeLoginMgr.ListDatas.RemoveAll(d => d.dayNum > 1);
		}
	}

	/// <summary>
	/// The lottery tower's name plate (CityBuildingText, building 34) clicked while the wheel is locked
	/// (role data 107 0) asks for its unlock: the role data comes to 1, so the next click opens the wheel.
	/// </summary>
	[Fact]
	public void LotteryTowerClickUnlocksTheWheel()
	{
		GameObject plate = StandInScene.CreateRoot("CityBuildingText", 2, typeof(CityBuildingText));
		try
		{
			plate.SetActive(true);
			CityBuildingText text = plate.GetComponent<CityBuildingText>();
			text.Init(new S2CBuildingInfo { type = 34, id = 34, level = 1 }, 34, 1, 0);
			Assert.Equal(0, Singleton<Game>.Instance.RoleData[EventsShopHandlers.WISH_LOCK_DATA]);
			text.ClickRewardBox();
			Assert.True(Pump(() => Singleton<Game>.Instance.RoleData[EventsShopHandlers.WISH_LOCK_DATA] == 1));
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(plate);
		}
	}

	/// <summary>
	/// The city's free building queue row (CityFreeTime, type 22) with no free time left opens the
	/// permit's window (ItemSingle, item 195, over the main screen WorldUIMain); its use button without
	/// the permit buys it and uses it in one step: its gold taken, and the queue's end time (role data
	/// 123) the permit's Arg1 seconds on.
	/// </summary>
	[Fact]
	public void FreeQueueRowBuysAndUsesThePermit()
	{
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 3, typeof(WorldUIMain));
		GameObject window = StandInScene.CreateRoot("ItemSingle", 1, typeof(ItemSingle));
		GameAssetCache.CachePrefabs["Prefabs/Items/ItemSingle"] = window;
		GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/BackPanel"] = new GameObject("BackPanel");
		GameObject row = StandInScene.CreateRoot("CityFreeTime", 2, typeof(CityFreeTime));
		try
		{
			main.SetActive(true);
			row.SetActive(true);
			CityFreeTime free = row.GetComponent<CityFreeTime>();
			free.FreeInit(22);
			long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
			int used = 0;
			Singleton<Game>.Instance.ItemUseSuccess += item => used += item == 195 ? 1 : 0;
			free.GotoClick();
			main.GetComponentInChildren<ItemSingle>().gameObject.SendMessage("ClickUseItem");
			Assert.True(Pump(() => used == 1));
			Assert.Equal(gold - (int)ExlDataMgr.Item.GetRowById(195).GetRowField(ExlField_Item.Cost), Singleton<Game>.Instance.ClientRoleInfo.gold);
			Assert.InRange(Singleton<Game>.Instance.RoleData[123] - Replies.Now(), 172800 - 60, 172800);
			Assert.Equal(0, Game.ItemsMgr.ItemOwnCount(195));
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/Items/ItemSingle");
			GameAssetCache.CachePrefabs.Remove("Prefabs/CommonPrefab/BackPanel");
			Array.ForEach(new[] { row, window, main }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// The sale button (PaySPromptionReward, on the main screen WorldUIMain) shows the timed promotion
	/// the entry offers (SaleRandom row 1); clicked, it opens the sale window (PaySalePromotionUI), whose
	/// buy takes the row's gold and gives its items; the offer ends, which closes the window and hides
	/// the button.
	/// </summary>
	[Fact]
	public void SaleButtonBuysTheTimedPromotion()
	{
		// the city's main screen, which the scene's sound object lets start in the city
		GameObject sound = StandInScene.CreateRoot("BackSoundMgr", 1, typeof(BackSoundMgr), typeof(Camera), typeof(UICamera));
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 3, typeof(WorldUIMain));
		GameObject button = StandInScene.CreateRoot("PaySPromptionReward", 2, typeof(PaySPromptionReward));
		GameObject window = StandInScene.CreateRoot("PaySalePromotionUI", 2, typeof(PaySalePromotionUI));
		GameAssetCache.CachePrefabs["Prefabs/Pay/PaySalePromotionUI"] = window;
		GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/BackPanel"] = new GameObject("BackPanel");
		try
		{
			sound.SetActive(true);
			main.SetActive(true);
			button.SetActive(true);
			PaySPromptionReward sale = button.GetComponent<PaySPromptionReward>();
			Assert.False(sale.SalePromotionBtn.activeSelf);
			EnterGame("device-events-shop-test");
			Assert.True(Pump(() => sale.SalePromotionBtn.activeSelf));

			long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
			int items = Game.ItemsMgr.ItemOwnCount(2001);
			button.SendMessage("OnClickRewardBtn");
			PaySalePromotionUI shown = main.GetComponentInChildren<PaySalePromotionUI>();
			shown.OnClickBuySPReward();
			Assert.True(Pump(() => !sale.SalePromotionBtn.activeSelf));
			Assert.Equal(gold - 200, Singleton<Game>.Instance.ClientRoleInfo.gold);
			Assert.Equal(items + 10, Game.ItemsMgr.ItemOwnCount(2001));
			Assert.True(Frames(() => main.GetComponentInChildren<PaySalePromotionUI>() == null));
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/Pay/PaySalePromotionUI");
			GameAssetCache.CachePrefabs.Remove("Prefabs/CommonPrefab/BackPanel");
			Array.ForEach(new[] { button, window, main, sound }, UnityEngine.Object.DestroyImmediate);
		}
	}
}
