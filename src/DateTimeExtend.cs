using System;
using System.Globalization;

/// <summary>
/// Formats of ToTimeFormatString: the full mail time, and its time (kTime3_1) and date (kTime3_2)
/// halves as the mail views show them on two labels.
/// </summary>
public enum SimpleDateTimeFormat
{
	kTime3,
	kTime3_1,
	kTime3_2,
}

/// <summary>
/// Time texts: countdowns and durations are whole seconds; dates are seconds or milliseconds since
/// 1970-01-01 as the names say, read as UTC like Game.FormatTime and the server clock.
/// </summary>
public static class DateTimeExtend
{
	static readonly DateTime Epoch = new DateTime(1970, 1, 1);

	/// <summary>
	/// Countdown: "1<day> 01:01:01" from a day on, "01:02:05" from an hour on, else "02:05". The day word is
	/// translation 1211132.
	/// </summary>
	public static string ToSmartTimeFormatString(this int seconds)
	{
		if (seconds / 3600 > 0)
		{
			return ToDayHourMinuteSecondString(seconds);
		}
		return ToMinuteSecondString(seconds);
	}

	/// <summary>
	/// "HH:mm:ss", with the days in front ("2<day> 03:00:00") when there is a whole day.
	/// </summary>
	public static string ToDayHourMinuteSecondString(this int seconds)
	{
		int days = seconds / 86400;
		if (days > 0)
		{
			return days + ExlDataMgr.GetTranslation("{1211132}") + " " + ToHourMinuteSecondString(seconds % 86400);
		}
		return ToHourMinuteSecondString(seconds);
	}

	/// <summary>
	/// "HH:mm:ss"; the hours are not cut at a day, 90000 gives "25:00:00".
	/// </summary>
	public static string ToHourMinuteSecondString(this int seconds)
	{
		return string.Format("{0:d2}:{1:d2}:{2:d2}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
	}

	/// <summary>
	/// "mm:ss"; the minutes are not cut at an hour, 3900 gives "65:00".
	/// </summary>
	public static string ToMinuteSecondString(this int seconds)
	{
		return string.Format("{0:d2}:{1:d2}", seconds / 60, seconds % 60);
	}

	/// <summary>
	/// Seconds since 1970 as a date: type 1 "dd/MM/yy", 2 "HH:mm:ss", 3 both, as in the mails.
	/// </summary>
	public static string ToTimeFormatString(this int seconds, int type)
	{
		switch (type)
		{
			case 1:
				return ToTimeFormatString(seconds, SimpleDateTimeFormat.kTime3_2);
			case 2:
				return ToTimeFormatString(seconds, SimpleDateTimeFormat.kTime3_1);
			default:
				return ToTimeFormatString(seconds, SimpleDateTimeFormat.kTime3);
		}
	}

	public static string ToTimeFormatString(this int seconds, SimpleDateTimeFormat format)
	{
		switch (format)
		{
			case SimpleDateTimeFormat.kTime3_1:
				return Game.FormatTime(seconds * 1000L, "HH:mm:ss");
			case SimpleDateTimeFormat.kTime3_2:
				return Game.FormatTime(seconds * 1000L, "dd/MM/yy");
			default:
				return Game.FormatTime(seconds * 1000L, "dd/MM/yy HH:mm:ss");
		}
	}

	/// <summary>
	/// Date and time of seconds since 1970, "dd/MM/yy HH:mm:ss", or without the seconds.
	/// </summary>
	public static string ToTimeFormatString(this int seconds, bool showSeconds)
	{
		return Game.FormatTime(seconds * 1000L, showSeconds ? "dd/MM/yy HH:mm:ss" : "dd/MM/yy HH:mm");
	}

	/// <summary>
	/// Seconds since 1970: type 0 "yyyy-MM-dd HH:mm:ss" (readable by ToTimeStamp and
	/// Convert.ToDateTime), 1 the day "yyyy-MM-dd", 2 the clock "HH:mm".
	/// </summary>
	public static string ToTimeFormatStringByQuan(this int seconds, int type = 0)
	{
		switch (type)
		{
			case 1:
				return Game.FormatTime(seconds * 1000L, "yyyy-MM-dd");
			case 2:
				return Game.FormatTime(seconds * 1000L, "HH:mm");
			default:
				return Game.FormatTime(seconds * 1000L, "yyyy-MM-dd HH:mm:ss");
		}
	}

	/// <summary>
	/// The day of seconds since 1970 in the ToTimeFormatStringByQuan form of type (1: "yyyy-MM-dd"),
	/// so that ToTimeStamp gives the start of that day.
	/// </summary>
	public static string ToYearMontyDay(int seconds, int type)
	{
		return ToTimeFormatStringByQuan(seconds, type);
	}

	/// <summary>
	/// The day of milliseconds since 1970, e.g. "2018-03-09" with separator "-".
	/// </summary>
	public static string ToDayString(this long milliSeconds, string separator)
	{
		return Game.FormatTime(milliSeconds, "yyyy" + separator + "MM" + separator + "dd");
	}

	/// <summary>
	/// Milliseconds since 1970 of a table date such as "2018-03-09 12:00:00" or "2018-03-09".
	/// </summary>
	public static long ToTimeStamp(this string time)
	{
		DateTime date = DateTime.Parse(time, CultureInfo.InvariantCulture);
		return (long)(date - Epoch).TotalMilliseconds;
	}
}
