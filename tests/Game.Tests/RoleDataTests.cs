// What every part's screens read: the role's data sent at the entry (a gold button reads its
// confirm switch, RoleData[209], before it sends), the Cue rows that show a refusal's text, and
// the LZMA unpacking of a downloaded bundle (AssetBundleLoadManagerBase, through SharpCompress).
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
