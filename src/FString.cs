using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using System;

public class FString
{
    //------------------UI显示控制--------------------------
    //UILabel_Lang_Label= {0}
    private static char[] split = new char[] {','};

    /// <summary>
    ///     {0}{1}
    /// </summary>
    /// <param name="formatValue"></param>
    /// <param name="formats"></param>
    /// <returns></returns>
    public static string Format(string formatValue, string[] formats)
    {
        // Each index i replaces every occurrence of {i} in turn, so "{0}/{1}" with ["3","5"] gives
        // "3/5". Tokens with no matching entry stay in the text, and a null entry removes its
        // token.
        if (string.IsNullOrEmpty(formatValue) || formats == null)
        {
            return formatValue;
        }
        string findStr = null;
        string replaceStr = null;
        for (var i = 0; i < formats.Length; i++)
        {
            findStr = "{" + i + "}";
            replaceStr = formats[i];
            formatValue = formatValue.Replace(findStr, replaceStr);
        }
        return formatValue;
    }

    public static string Format(string formatValue, object[] formats)
    {
        if (string.IsNullOrEmpty(formatValue) || formats == null)
        {
            return formatValue;
        }
        string findStr = null;
        string replaceStr = null;
        for (var i = 0; i < formats.Length; i++)
        {
            findStr = "{" + i + "}";
            // A null entry throws here at ToString.
            replaceStr = formats[i].ToString();
            formatValue = formatValue.Replace(findStr, replaceStr);
        }
        return formatValue;
    }

    /// <summary>
    ///     {0}
    /// </summary>
    /// <param name="formatValue"></param>
    /// <param name="format"></param>
    /// <returns></returns>
    public static string Format(string formatValue, string format)
    {
        if (formatValue.Contains("{") == false || formatValue.Contains("}") == false)
        {
            return formatValue;
        }
        // Only the single character after the first "{" is taken as the index, so "Lv.{1}" builds
        // "{1}" and every "{1}" is replaced with format.
        string findStr = "{" + formatValue.Substring(formatValue.IndexOf("{") + 1, 1) + "}";
        return formatValue.Replace(findStr, format);
    }

    /// <summary>
    /// 判断字符串是否为中文;
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static bool CheckStringChineseReg(string text)
    {
        bool Result = false;
        // The pattern is anchored only at the end, so the result is true whenever the text ends
        // with one or more characters in the given range, for example "ab中" but not "中ab".
        if (Regex.IsMatch(text, @"[\u4e00-\u9fbb]+$"))
            Result = true;
        return Result;
    }

    /// <summary>
    /// 获取Vector3数据
    /// </summary>
    /// <param name="sVale"> 例如：0,20,90 ; </param>
    /// <returns></returns>
    public static Vector3 GetVector(string sVale)
    {
        // The default (1,1,1) is returned for empty input, for "0", or for a part count other than
        // 2 or 3. Two parts leave z at 1, so "2,3" gives (2,3,1).
        Vector3 v = new Vector3(1f, 1f, 1f);
        if (string.IsNullOrEmpty(sVale) || sVale == "0")
        {
            return v;
        }
        string[] sVales = sVale.Split(split);
        if (sVales == null)
        {
            return v;
        }
        if (sVales.Length == 2)
        {
            v.x = float.Parse(sVales[0]);
            v.y = float.Parse(sVales[1]);
            v.z = 1f;
        }
        else if (sVales.Length == 3)
        {
            v.x = float.Parse(sVales[0]);
            v.y = float.Parse(sVales[1]);
            v.z = float.Parse(sVales[2]);
        }
        return v;
    }

    /// <summary>
    /// 获取Vector2数据
    /// </summary>
    /// <param name="sVale"> 例如：0,20 ; </param>
    /// <returns></returns>
    public static Vector2 GetVector2(string sVale)
    {
        // Only exactly two parts are used; any other count gives (1,1).
        Vector2 v = new Vector2(1f, 1f);
        if (string.IsNullOrEmpty(sVale) || sVale == "0")
        {
            return v;
        }
        string[] sVales = sVale.Split(split);
        if (sVales == null)
        {
            return v;
        }
        if (sVales.Length == 2)
        {
            v.x = float.Parse(sVales[0]);
            v.y = float.Parse(sVales[1]);
        }
        return v;
    }

