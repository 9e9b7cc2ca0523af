// Stand-in for the right-to-left text plug-in (RTLService) that FString calls for Arabic text:
// a label draws left to right, so a line holding right-to-left letters is turned round; digits
// stay in reading order (NumberFormat.ArabicNumbers keeps 0-9 as they are).
using System.Text;

public enum NumberFormat
{
	ArabicNumbers
}

public enum ConvertDirection
{
	Auto
}

public static class RTLService
{
	static bool IsRtl(char c)
	{
		return (c >= '\u0590' && c <= '\u08FF') || (c >= '\uFB1D' && c <= '\uFEFC');
	}

	public static string Convert(string text, NumberFormat numberFormat, ConvertDirection direction)
	{
		bool rtl = false;
		foreach (char c in text)
		{
			if (IsRtl(c)) { rtl = true; break; }
		}
		if (!rtl)
		{
			return text;
		}
		// runs of digits keep their order inside the turned line
		StringBuilder sb = new StringBuilder(text.Length);
		int i = text.Length - 1;
		while (i >= 0)
		{
			if (char.IsDigit(text[i]))
			{
				int end = i;
				while (i >= 0 && char.IsDigit(text[i])) i--;
				sb.Append(text, i + 1, end - i);
			}
			else
			{
				sb.Append(text[i--]);
			}
		}
		return sb.ToString();
	}

	/// <summary>
	/// The plug-in breaks the line at width pixels with the glyph widths of its font; the stand-in has
	/// no glyph widths, so it turns the line as Convert does and leaves the breaking to the label.
	/// </summary>
	public static string ConvertWordWrap(string text, float width, object font, NumberFormat numberFormat, ConvertDirection direction)
	{
		return Convert(text, numberFormat, direction);
	}
}
