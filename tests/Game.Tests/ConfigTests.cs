using UnityEngine;
using Xunit;

public class ConfigTests
{
	public ConfigTests()
	{
		// what Global's start does first: the texts and translations, from Resources/Data
		Singleton<ExlDataMgr>.Instance.InitBase();
	}

	[Fact]
	public void SwitchAndTextAreReadFromTheShippedTables()
	{
		Assert.True(ExlField_FunctionSwitch.IsOpenFunctionbyId(45));
		Assert.False(ExlField_FunctionSwitch.IsOpenFunctionbyId(29));
		Assert.Equal("Please enter an account name.", ExlDataMgr.GetText(2));
	}

	/// <summary>
	/// The update loader's data load, as LoginMain.InitGameInfo starts it when a Loadddd is present (this
	/// build's flags skip it): the move of the packaged data and the version check find no bundles and no
	/// update, and the data-load end runs: the tables count as loaded, the version check is over, the loader
	/// is gone and the login screen shows a loading tip from the shipped tables.
	/// </summary>
	[Fact]
	public void UpdateLoaderRunsTheDataLoadToItsEnd()
	{
		// the managers and the tips, as Global's start makes them (the settings are loaded in TestSetup)
		Singleton<Game>.Instance.InitBaseGame_bw();
		Singleton<Game>.Instance.InitGame_bw();
		Singleton<LoginTipsText>.Instance.InitTipsText();
		LoginMain login = StandInScene.CreateRoot("LoginMain", 2, typeof(LoginMain)).GetComponent<LoginMain>();
		// the scene keeps the tip on a hidden panel
		GameObject tips = new GameObject("Tips");
		tips.transform.SetParent(login.transform, false);
		login.TipTextLabel.transform.SetParent(tips.transform, false);
		tips.SetActive(false);
		login.gameObject.SetActive(true);
		// what the Update_GD prefab gives, made as InitGameInfo makes it
		StandInScene.CreateRoot("Update_GD", 1, typeof(Loadddd)).SetActive(true);
		Singleton<GameDataLoader_bw>.Instance.flag = 2;
		bool over = false;
		Game.OnCheckVersionOver onOver = () => over = true;
		Singleton<Game>.Instance.CheckVersionOverEvent += onOver;
		Loadddd.Instance.CheckIfMoveStreamingAsset();
		// its reads finish in their own time: frames run until the loader is gone, for 20 s at most
		System.Diagnostics.Stopwatch time = System.Diagnostics.Stopwatch.StartNew();
		while (Loadddd.Instance != null && time.Elapsed.TotalSeconds < 20)
		{
			StandInPlayer.Frame();
			System.Threading.Thread.Sleep(10);
		}
		Singleton<Game>.Instance.CheckVersionOverEvent -= onOver;
		Assert.Null(Loadddd.Instance);
		Assert.True(over);
		Assert.Equal(1, Singleton<GameDataLoader_bw>.Instance.flag);
		Assert.True(tips.activeSelf);
		// a tip of the shipped table, its key translated
		Assert.NotEmpty(login.TipTextLabel.text);
		Assert.DoesNotContain("{", login.TipTextLabel.text);
	}

	[Fact]
	public void MissingRowsGiveSwitchOffAndEmptyText()
	{
		Assert.False(ExlField_FunctionSwitch.IsOpenFunctionbyId(99999));
		Assert.Equal(string.Empty, ExlDataMgr.GetText(99999));
		Assert.Null(ExlDataMgr.GetDataByName("NoSuchTable"));
	}

	[Fact]
	public void TextIsFormattedWithItsArguments()
	{
		Assert.Equal("The account a is bound to b.", ExlDataMgr.GetText(2000461, "a", "b"));
	}

	[Fact]
	public void TranslationReplacesKnownKeysOnly()
	{
		Assert.Equal("Loading resources... {0} {99}", ExlDataMgr.GetTranslation("{1000001} {0} {99}"));
		Assert.Equal("Chinese x", ExlDataMgr.GetTranslation("{1000202} {0}", "x"));
	}

	[Fact]
	public void CellsComeBackTypedByColumn()
	{
		ExlRow row = ExlDataMgr.FunctionSwitch.GetRowById(45);
		Assert.IsType<int>(row.GetRowField(ExlField_FunctionSwitch.IfWork));
		Assert.Equal("1,9999", row.GetRowField(ExlField_FunctionSwitch.ServerId));
	}

	[Fact]
	public void ServerRangesDecideTheCurrentServer()
	{
		Singleton<Game>.Instance.CurrentServerId = 12;
		Assert.True(ExlDataMgr.IsCurrentServer("1,5|10,20"));
		Assert.False(ExlDataMgr.IsCurrentServer("1,5|13,20"));
		Assert.True(ExlField_FunctionSwitch.IsIsCurrentServerbyId(45));
	}

	[Fact]
	public void UpgradeRowIsTheLevelsRowForTheCurrentServer()
	{
		ExlData baseUp = ExlDataMgr.GetDataByName("BaseUP");
		Singleton<Game>.Instance.CurrentServerId = 3;
		Assert.Equal(300, (int)ExlDataMgr.GetRowByBuildingLevel(baseUp, 2).GetRowField(ExlField_UpgradeCommon.Power));
		Assert.Null(ExlDataMgr.GetRowByBuildingLevel(baseUp, 99));
		Singleton<Game>.Instance.CurrentServerId = 10000;
		Assert.Null(ExlDataMgr.GetRowByBuildingLevel(baseUp, 2));
	}
}
