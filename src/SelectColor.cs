/*
 * Two parallel 11-entry lookup tables keyed by quality index 0–10: hex colour strings and matching
 * Unity Colors.
 */
using UnityEngine;

public class SelectColor 
{
    public static readonly string[] _ColorStrOfQuality;
    public static readonly Color[] _ColorOfQuality;


    /// <summary>
    /// The static constructor sizes both arrays before InitColor fills them, so any first use of
    /// the class sees both tables filled. Indices outside 0–10 throw.
    /// </summary>
    static SelectColor()
    {
        _ColorStrOfQuality = new string[11];
        _ColorOfQuality = new Color[11];
        InitColor();
    }

    /// <summary>
    /// Calling this again rewrites the same values.
    /// </summary>
    public static void InitColor()
    {
        //黑色
        _ColorStrOfQuality[0] = "000000";
        //灰色
        _ColorStrOfQuality[1] = "a9a9a9";
        //白色
        _ColorStrOfQuality[2] = "ffffff";
        //绿色
        _ColorStrOfQuality[3] = "00ff00";
        //蓝色
        _ColorStrOfQuality[4] = "0070dd";
        //紫色
        _ColorStrOfQuality[5] = "a335ee";
        //橙色
        _ColorStrOfQuality[6] = "ff9b00";
        //红色
        _ColorStrOfQuality[7] = "ff0000";
        //黄色
        _ColorStrOfQuality[8] = "ffff00";
        //粉紫色
        _ColorStrOfQuality[9] = "e10ed0";
        //金黄色
        _ColorStrOfQuality[10] = "b4820f";


        // Index 0 here is Color.clear, which is transparent, while its hex entry is opaque black.
        _ColorOfQuality[0] = Color.clear;
        _ColorOfQuality[1] = new Color(0.67f, 0.67f, 0.67f);
        _ColorOfQuality[2] = Color.white;
        _ColorOfQuality[3] = Color.green;
        _ColorOfQuality[4] = new Color(0f, 0.44f, 0.87f);
        _ColorOfQuality[5] = new Color(0.64f, 0.207f, 0.933f);
        _ColorOfQuality[6] = new Color(1f, 0.608f, 0f);
        _ColorOfQuality[7] = Color.red;
        _ColorOfQuality[8] = Color.yellow;
        _ColorOfQuality[9] = new Color(1f, 0.054f, 0.815f);
        _ColorOfQuality[10] = new Color(0.705f, 0.509f, 0.058f);
    }
}
