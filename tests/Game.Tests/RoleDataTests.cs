// What every part's screens read: the role's data sent at the entry (a gold button reads its
// confirm switch, RoleData[209], before it sends), the Cue rows that show a refusal's text, and
// the LZMA unpacking of a downloaded bundle (AssetBundleLoadManagerBase, through SharpCompress);
// the texts and answers that the role's screens and the world's bars read (the resource tab, the
// mail count, a uranium change, a taken name).
using System;
using System.IO;
using System.Linq;
using net_pb;
using SharpCompress.Compressors.LZMA;
using UnityEngine;
using Xunit;

public class RoleDataTests : GameSession
{
	private const int LAND = 3;

	public RoleDataTests()
	{
		EnterGame("device-roledata-test");
		Game.CityMgr.MainCityInfo = Singleton<Game>.Instance.ays_EnterGame.city_info;
		Game.QueTimeMgr.InitQueueTimeList(Singleton<Game>.Instance.ays_EnterGame.timeQueue.queueTimeList);
	}

	private static S2CBuildingInfo Land(int id)
	{
		return Game.CityMgr.MainCityInfo.building_info.Find(b => b.id == id);
	}

	/// <summary>
	/// The city's screen (WorldUIMain, which the build screen closes) as a blank placeholder, taken
	/// down after the test; the test gets the text of the error tip shown (GameSession.ErrorText).
	/// </summary>
	private static void WithCityScreen(Action<Func<string>> test)
	{
		GameObject main = StandInScene.CreateRoot("WorldUIMain", 1, typeof(WorldUIMain));
		// the pirate button's finger that closing a window hides
		StandInScene.FillReferences(main.GetComponent<WorldUIMain>().WorldTopUI, 2);
		main.SetActive(true);
		try
		{
			test(ErrorText);
		}
		finally
		{
			UnityEngine.Object.DestroyImmediate(main);
		}
	}

	/// <summary>
	/// The build screen (BuildingRequirementUpUI) for a power plant on an empty land: its gold
	/// button reads the gold confirm switch (RoleData[209], off for a new role) and sends the
	/// build with gold, and the land holds the built plant. A cost above the role's gold is
	/// refused by the screen's own check with the not-enough-gold Cue text.
	/// </summary>
	[Fact]
	public void BuildScreensGoldButtonBuildsAndRefusesACostAboveTheGold()
	{
		Assert.Equal(0, Singleton<Game>.Instance.RoleData[209]);
		WithCityScreen(errorText =>
		{
			GameObject screen = StandInScene.CreateRoot("BuildingRequirementUpUI", 1, typeof(BuildingRequirementUpUI));
			screen.SetActive(true);
			BuildingRequirementUpUI ui = screen.GetComponent<BuildingRequirementUpUI>();
			S2CBuildingInfo land = new S2CBuildingInfo { id = LAND, type = (int)BuildingType.PowerPlant };
			ui.Init(land, BuildingCreateOrUpgradeState.ENormal, 3, 100, 0);
			ui.OnLeftButtonClick();
			Assert.True(Pump(() => Land(LAND).type == (int)BuildingType.PowerPlant && Land(LAND).level == 1));
			Assert.Null(errorText());

			ui.Init(land, BuildingCreateOrUpgradeState.ENormal, 3, (int)Singleton<Game>.Instance.ClientRoleInfo.gold + 1, 0);
			ui.OnLeftButtonClick();
			Assert.Equal("Not enough gold.", errorText());
			UnityEngine.Object.DestroyImmediate(screen);
		});
	}

	/// <summary>
	/// With the gold spent on two shields (item 97, 500 gold each), the defence panel's put-out
	/// button (DefencePanel.DestroyBurning) asks for the wall's fire to be put out for 100 gold;
	/// the server refuses, and the game's error handler (GameProcessMsg.S2CErrorCode) shows the
	/// refusal's Cue text. The wall burns on.
	/// </summary>
	[Fact]
	public void ServersRefusalShowsItsCueText()
	{
		Assert.True(GameSendMsg.C2SItemBuy(97) && GameSendMsg.C2SItemBuy(97));
		Assert.True(Pump(() => Singleton<Game>.Instance.ClientRoleInfo.gold == 0));
		Assert.True(GMCommon.Execute("burn"));
		Assert.True(Pump(() => Game.DefenceMgr.IsBurning));
		WithCityScreen(errorText =>
		{
			GameObject screen = StandInScene.CreateRoot("DefencePanel", 1, typeof(DefencePanel));
			screen.SetActive(true);
			screen.GetComponent<DefencePanel>().DestroyBurning();
			Assert.True(Pump(() => errorText() != null));
			Assert.Equal("Not enough gold.", errorText());
			Assert.True(Game.DefenceMgr.IsBurning);
			UnityEngine.Object.DestroyImmediate(screen);
		});
	}

