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
		Assert.False(ExlField_FunctionSwitch.IsOpenFunctionbyId(28));
		Assert.Equal("Please enter an account name.", ExlDataMgr.GetText(2));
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
