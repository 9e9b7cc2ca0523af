/*
 * Checks the game's shared helpers against fixed expected values: countdown and clock strings
 * built from a number of seconds, conversions between date strings, milliseconds and seconds,
 * grouped and shortened amounts, the asset names for quality levels, the prefab cache, and the
 * reuse of list rows by child index. Each test uses only its own objects or fixed inputs, so the
 * tests can run in any order. The prefab test depends on the cache being empty for its keys when
 * it starts, because it checks that entries appear only when asked for and go away when unloaded.
 */
using UnityEngine;
using Xunit;

public class CommonTests
{
	[Fact]
	public void CountdownShowsDaysHoursOnlyWhenThereAreAny()
	{
		Assert.Equal("02:05", DateTimeExtend.ToSmartTimeFormatString(125));
		Assert.Equal("01:02:05", 3725.ToSmartTimeFormatString());
		// 90061 seconds is one day (86400) plus 3661, so 01:01:01 is left after the day. The day
		// word comes from the translation table, so the expected text is built with the same
		// lookup.
		Assert.Equal("1" + ExlDataMgr.GetTranslation("{1211132}") + " 01:01:01", 90061.ToSmartTimeFormatString());
		Assert.Equal("00:02:05", 125.ToDayHourMinuteSecondString());
		// 90000 seconds is 25 hours, and the hour field does not roll over into days.
		Assert.Equal("25:00:00", 90000.ToHourMinuteSecondString());
		// 3900 seconds is 65 minutes, and the minute field does not roll over into hours.
		Assert.Equal("65:00", 3900.ToMinuteSecondString());
	}

	[Fact]
	public void TableDatesAndServerSecondsConvertBothWays()
	{
		long ms = DateTimeExtend.ToTimeStamp("2018-03-09 12:30:00");
		int seconds = (int)(ms / 1000);
		Assert.Equal("2018-03-09 12:30:00", seconds.ToTimeFormatStringByQuan());
		Assert.Equal("2018-03-09", seconds.ToTimeFormatStringByQuan(1));
		Assert.Equal("12:30", seconds.ToTimeFormatStringByQuan(2));
		// 45000000 ms is 12.5 hours, exactly 12:30:00, so the date string given for this second
		// value must read back as midnight of the same day.
		Assert.Equal(ms - 45000000L, DateTimeExtend.ToTimeStamp(DateTimeExtend.ToYearMontyDay(seconds, 1)));
		Assert.Equal("2018-03-09", ms.ToDayString("-"));
		Assert.Equal("12:30:00", seconds.ToTimeFormatString(2));
		Assert.Equal(seconds.ToTimeFormatString(1), seconds.ToTimeFormatString(SimpleDateTimeFormat.kTime3_2));
	}

	[Fact]
	public void AmountsAreGroupedOrShortened()
	{
		Assert.Equal("1,234,567", GameCoinUtil.ToQianFenHaoString(1234567));
		Assert.Equal("-1,234.5", GameCoinUtil.ToQianFenHaoString(-1234.5));
		Assert.Equal("9,999", GameCoinUtil.CoinFormat(9999));
		// 12399 divided by 1000 is 12.399, yet the expected text is 12.3, so the decimal is cut
		// off rather than rounded.
		Assert.Equal("12.3K", GameCoinUtil.CoinFormat(12399));
		Assert.Equal("2M", GameCoinUtil.CoinFormat(2000000));
		Assert.Equal("1.5B", GameCoinUtil.CoinFormat(1500000000L));
		Assert.Equal("12.5", GameCoinUtil.Tofraction(1250 / 100.0f));
	}

	[Fact]
	public void QualityNamesCoverQualitiesOneToSix()
	{
		Assert.Equal("Textures/NewCommonIcons/TY_pinzhidi_bai", GameAssetCache.GetQualityPath(1));
		Assert.Equal("TY_pinzhikuang_hong", GameAssetCache.GetQualityFrame(6));
		Assert.Equal(string.Empty, GameAssetCache.GetQualityPath(-1));
		// Qualities outside 1 to 6, such as -1 and 7, give an empty string rather than an error.
		Assert.Equal(string.Empty, GameAssetCache.GetQualityBgItem(7));
	}

	[Fact]
	public void PrefabsAreCachedOnRequestAndMissingOnesGiveNull()
	{
		Assert.Null(GameAssetCache.LoadPrefab("Prefabs/NoSuch/Window"));
		Assert.False(GameAssetCache.CachePrefabs.ContainsKey("Prefabs/NoSuch/Window"));
		Assert.NotNull(GameAssetCache.LoadPrefab("Data/FunctionSwitch", false));
		// With false as the second argument the asset still loads but is not added to the cache.
		Assert.False(GameAssetCache.CachePrefabs.ContainsKey("Data/FunctionSwitch"));
		Object asset = GameAssetCache.LoadPrefab("Data/FunctionSwitch");
		// With caching left on, the cache holds the very object that was returned.
		Assert.Same(asset, GameAssetCache.CachePrefabs["Data/FunctionSwitch"]);
		GameAssetCache.DestroyAndUnloadPrefag("Data/FunctionSwitch");
		Assert.False(GameAssetCache.CachePrefabs.ContainsKey("Data/FunctionSwitch"));
	}

	[Fact]
	public void ListChildrenAreReusedByIndex()
	{
		GameObject list = new GameObject("List");
		GameObject row = new GameObject("Row");
		row.transform.parent = list.transform;
		ExtendTransformTools.ShowAllChild(list.transform, false);
		Assert.Same(row, ExtendTransformTools.GetOrCreateChild(list.transform, 0, null));
		// ShowAllChild(false) hid the row, so this proves that reusing it by index shows it again.
		Assert.True(row.activeSelf);
		Assert.Equal(0, ExtendTransformTools.GetChildIndex(list.transform, row));
		// A transform that is not a child of the list, here the list itself, gives -1.
		Assert.Equal(-1, ExtendTransformTools.GetChildIndex(list.transform, list));
	}
}