    /// <summary>
    /// 获取Color颜色值（255为单位
    /// </summary>
    /// <param name="sVale"> 例如：0,255,255,33 ; </param>
    /// <returns></returns>
    public static Color GetColor(string sVale)
    {
        Color v = Color.white;
        if (string.IsNullOrEmpty(sVale) || sVale == "0")
        {
            return v;
        }
        string[] sVales = sVale.Split(split);
        if (sVales == null)
        {
            return v;
        }
        if (sVales.Length == 4)
        {
            // Each channel is divided by 255, so "255,128,0,255" gives (1, about 0.502, 0, 1). Any
            // count other than 4 leaves white.
            v.r = float.Parse(sVales[0]) / 255f;
            v.g = float.Parse(sVales[1]) / 255f;
            v.b = float.Parse(sVales[2]) / 255f;
            v.a = float.Parse(sVales[3]) / 255f;
        }
        return v;
    }

    /// <summary>
    /// "0,0" ;
    /// </summary>
    /// <param name="stime"></param>
    /// <param name="minTime"></param>
    /// <param name="maxTime"></param>
    public static void SetTime(string stime, out float minTime, out float maxTime)
    {
        minTime = 0.0f;
        maxTime = 0.0f;

        if (string.IsNullOrEmpty(stime))
        {
            return;
        }

        string[] stimes = stime.Split(new char[] {','});
        if(stimes == null || stimes.Length != 2)
        {
            return;
        }
        // Both outputs stay 0 unless there are exactly two parts; "1.5,3" gives min 1.5 and max 3.
        minTime = float.Parse(stimes[0]);
        maxTime = float.Parse(stimes[1]);
    }

    #region 解析阿拉伯字段

    /** Arabic code offest */
    private const int ARABIC_CHARACTERS_START = 0x0600;

    /** Arabic code offest */
    private const int ARABIC_CHARACTERS_END = 0x06FF;

    /** Arabic supplement code offest */
    private const int ARABIC_SUPPLEMENT_START = 0x0750;

    /** Arabic supplement code offest */
    private const int ARABIC_SUPPLEMENT_END = 0x077F;

    public static bool isArabic(char c)
    {
        int code = c;
        // True inside the Arabic block 0x0600-0x06FF or the Arabic Supplement block 0x0750-0x077F,
        // both inclusive.
        if (ARABIC_CHARACTERS_START <= code && ARABIC_CHARACTERS_END >= code)
        {
            return true;
        }
        if (ARABIC_SUPPLEMENT_START <= code && ARABIC_SUPPLEMENT_END >= code)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 检测是否包含阿拉伯字段
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static bool IsAnyArabic(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }
        for (var i = 0; i < text.Length; i++)
        {
            if (isArabic(text[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 解析阿拉伯文字
    /// </summary>
    /// <param name="text"></param>
    /// <param name="mOverflow"></param>
    /// <param name="width"></param>
    public static string ProcessArabicText(string text, UILabel.Overflow mOverflow, float width)
    {
        if (string.IsNullOrEmpty(text))
        {
            return text;
        }
        if (IsAnyArabic(text) == false)
        {
            return text;
        }
        // Word wrap to the given width is used only for ResizeHeight labels with a positive width;
        // every other overflow mode converts without wrapping.
        if (mOverflow != UILabel.Overflow.ResizeHeight)
        {
            width = -1;
        }
        // The split result and each line are held in the static fields _Texts and textSplit, which
        // all calls share. Empty lines are skipped without adding a newline, so "a\n\nb" comes
        // back as two converted lines joined by one "\n".
        _Texts = text.Split(splits);
        text = string.Empty;
        for (var i = 0; i < _Texts.Length; i++)
        {
            textSplit = _Texts[i];
            if (string.IsNullOrEmpty(textSplit))
            {
                continue;
            }
            if (width > 0)
            {
                textSplit = RTLService.ConvertWordWrap(textSplit, width, null,
                NumberFormat.ArabicNumbers, ConvertDirection.Auto);
            }
            else
            {
                textSplit = RTLService.Convert(textSplit, NumberFormat.ArabicNumbers, ConvertDirection.Auto);
            }
            text += textSplit;
            if (i < _Texts.Length - 1)
            {
                text += "\n";
            }
        }
        return text;
    }
    
    #endregion

    #region Unicode字符转换
    
    private static string[] _Texts = null;

    private static char[] splits = new char[] {'\n'};

    private static string textSplit = null;

    public static string UnicodeToString(string unicode)
    {
        return new Regex(@"\\u([0-9A-F]{4})", RegexOptions.IgnoreCase).Replace(
        unicode, x => string.Empty + Convert.ToChar(Convert.ToUInt16(x.Result("$1"), 16)));
    }

    #endregion Unicode字符转换

}
