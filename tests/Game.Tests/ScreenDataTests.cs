// Screens that open on the shipped config tables alone, through their own handlers, against the game
// server stand-in: the VIP screen (VIPLimit's perk columns, VIPPt, VIPRes, VipShow) and a building's
// upgrade tab (AidTax), each over the main screen's placeholders.
using System;
using net_pb;
using UnityEngine;
using Xunit;

public class ScreenDataTests : GameSession
{
	public ScreenDataTests()
	{
		EnterGame("device-screen-data-test");
		Game.CityMgr.MainCityInfo = Singleton<Game>.Instance.ays_EnterGame.city_info;
	}

	private static S2CBuildingInfo Land(int id)
	{
		return Game.CityMgr.MainCityInfo.building_info.Find(b => b.id == id);
	}

	/// <summary>
	/// The main screen and the scene objects it shows (CityTests.WithCityScene), while the test runs
	/// with the prefabs given (path, object) and the back panel's, which are taken down after it.
	/// </summary>
	private static void WithMainScreen(Action test, params object[] prefabs)
	{
		for (int i = 0; i < prefabs.Length; i += 2)
		{
			GameAssetCache.CachePrefabs[(string)prefabs[i]] = (GameObject)prefabs[i + 1];
		}
		GameAssetCache.CachePrefabs["Prefabs/CommonPrefab/BackPanel"] = new GameObject("BackPanel");
		try
		{
			CityTests.WithCityScene(test);
		}
		finally
		{
			for (int i = 0; i < prefabs.Length; i += 2)
			{
				GameAssetCache.CachePrefabs.Remove((string)prefabs[i]);
				UnityEngine.Object.DestroyImmediate((GameObject)prefabs[i + 1]);
			}
			GameAssetCache.CachePrefabs.Remove("Prefabs/CommonPrefab/BackPanel");
		}
	}

	/// <summary>A placeholder prefab with the components, active as an asset is.</summary>
	private static GameObject Asset(string name, int depth, params Type[] components)
	{
		GameObject asset = StandInScene.CreateRoot(name, depth, components);
		asset.SetActive(true);
		return asset;
	}

	/// <summary>
	/// The VIP screen from the top bar's VIP button (WorldTopCity.ClickVIPBtn): the role's level and
	/// points, one card per VIP level above 0; the card centred (UICenterOnChild.CenterOn, whose end
	/// calls VIPUI.ShowDetaiel) lists the level's perks, each named by its Text row with the level's
	/// VIPLimit value: VIP 1's free speed-up time, ten-draw price and task counts.
	/// </summary>
	[Fact]
	public void TheVipScreenListsTheCentredLevelsPerks()
	{
		GameObject screen = StandInScene.CreateRoot("VIPUI", 3, typeof(VIPUI), typeof(UIPanel));
		WithMainScreen(() =>
		{
			GameObject top = StandInScene.CreateRoot("WorldTopCity", 1, typeof(WorldTopCity));
			top.GetComponent<WorldTopCity>().ClickVIPBtn();
			UnityEngine.Object.DestroyImmediate(top);
			VIPUI vip = WorldUIMain.Instance.GetComponentInChildren<VIPUI>();
			Assert.Equal("VIP 0", vip.ThisLevelLabel.text);
			Assert.Equal("0 points", vip.totalPoints.text);
			Transform card = Assert.Single(vip.ItemParent.GetComponentsInChildren<VIPItem>()).transform;
			// the swipe's end: the card centred, then the centring's end (its onFinished)
			vip.CenterOnChild.CenterOn(card);
			vip.ShowDetaiel();
			UILabel[] perks = vip.DetailUI1.DetailParent.GetComponentsInChildren<UILabel>();
			string shown = string.Join("|", Array.ConvertAll(perks, l => l.text));
			Assert.Contains("Free speed-up|10:00", shown);
			Assert.Contains("Ten-draw price|90%", shown);
			Assert.Contains("VIP tasks|1", shown);
		}, "Prefabs/VIP/VIPUI", screen, "Prefabs/VIP/VIPItem", Asset("VIPItem", 1, typeof(VIPItem), typeof(UIDragScrollView)),
			"Prefabs/VIP/VIPLevelMark", Asset("VIPLevelMark", 1, typeof(VIPLevelMark)), "Prefabs/VIP/VIPItemLine", Asset("VIPItemLine", 1, typeof(VIPItemLine)));
	}

	/// <summary>
	/// A dock built with gold (its S2CGetBuildingInfo reply puts it on the land) opens its screen
	/// (DockUI.Init, as its tap does) on the upgrade tab (BuildingUpItemList), which lists what the
	/// next level adds: its rows read the current level's aid tax (AidTax).
	/// </summary>
	[Fact]
	public void TheDocksUpgradeTabListsWhatTheNextLevelAdds()
	{
		GameSendMsg.SendC2SBuild(new C2SBuild { build_id = (int)BuildingType.Dock, land_id = 5, opt_type = 1 });
		Assert.True(Pump(() => Land(5).type == (int)BuildingType.Dock && Land(5).level == 1));
		GameObject upgrade = StandInScene.CreateRoot("BuildingUpItemList", 2, typeof(BuildingUpItemList));
		upgrade.GetComponent<BuildingUpItemList>().TopRequireGrid.AddComponent<UITable>();
		upgrade.GetComponent<BuildingUpItemList>().UnMaxPanel.AddComponent<UIScrollView>();
		upgrade.SetActive(true);
		WithMainScreen(() =>
		{
			GameObject guide = StandInScene.CreateRoot("UIGuideMgr", 1, typeof(UIGuideMgr));
			GameObject dock = StandInScene.CreateRoot("DockUI", 2, typeof(DockUI));
			try
			{
				guide.SetActive(true);
				DockUI screen = dock.GetComponent<DockUI>();
				// the prefab's four tab buttons
				screen.Buttons = Array.ConvertAll(new int[4], i => StandInScene.CreateRoot("Tab", 2, typeof(UIRadioButton)));
				Array.ForEach(screen.Buttons, b => b.transform.parent = dock.transform);
				dock.SetActive(true);
				screen.Init(Land(5));
				string shown = string.Join("|", Array.ConvertAll(dock.GetComponentsInChildren<BuildingRewardItem>(), r => string.Join(" ", Array.ConvertAll(r.GetComponentsInChildren<UILabel>(), l => l.text))));
				Assert.Equal("Dock Capacity: +100|Power: +70", shown);
			}
			finally
			{
				Array.ForEach(new[] { dock, guide }, UnityEngine.Object.DestroyImmediate);
			}
		}, "Prefabs/CityUI/BuildingUpItemList", upgrade, "Prefabs/CityUI/BuildingRequirementItem", Asset("BuildingRequirementItem", 1, typeof(CityBUildingRequireItemMgr)),
			"Prefabs/CityUI/BuildingRewardItem", Asset("BuildingRewardItem", 1, typeof(BuildingRewardItem)));
	}
}
