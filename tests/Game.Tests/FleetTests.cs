// The fleet's jobs from their screens' own handlers (the screens made with StandInScene, their
// prefabs blank placeholders), through the game's request senders and reply handlers, against the
// game server stand-in's fleet part (stubs/GameServer/FleetHandlers): the shipyard's rows, build,
// upgrade (in their queue, ended by its time or its bar's finish), make-now and bought-resources build up to the store the headquarters' level gives (raised
// by its upgrade screen) and its lock panel's unlocks; the research window's research and gold
// buttons; the formation screen's state, auto-fill, ship chooser and carrier list; the dock's
// repairs; the carrier's skill box and reset, class screen, skin tab and items, refit screens,
// decompose and sale boxes, gold upgrade and list item's buy, claim and piece trade; its detail screen's
// profile page; a hurt carrier cured from its repair box or left to its repair's time; the plane's
// decompose window, chip window and its sale, the materials' combine window, the formation screen's
// plane slot and its deploy window; the carrier equipment's drop-down panel, level and quality
// panels, a skill's window on a march; the forge from its recipe card and a
// piece advanced; the speed-up window and the queue bars ending due queues; the fleet cards; the
// submarine's smelt window; the power area's talents found (and the day's refresh), appointed,
// trained (on as the building rises), sped up, fused, fired and appraised, and shown to another
// role. Sent straight through the senders: refusals the screens never send (a formation over the
// barracks, equipment not in the bag, a refit without its items, research and unlocks past their
// queues, a piece with no recipe, a repair of more than are wounded), the submarine on and off (no
// screen sends them) and setup steps; the managers' own rules.
using System;
using System.Collections.Generic;
using System.Threading;
using GameServer;
using UnityEngine;
using net_pb;
using Xunit;

public class FleetTests : GameSession
{
	private const int CV = FleetHandlers.FIRST_CV_PRODUCE_ID;
	private const int EQUIP = 3001;

	public FleetTests()
	{
		EnterGame("device-fleet-test");
		// the warships and carriers of a new role, as S2CAfterEnterGame (troops, roleAirCraft) hands
		// them to the managers; the equipment lists as the new role's first equipment messages
		Game.BarrackMgr.InitBarrackInfo(new FleetHandlers().Troops());
		Game.CVMgr.CVInfoListInit(new FleetHandlers().Carriers());
		Game.AcademyMgr.InitAcadmyList(new FleetHandlers().Research().entry);
		// the formations and the one on alert, unlocks, planes, equipment and wounded warships as the
		// after-enter answers (roleFormation, defend, Allunlock, bags, S2CEnterGameTroop) hand them over; no queues
		Game.DockMgr.AllFormations(new FleetHandlers().Formations());
		Game.DockMgr.InitAlertFormation(FleetHandlers.ALERT_FORMATION);
		Game.HospitalMgr.Init(new FleetHandlers().Wounded());
		Game.QueTimeMgr.InitQueueTimeList(new List<PBQueueTimeInfo>());
		Game.AirPlaneMgr.InitAirPlane(new FleetHandlers().Planes());
		Game.WarshipAcademyMgr.AllUnlockOne(new FleetHandlers().Unlocked().ids);
		Game.EquipmentMgr.InitEquipment(new FleetHandlers().Equipment());
		Game.CVMgr.RoleItemCVEquipList.Clear();
		Game.CVMgr.RoleAircraftCVEquipList.Clear();
		// no power area yet, as a new role's
		Game.PowerAreaMgr.InitBuildings(new S2CPeculiarInfo { roleId = Singleton<Game>.Instance.ClientRoleInfo.role_id });
	}

	/// <summary>The prefabs a test's screens load (blank placeholders with their component), taken down after the test.</summary>
	private readonly Dictionary<string, GameObject> _Prefabs = new Dictionary<string, GameObject>();

	/// <summary>The screens that listen to the game's events, taken down after the test even when it fails.</summary>
	private readonly List<GameObject> _Screens = new List<GameObject>();

	private void Prefab(string path, params Type[] components)
	{
		GameObject prefab = StandInScene.CreateRoot(System.IO.Path.GetFileName(path), 1, components);
		GameAssetCache.CachePrefabs[path] = prefab;
		_Prefabs[path] = prefab;
	}