	/// <summary>
	/// The gold confirm switch (ReconfirmControlPanel.OnClickChange) turns on for the server, and
	/// the screen shows it on; then the build screen's gold button asks before it spends
	/// (MessageCase over the message box prefab) and sends only on OK.
	/// </summary>
	[Fact]
	public void GoldConfirmSwitchMakesTheGoldButtonAskFirst()
	{
		GameObject settings = StandInScene.CreateRoot("ReconfirmControlPanel", 1, typeof(ReconfirmControlPanel));
		settings.SetActive(true);
		settings.GetComponent<ReconfirmControlPanel>().OnClickChange();
		Assert.True(Pump(() => Singleton<Game>.Instance.RoleData[209] == 2));
		Assert.Equal("On", settings.GetComponent<ReconfirmControlPanel>().StateLabal.text);
		UnityEngine.Object.DestroyImmediate(settings);

		GameObject box = StandInScene.CreateRoot("MessageBox", 1, typeof(MessageBoxMgr));
		box.SetActive(true);
		GameAssetCache.CachePrefabs["Prefabs/TipBox/MessageBox"] = box;
		WithCityScreen(errorText =>
		{
			GameObject screen = StandInScene.CreateRoot("BuildingRequirementUpUI", 1, typeof(BuildingRequirementUpUI));
			screen.SetActive(true);
			BuildingRequirementUpUI ui = screen.GetComponent<BuildingRequirementUpUI>();
			ui.Init(new S2CBuildingInfo { id = LAND, type = (int)BuildingType.PowerPlant }, BuildingCreateOrUpgradeState.ENormal, 3, 100, 0);
			ui.OnLeftButtonClick();
			MessageBoxMgr asked = WorldUIMain.Instance.CenterCityUI.GetComponentInChildren<MessageBoxMgr>(true);
			Assert.Equal("Spend 100 gold?", asked.Message);
			Assert.True(Land(LAND).is_empty);
			// the OK button's message
			asked.gameObject.SendMessage("OnClickOK");
			Assert.True(Pump(() => Land(LAND).level == 1));
			UnityEngine.Object.DestroyImmediate(screen);
		});
		GameAssetCache.CachePrefabs.Remove("Prefabs/TipBox/MessageBox");
		UnityEngine.Object.DestroyImmediate(box);
	}

