using System;
using System.Globalization;

/// <summary>
/// Number texts: amounts with thousands separators (QianFenHao), short coin amounts with K/M/B, and
/// fractions.
/// </summary>
public static class GameCoinUtil
{
	/// <summary>
	/// 1234567 gives "1,234,567".
	/// </summary>
	public static string ToQianFenHaoString(this int num)
	{
		return ToQianFenHaoString((long)num);
	}

	public static string ToQianFenHaoString(this long num)
	{
		return num.ToString("#,0", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// With up to two decimals: 1234.5 gives "1,234.5".
	/// </summary>
	public static string ToQianFenHaoString(double num)
	{
		return num.ToString("#,0.##", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Below 10,000 in full with separators ("9,999"), then cut (not rounded) to one
	/// decimal of thousands, millions or billions: 12345 gives "12.3K", 2000000 gives "2M".
	/// </summary>
	public static string CoinFormat(long num)
	{
		long abs = Math.Abs(num);
		if (abs < 10000)
		{
			return ToQianFenHaoString(num);
		}
		if (abs < 1000000)
		{
			return (num / 100 / 10.0).ToString("0.#", CultureInfo.InvariantCulture) + "K";
		}
		if (abs < 1000000000)
		{
			return (num / 100000 / 10.0).ToString("0.#", CultureInfo.InvariantCulture) + "M";
		}
		return (num / 100000000 / 10.0).ToString("0.#", CultureInfo.InvariantCulture) + "B";
	}

	/// <summary>
	/// At most two decimals, trailing zeros dropped: 12.5 gives "12.5", 3.0 gives "3".
	/// </summary>
	public static string Tofraction(float num)
	{
		return ((decimal)num).ToString("0.##", CultureInfo.InvariantCulture);
	}
}