	/// <summary>
	/// The city's screen (WorldUIMain, over which message boxes open) and the message box's prefab,
	/// as blank placeholders, while the test runs.
	/// </summary>
	private void WithCityScreen(Action test)
	{
		Prefab("Prefabs/TipBox/MessageBox", typeof(MessageBoxMgr));
		_Prefabs["Prefabs/TipBox/MessageBox"].SetActive(true);
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 1, typeof(WorldUIMain));
		StandInScene.FillReferences(main.GetComponent<WorldUIMain>().WorldTopUI, 2);
		main.SetActive(true);
		try
		{
			test();
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(main);
		}
	}

	/// <summary>
	/// The city's screen (WithCityScreen) with the scene objects that it shows when its panels
	/// close (the guide, WorldInit, World), while the test runs.
	/// </summary>
	private void WithCityScene(Action test)
	{
		WithCityScreen(() =>
		{
			GameObject[] scene = { StandInScene.CreateRoot("UIGuideMgr", 1, typeof(UIGuideMgr)), StandInScene.CreateRoot("WorldInit", 1, typeof(WorldInit)), StandInScene.CreateRoot("World", 1, typeof(World)) };
			Array.ForEach(scene, o => o.SetActive(true));
			WorldUIMain.Instance.UIObjects = new GameObject[0];
			WorldUIMain.Instance.BottomUI.FunctionBtn = new UIRadioButton[0];
			try
			{
				test();
			}
			finally
			{
				Array.ForEach(scene, UnityEngine.Object.DestroyImmediate);
			}
		});
	}

	/// <summary>
	/// The shipyard screen (ShipFactoryUI, its warship panel with the prefab's attribute bars), not
	/// yet active, with the headquarters at the level given (the GM command line's "setbuilding"):
	/// its BaseUP row's battleship store (4, 50, 200 for levels 1 to 3) is the role's boost, sent
	/// at the entry and updated as the level changes.
	/// </summary>
	private static GameObject Shipyard(int headquartersLevel)
	{
		int num;
		Assert.True(ExlDataMgr.BaseUP.GetFieldByName("Num_1", out num));
		int store = (int)ExlDataMgr.BaseUP.GetRowById(headquartersLevel).GetRowField(num);
		if (headquartersLevel > 1)
		{
			Assert.True(GMCommon.Execute("setbuilding " + (int)BuildingType.CVBase + " " + headquartersLevel));
		}
		Assert.True(Pump(() => Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)PropertyChecker.BattleShipStore) == store));
		GameObject yard = StandInScene.CreateRoot("ShipFactoryUI", 2, typeof(ShipFactoryUI));
		ShipFactoryWarShipUnLock panel = yard.GetComponent<ShipFactoryUI>().UnLockPanel;
		foreach (UISlider bar in new[] { panel.AtkSlider, panel.DefSlider, panel.HealthSlider, panel.SpeedSlider, panel.LoadSlider })
		{
			bar.gameObject.AddComponent<SliderValueAndAddValue>();
		}
		return yard;
	}

	/// <summary>The OK of the message box opened last over the city's screen.</summary>
	private static void ConfirmMessageBox()
	{
		MessageBoxMgr[] boxes = WorldUIMain.Instance.CenterCityUI.GetComponentsInChildren<MessageBoxMgr>(true);
		boxes[boxes.Length - 1].gameObject.SendMessage("OnClickOK");
	}

	public override void Dispose()
	{
		_Screens.ForEach(UnityEngine.Object.DestroyImmediate);
		foreach (KeyValuePair<string, GameObject> prefab in _Prefabs)
		{
			GameAssetCache.CachePrefabs.Remove(prefab.Key);
			UnityEngine.Object.DestroyImmediate(prefab.Value);
		}
		base.Dispose();
	}

	private static PBRoleAircraftCVEquip OnCarrier(int pos)
	{
		return Game.CVMgr.RoleAircraftCVEquipList.Find(e => e.produceId == CV && e.pos == pos);
	}

	/// <summary>
	/// The battleship factory's screen (ShipFactoryUI.Init, its rows made from their prefab) with BB1 unlocked: the
	/// row's choice (ShipFactoryList.GetInfo) shows its warship panel, whose build button (ShipFactoryWarShipUnLock
	/// .OnClickMakeBtn) starts the battleships' queue for the store's warships (their MakeShipSpeed each); at its end,
	/// the stand-in's clock moved past it, which the game's queue countdown reports, the barracks count them and the
	/// row shows their number.
	/// </summary>
	[Fact]
	public void BuiltWarshipsAreCountedInTheBarracks()
	{
		Assert.True(GameSendMsg.C2SUnlockSkill(FleetHandlers.RESEARCH_WITH_GOLD, 301));
		Assert.True(Pump(() => Game.BarrackMgr.GetIfUnlock(1)));
		Prefab("Prefabs/Shipyard/ShipFactoryList", typeof(ShipFactoryList));
		ShipFactoryList rowPrefab = _Prefabs["Prefabs/Shipyard/ShipFactoryList"].GetComponent<ShipFactoryList>();
		// the row's three weapon slots
		rowPrefab.Weapons = Array.ConvertAll(new int[3], i => new GameObject("Weapon" + i));
		Array.ForEach(rowPrefab.Weapons, w => w.transform.SetParent(rowPrefab.transform, false));
		Prefab("Prefabs/Model/Ship/ShipShowModel", typeof(ShipShowModel));
		Prefab("Prefabs/ResourceMgr/ResourceMgr", typeof(ResourceMgr));
		GameObject yard = Shipyard(1);
		ShipFactoryUI factory = yard.GetComponent<ShipFactoryUI>();
		WithCityScreen(() =>
		{
			yard.SetActive(true);
			factory.Init(new S2CBuildingInfo { type = (int)BuildingType.BattleshipFactory, level = 1 });
			ShipFactoryList row = Array.Find(factory.WarShipListParents.GetComponentsInChildren<ShipFactoryList>(true), r => r.warShipId == 1);
			row.GetInfo();
			factory.UnLockPanel.OnClickMakeBtn();
			Assert.True(Pump(() => Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BBSHIP) != null));
			PBQueueTimeInfo queue = Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BBSHIP);
			Assert.Equal(new[] { "2", "1", "4" }, queue.args.values);
			Assert.Equal(4 * 10, queue.endTime - queue.beginTime);
			Assert.Equal(0, Game.BarrackMgr.GetShipNumById(1));
			try
			{
				Replies.ClockOffset = TimeSpan.FromSeconds(queue.endTime - queue.beginTime);
				Singleton<Game>.Instance.GetServerTimes();
				Assert.True(Pump(() => Game.GetServerTimeMilliseconds() / 1000 >= queue.endTime));
				// the row chosen again: its panel's queue bar counts from the clock now
				row.GetInfo();
				Assert.True(Frames(() => Game.BarrackMgr.GetShipNumById(1) == 4));
			}
			finally
			{
				Replies.ClockOffset = TimeSpan.Zero;
				Singleton<Game>.Instance.GetServerTimes();
			}
			Assert.Null(Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BBSHIP));
			Assert.Equal("4", row.WarshipNum.text);
			UnityEngine.Object.DestroyImmediate(yard);
		});
	}

	/// <summary>
	/// The carrier's skill box (CVSkillBox, as a node of its skill tree opens it): its up button
	/// (OnClickUpdateBtn) spends the carrier's skill point; with none left it tells so and nothing
	/// is sent. The skill panel's reset (CVSkillPanel.ClickResetBtn) opens the reset item's box
	/// (ItemSingle, item 14), whose use button, the item not in the bag, buys it for its gold and
	/// resets: the skill levels go and the points come back.
	/// </summary>
	[Fact]
	public void CarrierSkillUpSpendsPointsAndResetGivesThemBack()
	{
		// the reset item's box and the windows' backdrop
		Prefab("Prefabs/Items/ItemSingle", typeof(ItemSingle));
		Prefab("Prefabs/CommonPrefab/BackPanel", typeof(UIPanel));
		// the skill tree's node, its link points and lines
		Prefab("Prefabs/Base/CVSkillList", typeof(CVSkillList));
		CVSkillList node = _Prefabs["Prefabs/Base/CVSkillList"].GetComponent<CVSkillList>();
		node.TopIconPoints = new[] { node.BottomIconPoint };
		node.SkillTopXians = new[] { node.BottomIconPoint };
		// the skill tree's scroll view
		GameObject tree = StandInScene.CreateRoot("CVSkillPanel", 2, typeof(UIScrollView));
		StandInScene.FillReferences(tree.AddComponent<CVSkillPanel>(), 2);
		GameObject box = StandInScene.CreateRoot("CVSkillBox", 1, typeof(CVSkillBox));
		WithCityScreen(() =>
		{
			box.SetActive(true);
			CVSkillBox skill = box.GetComponent<CVSkillBox>();
			skill.InitRefresh(CV, 101, 0, SKILLSTATE.UNLOCK_UNMAX);
			skill.OnClickUpdateBtn();
			// the skill and the carrier's points come in two replies
			Assert.True(Pump(() => Game.CVMgr.GetSkillLv(CV, 101) == 1 && Game.CVMgr.GetCVInfoByProduceId(CV).skillPoint == 0));
			skill.InitRefresh(CV, 102, 0, SKILLSTATE.UNLOCK_UNMAX);
			skill.OnClickUpdateBtn();
			Assert.Equal("The carrier has no skill points left.", ErrorText());

			long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
			tree.SetActive(true);
			tree.GetComponent<CVSkillPanel>().InitCVSkillTree(CV, FleetHandlers.FIRST_CV_INFO_ID);
			tree.GetComponent<CVSkillPanel>().ClickResetBtn();
			ItemSingle reset = WorldUIMain.Instance.GetComponentInChildren<ItemSingle>(true);
			reset.gameObject.SendMessage("ClickUseItem", SendMessageOptions.RequireReceiver);
			Assert.True(Pump(() => Game.CVMgr.GetSkillIDbyCVProductID(CV).Count == 0));
			Assert.True(Pump(() => Game.CVMgr.GetCVInfoByProduceId(CV).skillPoint == FleetHandlers.SKILL_POINTS_PER_LEVEL));
			Assert.Equal(gold - (int)ExlDataMgr.Item.GetRowById(FleetHandlers.RESET_SKILL_ITEM).GetRowField(ExlField_Item.Cost), Singleton<Game>.Instance.ClientRoleInfo.gold);
			Assert.Equal(0, Game.CVMgr.GetSkillLv(CV, 102));
		});
		UnityEngine.Object.DestroyImmediate(box);
		UnityEngine.Object.DestroyImmediate(tree);
	}

	/// <summary>
	/// The carrier's skill tree (CVSkillPanel.InitCVSkillTree) shows a learned skill's node
	/// unlocked, its link line lit (the bright sprite, not the locked grey one).
	/// </summary>
	[Fact]
	public void ALearnedSkillsLinkLineIsLit()
	{
		Assert.True(GameSendMsg.C2SCVSkillUP(CV, 101));
		Assert.True(Pump(() => Game.CVMgr.GetSkillLv(CV, 101) == 1));
		// the skill tree's node, its link points and lines
		Prefab("Prefabs/Base/CVSkillList", typeof(CVSkillList));
		CVSkillList node = _Prefabs["Prefabs/Base/CVSkillList"].GetComponent<CVSkillList>();
		node.TopIconPoints = new[] { node.BottomIconPoint };
		node.SkillTopXians = new[] { node.BottomIconPoint };
		GameObject tree = StandInScene.CreateRoot("CVSkillPanel", 2, typeof(UIScrollView));
		_Screens.Add(tree);
		StandInScene.FillReferences(tree.AddComponent<CVSkillPanel>(), 2);
		tree.SetActive(true);
		tree.GetComponent<CVSkillPanel>().InitCVSkillTree(CV, FleetHandlers.FIRST_CV_INFO_ID);
		CVSkillList learned = tree.GetComponentInChildren<CVSkillList>(true);
		Assert.Equal("TY-qianghuaguangtiao", learned.SkillTopXians[0].spriteName);
	}

	/// <summary>
	/// Four attribute rows as the prefabs hold them: a row with the boost's name label (on the row
	/// or its first child) and its value's label (a child).
	/// </summary>
	private static GameObject[] AttributeRows(Transform parent)
	{
		return Array.ConvertAll(new int[4], i =>
		{
			GameObject atr = StandInScene.CreateRoot("Atr", 0, typeof(UILabel));
			atr.transform.parent = parent;
			new GameObject("Name").AddComponent<UILabel>().transform.parent = atr.transform;
			new GameObject("Value").AddComponent<UILabel>().transform.parent = atr.transform;
			return atr;
		});
	}

	/// <summary>
	/// The carrier equipment's drop-down panel (DropDownPanel, its table and attribute rows) for
	/// the carrier whose equipment list is open (EquipmentInfoList.InitAllEquip names it).
	/// </summary>
	private DropDownPanel DropDown()
	{
		Game.CVMgr.CurCVEquipmentProductID = CV;
		GameObject panel = StandInScene.CreateRoot("DropDownPanel", 2, typeof(UITable), typeof(DropDownPanel));
		panel.GetComponent<DropDownPanel>().Atr = AttributeRows(panel.transform);
		_Screens.Add(panel);
		panel.SetActive(true);
		return panel.GetComponent<DropDownPanel>();
	}

	/// <summary>
	/// The carrier equipment's drop-down panel (DropDownPanel, its table), opened on a piece of the
	/// bag for the carrier whose equipment list is open (EquipmentInfoList.InitAllEquip names it):
	/// its equip button (EquipmentClick) puts the piece on the slot of its CVEquipment place, its
	/// take-off button (DischargeClick) takes it off again: the bag count and the carrier's slot follow.
	/// </summary>
	[Fact]
	public void EquipmentGoesOnTheCarrierAndComesBackToTheBag()
	{
		DropDownPanel drop = DropDown();
		drop.Init(EQUIP, true, false, false, false, ButtonMakeState.Equip);
		Assert.Equal("Radar", drop.ItemName.text);
		drop.EquipmentClick();
		Assert.True(Pump(() => OnCarrier(1) != null));
		Assert.Equal(EQUIP, OnCarrier(1).itemId);
		Assert.Equal(1, Game.CVMgr.GetOwnEquipmentNum(EQUIP));

		drop.Init(EQUIP, true, true, false, false, ButtonMakeState.Equip);
		drop.DischargeClick();
		Assert.True(Pump(() => OnCarrier(1) == null));
		Assert.Equal(2, Game.CVMgr.GetOwnEquipmentNum(EQUIP));
		UnityEngine.Object.DestroyImmediate(drop.gameObject);
	}

	/// <summary>
	/// An item that is not in the bag is refused; the next good request still goes on.
	/// </summary>
	[Fact]
	public void EquipmentNotInTheBagIsRefused()
	{
		Assert.True(GameSendMsg.C2SCVEquipInstall(9999, CV, 2));
		Assert.True(GameSendMsg.C2SCVEquipInstall(EQUIP, CV, 3));
		Assert.True(Pump(() => OnCarrier(3) != null));
		Assert.Null(OnCarrier(2));
	}

	private static SubmarineMgr.SubItem Submarine()
	{
		return Game.SubmarineMgr.SubmarineInfos.Find(s => s.SubInfo.produceId == FleetHandlers.FIRST_SUB_PRODUCE_ID);
	}

	/// <summary>
	/// The submarine goes onto a carrier slot and comes off again; its star comes from the Sub
	/// table.
	/// </summary>
	[Fact]
	public void SubmarineGoesOnACarrierAndComesOff()
	{
		Assert.True(GameSendMsg.C2SSubmarineTakeOn(CV, FleetHandlers.FIRST_SUB_PRODUCE_ID, 1));
		Assert.True(Pump(() => Submarine() != null && Submarine().SubInfo.airCraftProduceId == CV));
		Assert.Equal(1, Submarine().SubInfo.airCraftPos);
		Assert.Equal(1, Submarine().SubStar);

		Assert.True(GameSendMsg.C2SSubmarineTakeOff(FleetHandlers.FIRST_SUB_PRODUCE_ID));
		Assert.True(Pump(() => Submarine().SubInfo.airCraftProduceId == 0));
	}

	/// <summary>
	/// A role with seventeen submarines, several of a star, enters the game: the after-enter
	/// answer (S2CAfterEnterGameSubmarines) lists them all in star order.
	/// </summary>
	[Fact]
	public void ManySubmarinesOfOneStarAreListedInStarOrder()
	{
		PBSubmarines subs = new PBSubmarines();
		for (int id = 1; id <= 17; id++)
		{
			subs.datas.Add(new PBSubmarine { produceId = id, dataId = id % 2 + 1 });
		}
		System.IO.MemoryStream body = new System.IO.MemoryStream();
		ProtoBuf.Serializer.Serialize(body, subs);
		new GameProcessMsg().S2CAfterEnterGameSubmarines(new MessageStruct { MessageId = S2C_ActionEnumEnum.S2CAfterEnterGameSubmarines, MessageBody = body });
		Assert.Equal(17, Game.SubmarineMgr.SubmarineInfos.Count);
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 1, 1, 2, 2, 2, 2, 2, 2, 2, 2, 2 }, Game.SubmarineMgr.SubmarineInfos.ConvertAll(s => s.SubStar));
	}

	/// <summary>
	/// The submarine's smelt window (SubmarinePropertyFreshen, as its info screen's ShowFreshPanel
	/// opens it) shows the buffs the submarine was made with (its Sub row's BuffGroup, each at its
	/// BuffData row's Arg); the second, chosen (its row's select), is smelted for its Buff_price of the
	/// smelt item (GameConfig 223): its new value is shown beside the old, the other's row is left
	/// alone; the replace button makes it the submarine's.
	/// </summary>
	[Fact]
	public void SubmarineBuffSmeltedAndReplaced()
	{
		int item = int.Parse(ExlField_GameConfig.GetArg1(FleetHandlers.CONFIG_SMELT_ITEM));
		ExlRow sub = ExlDataMgr.Sub.GetRowById(FleetHandlers.FIRST_SUB_DATA_ID);
		string[] buffs = sub.GetRowField(ExlField_Sub.BuffGroup).ToString().Split('|');
		int price = int.Parse(sub.GetRowField(ExlField_Sub.Buff_price).ToString().Split('|')[1]);
		Assert.True(GMCommon.Execute("additem " + item + " " + price));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(item) == price));
		// the submarine chosen, as the command post's item sets it before the info screen opens
		Game.SubmarineMgr.CurSelectSubItem = Submarine();
		GameObject window = StandInScene.CreateRoot("SubmarinePropertyFreshen", 2, typeof(SubmarinePropertyFreshen));
		_Screens.Add(window);
		SubmarinePropertyFreshen ui = window.GetComponent<SubmarinePropertyFreshen>();
		// the prefab's three buff rows and their named parts
		for (int i = 0; i < ui.Skills.Length; i++)
		{
			ui.Skills[i] = new GameObject("Skill" + i).transform;
			ui.Skills[i].parent = window.transform;
			List<GameObject> parts = new List<GameObject> { StandInScene.CreateRoot("AirBufferItem", 2, typeof(UISprite), typeof(AirBufferItem)), StandInScene.CreateRoot("SelectEvent", 1, typeof(UIEventListener)), StandInScene.CreateRoot("SpSelect", 1, typeof(UISprite)), new GameObject("LblTip1") };
			foreach (string part in new[] { "Before", "After", "Up", "Down", "NoChange" })
			{
				for (int n = 1; n <= 3; n++)
				{
					parts.Add(part == "Before" || part == "After" ? StandInScene.CreateRoot(part + n, 1, typeof(UILabel)) : new GameObject(part + n));
				}
			}
			parts.ForEach(o => { o.transform.parent = ui.Skills[i]; o.SetActive(true); });
		}
		window.SetActive(true);
		Func<int, string, string> shown = (row, label) => ui.Skills[row].Find(label).GetComponent<UILabel>().text;
		Func<int, int> arg = i => (int)ExlDataMgr.BuffData.GetRowById(int.Parse(buffs[i])).GetRowField(ExlField_BuffData.AttributeValue);
		Assert.Equal(arg(0).ToString(), shown(0, "Before1"));
		Assert.Equal(arg(1).ToString(), shown(1, "Before1"));

		UIEventListener select = ui.Skills[1].Find("SelectEvent").GetComponent<UIEventListener>();
		select.onClick(select.gameObject);
		Assert.Equal(price.ToString(), ui.LblCost.text);
		ui.OnClickShowRefresh();
		ui.OnClickRefresh();
		Assert.True(Pump(() => shown(1, "After1") != string.Empty));
		Assert.Equal(0, Game.ItemsMgr.ItemOwnCount(item));
		Assert.Equal(string.Empty, shown(0, "After1"));
		int smelted = int.Parse(shown(1, "After1"));
		Assert.InRange(smelted, arg(1) / 2, arg(1) * 3 / 2);

		ui.OnClickReplace();
		Assert.True(Pump(() => Submarine().SubInfo.buffDatas[1].value == smelted && shown(1, "After1") == string.Empty));
		Assert.Equal(smelted.ToString(), shown(1, "Before1"));
		Assert.Equal(arg(0), Submarine().SubInfo.buffDatas[0].value);
	}

	/// <summary>
	/// Weapon pieces come only from bag type 8; an update to 0 takes the piece away.
	/// </summary>
	[Fact]
	public void WeaponPiecesFollowOnlyTheirBag()
	{
		Game.BarrackMgr.WeaponDebrisUpdate(new S2CItemUpdate { type = 1, item_id = 501, num = 4 });
		Assert.Equal(0, Game.BarrackMgr.ItemOwnCount(501));
		Game.BarrackMgr.WeaponDebrisUpdate(new S2CItemUpdate { type = ShipFactoryMgr.BAG_WEAPON_PATCH, item_id = 501, num = 4 });
		Assert.Equal(4, Game.BarrackMgr.ItemOwnCount(501));
		Game.BarrackMgr.WeaponDebrisUpdate(new S2CItemUpdate { type = ShipFactoryMgr.BAG_WEAPON_PATCH, item_id = 501, num = 0 });
		Assert.Equal(0, Game.BarrackMgr.ItemOwnCount(501));
	}

	/// <summary>
	/// A slot holds one piece: an update for a taken slot replaces it.
	/// </summary>
	[Fact]
	public void ACarrierSlotHoldsOnePiece()
	{
		Game.CVMgr.UpdateRoleAircraftCVEquipList(new PBRoleAircraftCVEquip { produceId = 7, pos = 4, itemId = 1 });
		Game.CVMgr.UpdateRoleAircraftCVEquipList(new PBRoleAircraftCVEquip { produceId = 7, pos = 4, itemId = 2 });
		Assert.Single(Game.CVMgr.RoleAircraftCVEquipList.FindAll(e => e.produceId == 7));
		Assert.Equal(2, Game.CVMgr.RoleAircraftCVEquipList.Find(e => e.produceId == 7).itemId);
	}

	/// <summary>Warships built at once (the make-now build), the shipyard's store (4 for a new role) at a time.</summary>
	private static void Build(int shipId, int count)
	{
		for (int built = 0; built < count; built += 4)
		{
			Assert.True(GameSendMsg.C2STroopBuild(shipId, Math.Min(4, count - built), (int)BBCoinType.ECT_BB));
		}
		Assert.True(Pump(() => Game.BarrackMgr.GetShipNumById(shipId) == count));
	}

	private static List<C2SFormationWarshipArrange> Grid(int gridId, int shipId, int num)
	{
		return new List<C2SFormationWarshipArrange> { new C2SFormationWarshipArrange { gridId = gridId, warshipId = shipId, num = num } };
	}

	/// <summary>
	/// The formation screen (DockFormationInfo, its panel, no grid rows, its state button's button)
	/// over the city's screen, with the carrier list's item and its model's prefabs; its Start has
	/// run (it listens to the formation's updates).
	/// </summary>
	private DockFormationInfo FormationScreen()
	{
		Prefab("Prefabs/Dock/DockChooseACList", typeof(DockChooseACList));
		Prefab("Prefabs/ResourceMgr/CreateModelHelper", typeof(CreateModelHelper));
		GameObject screen = StandInScene.CreateRoot("DockFormationInfo", 2, typeof(DockFormationInfo), typeof(UIPanel));
		screen.GetComponent<DockFormationInfo>().FormationShips = new DockFormationShip[0];
		screen.GetComponent<DockFormationInfo>().ChangStateBtn.AddComponent<UIButton>();
		_Screens.Add(screen);
		screen.SetActive(true);
		StandInPlayer.Frame();
		return screen.GetComponent<DockFormationInfo>();
	}

	private static S2CWarShipFormation Formation(int id)
	{
		return Game.DockMgr.WarShipFormation.Find(f => f.formationId == id);
	}

	/// <summary>
	/// The formation screen of formation 2, which the first carrier leads, with its warship grid 4
	/// (DockFormationShip), readied by its state button (ClickState): a grid's ship chooser
	/// (DockChooseShipNew) with the prefab's rank rows of a button for each ship type; the test goes
	/// on with the screen, its grid and the chooser.
	/// </summary>
	private void WithShipChooser(Action<DockFormationInfo, DockFormationShip, DockChooseShipNew> test)
	{
		Assert.True(GameSendMsg.C2SForMationAircraftCarrier(2, CV));
		Assert.True(Pump(() => Game.DockMgr.GetFormationCVId(2) == CV));
		WithCityScreen(() =>
		{
			DockFormationInfo info = FormationScreen();
			DockFormationShip grid = new GameObject("Grid4").AddComponent<DockFormationShip>();
			grid.gameObject.AddComponent<UITexture>();
			grid.transform.parent = info.transform;
			grid.GridID = 4;
			StandInScene.FillReferences(grid, 1);
			info.FormationShips = new[] { grid };
			info.InitFormationInfo(Formation(2), 2);
			info.ClickState();
			Assert.True(Pump(() => info.State == (int)eFormationState.JUNYING_STATE_SET));
			GameObject window = StandInScene.CreateRoot("DockChooseShipNew", 2, typeof(DockChooseShipNew));
			DockChooseShipNew chooser = window.GetComponent<DockChooseShipNew>();
			chooser.shipList = Array.ConvertAll(new int[6], i => new DockChooseShipNew.DockChooseShipListObj { shipGroupObj = new GameObject("Rank") });
			foreach (DockChooseShipNew.DockChooseShipListObj rank in chooser.shipList)
			{
				rank.shipGroupObj.transform.parent = window.transform;
				for (int type = 0; type < 3; type++)
				{
					GameObject ship = StandInScene.CreateRoot("Ship", 1, typeof(UITexture), typeof(BoxCollider), typeof(UIButton));
					ship.transform.parent = rank.shipGroupObj.transform;
					GameObject count = new GameObject("Count");
					count.transform.parent = ship.transform;
					rank.shipItems[type] = new DockChooseShipNew.ShipItem { ShipIcon = ship.GetComponent<UITexture>(), AllShipLabel = count.AddComponent<UILabel>(), SelectObj = new GameObject("Selected"), shipBtn = ship.GetComponent<UIButton>() };
				}
			}
			window.SetActive(true);
			test(info, grid, chooser);
			UnityEngine.Object.DestroyImmediate(window);
			UnityEngine.Object.DestroyImmediate(info.gameObject);
		});
	}

	/// <summary>The carrier's command, each warship grid's share (CVData and its quality row).</summary>
	private static int Command()
	{
		return ExlField_CVData.GetCommandRealValue(FleetHandlers.FIRST_CV_INFO_ID, 1) + ExlField_CVQualityNew.GetQualityAttriValue(FleetHandlers.FIRST_CV_INFO_ID, 1, 11, 0);
	}

	/// <summary>
	/// A grid's ship chooser (WithShipChooser), opened on the empty grid 4 as the grid's button
	/// opens it (DockFormationShip.OnClick: the grid's kind, count and share of the command): its
	/// slider set to some of the built warships, its OK (ClickOkBtn) puts them into the grid from
	/// the barracks; opened again and set to none, the grid gives them all back and keeps its kind.
	/// </summary>
	[Fact]
	public void AFormationTakesItsShipsFromTheBarracks()
	{
		Build(1, 5);
		WithShipChooser((info, grid, chooser) =>
		{
			Assert.Equal(0, grid.ShipNum);
			Assert.Equal(Command(), grid.All / 6);
			chooser.InitDockChooseShip(grid.GridID, info, grid.All / 6, grid.ShipId, grid.ShipNum);
			// all five in the barracks can be chosen
			chooser.NumSlider.value = 3f / 5;
			chooser.SliderChanged();
			chooser.ClickOkBtn();
			Assert.True(Pump(() => Game.DockMgr.GetAllWarShipFormationByID(1) == 3));
			Assert.Equal(2, Game.BarrackMgr.GetShipNumById(1));

			Assert.Equal(3, grid.ShipNum);
			chooser.InitDockChooseShip(grid.GridID, info, grid.All / 6, grid.ShipId, grid.ShipNum);
			chooser.NumSlider.value = 0;
			chooser.SliderChanged();
			chooser.ClickOkBtn();
			Assert.True(Pump(() => Game.DockMgr.GetAllWarShipFormationByID(1) == 0));
			Assert.Equal(5, Game.BarrackMgr.GetShipNumById(1));
			Assert.Equal(1, grid.ShipId);
		});
	}

	/// <summary>
	/// A formation cannot take more ships than the barracks hold: nothing moves.
	/// </summary>
	[Fact]
	public void AFormationAskingForMoreShipsThanBuiltIsRefused()
	{
		Build(1, 2);
		Assert.True(GameSendMsg.C2SForMationWarShip(1, Grid(1, 1, 3)));
		Assert.True(GameSendMsg.C2SForMationWarShip(2, Grid(4, 1, 1)));
		Assert.True(Pump(() => Game.DockMgr.GetAllWarShipFormationByID(1) == 1));
		Assert.Equal(0, Game.DockMgr.WarShipFormation.Find(f => f.formationId == 1).ship.Find(g => g.gridId == 1).num);
	}

	private static int BuyCarrier()
	{
		int had = Game.CVMgr.CVInfoList.Count;
		Assert.True(GameSendMsg.C2SBuyCV(FleetHandlers.FIRST_CV_INFO_ID));
		Assert.True(Pump(() => Game.CVMgr.CVInfoList.Count == had + 1));
		return Game.CVMgr.CVInfoList.Find(c => c.produceId != CV).produceId;
	}

	/// <summary>
	/// The carrier list (DockSelectAC) that the formation screen's carrier button opens for its
	/// formation (DockFormationInfo.ClickCV), centred on the carrier (InitThisAC, as its centring
	/// ends), and its OK (ClickOKBtn).
	/// </summary>
	private static void ChooseCarrier(DockFormationInfo info, int formationId, int produceId)
	{
		info.InitFormationInfo(Formation(formationId), formationId);
		GameObject list = StandInScene.CreateRoot("DockSelectAC", 2, typeof(DockSelectAC));
		// the prefab's plane slots, its OK button's label and its attribute bars' sliders
		DockSelectAC select = list.GetComponent<DockSelectAC>();
		select.PlaneList = new DockSelectACPlaneList[0];
		new GameObject("Label").AddComponent<UILabel>().transform.parent = select.OkBtn.transform;
		foreach (SliderValueAndAddValue bar in new[] { select.HealthSlider, select.DefencethSlider, select.SpeedSlider, select.GatherSlider, select.CommondSlider, select.LoadSlider })
		{
			bar.gameObject.AddComponent<UISlider>();
		}
		list.transform.parent = WorldUIMain.Instance.CenterCityUI.transform;
		list.SetActive(true);
		select.InitSelectAC(info, Formation(formationId), Formation(formationId).airCraft);
		select.InitThisAC(Game.CVMgr.GetCVInfoByProduceId(produceId));
		select.ClickOKBtn();
		UnityEngine.Object.DestroyImmediate(list);
	}

	/// <summary>
	/// The carrier chosen in the carrier list (ChooseCarrier) leads the formation; chosen for a
	/// formation while it leads another, the two swap carriers (the box's OK); chosen again for its
	/// formation, it leaves it (the box's OK, DockSelectAC.WillHaveNoAC).
	/// </summary>
	[Fact]
	public void ACarrierLeadsOneFormation()
	{
		int other = BuyCarrier();
		Prefab("Prefabs/Dock/DockSelectACList", typeof(DockSelectACList));
		WithCityScreen(() =>
		{
			DockFormationInfo info = FormationScreen();
			ChooseCarrier(info, 1, CV);
			Assert.True(Pump(() => Game.DockMgr.GetFormationCVId(1) == CV));
			Assert.Equal(1, Game.CVMgr.GetCVInfoByProduceId(CV).formationId);
			ChooseCarrier(info, 2, other);
			Assert.True(Pump(() => Game.DockMgr.GetFormationCVId(2) == other));

			ChooseCarrier(info, 1, other);
			ConfirmMessageBox();
			Assert.True(Pump(() => Game.DockMgr.GetFormationCVId(1) == other && Game.DockMgr.GetFormationCVId(2) == CV));
			Assert.Equal(2, Game.CVMgr.GetCVInfoByProduceId(CV).formationId);

			ChooseCarrier(info, 2, CV);
			ConfirmMessageBox();
			Assert.True(Pump(() => Game.DockMgr.GetFormationCVId(2) == 0));
			Assert.Equal(0, Game.CVMgr.GetCVInfoByProduceId(CV).formationId);
			UnityEngine.Object.DestroyImmediate(info.gameObject);
		});
	}

	/// <summary>
	/// The formation screen (DockFormationInfo) of formation 1, which no carrier leads, has the empty
	/// card before the carriers' cards: its right arrow (ClickRight) centres the first carrier's card,
	/// its left arrow (ClickLeft) the empty card again, with no carrier chosen.
	/// </summary>
	[Fact]
	public void TheFormationScreensLeftArrowGoesBackToTheEmptyCard()
	{
		WithCityScreen(() =>
		{
			DockFormationInfo info = FormationScreen();
			info.InitFormationInfo(Formation(1), 1);
			Assert.True(Frames(() => info.CenterOnChild.centeredObject != null));
			info.ClickRight();
			Assert.Equal(CV, info.CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThisAC.produceId);
			info.ClickLeft();
			Assert.Null(info.CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThisAC);
			UnityEngine.Object.DestroyImmediate(info.gameObject);
		});
	}

	/// <summary>
	/// The fleet card counts a ship kind wherever it is: barracks, formations, the dock's wounded;
	/// it lists a kind only while some are left.
	/// </summary>
	[Fact]
	public void TheFleetCardCountsShipsWhereverTheyAre()
	{
		int wounded = FleetHandlers.FIRST_WOUNDED[0][1];
		Build(1, 5);
		Assert.True(GameSendMsg.C2SForMationWarShip(1, Grid(1, 1, 3)));
		Assert.True(Pump(() => Game.DockMgr.GetAllWarShipFormationByID(1) == 3));

		Assert.Equal(5 + wounded, Game.FleetCardMgr.GetAllCount(1));
		Assert.Equal(2, Game.FleetCardMgr.BarrackCount);
		Assert.Equal(3, Game.FleetCardMgr.ShipsCount);
		Assert.Equal(wounded, Game.FleetCardMgr.WoundCount);
		Assert.Equal(0, Game.FleetCardMgr.GetAllCount(4));
		Game.FleetCardMgr.fleetCardMgr();
		Assert.Contains(1, Game.FleetCardMgr.BattlesSort);
	}

	/// <summary>The dock screen (DockUI) over the city's screen, for the test.</summary>
	private void WithDock(Action<DockUI> test)
	{
		WithCityScreen(() =>
		{
			GameObject dock = StandInScene.CreateRoot("DockUI", 2, typeof(DockUI));
			_Screens.Add(dock);
			dock.SetActive(true);
			test(dock.GetComponent<DockUI>());
			UnityEngine.Object.DestroyImmediate(dock);
		});
	}

	/// <summary>
	/// The dock's repair tab: its select-all (DockUI.ClickSelectAll) picks every wounded warship,
	/// whose resources the role holds (nothing to buy: the gold shown is 0); its repair-with-gold
	/// button (OnInstanceRepairBtn), its box confirmed, sends them back to the barracks at once for
	/// their Heal resources. More than are wounded is refused.
	/// </summary>
	[Fact]
	public void RepairWithGoldSendsTheWoundedBackToTheBarracks()
	{
		int wounded = FleetHandlers.FIRST_WOUNDED[0][1];
		Assert.True(GameSendMsg.C2SHeal(1, new List<C2SCureTroop> { new C2SCureTroop { id = 1, count = wounded + 1 } }));
		long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
		WithDock(dock =>
		{
			dock.ClickSelectAll();
			Assert.Equal("0", dock.GoldSpend.text);
			dock.OnInstanceRepairBtn();
			ConfirmMessageBox();
			Assert.True(Pump(() => Game.BarrackMgr.GetShipNumById(1) == wounded && Game.LocalResMgr.GetLocalStone() == 5000 - wounded * 10));
		});
		Assert.Equal(0, Game.HospitalMgr.WoundNum);
		Assert.Equal(gold, Singleton<Game>.Instance.ClientRoleInfo.gold);
	}

	/// <summary>
	/// The dock's repair tab (DockUI.ClickRepair): its row of the wounded BB1s (DockRepairList),
	/// cut down to one (CutBtn) and added to the repair (ClickAddToQueue); the dock's repair button
	/// (DockUI.OnRepairBtn) repairs it with resources in the time the dock shows (its Ship row's
	/// HealTime), in the dock's healing queue: its bar takes the repair button's place and the row
	/// counts the BB1 in repair. It leaves the wounded and comes back to the barracks when the
	/// countdown, ticked by the frame loop, ends, and the bar goes.
	/// </summary>
	[Fact]
	public void RepairWithResourcesEndsWithTheCountdown()
	{
		// the repair tab's rows (their picture in the list's scroll view) and its queue bar
		Prefab("Prefabs/Dock/DockRepairList", typeof(DockRepairList), typeof(UIDragScrollView));
		_Prefabs["Prefabs/Dock/DockRepairList"].GetComponent<DockRepairList>().Photo.gameObject.AddComponent<UIDragScrollView>();
		Prefab("Prefabs/QueueTimePrefab/QueueTimeBottomUI", typeof(QueueTimeBuildList));
		WithDock(dock =>
		{
			// the prefab's four tab buttons and its repair list's table
			dock.Buttons = Array.ConvertAll(new int[4], i => StandInScene.CreateRoot("Tab", 2, typeof(UIRadioButton)));
			Array.ForEach(dock.Buttons, b => b.transform.parent = dock.transform);
			dock.RepairParent.AddComponent<UITable>();
			// the rows' prefab active, as an asset is, while the tab makes its rows
			_Prefabs["Prefabs/Dock/DockRepairList"].SetActive(true);
			dock.ClickRepair();
			_Prefabs["Prefabs/Dock/DockRepairList"].SetActive(false);
			DockRepairList repair = dock.RepairParent.GetComponentInChildren<DockRepairList>();
			for (int i = 1; i < FleetHandlers.FIRST_WOUNDED[0][1]; i++)
			{
				repair.CutBtn();
			}
			repair.ClickAddToQueue();
			int healTime = (int)ExlDataMgr.Ship.GetRowById(1).GetRowField(ExlField_Ship.HealTime);
			Assert.Equal(DateTimeExtend.ToSmartTimeFormatString(healTime), dock.TimeSpend.text);
			// the dock counts down from the repair's end (the server's whole seconds) by the client's
			// server clock, which no frame moves here: it is set again as the ping sets it, early in a
			// second, so that the repair starts within the second the clock has
			Assert.True(Pump(() => DateTime.UtcNow.Millisecond < 500));
			long clock = Game.GetServerTimeMilliseconds();
			Singleton<Game>.Instance.GetServerTimes();
			Assert.True(Pump(() => Game.GetServerTimeMilliseconds() != clock));
			dock.OnRepairBtn();
			Assert.True(Pump(() => Game.HospitalMgr.GetCountDown() > healTime - 1 && !dock.RepairBottom.activeSelf));
			Assert.True(Game.HospitalMgr.GetCountDown() <= healTime);
			QueueTimeBuildList bar = dock.GetComponentInChildren<QueueTimeBuildList>(true);
			Assert.True(bar.gameObject.activeSelf);
			Assert.Equal("Repairing", bar.labName.text);
			Assert.Equal("1", repair.SelectNum.text);
			Assert.Equal(FleetHandlers.FIRST_WOUNDED[0][1].ToString(), repair.AllNum.text);
			Assert.Equal(FleetHandlers.FIRST_WOUNDED[0][1] - 1, Game.HospitalMgr.GetCountByShipId(1));
			Assert.Equal(0, Game.BarrackMgr.GetShipNumById(1));

			Assert.True(Pump(() =>
			{
				Game.HospitalMgr.Update(0.01f);
				return Game.BarrackMgr.GetShipNumById(1) == 1;
			}));
			Assert.Equal(0, Game.HospitalMgr.GetCountDown());
			Assert.True(Pump(() => !bar.gameObject.activeSelf && dock.RepairBottom.activeSelf));
		});
	}

	/// <summary>
	/// The alliance tower's repair screen (AllianceTowerRepairUI, as it opens) lists the wounded BB1s
	/// (AllianceTowerRepairList) with the count that its heal queue already holds for them.
	/// </summary>
	[Fact]
	public void TowerRepairRowShowsTheQueuedCount()
	{
		PBRoleInfo role = Singleton<Game>.Instance.ClientRoleInfo;
		Assert.True(GameSendMsg.C2SCreatAlliance("Repair Fleet", "RF", "1"));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo != null && Game.AlliancesMgr.AllianceInfo.name == "Repair Fleet"));
		Assert.True(GameSendMsg.C2SAllianceOperate(SocialHandlers.TOWER_PLACE, 0L, string.Empty, string.Empty, null, string.Empty, new PBPoint { x = role.point.x, y = role.point.y + 4 }));
		Assert.True(Pump(() => Game.AlliancesMgr.AllianceInfo.towerPoint != null));
		// the tower's heal queue of two of the four, as the after-enter answer's queues hand it over
		PBQueueTimeInfo heal = new PBQueueTimeInfo { type = (int)net_pb.QueueTimeType.QueueTimeType_New_Heal, args = new PBStrings() };
		heal.args.values.Add("1:2");
		Game.QueTimeMgr.InitQueueTimeList(new List<PBQueueTimeInfo> { heal });
		Prefab("Prefabs/Alliance/AllianceTowerRepairList", typeof(AllianceTowerRepairList), typeof(UIDragScrollView));
		_Prefabs["Prefabs/Alliance/AllianceTowerRepairList"].GetComponent<AllianceTowerRepairList>().Photo.gameObject.AddComponent<UIDragScrollView>();
		WithCityScreen(() =>
		{
			GameObject screen = StandInScene.CreateRoot("AllianceTowerRepairUI", 2, typeof(AllianceTowerRepairUI));
			_Screens.Add(screen);
			AllianceTowerRepairUI tower = screen.GetComponent<AllianceTowerRepairUI>();
			tower.FreeRepairPanel.AddComponent<UIScrollView>();
			tower.FreeRepairTable.AddComponent<UITable>();
			// the rows' prefab active, as an asset is, while the screen makes its rows
			_Prefabs["Prefabs/Alliance/AllianceTowerRepairList"].SetActive(true);
			screen.SetActive(true);
			_Prefabs["Prefabs/Alliance/AllianceTowerRepairList"].SetActive(false);
			AllianceTowerRepairList row = tower.FreeRepairTable.GetComponentInChildren<AllianceTowerRepairList>();
			Assert.Equal("2", row.SelectNum.text);
			UnityEngine.Object.DestroyImmediate(screen);
		});
	}

	/// <summary>
	/// The dock's countdown ticked by whole seconds, as Global's frame loop ticks it, stops at 0
	/// and never asks for the repair's end (HospitalMgr asks only below 0): the server ends the due
	/// repair by itself and the ships come back to the barracks.
	/// </summary>
	[Fact]
	public void ADueRepairEndsThoughTheCountdownStopsAtZero()
	{
		Game.HospitalMgr.TroopToHeal.Add(new C2SCureTroop { id = 1, count = 1 });
		Assert.True(GameSendMsg.C2SHeal(0, Game.HospitalMgr.TroopToHeal));
		Assert.True(Pump(() => Game.HospitalMgr.GetCountDown() > 0));
		Assert.True(Pump(() =>
		{
			Thread.Sleep(100);
			Game.HospitalMgr.Update(1f);
			return Game.HospitalMgr.GetCountDown() == 0;
		}));
		Assert.True(Pump(() => Game.BarrackMgr.GetShipNumById(1) == 1));
	}

	/// <summary>
	/// The carrier class screen (CVBaseClassUI, opened on the carrier: InitUI) shows the uranium
	/// of the carrier's CVQualityNew row; with the headquarters at the level that the quality asks
	/// (LevelLimit PromoteLevel), its up button (OnClickUpQua) raises the carrier's colour quality
	/// for that uranium, up to the kind's last row (3 for the first carrier's kind), where it tells so.
	/// </summary>
	[Fact]
	public void CarrierClassUpRaisesItsQuality()
	{
		Assert.True(GMCommon.Execute("setbuilding " + (int)BuildingType.CVBase + " 20"));
		Assert.True(Pump(() => Game.CityMgr.BuildLevel(BuildingType.CVBase) == 20));
		// the carrier's stars and its model
		Prefab("Prefabs/Base/CVBaseStarsPrefab", typeof(UISprite));
		Prefab("Prefabs/ResourceMgr/CreateModelHelper", typeof(CreateModelHelper));
		WithCityScreen(() =>
		{
			GameObject screen = StandInScene.CreateRoot("CVBaseClassUI", 2, typeof(CVBaseClassUI));
			_Screens.Add(screen);
			CVBaseClassUI ui = screen.GetComponent<CVBaseClassUI>();
			// the prefab's material and attribute rows
			ui.NeedItems = new BaseClassMaterItemUI[0];
			ui.BasisAttributes = new CVBaseAttributeUI[0];
			ui.CvBaseAttMgr.CVBaseAttributeList = new CVBaseAttributeUI[0];
			screen.SetActive(true);
			for (int quality = 2; quality <= 3; quality++)
			{
				long uranium = Singleton<Game>.Instance.ClientRoleInfo.uranium;
				ui.InitUI(Game.CVMgr.GetCVInfoByProduceId(CV));
				int shown = int.Parse(ui.NeedULabel.text, System.Globalization.NumberStyles.AllowThousands);
				Assert.True(shown > 0);
				ui.OnClickUpQua();
				Assert.True(Pump(() => Game.CVMgr.GetCVInfoByProduceId(CV).colorQuality == quality && Singleton<Game>.Instance.ClientRoleInfo.uranium == uranium - shown));
			}
			ui.InitUI(Game.CVMgr.GetCVInfoByProduceId(CV));
			ui.OnClickUpQua();
			Assert.Equal("The carrier is already of its highest class.", ErrorText());
		});
		Assert.True(GameSendMsg.C2SCVColorQualityUp(CV));
		Assert.True(GameSendMsg.C2SCVSkillUP(CV, 101));
		Assert.True(Pump(() => Game.CVMgr.GetSkillLv(CV, 101) == 1));
		Assert.Equal(3, Game.CVMgr.GetCVInfoByProduceId(CV).colorQuality);
	}

	/// <summary>The carrier refit screen (ACEvolutionUI) with its prefab's parts, shown.</summary>
	private ACEvolutionUI RefitScreen()
	{
		GameObject screen = StandInScene.CreateRoot("ACEvolutionUI", 2, typeof(ACEvolutionUI));
		_Screens.Add(screen);
		ACEvolutionUI refit = screen.GetComponent<ACEvolutionUI>();
		// the prefab's four tier tabs and their labels, its stars, its attribute diagram's labels
		refit.CVBtns = Array.ConvertAll(new int[4], i => StandInScene.CreateRoot("Tab", 1, typeof(UIRadioButton)).GetComponent<UIRadioButton>());
		Array.ForEach(refit.CVBtns, tab => tab.transform.parent = refit.UpTable.transform);
		refit.Btnlabel = Array.ConvertAll(new int[4], i => StandInScene.CreateRoot("Label", 0, typeof(UILabel)).GetComponent<UILabel>());
		refit.Stars = new GameObject[0];
		refit.AttrDiagramMgr.DiagramAttrs_5 = new AttrDiagramMgr.DiagramLabels[0];
		refit.AttrDiagramMgr.DiagramAttrs_6 = new AttrDiagramMgr.DiagramLabels[0];
		refit.UpTable.transform.parent.gameObject.AddComponent<UIScrollView>();
		screen.SetActive(true);
		return refit;
	}

	/// <summary>
	/// The carrier refit screen opened on a WorkContent row whose first tier is refitted to (from
	/// the role's carrier, for no item) offers its refit button there as at the other tiers.
	/// </summary>
	[Fact]
	public void ARefitAtTheFirstTierOffersItsButton()
	{
		Prefab("Prefabs/Base/ACEvolutionNeedItem", typeof(ACEvolutionNeedItem));
		Prefab("Prefabs/ResourceMgr/CreateModelHelper", typeof(CreateModelHelper));
		Prefab("Prefabs/AttrDiagram/AttrDiagramPoint");
		WithCityScreen(() =>
		{
			ACEvolutionUI refit = RefitScreen();
			refit.InitACEvolutionUI(new EvolutionInfo { ContentId = 3, ContentType = 1, FrisInitClass = 1 });
			Assert.True(refit.UpBtn.gameObject.activeSelf);
			Assert.False(refit.BuyBtn.activeSelf);
		});
	}

	/// <summary>
	/// The carrier refit screen (ACEvolutionUI, opened on the carrier refit's WorkContent row at its
	/// second tier, the first being the kind refitted from) shows the tier's items; its refit button
	/// (OnUpBtnClick) opens the cost window (ItemCostUI), whose button (OnclickCostBtn) gives the
	/// carrier of the tier's kind for them; without them the refit is refused. The plane refit
	/// screen (AirGoldBuyItem, EvolutionByItem) gives the plane of its tier's kind in the same way.
	/// </summary>
	[Fact]
	public void ARefitGivesTheCarrierOrPlaneOfItsKind()
	{
		Assert.True(GameSendMsg.C2SEvolutionByItem(1, 10002));
		Assert.True(Pump(() => ErrorText() == "Not enough items."));
		Assert.Single(Game.CVMgr.CVInfoList);
		Assert.True(GMCommon.Execute("additem 3101 3"));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(3101) == 3));
		// the tier's item rows, the cost window and its rows, the carrier's model and stars
		Prefab("Prefabs/Base/ACEvolutionNeedItem", typeof(ACEvolutionNeedItem));
		Prefab("Prefabs/MunitionStore/ItemCostUI", typeof(ItemCostUI));
		Prefab("Prefabs/CommonPrefab/BackPanel", typeof(UIPanel));
		Prefab("Prefabs/ResourceMgr/CreateModelHelper", typeof(CreateModelHelper));
		Prefab("Prefabs/AttrDiagram/AttrDiagramPoint");
		WithCityScreen(() =>
		{
			ACEvolutionUI refit = RefitScreen();
			refit.InitACEvolutionUI(new EvolutionInfo { ContentId = 1, ContentType = 1, FrisInitClass = 2 });
			refit.OnUpBtnClick();
			WorldUIMain.Instance.GetComponentInChildren<ItemCostUI>().OnclickCostBtn();
			Assert.True(Pump(() => Game.CVMgr.GetCVInfo(10002) != null));
			Assert.Equal(2, Game.CVMgr.CVInfoList.Count);

			// the plane refit screen's tier buttons, its attack area's cells and its buffs
			Prefab("Prefabs/Factory/AirGoldBuyItemButton", typeof(UIRadioButton), typeof(UIDragScrollView));
			Prefab("Prefabs/Factory/AttackAreaGrid", typeof(UISprite));
			Prefab("Prefabs/Factory/AirBufferItem", typeof(UISprite), typeof(AirBufferItem));
			GameObject planes = StandInScene.CreateRoot("AirGoldBuyItem", 2, typeof(AirGoldBuyItem));
			_Screens.Add(planes);
			AirGoldBuyItem planeRefit = planes.GetComponent<AirGoldBuyItem>();
			// the prefab's stars and attribute diagram's labels
			planeRefit.stars = new GameObject[0];
			planeRefit.AirDiagramObj.DiagramAttrs_5 = new AttrDiagramMgr.DiagramLabels[0];
			planeRefit.AirDiagramObj.DiagramAttrs_6 = new AttrDiagramMgr.DiagramLabels[0];
			planes.SetActive(true);
			planeRefit.InitAirGoldBuyItem(new EvolutionInfo { ContentId = 2, ContentType = 2, FrisInitClass = 2 });
			planeRefit.EvolutionByItem();
			Array.Find(WorldUIMain.Instance.GetComponentsInChildren<ItemCostUI>(), c => c.gameObject.activeInHierarchy).OnclickCostBtn();
		});
		// the plane of the tier's kind (PlaneTypeID 2) of its prerequisite's quality
		Assert.True(Pump(() => Game.AirPlaneMgr.AirPlaneList.Exists(p => p.plane.plane_id == 102)));
		Assert.Equal(2, Game.AirPlaneMgr.AirPlaneList.Count);
		Assert.Equal(0, Game.ItemsMgr.ItemOwnCount(3101));
	}

	/// <summary>A skin's item of the skin screen (CVSkinList): in the shop (1) or the bag (2).</summary>
	private static CVSkinList SkinItem(int openType, int skinId)
	{
		GameObject item = StandInScene.CreateRoot("CVSkinList", 1, typeof(CVSkinList));
		// the prefab's buy button
		item.GetComponent<CVSkinList>().BuyBtn.AddComponent<UIButton>();
		item.transform.parent = WorldUIMain.Instance.CenterCityUI.transform;
		item.SetActive(true);
		item.GetComponent<CVSkinList>().Init(openType, skinId, null);
		return item.GetComponent<CVSkinList>();
	}

	/// <summary>
	/// The carrier base screen's skin tab (CVBaseUI.OnClickSkinBtn1) asks for the skins; a skin's
	/// shop item (CVSkinList) shows its ShipSkin price and its buy button (OnClickBuyBtn), its box
	/// confirmed, buys it for that: it is new in the bag until its bag item is clicked
	/// (OnClickSkinItem), which the server keeps; the bag item's use button (OnClickUseBtn) wears
	/// it; wearing another puts the first by.
	/// </summary>
	[Fact]
	public void ABoughtSkinIsWornAndTheOneBeforePutBy()
	{
		long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
		WithCityScreen(() =>
		{
			GameObject screen = StandInScene.CreateRoot("CVBaseUI", 2, typeof(CVBaseUI));
			_Screens.Add(screen);
			CVBaseUI cvBase = screen.GetComponent<CVBaseUI>();
			// the prefab's tab buttons
			foreach (GameObject tab in new[] { cvBase.CVBaseBtn, cvBase.CVResearchBtn, cvBase.CVEquipBtn, cvBase.CVSkinBtn, cvBase.CVUpdateBtn })
			{
				tab.AddComponent<UIRadioButton>();
			}
			screen.SetActive(true);
			cvBase.OnClickSkinBtn1();
			Assert.True(Pump(() => Game.CVMgr.ShipSkinInfo != null));
			Assert.False(Game.CVMgr.HaveSkin(11));

			CVSkinList shop = SkinItem(1, 11);
			int price = int.Parse(shop.BuyBtnLab.text, System.Globalization.NumberStyles.AllowThousands);
			Assert.Equal((int)ExlDataMgr.ShipSkin.GetRowById(11).GetRowField(ExlField_ShipSkin.SkinPrice), price);
			shop.OnClickBuyBtn();
			ConfirmMessageBox();
			Assert.True(Pump(() => Game.CVMgr.HaveSkin(11)));
			Assert.Null(Game.CVMgr.CurShipSkinInfo);
			Assert.Equal(gold - price, Singleton<Game>.Instance.ClientRoleInfo.gold);
			Assert.True(Game.CVMgr.haveNewSkin());

			CVSkinList bag = SkinItem(2, 11);
			bag.OnClickSkinItem();
			bag.OnClickUseBtn();
			Assert.True(Pump(() => Game.CVMgr.CurShipSkinInfo != null));
			Assert.Equal(1, Game.CVMgr.getShipSkinInfo(11).active);
			// asked again, the skins come as the server keeps them
			S2CShipSkinInfo before = Game.CVMgr.ShipSkinInfo;
			Assert.True(GameSendMsg.C2SShipSkinInfo());
			Assert.True(Pump(() => Game.CVMgr.ShipSkinInfo != before));
			Assert.Equal(1, Game.CVMgr.getShipSkinInfo(11).inUse);
			Assert.False(Game.CVMgr.haveNewSkin());

			SkinItem(1, 12).OnClickBuyBtn();
			ConfirmMessageBox();
			Assert.True(Pump(() => Game.CVMgr.HaveSkin(12)));
			SkinItem(2, 12).OnClickUseBtn();
			Assert.True(Pump(() => Game.CVMgr.CurShipSkinInfo.currSkinInfo.skinId == 12));
			Assert.Equal(0, Game.CVMgr.getShipSkinInfo(11).inUse);
		});
	}

	/// <summary>
	/// The decompose box (DecomposeTips) over the city's screen for the carrier, as the carrier's
	/// decompose screen opens it (CVDecomposeUI.ClickDecomposeOK, its formation not in use), and
	/// its decompose button (ClickDecomposeBtn).
	/// </summary>
	private static void Decompose(int produceId)
	{
		GameObject box = StandInScene.CreateRoot("DecomposeTips", 1, typeof(DecomposeTips));
		box.transform.parent = WorldUIMain.Instance.CenterCityUI.transform;
		box.SetActive(true);
		box.GetComponent<DecomposeTips>().InitDecomposeTips(produceId);
		Assert.Equal("Decompose the carrier", box.GetComponent<DecomposeTips>().Title.text);
		box.GetComponent<DecomposeTips>().ClickDecomposeBtn();
		UnityEngine.Object.DestroyImmediate(box);
	}

	/// <summary>
	/// The decompose box (DecomposeTips) takes a carrier apart for pieces of equipment; the last
	/// carrier is kept.
	/// </summary>
	[Fact]
	public void DecomposingACarrierGivesEquipmentButTheLastIsKept()
	{
		WithCityScreen(() =>
		{
			Decompose(CV);
			int bought = BuyCarrier();
			Decompose(bought);
			Assert.True(Pump(() => Game.CVMgr.GetCVInfoByProduceId(bought) == null));
		});
		Assert.Equal(FleetHandlers.FIRST_EQUIPS[0][1] + 1, Game.CVMgr.GetOwnEquipmentNum(FleetHandlers.DECOMPOSE_DROP_ITEM));
		Assert.NotNull(Game.CVMgr.GetCVInfoByProduceId(CV));
	}

	/// <summary>
	/// The carrier sale box (CVSellMsgBox, on a carrier leading no formation, its CVData CVSale
	/// shown): its OK (OnClickOkBtn) asks again, its second OK (OnClickAgainOkBtn) sells the carrier
	/// for that gold.
	/// </summary>
	[Fact]
	public void ACarrierIsSoldForItsSalePrice()
	{
		int bought = BuyCarrier();
		long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
		ExlRow row = ExlDataMgr.CVData.GetRowById(FleetHandlers.FIRST_CV_INFO_ID);
		GameObject box = StandInScene.CreateRoot("CVSellMsgBox", 1, typeof(CVSellMsgBox));
		_Screens.Add(box);
		box.SetActive(true);
		CVSellMsgBox sale = box.GetComponent<CVSellMsgBox>();
		sale.Init(bought, ExlField_CVData.GetName(FleetHandlers.FIRST_CV_INFO_ID), (int)row.GetRowField(ExlField_CVData.CVSale), row, Game.CVMgr.GetCVInfoByProduceId(bought).state);
		int shown = int.Parse(sale.CanGetNumLabel.text.TrimStart('+'), System.Globalization.NumberStyles.AllowThousands);
		sale.OnClickOkBtn();
		sale.OnClickAgainOkBtn();
		Assert.True(Pump(() => Game.CVMgr.GetCVInfoByProduceId(bought) == null));
		Assert.Equal(gold + shown, Singleton<Game>.Instance.ClientRoleInfo.gold);
	}

	/// <summary>
	/// The carrier equipment's drop-down panel (DropDownPanel) in its upgrade state, on a piece of
	/// the bag: its level-up button (UpgradeLevelClick) opens the upgrade panel
	/// (EquipmentUpgradePanel) on the piece's EquipmentLevelUp row, which shows its path's material
	/// and uranium; its button (OnClickUpLevel) turns the piece into that path's next level piece
	/// for them.
	/// </summary>
	[Fact]
	public void EquipmentUpgradeTurnsAPieceIntoTheNextLevel()
	{
		// the upgrade panel: its three next-level slots (a toggle named by the slot's index, a plus
		// label, ground, background, selection, level), attribute rows and one material slot
		Prefab("Prefabs/Equipment/EquipmentUpgradePrefab", typeof(EquipmentUpgradePanel));
		EquipmentUpgradePanel prefab = _Prefabs["Prefabs/Equipment/EquipmentUpgradePrefab"].GetComponent<EquipmentUpgradePanel>();
		for (int i = 0; i < 3; i++)
		{
			GameObject slot = StandInScene.CreateRoot("Next" + i, 1, typeof(UITexture));
			slot.transform.parent = prefab.NextGrid.transform;
			Type[] parts = { typeof(UIButton), typeof(UILabel), typeof(UISprite), typeof(UISprite), typeof(UIWidget), typeof(UILabel) };
			for (int c = 0; c < parts.Length; c++)
			{
				GameObject part = StandInScene.CreateRoot(c == 0 ? "Toggle" + i : "Part", 0, parts[c]);
				part.transform.parent = slot.transform;
				part.SetActive(true);
			}
		}
		prefab.Atr = AttributeRows(prefab.transform);
		prefab.NeedItems = new[] { StandInScene.CreateRoot("Material", 1, typeof(EquipUpgradeMaterItemUI)).GetComponent<EquipUpgradeMaterItemUI>() };
		prefab.NeedItems[0].transform.parent = prefab.transform;
		UpgradeFromTheDropDown<EquipmentUpgradePanel>(drop =>
		{
			drop.Init(EQUIP, true, false, true, false, ButtonMakeState.Upgrade);
			drop.UpgradeLevelClick();
		}, upgrade => upgrade.BtnLab, upgrade => upgrade.OnClickUpLevel(), 3004);
	}

	/// <summary>
	/// The drop-down panel's quality-up button (UpgradeQualityClick) opens the quality panel
	/// (EquipUpgradeQualityPanel: attribute rows, one material slot) on the piece's
	/// EquipmentQualityUp row, which shows its material and uranium; its button (OnClickUpLevel)
	/// turns the piece into the next quality's piece for them.
	/// </summary>
	[Fact]
	public void EquipmentQualityUpTurnsAPieceIntoTheNextQuality()
	{
		Prefab("Prefabs/Equipment/EquipmentImproveQualityPrefab", typeof(EquipUpgradeQualityPanel));
		EquipUpgradeQualityPanel prefab = _Prefabs["Prefabs/Equipment/EquipmentImproveQualityPrefab"].GetComponent<EquipUpgradeQualityPanel>();
		prefab.Atr = AttributeRows(prefab.transform);
		prefab.NeedItems = new[] { StandInScene.CreateRoot("Material", 1, typeof(EquipUpgradeMaterItemUI)).GetComponent<EquipUpgradeMaterItemUI>() };
		prefab.NeedItems[0].transform.parent = prefab.transform;
		prefab.tweens = new TweenAlpha[0];
		UpgradeFromTheDropDown<EquipUpgradeQualityPanel>(drop =>
		{
			drop.Init(EQUIP, true, false, false, true, ButtonMakeState.Upgrade);
			drop.UpgradeQualityClick();
		}, quality => quality.BtnLab, quality => quality.OnClickUpLevel(), 3003);
	}

	/// <summary>
	/// The back panel's prefab and the path's material (3201) held; on the city screen, the drop-down panel (DropDown)
	/// opened as given opens the panel T (its prefab the test's), whose button's label shows the uranium it takes; the
	/// button's press, with just that uranium held, turns the piece into the next piece given, for that uranium and the material.
	/// </summary>
	private void UpgradeFromTheDropDown<T>(Action<DropDownPanel> open, Func<T, UILabel> label, Action<T> press, int next) where T : Component
	{
		Prefab("Prefabs/CommonPrefab/BackPanel", typeof(UIPanel));
		// the path's material
		Assert.True(GMCommon.Execute("additem 3201 1"));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(3201) == 1));
		long uranium = Singleton<Game>.Instance.ClientRoleInfo.uranium;
		WithCityScreen(() =>
		{
			open(DropDown());
			T panel = WorldUIMain.Instance.GetComponentInChildren<T>();
			int shown = int.Parse(label(panel).text, System.Globalization.NumberStyles.AllowThousands);
			Assert.True(shown > 0);
			// holding just the uranium it takes is enough (the panel's own check; the stand-in keeps its stock)
			Singleton<Game>.Instance.ClientRoleInfo.uranium = shown;
			press(panel);
			Assert.True(Pump(() => Game.CVMgr.GetOwnEquipmentNum(next) == 1 && Singleton<Game>.Instance.ClientRoleInfo.uranium == uranium - shown));
			Assert.Equal(1, Game.CVMgr.GetOwnEquipmentNum(EQUIP));
			Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(3201) == 0));
		});
	}

	/// <summary>The forge's effects, its title and its equipment list's piece.</summary>
	private void ForgePrefabs()
	{
		Prefab("Prefabs/EquipMentUI/EquipmentSmallEffect");
		Prefab("Prefabs/EquipMentUI/EquipmentLongEffect");
		Prefab("Prefabs/CommonPrefab/CommonUITitleSmall", typeof(CommonUITitleSmall));
		Prefab("Prefabs/EquipMentUI/EquipItemList", typeof(EquipItemList), typeof(UIDragScrollView));
	}

	/// <summary>
	/// The forge screen (EquipmentComBinUI) opened (made active) on the recipe that the recipe
	/// list's card (EquipMentMakingListUI, its craft button ClickCraftBtn) hands it, for the test.
	/// </summary>
	private void WithForge(Action<EquipmentComBinUI> test)
	{
		ForgePrefabs();
		WithCityScene(() =>
		{
			GameObject card = StandInScene.CreateRoot("EquipMentMakingListUI", 1, typeof(EquipMentMakingListUI));
			card.SetActive(true);
			card.GetComponent<EquipMentMakingListUI>().Init(ExlDataMgr.EquipmentMake.GetRowById(5001), ExlDataMgr.Equipment.GetRowById(5001), 5001);
			card.GetComponent<EquipMentMakingListUI>().ClickCraftBtn();
			GameObject forge = StandInScene.CreateRoot("EquipmentComBinUI", 2, typeof(EquipmentComBinUI));
			forge.SetActive(true);
			test(forge.GetComponent<EquipmentComBinUI>());
			UnityEngine.Object.DestroyImmediate(forge);
			UnityEngine.Object.DestroyImmediate(card);
		});
	}

	/// <summary>
	/// A piece with no recipe is not forged; the forge's make-now button (EquipmentComBinUI
	/// .ClickNowCraft) makes the recipe's piece at once: it comes into the equipment list; its make
	/// button (ClickNormalCraft) starts a forging queue of the recipe (EquipmentMake) instead.
	/// </summary>
	[Fact]
	public void TheForgeMakesAPieceAtOnceOrInAForgingQueue()
	{
		Assert.True(GameSendMsg.SendC2S_EQUIP_CONBINE(9999, 0));
		Assert.True(GameSendMsg.SendC2S_EQUIP_CONBINE(9999, 1));
		WithForge(forge => forge.ClickNowCraft());
		Assert.True(Pump(() => Game.EquipmentMgr.EquipmentList.Count == 1));
		Assert.Equal(5001, Game.EquipmentMgr.EquipmentList[0].equip.equip_id);
		Assert.Equal(1, Game.EquipmentMgr.EquipmentList[0].equip.level);
		WithForge(forge => forge.ClickNormalCraft());
		Assert.True(Pump(() => Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_FORGING) != null));
		// as the forge's screens read it: the piece, its quality and level (EquipmentComBinUI), its name (QueueTimeList)
		Assert.Equal(new[] { "5001", "1", "Cannon", "1" }, Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_FORGING).args.values);
		Assert.Single(Game.EquipmentMgr.EquipmentList);
	}

	private static PBItem Piece(int id, int quality, int level)
	{
		return new PBItem { item_id = id, num = 1, equip = new PBEquipInfo { equip_id = 5001, quality = quality, level = level } };
	}

	/// <summary>
	/// The equipment list puts pieces that reached their quality's promote level (LevelLimit)
	/// first; a piece whose quality has no LevelLimit row is left out.
	/// </summary>
	[Fact]
	public void PromotableEquipmentComesFirst()
	{
		PBAllBags bag = new PBAllBags { type = 2 };
		bag.items.AddRange(new[] { Piece(1, 1, 1), Piece(2, 1, 10), Piece(3, 9, 10) });
		Game.EquipmentMgr.InitEquipment(bag);
		Assert.Equal(new List<int> { 2, 1 }, Game.EquipmentMgr.EquipmentList.ConvertAll(e => e.item_id));
	}

	/// <summary>
	/// The shipyard's lock panel (ShipFactoryWarShipLock), as the shipyard shows a warship not yet
	/// unlocked (its Ship row's NeedSkill names the Unlock row), with its need rows and price widget.
	/// </summary>
	private void WithLockPanel(Action<ShipFactoryWarShipLock> test)
	{
		Prefab("Prefabs/CityUI/ShipRequireItem", typeof(CityBUildingRequireItemMgr));
		Prefab("Prefabs/CommonPrefab/CommonCostGold", typeof(CommonCostGold));
		GameObject yard = Shipyard(1);
		ShipFactoryWarShipLock panel = yard.GetComponent<ShipFactoryUI>().LockPanel;
		panel.LockNeedParent.AddComponent<UITable>();
		WithCityScreen(() =>
		{
			yard.SetActive(true);
			test(panel);
			UnityEngine.Object.DestroyImmediate(yard);
		});
	}

	/// <summary>
	/// The lock panel's unlock-now button (ShipFactoryWarShipLock.OnClickUnlockNowBtn, its gold
	/// confirm switch RoleData[209] off for a new role) unlocks the warship's research at once for
	/// the gold it shows, the barracks holding the warship; it is unlocked once only.
	/// </summary>
	[Fact]
	public void AWarshipIsUnlockedOnceWithGold()
	{
		long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
		WithLockPanel(panel =>
		{
			panel.Init(1, ExlDataMgr.Ship.GetRowById(1), false);
			int shown = int.Parse(panel.UnlockNowNeedGoldLab.transform.parent.GetComponentInChildren<CommonCostGold>(true).NewGoldLabel.text, System.Globalization.NumberStyles.AllowThousands);
			Assert.True(shown > 0);
			panel.OnClickUnlockNowBtn();
			Assert.True(Pump(() => Game.WarshipAcademyMgr.UnlockShipWeaponList.Contains(301)));
			Assert.Equal(gold - shown, Singleton<Game>.Instance.ClientRoleInfo.gold);
			// the barracks hold the unlocked warship, none built
			Assert.True(Game.BarrackMgr.GetIfUnlock(1));
			Assert.Equal(0, Game.BarrackMgr.GetShipNumById(1));
			panel.OnClickUnlockNowBtn();
			panel.Init(2, ExlDataMgr.Ship.GetRowById(2), false);
			panel.OnClickUnlockNowBtn();
			Assert.True(Pump(() => Game.WarshipAcademyMgr.UnlockShipWeaponList.Contains(302)));
			Assert.Equal(new[] { 301, 302 }, Game.WarshipAcademyMgr.UnlockShipWeaponList);
		});
	}

	/// <summary>
	/// The lock panel's unlock button (ShipFactoryWarShipLock.OnClickUnlockBtn) starts the unlock in
	/// the queue of the warship's kind (the Unlock row's group: BB, CC, DD) instead of unlocking it;
	/// one unlock of a kind runs at a time.
	/// </summary>
	[Fact]
	public void TimedUnlockRunsInTheQueueOfTheWarshipsKind()
	{
		WithLockPanel(panel =>
		{
			panel.Init(1, ExlDataMgr.Ship.GetRowById(1), false);
			panel.OnClickUnlockBtn();
			Assert.True(Pump(() => Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BBSHIP) != null));
			panel.Init(3, ExlDataMgr.Ship.GetRowById(3), false);
			panel.OnClickUnlockBtn();
		});
		Assert.True(GameSendMsg.C2SUnlockSkill(3, 302));
		Assert.True(Pump(() => Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_CCSHIP) != null));
		Assert.Equal(new[] { "1", "301", "1" }, Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BBSHIP).args.values);
		Assert.Single(Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_BBSHIP));
		Assert.Empty(Game.WarshipAcademyMgr.UnlockShipWeaponList);
	}

	/// <summary>
	/// The lock panel shown for a warship whose kind's unlock runs hides its unlock buttons; shown
	/// then for a warship of another kind, with no unlock running, it offers them again.
	/// </summary>
	[Fact]
	public void LockPanelOffersTheUnlockAgainForAnotherKind()
	{
		WithLockPanel(panel =>
		{
			panel.Init(1, ExlDataMgr.Ship.GetRowById(1), false);
			panel.OnClickUnlockBtn();
			Assert.True(Pump(() => Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BBSHIP) != null));
			panel.Init(1, ExlDataMgr.Ship.GetRowById(1), false);
			Assert.False(panel.LockBottomParent.activeSelf);
			panel.Init(3, ExlDataMgr.Ship.GetRowById(3), false);
			Assert.True(panel.LockBottomParent.activeSelf);
		});
	}

	/// <summary>
	/// The research window's research button (StrengthenOneSkill.ClickResearch) starts a science
	/// queue for the research instead of raising its level; a skill runs once, a second queue only
	/// with the research permit (item 212, bought and used), two at most, and a level with no Skill
	/// row is not researched; the queues come back with a new entry.
	/// </summary>
	[Fact]
	public void TimedResearchRunsInAScienceQueue()
	{
		WithResearchWindow(skill =>
		{
			skill.InitOneSkill(null, "Research", 201, 0, null);
			skill.ClickResearch();
			Assert.True(Pump(() => QueueTimeUI.GetCurrentResearchQueue(201) != null));
		});
		Assert.Equal("1", QueueTimeUI.GetCurrentResearchQueue(201).args.values[1]);
		Assert.Equal(0, Game.AcademyMgr.GetLevel(201));

		Assert.True(GameSendMsg.C2SSkillUp(0, 201));
		Assert.True(GameSendMsg.C2SSkillUp(0, 205));
		Assert.True(GameSendMsg.C2SItemBuyAndUse(212));
		Assert.True(GameSendMsg.C2SSkillUp(3, 202));
		Assert.True(GameSendMsg.C2SSkillUp(0, 203));
		Assert.True(GameSendMsg.C2SSkillUp(FleetHandlers.RESEARCH_WITH_GOLD, 204));
		Assert.True(Pump(() => Game.AcademyMgr.GetLevel(204) == 1));
		Assert.Equal(2, Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_SCIENCE).Count);
		Assert.Null(QueueTimeUI.GetCurrentResearchQueue(203));
		Assert.Null(QueueTimeUI.GetCurrentResearchQueue(205));
		// a new entry hands the queues under way over again, which the city's loading (LoadingUI) applies
		Game.QueTimeMgr.InitQueueTimeList(new List<PBQueueTimeInfo>());
		EnterGame("device-fleet-test");
		Game.QueTimeMgr.InitQueueTimeList(Singleton<Game>.Instance.ays_EnterGame.timeQueue.queueTimeList);
		Assert.Equal(2, Game.QueTimeMgr.GetBuildingTimeInfo(QueueTimeType.QUEUE_SCIENCE).Count);
	}

	/// <summary>
	/// The speed-up window (QueueTimeSpeedUp) of a research queue of 600 s: the 5-minute item's row
	/// sends it the item (ClickUseSpeedItem), which takes the item from the bag and its time (Item
	/// Arg1: 300 s) off the queue; when the time is used up the research reaches its level.
	/// </summary>
	[Fact]
	public void SpeedUpItemsFinishAResearchQueue()
	{
		Assert.True(GMCommon.Execute("additem 2001 1"));
		Assert.True(GameSendMsg.C2SSkillUp(0, 202));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(2001) == 1 && QueueTimeUI.GetCurrentResearchQueue(202) != null));
		PBQueueTimeInfo queue = QueueTimeUI.GetCurrentResearchQueue(202);
		int endTime = queue.endTime;
		WithCityScreen(() =>
		{
			GameObject window = StandInScene.CreateRoot("QueueTimeSpeedUp", 2, typeof(QueueTimeSpeedUp));
			QueueTimeSpeedUp speedUp = window.GetComponent<QueueTimeSpeedUp>();
			// its queue bar, item table and scroll view
			StandInScene.FillReferences(speedUp.QueueListObj.AddComponent<QueueTimeList>(), 2);
			speedUp.ItemParents.AddComponent<UITable>();
			speedUp.ItemParents.transform.parent.gameObject.AddComponent<UIScrollView>();
			window.SetActive(true);
			speedUp.InitQueueSpeedUp(queue.type, queue.index);
			window.SendMessage("ClickUseSpeedItem", 2001, SendMessageOptions.RequireReceiver);
			Assert.True(Pump(() => QueueTimeUI.GetCurrentResearchQueue(202).endTime == endTime - 300));
			Assert.Equal(0, Game.ItemsMgr.ItemOwnCount(2001));
			Assert.Equal(0, Game.AcademyMgr.GetLevel(202));
			Assert.True(GMCommon.Execute("additem 2001 1"));
			Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(2001) == 1));
			window.SendMessage("ClickUseSpeedItem", 2001, SendMessageOptions.RequireReceiver);
			Assert.True(Pump(() => Game.AcademyMgr.GetLevel(202) == 1));
			Assert.Null(QueueTimeUI.GetCurrentResearchQueue(202));
			UnityEngine.Object.DestroyImmediate(window);
		});
	}

	/// <summary>
	/// The test's frames run ahead of the clock: waits until the queue is due on the server's clock.
	/// </summary>
	private static void WaitDue(PBQueueTimeInfo queue)
	{
		while (DateTimeOffset.UtcNow.ToUnixTimeSeconds() < queue.endTime)
		{
			Thread.Sleep(50);
		}
	}

	/// <summary>
	/// The queue bar of the queue type (QueueTimeBuildList, the QueueTimeBottomUI prefab that the
	/// forge's, the shipyard's and the dock's screens show), once the queue is due, counts it down as
	/// the frames run, until done.
	/// </summary>
	private static void QueueBarUntil(QueueTimeType type, Func<bool> done)
	{
		WaitDue(Game.QueTimeMgr.GetQueueTimeInfo(type));
		GameObject bar = StandInScene.CreateRoot("QueueTimeBottomUI", 2, typeof(QueueTimeBuildList));
		bar.SetActive(true);
		bar.GetComponent<QueueTimeBuildList>().InitQueueTimeBottomUI(type);
		Assert.True(Frames(done));
		UnityEngine.Object.DestroyImmediate(bar);
	}

	/// <summary>
	/// The forge's queue bar reports the forging over when it is due: the piece comes into the
	/// equipment list.
	/// </summary>
	[Fact]
	public void ADueForgingQueueGivesThePiece()
	{
		Assert.True(GameSendMsg.SendC2S_EQUIP_CONBINE(5001, 0));
		Assert.True(Pump(() => Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_FORGING) != null));
		QueueBarUntil(QueueTimeType.QUEUE_FORGING, () => Game.EquipmentMgr.EquipmentList.Count == 1);
		Assert.Equal(5001, Game.EquipmentMgr.EquipmentList[0].equip.equip_id);
		Assert.Null(Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_FORGING));
	}

	/// <summary>
	/// The shipyard's queue bar reports the unlock over when it is due: the warship is unlocked and
	/// the barracks hold it.
	/// </summary>
	[Fact]
	public void ADueUnlockQueueUnlocksTheWarship()
	{
		Assert.True(GameSendMsg.C2SUnlockSkill(0, 301));
		Assert.True(Pump(() => Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BBSHIP) != null));
		QueueBarUntil(QueueTimeType.QUEUE_BBSHIP, () => Game.WarshipAcademyMgr.UnlockShipWeaponList.Contains(301));
		Assert.Null(Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BBSHIP));
		Assert.True(Game.BarrackMgr.GetIfUnlock(1));
	}

	/// <summary>
	/// The science queue's bar (QueueTimeStudyList, as the quest item shows the first science
	/// queue) reports the queue over when its time (the Skill row's OriginalTime) is up: the queue
	/// ends and the research reaches its level; a queue reported before its end (the second, run
	/// with the research permit) runs on.
	/// </summary>
	[Fact]
	public void ADueResearchQueueEndsAndRaisesTheLevel()
	{
		Assert.True(GameSendMsg.C2SItemBuyAndUse(212));
		Assert.True(GameSendMsg.C2SSkillUp(0, 201));
		Assert.True(GameSendMsg.C2SSkillUp(0, 202));
		Assert.True(Pump(() => QueueTimeUI.GetCurrentResearchQueue(201) != null && QueueTimeUI.GetCurrentResearchQueue(202) != null));
		PBQueueTimeInfo early = QueueTimeUI.GetCurrentResearchQueue(202);
		Assert.True(GameSendMsg.C2SQueueTimeOver(early.type, early.index, DateTime.UtcNow.Ticks, "0"));

		WaitDue(QueueTimeUI.GetCurrentResearchQueue(201));
		GameObject bar = StandInScene.CreateRoot("QueueTimeStudyList", 2, typeof(QueueTimeStudyList));
		bar.SetActive(true);
		bar.GetComponent<QueueTimeStudyList>().QueueTimeStudyInfo(QueueTimeType.QUEUE_SCIENCE);
		Assert.True(Frames(() => Game.AcademyMgr.GetLevel(201) == 1));
		UnityEngine.Object.DestroyImmediate(bar);
		Assert.Null(QueueTimeUI.GetCurrentResearchQueue(201));
		Assert.NotNull(QueueTimeUI.GetCurrentResearchQueue(202));
		Assert.Equal(0, Game.AcademyMgr.GetLevel(202));
	}

	/// <summary>
	/// A carrier decomposed from its box (DecomposeTips) takes the formation it leads with it; the
	/// formation's ships go back to the barracks.
	/// </summary>
	[Fact]
	public void DecomposingAFlagshipDissolvesItsFormation()
	{
		Build(1, 3);
		int bought = BuyCarrier();
		Assert.True(GameSendMsg.C2SForMationWarShip(2, Grid(1, 1, 3)));
		Assert.True(GameSendMsg.C2SForMationAircraftCarrier(2, bought));
		Assert.True(Pump(() => Game.DockMgr.GetFormationCVId(2) == bought && Game.BarrackMgr.GetShipNumById(1) == 0));

		WithCityScreen(() => Decompose(bought));
		Assert.True(Pump(() => Game.BarrackMgr.GetShipNumById(1) == 3 && Game.CVMgr.GetCVInfoByProduceId(bought) == null));
		Assert.Null(Game.DockMgr.WarShipFormation.Find(f => f.formationId == 2));
	}

	/// <summary>
	/// The plane's decompose window (AirDecomposeUI, as the plane's info opens it for a plane on a
	/// runway, which the hangar no longer lists), whose confirm box's OK sends it ClickDecomposeOk,
	/// takes the plane apart: it leaves the carrier's runway it was on, and its material comes into the bag.
	/// </summary>
	[Fact]
	public void DecomposingAPlaneGivesItsMaterial()
	{
		Assert.Single(Game.AirPlaneMgr.AirPlaneList);
		Assert.True(GameSendMsg.C2SArrangePlane(CV, 1, FleetHandlers.FIRST_PLANE_PRODUCE_ID));
		Assert.True(Pump(() => Game.CVMgr.GetCVInfoByProduceId(CV).battlePlane.Count == 1 && Game.AirPlaneMgr.AirPlaneList.Count == 0));
		// the window's rows of what the plane gives
		Prefab("Prefabs/Decompose/DecomposeParent", typeof(DecomposeParent));
		Prefab("Prefabs/Decompose/DecomposeItem", typeof(DecomposeItem));
		GameObject window = StandInScene.CreateRoot("AirDecomposeUI", 2, typeof(AirDecomposeUI));
		window.SetActive(true);
		window.GetComponent<AirDecomposeUI>().InitDecomposeUI(AirPlaneMgr.GetPlaneOnAC()[0]);
		window.SendMessage("ClickDecomposeOk", SendMessageOptions.RequireReceiver);
		Assert.True(Pump(() => Game.CVMgr.GetCVInfoByProduceId(CV).battlePlane.Count == 0 && Game.AirPlaneMgr.GetAirMaterialNum(FleetHandlers.PLANE_DECOMPOSE_DROP_ITEM) == 1));
		Assert.Empty(Game.AirPlaneMgr.AirPlaneList);
		UnityEngine.Object.DestroyImmediate(window);
	}

	/// <summary>
	/// The plane chip window (AirChipMakeUI), opened on a chip of the chips' bag as its card opens it
	/// (AirChipItemList.OnClick), counts the plane materials of its AirPlaneMake row in their bag; its
	/// make button (AirMakeClick) takes the chip, the materials and the uranium and starts the forging
	/// queue of the row's plane, which joins the hangar when the queue bar reports it over.
	/// </summary>
	[Fact]
	public void APlaneIsMadeFromItsChipInTheForgingQueue()
	{
		const int CHIP = 20111;
		ExlRow row = ExlDataMgr.AirPlaneMake.GetRowById(CHIP);
		string[] materials = row.GetRowField(ExlField_AirPlaneMake.Need_Material).ToString().Split(',');
		string[] counts = row.GetRowField(ExlField_AirPlaneMake.Material_Num).ToString().Split(',');
		Assert.True(GMCommon.Execute("additem " + CHIP + " 1"));
		// the first material bought as the plane materials' box (ItemBox 41) buys it, the others given
		Assert.True(GameSendMsg.C2SItemBuy(int.Parse(materials[0]), int.Parse(counts[0])));
		for (int i = 1; i < materials.Length; i++)
		{
			Assert.True(GMCommon.Execute("additem " + materials[i] + " " + counts[i]));
		}
		Assert.True(Pump(() => Game.AirPlaneMgr.AirChipList.Exists(c => c.item_id == CHIP) && Array.TrueForAll(materials, m => Game.AirPlaneMgr.GetAirMaterialNum(int.Parse(m)) > 0)));
		long uranium = Singleton<Game>.Instance.ClientRoleInfo.uranium;
		// the attack area's cell and the buff the plane's info shows
		Prefab("Prefabs/Factory/AttackAreaGrid", typeof(UISprite));
		Prefab("Prefabs/Factory/AirBufferItem", typeof(UISprite), typeof(AirBufferItem));
		WithCityScene(() =>
		{
			// the window as the card opens it over the city's screen
			GameObject window = StandInScene.CreateRoot("AirChipMakeUI", 2, typeof(AirChipMakeUI));
			window.transform.parent = WorldUIMain.Instance.CenterCityUI.transform;
			AirChipMakeUI ui = window.GetComponent<AirChipMakeUI>();
			ui.Materials = Array.ConvertAll(materials, m => StandInScene.CreateRoot("Material", 2, typeof(AirUpgradeMaterItem)).GetComponent<AirUpgradeMaterItem>());
			window.SetActive(true);
			PBItem chip = Game.AirPlaneMgr.AirChipList.Find(c => c.item_id == CHIP);
			ui.Init(chip, row, chip.num, CHIP);
			ui.AirMakeClick();
			Assert.True(Pump(() => Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_FORGING) != null));
			Array.ForEach(ui.Materials, m => UnityEngine.Object.DestroyImmediate(m.gameObject));
			UnityEngine.Object.DestroyImmediate(window);
		});
		Assert.True(Pump(() => !Game.AirPlaneMgr.AirChipList.Exists(c => c.item_id == CHIP && c.num > 0) && Game.AirPlaneMgr.GetAirMaterialNum(int.Parse(materials[0])) == 0));
		Assert.Equal(uranium - (int)row.GetRowField(ExlField_AirPlaneMake.NeedUranium), Singleton<Game>.Instance.ClientRoleInfo.uranium);
		QueueBarUntil(QueueTimeType.QUEUE_FORGING, () => Game.AirPlaneMgr.AirPlaneList.Count == 2);
		Assert.Equal(2, Game.AirPlaneMgr.AirPlaneList.FindAll(p => p.plane.plane_id == (int)row.GetRowField(ExlField_AirPlaneMake.MakePlaneID)).Count);
	}

	/// <summary>
	/// The power area's talent screen (PowerAreaOperationHeroUI.ClickFindBtn) finds a talent of
	/// the building, the day's first find free, and then offers the next for gold; when the day's
	/// time to its reset (GameConfig 172), counted by the manager, has passed, the day's refresh
	/// makes the screen offer a free find again. The hero list's button (PowerAreaHeroUI
	/// .ClickReplaceBtn, opened to appoint) gives the talent the building's first post.
	/// </summary>
	[Fact]
	public void ATalentIsFoundAndAppointed()
	{
		int building = WorldWarHandlers.POWER_AREA_BUILDINGS[0];
		Assert.True(GameSendMsg.C2SUnlockPowerArea());
		Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building) != null));
		long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;

		PowerAreaOperationHeroUI ui = OperationScreen();
		ui.InitPowerAreaOperationHeroUI(Game.PowerAreaMgr.GetBuildingInfo(building));
		ui.FindNew();
		Assert.True(ui.FindNewFreeLabel.gameObject.activeSelf);
		ui.ClickFindBtn();
		Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building).members.Count == 1));
		PBPeculiarMemberInfo found = Game.PowerAreaMgr.GetBuildingInfo(building).members[0];
		Assert.Equal(building, (int)ExlDataMgr.Genius.GetRowById(found.geniusId).GetRowField(ExlField_Genius.AbilityAreaID));
		Assert.Equal(gold, Singleton<Game>.Instance.ClientRoleInfo.gold);
		Assert.False(ui.FindNewFreeLabel.gameObject.activeSelf);
		// the frame loop's ticks (Game.Update) of the day's time left, then the next
		Game.PowerAreaMgr.Update(Game.PowerAreaMgr.GetCountDown(building));
		Assert.True(Pump(() =>
		{
			Game.PowerAreaMgr.Update(0.01f);
			return ui.FindNewFreeLabel.gameObject.activeSelf;
		}));
		Assert.Equal(0, Game.PowerAreaMgr.GetBuildingInfo(building).findDayFree);
		UnityEngine.Object.DestroyImmediate(ui.gameObject);

		Prefab("Prefabs/PowerArea/PowerAreaHeroItem", typeof(PowerAreaHeroItem));
		GameObject list = StandInScene.CreateRoot("PowerAreaHeroUI", 1, typeof(PowerAreaHeroUI));
		list.SetActive(true);
		list.GetComponent<PowerAreaHeroUI>().InitPowerAreaHeroUI(Game.PowerAreaMgr.GetBuildingInfo(building), 2, 0);
		list.GetComponent<PowerAreaHeroUI>().ClickReplaceBtn();
		Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building).geniusIds.Count > 0));
		Assert.Equal(found.memberId, Game.PowerAreaMgr.GetBuildingInfo(building).geniusIds[0]);
		UnityEngine.Object.DestroyImmediate(list);
	}

	/// <summary>
	/// The building's hero list opened to train (PowerAreaHeroUI.ClickReplaceBtn) starts the found
	/// talent's training; the training's speed-up window (PowerAreaSpeedUpUI, its item's
	/// ClickUseSpeedItem) takes the speed-up item from the bag and its time (Item Arg1: 300 s for
	/// item 2001) off the training.
	/// </summary>
	[Fact]
	public void TalentSpeedUpTakesItsItemFromTheBag()
	{
		int building = WorldWarHandlers.POWER_AREA_BUILDINGS[0];
		Assert.True(GameSendMsg.C2SUnlockPowerArea());
		Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building) != null));
		Assert.True(GameSendMsg.C2SFindHero(building));
		Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building).members.Count == 1));
		// the building's hero list opened to train (option 1), its button on the talent chosen
		Prefab("Prefabs/PowerArea/PowerAreaHeroItem", typeof(PowerAreaHeroItem));
		GameObject list = StandInScene.CreateRoot("PowerAreaHeroUI", 1, typeof(PowerAreaHeroUI));
		list.SetActive(true);
		list.GetComponent<PowerAreaHeroUI>().InitPowerAreaHeroUI(Game.PowerAreaMgr.GetBuildingInfo(building), 1, 0);
		list.GetComponent<PowerAreaHeroUI>().ClickReplaceBtn();
		Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building).upgradeId == Game.PowerAreaMgr.GetBuildingInfo(building).members[0].memberId));
		UnityEngine.Object.DestroyImmediate(list);
		Assert.True(GMCommon.Execute("additem 2001 1"));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(2001) == 1));

		GameObject window = StandInScene.CreateRoot("PowerAreaSpeedUpUI", 1, typeof(PowerAreaSpeedUpUI));
		window.SetActive(true);
		window.GetComponent<PowerAreaSpeedUpUI>().InitPowerAreaSpeedUpUI(Game.PowerAreaMgr.GetBuildingInfo(building), 600);
		// the item's button (ItemInfo, FunctionName) sends its id to the window
		window.SendMessage("ClickUseSpeedItem", 2001, SendMessageOptions.RequireReceiver);
		Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building).upgSpeedUpTime == 300));
		Assert.Equal(0, Game.ItemsMgr.ItemOwnCount(2001));
		UnityEngine.Object.DestroyImmediate(window);
	}

	/// <summary>
	/// A talent found in the power area's building raised to level 2 and trained (C2SExperenceHeroNew)
	/// with speed-up items (Item 2001) worth its steps to level 3 (GeniusLevel CostTime): it stops at
	/// the building's level, 2, the time over kept. Its member id.
	/// </summary>
	private static int TalentTrainedPastItsBuilding(int building)
	{
		Assert.True(GameSendMsg.C2SUnlockPowerArea());
		Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building) != null));
		Assert.True(GameSendMsg.C2SPowerAreaBuildingUpgrade(building));
		Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building).buildLevel == 2));
		Assert.True(GameSendMsg.C2SFindHero(building));
		Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building).members.Count == 1));
		int talent = Game.PowerAreaMgr.GetBuildingInfo(building).members[0].memberId;
		Assert.True(GameSendMsg.C2SExperenceHeroNew(building, talent));
		Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building).upgradeId == talent));
		int items = (ExlField_GeniusLevel.GetCostTime(3) - ExlField_GeniusLevel.GetCostTime(1)) / ExlField_Item.GetItemTime(2001);
		Assert.True(GMCommon.Execute("additem 2001 " + items));
		Assert.True(GameSendMsg.C2SUpgradeHeroSpeedUp(building, 2001, items));
		Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building).members[0].level == 2));
		return talent;
	}

	/// <summary>
	/// A building's talent screen (PowerAreaOperationHeroUI) with what its prefab gives: the talent
	/// buff rows, the find button in a panel of its own.
	/// </summary>
	private PowerAreaOperationHeroUI OperationScreen()
	{
		GameObject screen = StandInScene.CreateRoot("PowerAreaOperationHeroUI", 2, typeof(PowerAreaOperationHeroUI));
		_Screens.Add(screen);
		PowerAreaOperationHeroUI ui = TalentBuffers<PowerAreaOperationHeroUI>(screen);
		ui.FindNewBtn.transform.parent = new GameObject("FindNewPanel").transform;
		ui.FindNewBtn.transform.parent.parent = screen.transform;
		screen.SetActive(true);
		return ui;
	}

	/// <summary>A talent's detail screen (PowerAreaHeroDetailUI, as the building's talent list opens it), shown.</summary>
	private PowerAreaHeroDetailUI DetailScreen()
	{
		GameObject detail = StandInScene.CreateRoot("PowerAreaHeroDetailUI", 2, typeof(PowerAreaHeroDetailUI));
		_Screens.Add(detail);
		PowerAreaHeroDetailUI ui = TalentBuffers<PowerAreaHeroDetailUI>(detail);
		detail.SetActive(true);
		return ui;
	}

	/// <summary>
	/// The building's training screen (PowerAreaOperationHeroUI, as the building's experience button
	/// opens it: SendToGetExperience, Experience) shows its talent stopped at the building's level;
	/// the building raised, the training's info (C2S_PECULIAR_MEMBER_UPG_INFO, asked as the building
	/// rises) brings the talent the level its kept time gives, which the screen shows.
	/// </summary>
	[Fact]
	public void ATalentsTrainingGoesOnWhenItsBuildingRises()
	{
		const int building = 50;
		int talent = TalentTrainedPastItsBuilding(building);
		// the talent's speech bubble
		Prefab("Prefabs/PowerArea/PowerAreaEmotionUI", typeof(PowerAreaEmotionUI));
		WithCityScreen(() =>
		{
			PowerAreaOperationHeroUI ui = OperationScreen();
			ui.InitPowerAreaOperationHeroUI(Game.PowerAreaMgr.GetBuildingInfo(building));
			ui.SendToGetExperience();
			ui.Experience();
			Assert.EndsWith(ExlDataMgr.GetText(1619) + 2, ui.HeroLevel.text);
			Assert.True(ui.LevelLimit.activeSelf);

			Assert.True(GameSendMsg.C2SPowerAreaBuildingUpgrade(building));
			Assert.True(Pump(() => ui.HeroLevel.text.EndsWith(ExlDataMgr.GetText(1619) + 3)));
			Assert.Equal(3, Game.PowerAreaMgr.GetBuildingInfo(building).members.Find(m => m.memberId == talent).level);
			Assert.True(ui.LevelLimit.activeSelf);
		});
	}

	/// <summary>
	/// A talent at the appraisal's levels (GameConfig 215 Arg3), its module switched on: its detail
	/// screen (PowerAreaHeroDetailUI) offers the appraisal, whose button (ClickAppraiseBtn), its box
	/// confirmed, takes the appraisal's item (GameConfig 215) from the bag; the result window shows the
	/// talent appraised and the detail screen offers its appraised attributes instead.
	/// </summary>
	[Fact]
	public void ATalentIsAppraisedFromItsDetailScreen()
	{
		const int building = 50;
		TalentTrainedPastItsBuilding(building);
		int item = Game.PowerAreaMgr.GetAppraiseItemId();
		Assert.True(GMCommon.Execute("additem " + item + " " + Game.PowerAreaMgr.GetAppraiseItemCount()));
		Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(item) >= Game.PowerAreaMgr.GetAppraiseItemCount()));
		int owned = Game.ItemsMgr.ItemOwnCount(item);
		long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
		// the result window and the windows' backdrop
		Prefab("Prefabs/PowerArea/PowerAreaGetAHeroUI", typeof(PowerAreaGetAHeroUI));
		TalentBuffers<PowerAreaGetAHeroUI>(_Prefabs["Prefabs/PowerArea/PowerAreaGetAHeroUI"]);
		Prefab("Prefabs/CommonPrefab/BackPanel", typeof(UIPanel));
		WithCityScreen(() =>
		{
			PowerAreaHeroDetailUI ui = DetailScreen();
			ui.InitPowerAreaHeroDetailUI(null, 0, Game.PowerAreaMgr.GetBuildingInfo(building), 1, 0);
			Assert.True(ui.BottomBtns2.ObjAppraiseBtn.activeSelf);
			ui.ClickAppraiseBtn();
			ConfirmMessageBox();
			Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building).members[0].state == 1));
			Assert.Equal(owned - Game.PowerAreaMgr.GetAppraiseItemCount(), Game.ItemsMgr.ItemOwnCount(item));
			Assert.Equal(gold, Singleton<Game>.Instance.ClientRoleInfo.gold);
			Assert.True(WorldUIMain.Instance.GetComponentInChildren<PowerAreaGetAHeroUI>(true).ObjAppraise.activeSelf);
			Assert.False(ui.BottomBtns2.ObjAppraiseBtn.activeSelf);
			Assert.True(ui.BottomBtns2.AppAttributePre.activeSelf);
		});
	}

	/// <summary>
	/// Another role's attribute screen (RoleOtherAttrbute, as a name's click opens it), its power area
	/// button (ClickPowerAreaBtn), shows that role's power area (PowerAreaOtherUI): its buildings and
	/// the talent appointed to a post.
	/// </summary>
	[Fact]
	public void AnotherRolesPowerAreaShownFromItsAttributes()
	{
		int building = WorldWarHandlers.POWER_AREA_BUILDINGS[0];
		long other = Singleton<Game>.Instance.ClientRoleInfo.role_id;
		Assert.True(GameSendMsg.C2SUnlockPowerArea());
		Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building) != null));
		Assert.True(GameSendMsg.C2SFindHero(building));
		Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building).members.Count == 1));
		PBPeculiarMemberInfo found = Game.PowerAreaMgr.GetBuildingInfo(building).members[0];
		Assert.True(GameSendMsg.C2SAppointHeroNew(building, found.memberId, 0));
		Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building).geniusIds.Contains(found.memberId)));

		EnterGame("device-fleet-other");
		// the attribute screen's stat rows, the power area window and its rows, the windows' backdrop
		Prefab("Prefabs/RoleAttrbutePrefab/RoleAttrbuteListOther", typeof(RoleAttrbuteList));
		Prefab("Prefabs/PowerArea/PowerAreaOtherUI", typeof(PowerAreaOtherUI));
		Prefab("Prefabs/PowerArea/PowerAreaOtherItem", typeof(PowerAreaOtherItem));
		Prefab("Prefabs/PowerArea/PowerAreaOtherPeopleItem", typeof(PowerAreaOtherPeopleItem));
		Prefab("Prefabs/CommonPrefab/BackPanel", typeof(UIPanel));
		Array.ForEach(new[] { "RoleAttrbutePrefab/RoleAttrbuteListOther", "PowerArea/PowerAreaOtherItem", "PowerArea/PowerAreaOtherPeopleItem" }, p => _Prefabs["Prefabs/" + p].SetActive(true));
		WithCityScreen(() =>
		{
			GameObject screen = StandInScene.CreateRoot("RoleOtherAttrbute", 1, typeof(RoleOtherAttrbute));
			_Screens.Add(screen);
			RoleOtherAttrbute attributes = screen.GetComponent<RoleOtherAttrbute>();
			attributes.RoleOtherStatsParents.AddComponent<UITable>();
			attributes.RoleOtherStatsParents.transform.parent.gameObject.AddComponent<UIScrollView>();
			screen.SetActive(true);
			attributes.InitOtherAttrbute(other);
			Assert.True(Pump(() => attributes.roleName.text == "Commander" + other));
			attributes.ClickPowerAreaBtn();
			PowerAreaOtherUI shown = null;
			Assert.True(Pump(() => (shown = WorldUIMain.Instance.GetComponentInChildren<PowerAreaOtherUI>(true)) != null));
			PowerAreaOtherItem[] buildings = shown.Parents.GetComponentsInChildren<PowerAreaOtherItem>();
			Assert.Equal(WorldWarHandlers.POWER_AREA_BUILDINGS.Length, buildings.Length);
			Assert.Contains(buildings, b => b.BuildNameLv.text == "Academy " + ExlDataMgr.GetText(2000051) + 1);
			PowerAreaOtherPeopleItem appointed = Assert.Single(shown.Parents.GetComponentsInChildren<PowerAreaOtherPeopleItem>());
			Assert.Equal(ExlField_Genius.GetGeniusNameBYID(found.geniusId), appointed.PlayerName.text);
		});
	}

	/// <summary>
	/// The formation screen (DockFormationInfo) of formation 2, led by a carrier: its state button
	/// (ClickState) readies it, its auto button (ClickAutoAdd) fills the warship grids (4 to 9) in
	/// turn from the barracks up to the carrier's command (the screen offers it while a grid's kind
	/// is in the barracks), and pressed again empties the grids.
	/// </summary>
	[Fact]
	public void FormationAutoFillTakesTheBarracksUpToTheCarriersCommand()
	{
		Build(1, 50);
		Assert.True(GameSendMsg.C2SForMationAircraftCarrier(2, CV));
		Assert.True(Pump(() => Game.DockMgr.GetFormationCVId(2) == CV));
		int command = Command();
		WithCityScreen(() =>
		{
			DockFormationInfo info = FormationScreen();
			info.InitFormationInfo(Formation(2), 2);
			info.ClickState();
			Assert.True(Pump(() => info.State == (int)eFormationState.JUNYING_STATE_SET));
			info.ClickAutoAdd();
			Assert.True(Pump(() => Formation(2).ship.Find(g => g.gridId == 4).num == command));
			S2CWarShipFormation filled = Formation(2);
			Assert.Equal(0, Game.BarrackMgr.GetShipNumById(1));
			Assert.Equal(command, filled.ship.Find(g => g.gridId == 5).num);
			Assert.Equal(50 - 2 * command, filled.ship.Find(g => g.gridId == 6).num);
			Assert.Equal(0, filled.ship.Find(g => g.gridId == 1).num);
			info.ClickAutoAdd();
			Assert.True(Pump(() => Game.BarrackMgr.GetShipNumById(1) == 50));
			Assert.Equal(FleetHandlers.FIRST_GRID_SHIP, Formation(2).ship.Find(g => g.gridId == 4).warShipId);
			UnityEngine.Object.DestroyImmediate(info.gameObject);
		});
	}

	/// <summary>
	/// The shipyard's warship panel (ShipFactoryWarShipUnLock) for five built BB1s: its upgrade
	/// button (OnClickUpgrade) and make button (OnClickMakeBtn) take four from the barracks into the
	/// battleships' queue, for the oil and electricity a BB2 needs more than a BB1 (Ship rows); then
	/// the test runs with the shipyard's queue bar (QueueTimeBuildList) of that queue.
	/// </summary>
	private void UpgradingFourBB1s(Action<QueueTimeBuildList> test)
	{
		Build(1, 5);
		Assert.True(Pump(() => Game.LocalResMgr.GetLocalWood() == 5000 - 5 * 100));
		GameObject yard = Shipyard(1);
		ShipFactoryWarShipUnLock panel = yard.GetComponent<ShipFactoryUI>().UnLockPanel;
		WithCityScreen(() =>
		{
			yard.SetActive(true);
			panel.Init(1, Game.BarrackMgr.BarrackInfo.Find(t => t.id == 1), true);
			// the screen's start: its panel follows the queues
			StandInPlayer.Frame();
			panel.OnClickUpgrade();
			panel.OnClickMakeBtn();
			// as many as the store holds
			Assert.True(Pump(() => Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BBSHIP) != null && Game.LocalResMgr.GetLocalWood() == 5000 - 5 * 100 - 4 * (200 - 100)));
			Assert.Equal(1, Game.BarrackMgr.GetShipNumById(1));
			Assert.Equal(0, Game.BarrackMgr.GetShipNumById(2));
			test(yard.GetComponent<ShipFactoryUI>().QueueTimeBottom);
			UnityEngine.Object.DestroyImmediate(yard);
		});
	}

	/// <summary>
	/// The queue bar's finish button (QueueTimeBuildList.ClickFinishBtn) ends a warship upgrade's
	/// queue (UpgradingFourBB1s) for the gold that its price widget shows for the time left: they are
	/// the next rank, BB2.
	/// </summary>
	[Fact]
	public void ShipyardUpgradesWarshipsToTheNextRank()
	{
		Prefab("Prefabs/CommonPrefab/CommonCostGold", typeof(CommonCostGold));
		UpgradingFourBB1s(bar =>
		{
			long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
			// a frame of the bar's countdown prices the time left
			StandInPlayer.Frame();
			int shown = int.Parse(bar.FinishBtnCostGold.transform.parent.GetComponentInChildren<CommonCostGold>(true).NewGoldLabel.text, System.Globalization.NumberStyles.AllowThousands);
			Assert.True(shown > 0);
			bar.ClickFinishBtn();
			Assert.True(Pump(() => Game.BarrackMgr.GetShipNumById(2) == 4));
			Assert.Equal(gold - shown, Singleton<Game>.Instance.ClientRoleInfo.gold);
			Assert.Null(Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BBSHIP));
		});
	}

	/// <summary>
	/// The queue bar's stop button (QueueTimeBuildList.ClickStopBtn) on a warship upgrade's queue
	/// (UpgradingFourBB1s) asks first; its OK cancels the upgrade: the queue goes, the four BB1s come
	/// back to the barracks and the oil and electricity that it took come back.
	/// </summary>
	[Fact]
	public void ShipyardQueueBarsStopGivesBackAnUpgradesShipsAndResources()
	{
		UpgradingFourBB1s(bar =>
		{
			bar.gameObject.SendMessage("ClickStopBtn");
			ConfirmMessageBox();
			Assert.True(Pump(() => Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_BBSHIP) == null && Game.BarrackMgr.GetShipNumById(1) == 5));
			Assert.Equal(5000 - 5 * 100, Game.LocalResMgr.GetLocalWood());
			Assert.Equal(5000 - 5 * 100, Game.LocalResMgr.GetLocalStone());
			Assert.Equal(0, Game.BarrackMgr.GetShipNumById(2));
		});
	}

	/// <summary>
	/// The shipyard's make-now button (ShipFactoryWarShipUnLock.OnClickMakeNowBtn, its gold confirm
	/// switch RoleData[ACCELERATE_NEED_CONFIRM] off for a new role) builds the store's warships at
	/// once for the gold the panel shows (their time's), and their resources.
	/// </summary>
	[Fact]
	public void ShipyardMakeNowBuildsForTheGoldShown()
	{
		long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
		// the price widget that takes the gold label's place
		Prefab("Prefabs/CommonPrefab/CommonCostGold", typeof(CommonCostGold));
		GameObject yard = Shipyard(1);
		ShipFactoryWarShipUnLock panel = yard.GetComponent<ShipFactoryUI>().UnLockPanel;
		WithCityScreen(() =>
		{
			yard.SetActive(true);
			panel.Init(1, new S2CTroopInfo { id = 1 }, true);
			int shown = int.Parse(panel.MakeNowNeedGoldLabel.transform.parent.GetComponentInChildren<CommonCostGold>(true).NewGoldLabel.text, System.Globalization.NumberStyles.AllowThousands);
			Assert.True(shown > 0);
			panel.OnClickMakeNowBtn();
			Assert.True(Pump(() => Game.BarrackMgr.GetShipNumById(1) == 4 && Singleton<Game>.Instance.ClientRoleInfo.gold == gold - shown));
			Assert.True(Pump(() => Game.LocalResMgr.GetLocalStone() == 5000 - 4 * 100));
			UnityEngine.Object.DestroyImmediate(yard);
		});
	}

	/// <summary>
	/// The shipyard's warship panel for cruisers (CC1, ship type 2) offers the cruisers' store that
	/// the headquarters' level gives (BaseUP Boosts_2, 3 at level 1), whose add button
	/// (OnClickNumAddBtn) goes no further, and its build button (OnClickMakeBtn) builds that many
	/// in the cruisers' queue for their oil and electricity.
	/// </summary>
	[Fact]
	public void ShipyardBuildsCruisersUpToTheirStore()
	{
		GameObject yard = Shipyard(1);
		Assert.True(Pump(() => Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)PropertyChecker.CruiserShipStore) == 3));
		ShipFactoryWarShipUnLock panel = yard.GetComponent<ShipFactoryUI>().UnLockPanel;
		WithCityScreen(() =>
		{
			yard.SetActive(true);
			panel.Init(3, new S2CTroopInfo { id = 3 }, true);
			panel.OnClickNumAddBtn();
			panel.OnClickMakeBtn();
			Assert.True(Pump(() => Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_CCSHIP) != null && Game.LocalResMgr.GetLocalStone() == 5000 - 3 * 100));
			Assert.Equal(new[] { "2", "3", "3" }, Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_CCSHIP).args.values);
			Assert.Equal(5000 - 3 * 100, Game.LocalResMgr.GetLocalWood());
			UnityEngine.Object.DestroyImmediate(yard);
		});
	}

	/// <summary>
	/// The shipyard's build with the lacking resources bought (the buy window's confirm,
	/// ShipFactoryWarShipUnLock.OnClickMakeBtnBuyRes) for the store's 200 BB1s: the lacking oil
	/// and electricity cost more gold than the role has, and the server's refusal shows the
	/// not-enough-gold Cue text; nothing is built or taken.
	/// </summary>
	[Fact]
	public void ShipyardBuildBuyingTheLackIsRefusedForWantOfGold()
	{
		GameObject yard = Shipyard(3);
		long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
		ShipFactoryWarShipUnLock panel = yard.GetComponent<ShipFactoryUI>().UnLockPanel;
		WithCityScreen(() =>
		{
			yard.SetActive(true);
			panel.Init(1, new S2CTroopInfo { id = 1 }, true);
			// the slider at the store's end
			panel.MakeShipSlider.value = 1;
			panel.SliderChangeValue();
			panel.OnClickMakeBtnBuyRes();
			Assert.True(Pump(() => ErrorText() != null));
			Assert.Equal("Not enough gold.", ErrorText());
			Assert.Equal(gold, Singleton<Game>.Instance.ClientRoleInfo.gold);
			Assert.Equal(5000, Game.LocalResMgr.GetLocalStone());
			Assert.Equal(0, Game.BarrackMgr.GetShipNumById(1));
			UnityEngine.Object.DestroyImmediate(yard);
		});
	}

	/// <summary>
	/// The headquarters' upgrade screen (BuildRequirementUI, its gold button
	/// BuildingRequirementUpUI.OnLeftButtonClick) takes it to level 2, whose BaseUP row raises
	/// the battleship store that the shipyard builds up to from 4 to 50 (S2CBoostResp).
	/// </summary>
	[Fact]
	public void HeadquartersUpgradeRaisesTheShipyardsStore()
	{
		Assert.True(Pump(() => Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)PropertyChecker.BattleShipStore) == 4));
		S2CBuildingInfo headquarters = Game.CityMgr.MainCityInfo.building_info.Find(b => b.type == (int)BuildingType.CVBase);
		Prefab("Prefabs/CityUI/BuildingRequirementItemRes", typeof(CityBUildingRequireItemMgr));
		Prefab("Prefabs/CityUI/BuildingRewardItemRes", typeof(BuildingRewardItem));
		Prefab("Prefabs/CommonPrefab/CommonCostGold", typeof(CommonCostGold));
		GameObject screen = StandInScene.CreateRoot("BuildingRequirementUI", 3, typeof(BuildRequirementUI));
		BuildRequirementUI ui = screen.GetComponent<BuildRequirementUI>();
		ui.TopRequireGrid.AddComponent<UITable>();
		ui.CenterRewardGrid.AddComponent<UITable>();
		WithCityScreen(() =>
		{
			screen.SetActive(true);
			ui.Init(headquarters, BuildingCreateOrUpgradeState.EUpgrade);
			ui.BuildingUI.OnLeftButtonClick();
			Assert.True(Pump(() => Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)PropertyChecker.BattleShipStore) == 50));
			Assert.Equal(2, Game.CityMgr.MainCityInfo.building_info.Find(b => b.type == (int)BuildingType.CVBase).level);
			UnityEngine.Object.DestroyImmediate(screen);
		});
	}

	/// <summary>
	/// The fleet card window (FleetCardMain, its data filled as it opens) lists the role's carrier,
	/// which has a skill (its CVSkillType row read for the carrier's boosts), and warships (built
	/// and wounded): their counts and a row for each kind.
	/// </summary>
	[Fact]
	public void FleetCardsListTheCarriersAndWarships()
	{
		Build(1, 3);
		Assert.True(GameSendMsg.C2SCVSkillUP(CV, 101));
		Assert.True(Pump(() => Game.CVMgr.GetSkillLv(CV, 101) == 1));
		Prefab("Prefabs/FleetCard/FleetCardAircraftItem", typeof(FleetCradCvItem));
		Prefab("Prefabs/FleetCard/FleetCardShipItem", typeof(FleetCardShipItem));
		Prefab("Prefabs/FleetCard/FleetCardFlyItem", typeof(FleetCradFlyItem));
		Prefab("Prefabs/ResourceMgr/CreateModelHelper", typeof(CreateModelHelper));
		GameObject cards = StandInScene.CreateRoot("FleetCardMain", 1, typeof(FleetCardMain));
		// the prefab's table
		cards.GetComponent<FleetCardMain>().Grid.AddComponent<UITable>();
		cards.SetActive(true);
		try
		{
			FleetCardMain main = cards.GetComponent<FleetCardMain>();
			Assert.Equal("1", main.CvAllCount.text);
			// the barracks' and the dock's wounded
			Assert.Equal((3 + FleetHandlers.FIRST_WOUNDED[0][1]).ToString(), main.ShipsAllCount.text);
			Assert.Single(main.Grid.GetComponentsInChildren<FleetCradCvItem>(true));
			Assert.Single(main.Grid.GetComponentsInChildren<FleetCardShipItem>(true));
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(cards);
		}
	}

	/// <summary>
	/// The carrier list's item of the gold carrier B (CVResearchList, 10007, bought with gold:
	/// CVData BuyWay 1) buys it for its GoldPrice (OnClickBuyBtn). The gold carrier upgrade offer
	/// (S2CCVBuyAndUpTime, open from the role's first second) lets the upgrade box's buy button
	/// (CvGoldBuyItem.ClickBuyBt) make it its next kind (CVData NextCVID, A) for that kind's gold
	/// price; the offer is taken.
	/// </summary>
	[Fact]
	public void CarrierGoldUpgradeMakesTheNextKind()
	{
		const int GOLD_CARRIER = 10007;
		long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
		WithCityScreen(() => CarrierListItem(GOLD_CARRIER).OnClickBuyBtn());
		Assert.True(Pump(() => Game.CVMgr.GetCVInfo(GOLD_CARRIER) != null && Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime > 0));
		Assert.Equal(gold - ExlField_CVData.GetReceiveCVPriceGold(GOLD_CARRIER), Singleton<Game>.Instance.ClientRoleInfo.gold);
		int carrier = Game.CVMgr.GetCVInfo(GOLD_CARRIER).produceId;
		gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
		int next = (int)ExlDataMgr.CVData.GetRowById(GOLD_CARRIER).GetRowField(ExlField_CVData.NextCVID);
		int price = int.Parse(ExlDataMgr.CVData.GetRowById(next).GetRowField(ExlField_CVData.GoldPrice).ToString());
		WithCityScreen(() =>
		{
			GameObject box = StandInScene.CreateRoot("CvGoldBuyItem", 3, typeof(CvGoldBuyItem), typeof(UIPanel));
			// the prefab's offer background and attribute diagram's labels
			box.GetComponent<CvGoldBuyItem>().CvGoldBuyItemChild.BgSpr_jfe.AddComponent<UITexture>();
			box.GetComponent<CvGoldBuyItem>().AttrDiagramMgr.DiagramAttrs_5 = new AttrDiagramMgr.DiagramLabels[0];
			box.GetComponent<CvGoldBuyItem>().AttrDiagramMgr.DiagramAttrs_6 = new AttrDiagramMgr.DiagramLabels[0];
			box.SetActive(true);
			box.GetComponent<CvGoldBuyItem>().CvGoldInit(GOLD_CARRIER, true);
			box.GetComponent<CvGoldBuyItem>().ClickBuyBt();
			Assert.True(Pump(() => Game.CVMgr.GetCVInfoByProduceId(carrier).infoId == next && Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime == 0));
			Assert.Equal(gold - price, Singleton<Game>.Instance.ClientRoleInfo.gold);
			// the new kind's hp counts its quality row's (CVQualityNew), not only its level's 1
			Assert.True(Game.CVMgr.GetCVHpByCvId(Game.CVMgr.GetCVInfoByProduceId(carrier)) > 1);
			UnityEngine.Object.DestroyImmediate(box);
		});
	}

	/// <summary>
	/// The city's timer button (WorldUIMainCVBuy) given a plane timer (JudgeShowAir) beside the
	/// new role's gold carrier upgrade offer: its rotation (judgeShowAirOrAC) shows the plane's time.
	/// </summary>
	[Fact]
	public void TheTimerButtonShowsThePlanesOwnTime()
	{
		Assert.True(Pump(() => Game.CVMgr.GoldCvStrctInfoC.GoldUpGradeTime > 0));
		GameObject bar = StandInScene.CreateRoot("TimerBar", 0, typeof(UIGrid));
		_Screens.Add(bar);
		GameObject button = StandInScene.CreateRoot("WorldUIMainCVBuy", 1, typeof(WorldUIMainCVBuy));
		button.transform.parent = bar.transform;
		bar.SetActive(true);
		button.SetActive(true);
		WorldUIMainCVBuy timer = button.GetComponent<WorldUIMainCVBuy>();
		timer.JudgeShowAir(100);
		timer.judgeShowAirOrAC();
		Assert.True(timer.TimeLabel.gameObject.activeSelf);
		Assert.Equal(100.ToDayHourMinuteSecondString(), timer.TimeLabel.text);
	}

	/// <summary>
	/// The research window (StrengthenOneSkill) over the city's screen, with its need rows and the
	/// city screen's queue bar, whose free research time it reads.
	/// </summary>
	private void WithResearchWindow(Action<StrengthenOneSkill> test)
	{
		Prefab("Prefabs/LabImproved/LabRequireitem", typeof(LabRequireitem));
		WithCityScreen(() =>
		{
			GameObject queues = StandInScene.CreateRoot("QueueTimeUI", 1, typeof(QueueTimeUI));
			queues.SetActive(true);
			GameObject window = StandInScene.CreateRoot("StrengthenOneSkill", 1, typeof(StrengthenOneSkill));
			window.SetActive(true);
			test(window.GetComponent<StrengthenOneSkill>());
			UnityEngine.Object.DestroyImmediate(window);
			UnityEngine.Object.DestroyImmediate(queues);
		});
	}

	/// <summary>
	/// The research window's gold button (StrengthenOneSkill.ClickImmediatelyBtn, its gold confirm
	/// switch RoleData[209] off for a new role) raises the research a level at once for the gold
	/// it shows, each time it is pressed.
	/// </summary>
	[Fact]
	public void ResearchGoldButtonRaisesTheLevelForTheGoldShown()
	{
		long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
		WithResearchWindow(skill =>
		{
			skill.InitOneSkill(null, "Research", 201, 0, null);
			int shown = int.Parse(skill.GoldNum.text, System.Globalization.NumberStyles.AllowThousands);
			Assert.True(shown > 0);
			skill.ClickImmediatelyBtn();
			Assert.True(Pump(() => Game.AcademyMgr.GetLevel(201) == 1));
			Assert.Equal(gold - shown, Singleton<Game>.Instance.ClientRoleInfo.gold);
			skill.InitOneSkill(null, "Research", 201, 1, null);
			skill.ClickImmediatelyBtn();
			Assert.True(Pump(() => Game.AcademyMgr.GetLevel(201) == 2));
			Assert.Single(Game.AcademyMgr.AcademySkillList);
		});
	}

	/// <summary>
	/// The formation screen (DockFormationInfo) set to send a formation that a carrier leads to a
	/// pirate base (InitSendArmy) centres its carrier cards on that carrier, and its send
	/// (IfSendArmy) marches it: the carrier loses the share of hp its formation lost and is under
	/// repair; the test goes on with the screen and the hurt carrier.
	/// </summary>
	private void HurtInAFight(Action<DockFormationInfo, S2CAirCraftCarrier> then)
	{
		Assert.True(Pump(() => Game.RoleBoostsBufferMgr.CommonBufferBoosts((int)PropertyChecker.BattleShipStore) > 0));
		Build(1, 4);
		Assert.True(GameSendMsg.C2SForMationAircraftCarrier(1, CV));
		Assert.True(GameSendMsg.C2SForMationWarShip(1, Grid(1, 1, 4)));
		Assert.True(Pump(() => Game.DockMgr.GetAllWarShipFormationByID(1) == 4));
		Assert.Equal(CVMgr.STATE_OUT, Game.CVMgr.GetCVInfoByProduceId(CV).state);
		// the world map object of the main scene, whose march sound the march plays
		GameObject world = new GameObject("World");
		world.AddComponent<World>();
		int[] p = WorldWarHandlers.PIRATES[0];
		WorldUnit pirate = World.TransformLandToUnit(p[0], p[1]);
		// the pirate base as the map keeps it once seen (level 1, the first kind)
		Game.PirateMgr.SavePirateInfo(pirate.x, pirate.y, 1, 0, false);
		// the repair box, the windows' backdrop, the carrier list's item and its model's prefabs
		Prefab("Prefabs/Base/CVCureBox", typeof(CVCureBox));
		Prefab("Prefabs/CommonPrefab/BackPanel", typeof(UIPanel));
		WithCityScreen(() =>
		{
			// the screen's panel, which the carrier cards centre in
			DockFormationInfo info = FormationScreen();
			info.InitSendArmy(new PBRss { type = 11, point = new PBPoint { x = p[0], y = p[1] } }, pirate.x, pirate.y);
			info.InitFormationInfo(Game.DockMgr.WarShipFormation.Find(f => f.formationId == 1), 1, true);
			// the carrier cards centre on the formation's carrier a moment after they are laid out
			Assert.True(Frames(() => info.CenterOnChild.centeredObject != null));
			Assert.Equal(CV, info.CenterOnChild.centeredObject.GetComponent<DockChooseACList>().ThisAC.produceId);
			info.IfSendArmy();
			S2CAirCraftCarrier carrier = Game.CVMgr.GetCVInfoByProduceId(CV);
			for (int i = 0; i < 6 && carrier.state != CVMgr.STATE_CURE; i++)
			{
				Pump(() => carrier.state == CVMgr.STATE_CURE);
			}
			UnityEngine.Object.DestroyImmediate(world);
			Assert.Equal(CVMgr.STATE_CURE, carrier.state);
			Assert.True(carrier.currentHp < Game.CVMgr.GetCVHpByCvId(carrier));
			then(info, carrier);
			UnityEngine.Object.DestroyImmediate(info.gameObject);
		});
	}

	/// <summary>
	/// A carrier hurt in a fight (HurtInAFight): the formation screen's repair button
	/// (ClickRepairBtn) opens the repair box at GameConfig 73's gold a minute begun, nothing off for
	/// the headquarters' store boost, as the alert panel's repair (DockRedLightAlert.ClickFixBtn)
	/// for that formation on alert does; the box's OK (CVCureBox.OnClickOkBtn) makes it whole for
	/// the gold it shows; it stands by in the formation again.
	/// </summary>
	[Fact]
	public void AHurtCarrierIsCuredForTheGoldItsBoxShows()
	{
		HurtInAFight((info, carrier) =>
		{
			long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
			info.InitFormationInfo(Game.DockMgr.WarShipFormation.Find(f => f.formationId == 1), 1);
			info.ClickRepairBtn();
			CVCureBox box = WorldUIMain.Instance.GetComponentInChildren<CVCureBox>(true);
			StandInPlayer.Frame();
			int shown = int.Parse(box.NeedNumLabel.text, System.Globalization.NumberStyles.AllowThousands);
			Assert.Equal(Math.Max(1, (carrier.needTime + 59) / 60) * int.Parse(ExlField_GameConfig.GetArg2(73)), shown);
			UnityEngine.Object.DestroyImmediate(info.gameObject);
			GameObject alert = StandInScene.CreateRoot("DockRedLightAlert", 2, typeof(DockRedLightAlert));
			alert.GetComponent<DockRedLightAlert>().ClickFixBtn();
			Assert.Equal(shown, int.Parse(box.NeedNumLabel.text, System.Globalization.NumberStyles.AllowThousands));
			box.OnClickOkBtn();
			Assert.True(Pump(() => Game.CVMgr.GetCVInfoByProduceId(CV).state == CVMgr.STATE_OUT));
			Assert.Equal(Game.CVMgr.GetCVHpByCvId(carrier), Game.CVMgr.GetCVInfoByProduceId(CV).currentHp);
			Assert.Equal(gold - shown, Singleton<Game>.Instance.ClientRoleInfo.gold);
			UnityEngine.Object.DestroyImmediate(alert);
		});
	}

	/// <summary>
	/// A carrier hurt in a fight (HurtInAFight) and left to its repair is whole when the time its
	/// screen counts down (the hp it lacks over GameConfig 73's hp a second) is up, and stands by in
	/// the formation again.
	/// </summary>
	[Fact]
	public void AHurtCarrierLeftToItsRepairIsWholeWhenItsTimeIsUp()
	{
		HurtInAFight((info, carrier) =>
		{
			Assert.True(Game.CVMgr.GetCureTimeById(CV) > 0);
			Assert.True(Pump(() => Game.CVMgr.GetCVInfoByProduceId(CV).state == CVMgr.STATE_OUT));
			Assert.Equal(Game.CVMgr.GetCVHpByCvId(carrier), Game.CVMgr.GetCVInfoByProduceId(CV).currentHp);
		});
	}

	/// <summary>
	/// The forge screen (EquipmentComBinUI) set to advance a forged piece, as the equipment list's
	/// piece sets it (EquipmentID, Isupgrade), advances it at once (ClickNowCraft): the piece, now of
	/// quality 2, stays in the equipment list (its LevelLimit row); the last quality goes no higher.
	/// </summary>
	[Fact]
	public void AnAdvancedPieceIsKept()
	{
		Assert.True(GameSendMsg.SendC2S_EQUIP_CONBINE(5001, 1));
		Assert.True(Pump(() => Game.EquipmentMgr.EquipmentList.Count == 1));
		int piece = Game.EquipmentMgr.EquipmentList[0].item_id;
		ForgePrefabs();
		GameObject forge = StandInScene.CreateRoot("EquipmentComBinUI", 2, typeof(EquipmentComBinUI));
		forge.SetActive(true);
		try
		{
			EquipmentComBinUI ui = forge.GetComponent<EquipmentComBinUI>();
			ui.EquipmentID = piece;
			ui.Isupgrade = true;
			ui.ClickNowCraft();
			Assert.True(Pump(() => Game.EquipmentMgr.EquipmentList.Count == 1 && Game.EquipmentMgr.EquipmentList[0].equip.quality == 2));
			Assert.Equal(piece, Game.EquipmentMgr.EquipmentList[0].item_id);
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(forge);
		}
	}

	/// <summary>
	/// The power area's talents: in a building raised to level 2, the day's first find is free and
	/// the next ones cost the RecruitNew row's gold; two talents of its one kind, trained to the fuse
	/// level (GameConfig 174) with the training's speed-up items (a GeniusLevel step each), fuse; the
	/// one left, fired, leaves its level's items (GeniusLevel ConvertItemId) in the bag and the
	/// client's list. A talent below the fuse level is refused its fuse, an appointed one its fire.
	/// </summary>
	[Fact]
	public void TalentsAreFusedAndFired()
	{
		const int building = 50;
		Assert.True(GameSendMsg.C2SUnlockPowerArea());
		Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building) != null));
		Assert.True(GameSendMsg.C2SPowerAreaBuildingUpgrade(building));
		Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building).buildLevel == 2));
		long gold = Singleton<Game>.Instance.ClientRoleInfo.gold;
		for (int i = 1; i <= 3; i++)
		{
			Assert.True(GameSendMsg.C2SFindHero(building));
			Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building).members.Count == i));
		}
		ExlRow price = ExlField_RecruitNew.GetCurrentLine(0);
		Assert.Equal(gold - ExlField_RecruitNew.GetCostGold(price, 1) - ExlField_RecruitNew.GetCostGold(price, 2), Singleton<Game>.Instance.ClientRoleInfo.gold);
		List<PBPeculiarMemberInfo> members = Game.PowerAreaMgr.GetBuildingInfo(building).members;
		int up = members[0].memberId, down = members[1].memberId, other = members[2].memberId;
		int step = ExlField_GeniusLevel.GetCostTime(2) - ExlField_GeniusLevel.GetCostTime(1);
		Assert.True(GMCommon.Execute("additem 2001 " + 2 * step / ExlField_Item.GetItemTime(2001)));
		foreach (int trained in new[] { up, down })
		{
			Assert.True(GameSendMsg.C2SExperenceHeroNew(building, trained));
			Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building).upgradeId == trained));
			Assert.True(GameSendMsg.C2SUpgradeHeroSpeedUp(building, 2001, step / ExlField_Item.GetItemTime(2001)));
			Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building).members.Find(m => m.memberId == trained).level == 2));
		}
		// the fuse window and its talent rows, the windows' backdrop
		Prefab("Prefabs/PowerArea/PowerAreaFuseUI", typeof(PowerAreaFuseUI));
		Prefab("Prefabs/PowerArea/PowerAreaFuseItem", typeof(PowerAreaFuseItem));
		Prefab("Prefabs/CommonPrefab/BackPanel", typeof(UIPanel));
		WithCityScreen(() =>
		{
			// the talent's detail screen (as the building's talent list opens it), its fuse button, the
			// fuse window's button with the other talent of the kind chosen
			PowerAreaHeroDetailUI ui = DetailScreen();
			ui.InitPowerAreaHeroDetailUI(null, 0, Game.PowerAreaMgr.GetBuildingInfo(building), 1, 0);
			// its level's label and name (Text 2000487, 1619)
			Assert.Matches(@"Level: ?\[-\]Lv\.\d", ui.HeroLevel.text);
			// a talent below the fuse level is refused its fuse
			ui.InitPowerAreaHeroDetailUI(null, Game.PowerAreaMgr.GetBuildingInfo(building).members.FindIndex(m => m.memberId == other), Game.PowerAreaMgr.GetBuildingInfo(building), 1, 0);
			ui.ClickFuseBtn();
			Assert.Equal("Train the talent to the fuse level first.", ErrorText());
			ui.InitPowerAreaHeroDetailUI(null, 0, Game.PowerAreaMgr.GetBuildingInfo(building), 1, 0);
			ui.ClickFuseBtn();
			PowerAreaFuseUI fuse = WorldUIMain.Instance.GetComponentInChildren<PowerAreaFuseUI>(true);
			int shown = int.Parse(fuse.CostRes.text, System.Globalization.NumberStyles.AllowThousands);
			long uranium = Game.LocalResMgr.GetLocalSilver();
			fuse.ClickFuseBtn();
			Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building).members.Count == 2));
			double talent = Game.PowerAreaMgr.GetBuildingInfo(building).members.Find(m => m.memberId == up).talent;
			Assert.InRange(talent, WorldWarHandlers.FOUND_TALENT + 1, WorldWarHandlers.FOUND_TALENT + 2);
			Assert.Equal(uranium - shown, Game.LocalResMgr.GetLocalSilver());

			// the fused talent, appointed to the building's first post, is refused its fire
			Assert.True(GameSendMsg.C2SAppointHeroNew(building, up, 0));
			Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building).geniusIds.Contains(up)));
			ui.InitPowerAreaHeroDetailUI(null, Game.PowerAreaMgr.GetBuildingInfo(building).members.FindIndex(m => m.memberId == up), Game.PowerAreaMgr.GetBuildingInfo(building), 1, 0);
			ui.ClickFireBtn();
			Assert.Equal("A talent in training or appointed to a post cannot be fired.", ErrorText());
			// the detail screen of the talent left, its fire button, confirmed
			ui.InitPowerAreaHeroDetailUI(null, Game.PowerAreaMgr.GetBuildingInfo(building).members.FindIndex(m => m.memberId == other), Game.PowerAreaMgr.GetBuildingInfo(building), 1, 0);
			ui.ClickFireBtn();
			ConfirmMessageBox();
			Assert.True(Pump(() => Game.PowerAreaMgr.GetBuildingInfo(building).members.Count == 1));
			Assert.True(Pump(() => Game.ItemsMgr.ItemOwnCount(2001) == 1));
		});
	}


	/// <summary>
	/// A row of the carrier list (CVResearchList, as the store's carrier tab makes it, with its
	/// stars' and model's prefabs) for the carrier kind given, shown.
	/// </summary>
	private CVResearchList CarrierListItem(int infoId)
	{
		Prefab("Prefabs/AttrDiagram/AttrDiagramPoint");
		Prefab("Prefabs/Base/CVBaseStarsPrefab", typeof(UISprite));
		Prefab("Prefabs/ResourceMgr/CreateModelHelper", typeof(CreateModelHelper));
		GameObject item = StandInScene.CreateRoot("CVResearchList", 2, typeof(CVResearchList));
		_Screens.Add(item);
		item.SetActive(true);
		CVResearchList list = item.GetComponent<CVResearchList>();
		list.Init(ExlDataMgr.CVData.GetRowById(infoId));
		return list;
	}

	/// <summary>
	/// The carrier list's row of a carrier claimed for nothing (CVData 10007, GetNum 1): its Get
	/// button (OnClickGetBtn) brings the carrier, and the row, told the claim, offers it no more, nor
	/// does the carrier base's badge (CVMgr.CanReveice).
	/// </summary>
	[Fact]
	public void ACarrierOfTheListIsClaimedOnce()
	{
		const int FREE = 10007;
		CVResearchList list = CarrierListItem(FREE);
		Assert.True(list.GetBtn.gameObject.activeSelf);
		Assert.True(Game.CVMgr.CanReveice());
		list.OnClickGetBtn();
		Assert.True(Pump(() => Game.CVMgr.GetCVReceiveCount(FREE) == 1));
		Assert.True(Game.CVMgr.CVInfoList.Exists(c => c.infoId == FREE));
		Assert.False(list.GetBtn.gameObject.activeSelf);
		Assert.Equal(ExlDataMgr.GetText(2000252), list.HaveGetBtnLabel.text);
		Assert.False(Game.CVMgr.CanReveice());
	}

	/// <summary>
	/// The carrier list's row of a carrier traded for its pieces (CVData PieceID, PieceNum): with a
	/// piece too few its exchange (OnClick2) is refused by the row; with them all, the carrier comes
	/// and the pieces are taken from their bag.
	/// </summary>
	[Fact]
	public void ACarrierIsTradedForItsPieces()
	{
		const int KIND = 10002;
		ExlRow row = ExlDataMgr.CVData.GetRowById(KIND);
		int piece = (int)row.GetRowField(ExlField_CVData.CVPieceID), needed = int.Parse(row.GetRowField(ExlField_CVData.CVPieceNum).ToString());
		CVResearchList list = CarrierListItem(KIND);
		Assert.True(GMCommon.Execute("additem " + piece + " " + (needed - 1)));
		Assert.True(Pump(() => Game.CVMgr.CVPieceList.ContainsKey(piece)));
		list.Refresh();
		list.SendMessage("OnClick2", SendMessageOptions.RequireReceiver);
		Assert.Equal("You have too few pieces of this carrier to trade.", ErrorText());

		Assert.True(GMCommon.Execute("additem " + piece + " 1"));
		Assert.True(Pump(() => Game.CVMgr.CVPieceList[piece] == needed));
		list.Refresh();
		list.SendMessage("OnClick2", SendMessageOptions.RequireReceiver);
		Assert.True(Pump(() => Game.CVMgr.CVInfoList.Exists(c => c.infoId == KIND)));
		Assert.False(Game.CVMgr.CVPieceList.ContainsKey(piece));
	}

	/// <summary>
	/// The carrier's detail screen (CVDesPanel), its profile toggle pressed twice
	/// (OnClickDiagramOrSlider: the chart, then the profile asked of the server): the profile page
	/// (CVDesProfilePanel, its rows) shows the carrier's Command skill's bonus (CVSkillType 101 at
	/// level 1, RoleBoosts 119).
	/// </summary>
	[Fact]
	public void TheCarrierProfileShowsItsSkillsBonus()
	{
		Assert.True(GameSendMsg.C2SCVSkillUP(CV, 101));
		Assert.True(Pump(() => Game.CVMgr.GetSkillLv(CV, 101) == 1));
		GameObject screen = StandInScene.CreateRoot("CVDesPanel", 2, typeof(CVDesPanel));
		_Screens.Add(screen);
		CVDesPanel des = screen.GetComponent<CVDesPanel>();
		// the prefab's special attribute slots
		des.BaseAttributeMgrUI.CVBaseAttributeList = new CVBaseAttributeUI[0];
		// the profile page's scroll view and its rows, one a bonus and one each of its four descriptions
		UIWrapContent rows = des.CVDesProfile.WrapContent;
		des.CVDesProfile.gameObject.AddComponent<UIPanel>();
		des.CVDesProfile.gameObject.AddComponent<UIScrollView>();
		for (int i = 0; i < ExlField_RoleBoosts.GetProfileIdList().Count + 4; i++)
		{
			GameObject profileRow = StandInScene.CreateRoot("CVDesProfileList", 1, typeof(CVDesProfileList));
			profileRow.transform.parent = rows.transform;
			profileRow.SetActive(true);
		}
		screen.SetActive(true);
		StandInPlayer.Frame();
		des.Init(Game.CVMgr.GetCVInfoByProduceId(CV));
		des.OnClickDiagramOrSlider();
		des.OnClickDiagramOrSlider();
		Assert.True(Pump(() => Array.Exists(rows.GetComponentsInChildren<CVDesProfileList>(), r => r.ValueLabel.text == "10")));
	}

	/// <summary>
	/// The plane chip window (AirChipMakeUI) of a chip, its sell button (AirSellClick), the sale
	/// window's button (AirChipSellUI.AirChipSellClick): one chip goes for the uranium the window
	/// shows (AirPlaneMake Sell).
	/// </summary>
	[Fact]
	public void AChipIsSoldForTheUraniumShown()
	{
		const int CHIP = 20111;
		ExlRow row = ExlDataMgr.AirPlaneMake.GetRowById(CHIP);
		Assert.True(GMCommon.Execute("additem " + CHIP + " 2"));
		Assert.True(Pump(() => Game.AirPlaneMgr.AirChipList.Exists(c => c.item_id == CHIP && c.num == 2)));
		long uranium = Singleton<Game>.Instance.ClientRoleInfo.uranium;
		// the sale window and the windows' backdrop
		Prefab("Prefabs/Factory/AirChipSellUI", typeof(AirChipSellUI));
		Prefab("Prefabs/CommonPrefab/BackPanel", typeof(UIPanel));
		Prefab("Prefabs/Factory/AttackAreaGrid", typeof(UISprite));
		Prefab("Prefabs/Factory/AirBufferItem", typeof(UISprite), typeof(AirBufferItem));
		WithCityScene(() =>
		{
			GameObject window = StandInScene.CreateRoot("AirChipMakeUI", 2, typeof(AirChipMakeUI));
			window.transform.parent = WorldUIMain.Instance.CenterCityUI.transform;
			_Screens.Add(window);
			AirChipMakeUI ui = window.GetComponent<AirChipMakeUI>();
			ui.Materials = new AirUpgradeMaterItem[0];
			window.SetActive(true);
			PBItem chip = Game.AirPlaneMgr.AirChipList.Find(c => c.item_id == CHIP);
			ui.Init(chip, row, chip.num, CHIP);
			ui.AirSellClick();
			AirChipSellUI sale = WorldUIMain.Instance.GetComponentInChildren<AirChipSellUI>(true);
			int shown = int.Parse(sale.num.text.TrimStart('+'));
			sale.AirChipSellClick();
			Assert.True(Pump(() => Singleton<Game>.Instance.ClientRoleInfo.uranium == uranium + shown));
			Assert.True(Game.AirPlaneMgr.AirChipList.Exists(c => c.item_id == CHIP && c.num == 1));
		});
	}

	/// <summary>
	/// The plane factory, locked at level 0 on its own land (CitySpaceNew BuildingId 9), that land unlocked
	/// (as its tap does) and the factory raised to level 1 at once (the upgrade with gold), as the plane
	/// screens need it.
	/// </summary>
	private static void BuildPlaneFactory()
	{
		int land = Game.CityMgr.GetBuildingInfoById((int)BuildingType.AircraftFactory).id;
		Assert.True(GameSendMsg.C2SUnlockLand(land));
		Assert.True(Pump(() => Game.CityMgr.IfUnlock(BuildingType.AircraftFactory)));
		Assert.True(GameSendMsg.SendC2SUpgrade(new C2SUpgrade { land_id = land, opt_type = 1 }));
		Assert.True(Pump(() => Game.CityMgr.BuildLevel(BuildingType.AircraftFactory) == 1));
	}

	/// <summary>
	/// The plane factory's materials tab (AirPlaneUI.ShowMaterial, CombineClick) opens the combine
	/// window (AirMaterialInfo) on a material; two combines chosen (ClickAddBtn) and confirmed
	/// (ClickOK) take GameConfig 55's Arg1 of it each and give Arg2 of the next tier (Material
	/// CombineID).
	/// </summary>
	[Fact]
	public void PlaneMaterialsAreCombinedIntoTheNextTier()
	{
		const int MATERIAL = 401;
		ExlRow row = ExlDataMgr.Material.GetRowById(MATERIAL);
		int next = (int)row.GetRowField(ExlField_Material.CombineID);
		Assert.True(GMCommon.Execute("additem " + MATERIAL + " 4"));
		Assert.True(Pump(() => Game.AirPlaneMgr.GetAirMaterialNum(MATERIAL) == 4));
		BuildPlaneFactory();
		// the combine window (its two quality frames) and the windows' backdrop
		Prefab("Prefabs/Factory/AirMaterialInfo", typeof(AirMaterialInfo));
		_Prefabs["Prefabs/Factory/AirMaterialInfo"].GetComponent<AirMaterialInfo>().QualityKT = new[] { new GameObject("Quality").AddComponent<UITexture>(), new GameObject("NextQuality").AddComponent<UITexture>() };
		Prefab("Prefabs/CommonPrefab/BackPanel", typeof(UIPanel));
		WithCityScene(() =>
		{
			GameObject factory = StandInScene.CreateRoot("AirPlaneUI", 2, typeof(AirPlaneUI));
			_Screens.Add(factory);
			AirPlaneUI ui = factory.GetComponent<AirPlaneUI>();
			ui.ShowMaterial(row, Game.AirPlaneMgr.AirMaterialList.Find(m => m.item_id == MATERIAL));
			ui.CombineClick();
			AirMaterialInfo window = WorldUIMain.Instance.GetComponentInChildren<AirMaterialInfo>(true);
			// the factory screen's own, as its opening sets it
			AirPlaneUI.CB = ui;
			window.ClickAddBtn();
			Assert.Equal("x4", window.Num1.text);
			window.ClickOK();
			Assert.True(Pump(() => Game.AirPlaneMgr.GetAirMaterialNum(next) == 2));
			Assert.Equal(0, Game.AirPlaneMgr.GetAirMaterialNum(MATERIAL));
		});
	}

	/// <summary>
	/// The formation screen of the formation the carrier leads, its first plane slot
	/// (OnClickDeplayPlaneBtn1), refused while the plane factory is locked (its message, -127007), then
	/// opens the deploy window (CVPlaneDeployUI), which lists the hangar's planes, the first and one
	/// made from its chip (each by its kind's AirPlane row): its OK puts the first on the carrier's
	/// first runway grid, out of the hangar, and the carrier's update closes the window; its withdraw,
	/// confirmed, takes the plane off, back into the hangar.
	/// </summary>
	[Fact]
	public void APlaneGoesOnTheCarriersRunwayAndComesOff()
	{
		const int CHIP = 20111;
		ExlRow chip = ExlDataMgr.AirPlaneMake.GetRowById(CHIP);
		string[] materials = chip.GetRowField(ExlField_AirPlaneMake.Need_Material).ToString().Split(',');
		string[] counts = chip.GetRowField(ExlField_AirPlaneMake.Material_Num).ToString().Split(',');
		Assert.True(GMCommon.Execute("additem " + CHIP + " 1"));
		Array.ForEach(materials, m => Assert.True(GMCommon.Execute("additem " + m + " " + counts[Array.IndexOf(materials, m)])));
		Assert.True(Pump(() => Game.AirPlaneMgr.AirChipList.Exists(c => c.item_id == CHIP) && Array.TrueForAll(materials, m => Game.AirPlaneMgr.GetAirMaterialNum(int.Parse(m)) > 0)));
		Assert.True(GameSendMsg.C2SSendComBinAirItem(CHIP));
		Assert.True(Pump(() => Game.QueTimeMgr.GetQueueTimeInfo(QueueTimeType.QUEUE_FORGING) != null));
		QueueBarUntil(QueueTimeType.QUEUE_FORGING, () => Game.AirPlaneMgr.AirPlaneList.Count == 2);
		Assert.True(GameSendMsg.C2SForMationAircraftCarrier(1, CV));
		Assert.True(Pump(() => Game.DockMgr.GetFormationCVId(1) == CV));
		// the deploy window, the windows' backdrop, the plane rows' stars and attack area cells
		Prefab("Prefabs/Base/CVAirDeployPanel", typeof(CVPlaneDeployUI));
		Prefab("Prefabs/CommonPrefab/BackPanel", typeof(UIPanel));
		Prefab("Prefabs/Factory/AirPlaneStarspr", typeof(UISprite));
		Prefab("Prefabs/Factory/AttackAreaGrid", typeof(UISprite));
		Prefab("Prefabs/Base/CVPlaneDeployList", typeof(CVPlaneDeployList));
		Prefab("Prefabs/Factory/AirBufferItem", typeof(UISprite), typeof(AirBufferItem));
		// the deploy window's plane list and its runway row
		_Prefabs["Prefabs/Base/CVAirDeployPanel"].GetComponent<CVPlaneDeployUI>().PlaneParentTable.AddComponent<UIWrapContent>();
		GameObject runway = StandInScene.CreateRoot("CVPlaneDeployList", 2, typeof(CVPlaneDeployList));
		runway.transform.parent = _Prefabs["Prefabs/Base/CVAirDeployPanel"].transform;
		_Prefabs["Prefabs/Base/CVAirDeployPanel"].GetComponent<CVPlaneDeployUI>().PlaneList.Add(runway.GetComponent<CVPlaneDeployList>());
		WithCityScreen(() =>
		{
			DockFormationInfo info = FormationScreen();
			info.InitFormationInfo(Formation(1), 1);
			// its carrier's card centred, as the card list's swipe ends
			info.CenterOnChild.CenterOn(Array.Find(info.GetComponentsInChildren<DockChooseACList>(true), c => c.ThisAC != null && c.ThisAC.produceId == CV).transform);
			info.InitCurrentAC();
			info.OnClickDeplayPlaneBtn1();
			Assert.Null(WorldUIMain.Instance.GetComponentInChildren<CVPlaneDeployUI>(true));
			BuildPlaneFactory();
			info.OnClickDeplayPlaneBtn1();
			CVPlaneDeployUI deploy = WorldUIMain.Instance.GetComponentInChildren<CVPlaneDeployUI>(true);
			// two rows in its plane list (the wrap content's indices -1 and 0)
			Assert.Equal(-1, deploy.PlaneParentTable.GetComponent<UIWrapContent>().minIndex);
			StandInPlayer.Frame();
			deploy.OnClickOkBtn();
			Assert.True(Pump(() => Game.CVMgr.GetCVInfoByProduceId(CV).battlePlane.Exists(g => g.gridId == 1 && g.info.produce_id == FleetHandlers.FIRST_PLANE_PRODUCE_ID)));
			Assert.True(Pump(() => !deploy.gameObject.activeInHierarchy));
			Assert.Single(Game.AirPlaneMgr.AirPlaneList);

			info.OnClickDeplayPlaneBtn1();
			deploy = WorldUIMain.Instance.GetComponentInChildren<CVPlaneDeployUI>(true);
			StandInPlayer.Frame();
			deploy.OnClickDisBtn();
			ConfirmMessageBox();
			Assert.True(Pump(() => Game.CVMgr.GetCVInfoByProduceId(CV).battlePlane.Count == 0 && Game.AirPlaneMgr.AirPlaneList.Count == 2));
			UnityEngine.Object.DestroyImmediate(info.gameObject);
		});
	}

	/// <summary>
	/// A carrier with a piece of equipment that has a skill (CVEquipment 3002, EquipmentSkill 1):
	/// the skill window of its march (EquipmentSkillChoosePanel, as the world map's march button
	/// opens it) lists the skill; its use (OnClickUse) takes the skill's resource and starts its
	/// cool-down, which locks the button.
	/// </summary>
	[Fact]
	public void AnEquipmentSkillIsUsedOnAMarchAndCoolsDown()
	{
		const int SKILLED = 3002;
		int skill = ExlField_CVEquipment.GetSkillidById(SKILLED);
		Assert.True(GameSendMsg.C2SCVEquipInstall(SKILLED, CV, 1));
		Assert.True(Pump(() => Game.CVMgr.haveEquipmentSkill(CV)));
		long uranium = Singleton<Game>.Instance.ClientRoleInfo.uranium;
		// the window's row of three skill entries
		Prefab("Prefabs/Equipment/EquipmentSkillChooseList", typeof(EquipmentSkillGroup));
		_Prefabs["Prefabs/Equipment/EquipmentSkillChooseList"].GetComponent<EquipmentSkillGroup>().Iteminfo = Array.ConvertAll(new int[3], i =>
		{
			GameObject entry = StandInScene.CreateRoot("EquipmentSkillChooseListItem", 2, typeof(EquipmentSkillChooseList));
			entry.transform.parent = _Prefabs["Prefabs/Equipment/EquipmentSkillChooseList"].transform;
			return entry.GetComponent<EquipmentSkillChooseList>();
		});
		WithCityScreen(() =>
		{
			GameObject window = StandInScene.CreateRoot("EquipmentSkillChoosePanel", 2, typeof(EquipmentSkillChoosePanel));
			_Screens.Add(window);
			window.SetActive(true);
			EquipmentSkillChoosePanel panel = window.GetComponent<EquipmentSkillChoosePanel>();
			// the role's march under sail (state 1)
			panel.Init(CV, new PBMarchInfo { marchId = 1, roleId = Singleton<Game>.Instance.ClientRoleInfo.role_id, state = 1, marchType = 1, targetTime = 600, origin = new PBPoint(), target = new PBPoint { x = 10, y = 10 } });
			StandInPlayer.Frame();
			Assert.Equal(ExlField_EquipmentSkill.GetNameById(skill), panel.SkillName.text);
			Assert.True(panel.UseSkillBtn.isEnabled);
			panel.OnClickUse();
			Assert.True(Pump(() => Game.CVMgr.GetEquipSkillCanUse(CV, ExlField_EquipmentSkill.GetSkillCategoryById(skill)) > 0));
			Assert.False(panel.UseSkillBtn.isEnabled);
			Assert.Equal(uranium - ExlField_EquipmentSkill.GetResourceNumById(skill), Singleton<Game>.Instance.ClientRoleInfo.uranium);
		});
	}
}