	/// <summary>
	/// The role screen's resource tab (RoleAttrbute.ClickBase, its third button) lists a row
	/// (the RecourceList prefab) for each resource, named from the Text table.
	/// </summary>
	[Fact]
	public void RoleScreensResourceTabNamesEachResource()
	{
		GameObject row = StandInScene.CreateRoot("RecourceList", 2, typeof(RoleRecourceList));
		row.GetComponent<RoleRecourceList>().StatParents.AddComponent<UITable>();
		row.SetActive(true);
		GameAssetCache.CachePrefabs["Prefabs/RoleAttrbutePrefab/RecourceList"] = row;
		GameObject screen = StandInScene.CreateRoot("RoleAttrbute", 2, typeof(RoleAttrbute));
		try
		{
			RoleAttrbute ui = screen.GetComponent<RoleAttrbute>();
			ui.Buttons = new UIRadioButton[3];
			for (int i = 0; i < 3; i++)
			{
				ui.Buttons[i] = StandInScene.CreateRoot("Button" + i, 1, typeof(UIRadioButton)).GetComponent<UIRadioButton>();
				ui.Buttons[i].transform.SetParent(ui.AllButtons.transform, false);
			}
			ui.StatsParents.AddComponent<UITable>();
			ui.AttributePanel.AddComponent<UIScrollView>();
			ui.BaseStatsParents.AddComponent<UITable>();
			ui.BaseAttributePanel.AddComponent<UIScrollView>();
			screen.SetActive(true);
			screen.SendMessage("ClickBase");
			RoleRecourceList[] rows = ui.BaseStatsParents.GetComponentsInChildren<RoleRecourceList>();
			Assert.Equal(new[] { "Electricity", "Oil", "Uranium" }, rows.Select(r => r.RecourceName.text));
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/RoleAttrbutePrefab/RecourceList");
			Array.ForEach(new[] { row, screen }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// The world's bottom bar (WorldBottomCity) counts the mailbox's unread mail on its mail button
	/// when the mailbox's answer comes (MailInit, as the PvE chapter's stage screen, PveMissionUI,
	/// asks for it when it opens).
	/// </summary>
	[Fact]
	public void BottomBarCountsTheUnreadMail()
	{
		WithCityScreen(errorText =>
		{
			WorldBottomCity bar = WorldUIMain.Instance.BottomUI;
			StandInScene.FillReferences(bar, 2);
			GameObject stages = StandInScene.CreateRoot("PveMissionUI", 2, typeof(PveMissionUI));
			stages.SetActive(true);
			Assert.True(Pump(() => bar.MCountLab.text == "1"));
			Assert.True(bar.MailSpr.activeSelf);
			UnityEngine.Object.DestroyImmediate(stages);
		});
	}

	/// <summary>
	/// A scout sent from the scout screen (WorldScoutUI.OnScout) takes uranium, which the top bar
	/// (WorldTop) shows as a uranium loss (GetResourceNumEffect's GetResNumItem).
	/// </summary>
	[Fact]
	public void TopBarShowsTheWorldPartsUraniumCost()
	{
		GameObject effect = StandInScene.CreateRoot("GetResourceNumEffect", 2, typeof(GetResourceNumEffect));
		GameObject item = StandInScene.CreateRoot("GetResNumItem", 2, typeof(GetResNumItem));
		item.GetComponent<GetResNumItem>().TP = item.AddComponent<TweenPosition>();
		// active, as a prefab asset is
		effect.SetActive(true);
		item.SetActive(true);
		GameAssetCache.CachePrefabs["Prefabs/GetResourceEffect/GetResourceNumEffect"] = effect;
		GameAssetCache.CachePrefabs["Prefabs/GetResourceEffect/GetResNumItem"] = item;
		// the world map object of the main scene
		GameObject world = new GameObject("World");
		world.AddComponent<World>();
		try
		{
			WithCityScreen(errorText =>
			{
				int[] r = GameServer.WorldWarHandlers.RESOURCES[0];
				WorldUnit unit = World.TransformLandToUnit(r[0], r[1]);
				WorldScoutUI scout = StandInScene.CreateRoot("WorldScoutUI", 1, typeof(WorldScoutUI)).GetComponent<WorldScoutUI>();
				scout.gameObject.SetActive(true);
				scout.Init("ore", unit.x, unit.y, r[2]);
				scout.OnScout();
				Assert.True(Frames(() => GetResourceNumEffect.Instance.GetComponentsInChildren<GetResNumItem>().Any(shown => shown.ResCount.text == "-" + scout.Cost.text)));
				UnityEngine.Object.DestroyImmediate(scout.gameObject);
			});
		}
		finally
		{
			GameAssetCache.CachePrefabs.Remove("Prefabs/GetResourceEffect/GetResourceNumEffect");
			GameAssetCache.CachePrefabs.Remove("Prefabs/GetResourceEffect/GetResNumItem");
			Array.ForEach(new[] { effect, item, world }, UnityEngine.Object.DestroyImmediate);
		}
	}

	/// <summary>
	/// The rename screen (StrongholdChangeName, its change button) checks the name with the
	/// server: another player's name is refused with the refusal's Cue text and the name stays.
	/// </summary>
	[Fact]
	public void RenameScreenRefusesATakenName()
	{
		GameObject forbid = StandInScene.CreateRoot("UpdateForbid", 2, typeof(UpdateForbid));
		GameObject back = StandInScene.CreateRoot("BackPanel", 2, typeof(BackPanel));
		forbid.SetActive(true);
		back.SetActive(true);
		GameAssetCache.CachePrefabs["Prefabs/UpdateForbid/UpdateForbid"] = forbid;
		GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/BackPanel"] = back;
		string before = Singleton<Game>.Instance.ClientRoleInfo.city_name;
		WithCityScreen(errorText =>
		{
			GameObject screen = StandInScene.CreateRoot("StrongholdChangeName", 2, typeof(StrongholdChangeName));
			screen.SetActive(true);
			screen.GetComponent<StrongholdChangeName>().InputUserName.value = "Admiral";
			screen.SendMessage("ClickChangeName");
			Assert.True(Frames(() => errorText() != null));
			Assert.Equal("That name is already taken.", errorText());
			Assert.Equal(before, Singleton<Game>.Instance.ClientRoleInfo.city_name);
			UnityEngine.Object.DestroyImmediate(screen);
		});
		GameAssetCache.CachePrefabs.Remove("Prefabs/UpdateForbid/UpdateForbid");
		GameAssetCache.CachePrefabs.Remove("Prefabs/CommonPrefab/BackPanel");
		Array.ForEach(new[] { forbid, back }, UnityEngine.Object.DestroyImmediate);
	}

	/// <summary>
	/// A downloaded bundle packed by LZMA (5 bytes of properties, the unpacked size as 8 bytes or
	/// -1 with an end mark, the packed data) is unpacked in place.
	/// </summary>
	[Fact]
	public void LzmaBundleIsUnpackedInPlace()
	{
		byte[] data = Enumerable.Range(0, 5000).Select(i => (byte)(i % 7 * 31 + i / 100)).ToArray();
		string path = Path.Combine(Path.GetTempPath(), "roledata-lzma-" + Guid.NewGuid().ToString("N"));
		try
		{
			foreach (bool endMark in new[] { false, true })
			{
				MemoryStream packed = new MemoryStream();
				byte[] properties;
				using (LzmaStream lzma = new LzmaStream(new LzmaEncoderProperties(endMark), false, packed))
				{
					lzma.Write(data, 0, data.Length);
					properties = lzma.Properties;
				}
				File.WriteAllBytes(path, properties.Concat(BitConverter.GetBytes(endMark ? -1L : data.LongLength)).Concat(packed.ToArray()).ToArray());
				AssetBundleLoadManagerBase.DecompressFileLZMA_DelInFile(path);
				Assert.Equal(data, File.ReadAllBytes(path));
			}
		}
		finally
		{
			File.Delete(path);
		}
	}
}
